/*
 * Drives the level-opening star sequence through animation callbacks. Blackend reveals the star
 * and spawns the win effect. MoveStar freezes the Animator and starts the position tweens. MoveEnd
 * spawns the circle effect, reverses the black mask's fade and hides the star and its label. The
 * static flags isBlack and isGuide are shared by every instance, and each is cleared after one
 * use, so callers must set them again before each run.
 */
using UnityEngine;
using GameLogical.Guide;

public class OpenLevelEnd : MonoBehaviour
{

    public static bool isBlack = false;
    public void Blackend()
    {
        if (isBlack)
        {
            // Alpha is zeroed before activation so the star starts invisible.
            transform.GetComponent<UISprite>().alpha = 0;
            transform.gameObject.SetActive(true);
            transform.parent.FindChild("Label").gameObject.SetActive(true);
            GameObject obj = RescourseMgr.GetInstance().GetGameObjectResource("win");
            GameObject map = (GameObject)GameObject.Instantiate(obj);
            map.transform.parent = transform.parent.parent;
            map.transform.localPosition = new Vector3(0, 0, -3);
            map.transform.localScale = new Vector3(1, 1, 1);
            map.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
            // Speed goes back to 1 because MoveStar sets it to 0; without this, OpenShow would
            // stay frozen.
            this.transform.GetComponent<Animator>().speed = 1;
            this.transform.GetComponent<Animator>().Play("OpenShow");
            OpenLevelEnd.isBlack = false;
        }
    }

    public static bool isGuide = false;
    public void MoveStar()
    {
        this.transform.GetComponent<Animator>().speed = 0;
        this.transform.GetComponent<TweenPosition>().Play(true);
        this.transform.parent.FindChild("Label").GetComponent<TweenPosition>().Play(true);

    }

    //fly end
    public void MoveEnd()
    {
        GameObject circle = RescourseMgr.GetInstance().GetGameObjectResource("OpenLevelCircle").gameObject;
        GameObject effect = GameObject.Instantiate(circle) as GameObject;
        effect.transform.parent = transform.parent;
        effect.transform.localPosition = transform.localPosition;
        effect.transform.localScale = Vector3.one;
        effect.name = "OpenLevelCircle";
        effect.transform.FindChild("creature").GetComponent<Bass2D.Amin_2D_Ex>().mSortOrder = 10;
        effect.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
        // Play(false) runs the alpha tween in reverse, and the collider is disabled so the mask
        // stops receiving clicks.
        transform.parent.parent.FindChild("MaskPanel/Black").GetComponent<TweenAlpha>().Play(false);
        transform.parent.parent.FindChild("MaskPanel/Black").GetComponent<BoxCollider>().enabled = false;
        transform.gameObject.SetActive(false);
        transform.parent.FindChild("Label").gameObject.SetActive(false);
        // Label alpha is reset so the label starts transparent the next time it is shown.
        transform.parent.FindChild("Label").GetComponent<UILabel>().alpha = 0;
        if (OpenLevelEnd.isGuide)
        {
            GuideCheck2Message message = new GuideCheck2Message();
            message.guideStep = NewPlayerGuide.curGuide;
            NewPlayerGuide.GetInstance().OnMessage(message);
            OpenLevelEnd.isGuide = false;
        }
    }
}
