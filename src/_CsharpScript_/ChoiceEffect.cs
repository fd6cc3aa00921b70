using System;
using UnityEngine;

/**
 * \addtogroup CSharp
 * @{
 */
/**
 * \brief Class: ChoiceEffect
 */
public class ChoiceEffect {

    GameObject Choice;
    GameObject temp;
    public ChoiceEffect() { }

    /** \brief Function: Init
     * \param no
     * \return void
     */
    public void Init() {
        // Init must run before any show method, because every show clones the Choice template
        // loaded here.
        Choice = gameGlobal.g_rescoureMgr.GetGameObjectResource("Choice");
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(Choice);
    }

    /** \brief Function: show
     * \param Transform transform
     * \return void
     */
    public void show(Transform tranform) {
        // Each call destroys the previous clone first, so one ChoiceEffect never keeps more than
        // one effect alive.
        hide();
        temp = UnityEngine.Object.Instantiate(Choice) as GameObject;
        // With no parent set, the local position is the world position, placed one unit below the
        // target's z.
        temp.transform.localPosition = new Vector3(tranform.localPosition.x, tranform.localPosition.y, tranform.localPosition.z - 1);
        temp.transform.localScale = new Vector3(0.125f, 0.125f, 1);

        temp.transform.FindChild("creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        temp.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
    }

    /** \brief Function: shows
     * \param Transform transform
     * \param Vector3 scale
     * \return void
     */
    public void shows(Transform tranform, Vector3 scale) {
        hide();
        temp = UnityEngine.Object.Instantiate(Choice) as GameObject;
        // The parent is set before the position, so (0,0,-1) is measured from the target rather
        // than from the world origin.
        temp.transform.parent = tranform;
        temp.transform.localPosition = new Vector3(0, 0, -1);
        temp.transform.FindChild("creature").GetComponent<Bass2D.Amin_2D_Ex>().sortOrder = 17;
        temp.transform.localScale = scale;

        temp.transform.FindChild("creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        temp.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
    }

    /** \brief Function: show
     * \param Transform transform
     * \param float offsetX
     * \param float offsetY
     * \return void
     */
    public void show(Transform tranform, float offsetX, float offsetY) {
        hide();
        temp = UnityEngine.Object.Instantiate(Choice) as GameObject;
        temp.transform.parent = tranform;
        // With a null target the clone has no parent and keeps the prefab's own position.
        if (tranform != null) {
            temp.transform.localPosition = new Vector3(offsetX, offsetY, tranform.localPosition.z - 2);
        }
        temp.transform.localScale = new Vector3(1, 1, 1);

        temp.transform.FindChild("creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        temp.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
    }

    /** \brief Function: hide
     * \param no
     * \return void
     */
    public void hide() {
        if (temp != null) {
            UnityEngine.Object.DestroyObject(temp);
        }
    }
}

/** @}*/
