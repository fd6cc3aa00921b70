/*
 * Plays the level-result animation on a results screen. StartResultEffect first resets and hides
 * the first three children of "star". On a win it enables children "11" to "13" and schedules
 * ResultLight at 0.85 s and StarShow at 1.8 s. On a loss it slides the result element down into
 * place. Stars appear in a chain: each one springs down from four times its size, fires StarEffect
 * when its tween ends and, if starNUmber allows, schedules the next star 0.45 s later, with starNO
 * telling StarEffect which star to mark.
 */
using UnityEngine;

public class ResultEffect : MonoBehaviour
{
    private Transform pvp;

    private Transform bg;
    private Transform _Player;
    private Transform rightPanel;
    private Transform result;

    /// <summary>
    /// Star count passed to StartResultEffect. Star 1 shows on every win, Star2App needs more than
    /// 1 and Star3App more than 2, so a value of 2 shows stars 1 and 2.
    /// </summary>
    private int starNUmber;
    /// <summary>
    /// Number of the star whose tween started last. Its 0.35 s tween ends before the next star's
    /// call at 0.45 s can change this value.
    /// </summary>
    private int starNO;

    /// <summary>
    /// Stars start at 74x71 times 4, which is 296x284, and shrink back to 74x71.
    /// </summary>
    private float ScaleTime = 4f;
    private Vector3 startScale = Vector3.zero;

    private void Awake()
    {
        pvp = transform.Find("RightPanel/pvp");
        bg = this.transform.FindChild("BGround");
        _Player = this.transform.FindChild("player");
        rightPanel = this.transform.FindChild("RightPanel");
        result = this.transform.Find("RightPanel/resultpar/result");
    }

    void Start()
    {
    }

