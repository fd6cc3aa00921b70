/*
 * Chains recruit effects: when this one ends, it hides its parent, activates the sibling
 * RecritEffect1 and plays its creature's "effect" clip.
 */
using UnityEngine;

public class RecruitEffectb : MonoBehaviour
{

    void effectEnd()
    {
        transform.GetComponent<Animation>().Stop();
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.FindChild("RecritEffect1").gameObject.SetActive(true);
        transform.parent.parent.FindChild("RecritEffect1/creature").GetComponent<Animation>().Play("effect");
    }

}
