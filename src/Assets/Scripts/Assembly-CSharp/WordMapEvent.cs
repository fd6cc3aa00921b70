/*
 * Ends a map effect: it stops the animation, resets the map UI and destroys the parent.
 */
using UnityEngine;

public class WordMapEvent : MonoBehaviour
{

    void effectEnd()
    {
        animation.Stop();
        gameGlobal.g_mapUI.ReSet();
        if (transform.parent.gameObject != null)
            GameObject.Destroy(transform.parent.gameObject);
    }
}