    void ShowSet()
    {
        Transform rp = rightPanel;
        // Looks the panel up again when the Awake lookup is missing.
        if (!rp) rightPanel = this.transform.FindChild("RightPanel");

        Transform star = rightPanel.Find("star");
        // Resets scale and hides the stars so a replay starts from a clean state.
        for (int i = 0; i < 3; i++)
        {
            star.GetChild(i).transform.localScale = new Vector3(74f, 71f, 1f);
            star.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ShowSet runs first so the stars are hidden before the win timeline enables them again.
    /// </summary>
    public void StartResultEffect(bool isWin, int starNum)
    {
        starNUmber = starNum;
        ShowSet();
        RightPanelShow(isWin);
    }

    //背景板出现，渐显动画
    private void BGroundShow()
    {
        TweenColor tc = bg.gameObject.AddComponent<TweenColor>();
        tc.from = new Color(1, 1, 1, 0);
        tc.to = new Color(1, 1, 1, 1);
    }
    //川川出现
    private void PlayerShow()
    {
        _Player.localPosition = Vector3.zero;
        // Zeroing the position first sets where the move ends. The player starts at x 7600 and
        // arrives after a 0.2 s delay and 0.5 s of travel.
        iTween.MoveFrom(_Player.gameObject, iTween.Hash("x", 7600f, "time", .5f, "delay", .2f));
    }
    //右侧面板
    private void RightPanelShow(bool isWin)
    {
        if (isWin)
        {
            // These are looked up by name, so children "11" to "13" stay distinct from the scaled
            // stars "1" to "3".
            for (int i = 11; i <= 13; i++)
            {
                Transform res = rightPanel.Find("star/" + i);
                res.gameObject.SetActive(true);
            }
            
            // The backlight and result animation come at 0.85 s, the first star at 1.8 s.
            Invoke("ResultLight", .85f);
            Invoke("StarShow", 1.8f);
        }
        else
        {
            ResultLose();
        }
    }
    //过关失败
    private void ResultLose()
    {
        if (result == null) result = this.transform.Find("RightPanel/resultpar/result");
        // The result element moves from 100 units above its current position down to it. Every
        // call adds one more TweenPosition component.
        TweenPosition tp = result.gameObject.AddComponent<TweenPosition>();
        tp.to = result.localPosition;
        tp.from = result.localPosition + new Vector3(0, 100f, 0);
    }

    void ResultLight()
    {
        if (result == null) result = this.transform.Find("RightPanel/resultpar/result");
        // Clones the "win" prefab from the shared object list, puts it under the right panel at a
        // fixed spot, then plays the "result" state on the Animator of result's parent.
        GameObject backlight = (gameGlobal.g_LevelResultUI.m_objList["win"] as GameObject);
        GameObject go_backlight = Instantiate(backlight) as GameObject;

        go_backlight.transform.parent = rightPanel.transform;
        go_backlight.transform.localScale = new Vector3(1f, 1f, 1f);
        go_backlight.transform.localPosition = new Vector3(-219.5531f, 242.8377f, 0.62f);
        
        result.parent.GetComponent<Animator>().Play("result");
    }

    void ResultRotate()
    {
        iTween.RotateTo(result.gameObject, iTween.Hash("z", 720, "time", 1f, "delay", 1f));
    }

    private void StarShow()
    {
        starNO = 1;
        Transform star1 = rightPanel.FindChild("star/1");
        star1.localScale = new Vector3(74f, 71f, 1f);
        star1.gameObject.SetActive(true);
        startScale = star1.localScale;
        // The star jumps to startScale times ScaleTime and springs back over 0.35 s. After that
        // iTween calls StarEffect on this object.
        iTween.ScaleFrom(star1.gameObject, iTween.Hash("scale", startScale * ScaleTime, "islocal", true, "time", 0.35f, "easetype", iTween.EaseType.spring, "oncompletetarget", gameObject, "oncomplete", "StarEffect"));
        Invoke("Star2App", .45f);
    }

    void Star2App()
    {
        // With one star or fewer the chain stops here.
        if (starNUmber <= 1) return;
        starNO = 2;
        Transform star2 = rightPanel.FindChild("star/2");
        star2.localScale = new Vector3(74f, 71f, 1f);
        star2.gameObject.SetActive(true);
        startScale = star2.localScale;
        iTween.ScaleFrom(star2.gameObject, iTween.Hash("scale", startScale * ScaleTime, "islocal", true, "time", 0.35f, "easetype", iTween.EaseType.spring, "oncompletetarget", gameObject, "oncomplete", "StarEffect"));
        Invoke("Star3App", .45f);
    }

    void Star3App()
    {
        if (starNUmber <= 2) return;
        starNO = 3;
        Transform star3 = rightPanel.FindChild("star/3");
        star3.localScale = new Vector3(74f, 71f, 1f);
        star3.gameObject.SetActive(true);
        startScale = star3.localScale;
        iTween.ScaleFrom(star3.gameObject, iTween.Hash("scale", startScale * ScaleTime, "islocal", true, "time", 0.35f, "easetype", iTween.EaseType.spring, "oncompletetarget", gameObject, "oncomplete", "StarEffect"));
    }

    void StarEffect()
    {
        // Clones the "ResultStarEffect" prefab under "star" at the x and y of star starNO with z
        // 1. It then plays "effect" on its "creature" child.
        GameObject effect = (gameGlobal.g_LevelResultUI.m_objList["ResultStarEffect"] as GameObject);
        GameObject go_effect = (GameObject)Instantiate(effect);
        go_effect.transform.parent = rightPanel.FindChild("star");
        go_effect.transform.localPosition = new Vector3(rightPanel.FindChild("star/" + starNO).localPosition.x,
            rightPanel.FindChild("star/" + starNO).localPosition.y, 1f);
        go_effect.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
    }

    /// <summary>
    /// Tween variant for the second child: it slides in z from -3 to 0 and shrinks from 4x to
    /// startScale. startScale holds the scale set by the latest star method. The passed-in tweener
    /// and ts2 both get 0.6 s.
    /// </summary>
    private void Star2Show(UITweener tp)
    {
        Transform star2 = rightPanel.FindChild("star").GetChild(1);
        star2.localScale = new Vector3(74, 71, 1f);
        star2.gameObject.SetActive(true);
        TweenPosition tp2 = star2.gameObject.AddComponent<TweenPosition>();
        tp2.from = new Vector3(star2.localPosition.x, star2.localPosition.y, -3f);
        tp2.to = new Vector3(star2.localPosition.x, star2.localPosition.y, 0f);
        TweenScale ts2 = star2.gameObject.AddComponent<TweenScale>();
        ts2.to = startScale;
        ts2.from = star2.localScale * ScaleTime;
        tp.duration = 0.6f;
        ts2.duration = 0.6f;
    }

    /// <summary>
    /// Same as Star2Show, but for the third child of "star".
    /// </summary>
    private void Star3Show(UITweener tp)
    {
        Transform star3 = rightPanel.FindChild("star").GetChild(2);
        star3.localScale = new Vector3(74, 71, 1f);
        star3.gameObject.SetActive(true);
        TweenPosition tp3 = star3.gameObject.AddComponent<TweenPosition>();
        tp3.from = new Vector3(star3.localPosition.x, star3.localPosition.y, -3f);
        tp3.to = new Vector3(star3.localPosition.x, star3.localPosition.y, 0f);
        TweenScale ts3 = star3.gameObject.AddComponent<TweenScale>();
        ts3.to = startScale;
        ts3.from = star3.localScale * ScaleTime;
        tp.duration = 0.6f;
        ts3.duration = 0.6f;
    }
}
