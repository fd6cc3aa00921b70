/*
 * Destroys its own GameObject about three seconds after Start.
 */
using UnityEngine;

public class DangerControl : MonoBehaviour {
	public GameObject backGroundLeft;    
    public GameObject backGroundRight;          
	public float deltaA;
	public float lastTime;
	
    void Start()
    {
		lastTime = 3.0f;
		deltaA = -10.0f;
    }
	
    void Update()
    {
		// Subtracting frame time counts down in seconds, whatever the frame rate.
		lastTime -= Time.deltaTime;
        if (lastTime < 0)
		{
			Destroy(gameObject);
		}
    }
}
