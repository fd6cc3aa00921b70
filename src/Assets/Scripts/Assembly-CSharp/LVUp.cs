/*
 * Ends a level-up effect: it stops the animation, destroys the parent object, then runs the
 * optional callback.
 */
using UnityEngine;


public class LVUp : MonoBehaviour
{

    public delegate void CallBaskAction();

    public  CallBaskAction callbackAction = null;


    //end
    void effectEnd()
    {
        animation.Stop();
        GameObject.Destroy(transform.parent.gameObject);
        if (callbackAction != null)
        {
            callbackAction();
        }

        
    }
}
