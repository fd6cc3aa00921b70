/*
 * Stops this effect and hides its parent without destroying it.
 */
using UnityEngine;

public class RecruitEffectc : MonoBehaviour
{

    void effectEnd()
    {
        transform.GetComponent<Animation>().Stop();
        transform.parent.gameObject.SetActive(false);
    }

}
