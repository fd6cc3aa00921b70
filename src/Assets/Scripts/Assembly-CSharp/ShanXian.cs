/*
 * Each of the two handlers stops this object's animation and then destroys its parent object.
 */
using UnityEngine;
using GameLogical.GameEnitity;

public class ShanXian : MonoBehaviour
{
    public EnitityType type;
	
	//end
    void ShanXianQianEnd()
    {

        this.animation.Stop();
        GameObject.Destroy(transform.parent.gameObject);
    }

    //end
    void ShanXianHouEnd()
    {
        this.animation.Stop();
        GameObject.Destroy(transform.parent.gameObject);
    }
}
