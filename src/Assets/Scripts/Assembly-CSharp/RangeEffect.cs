/*
 * Staggers child effects and camera shakes, then destroys itself. Start hides every effect. Each
 * Update counts down the per-effect start times, the shake delays and the total lifetime by
 * Time.deltaTime.
 */
using UnityEngine;
using common;

public class RangeEffect : MonoBehaviour {

    public Transform[] effectList;

    public float[] startTimeList;

    public float totalTime;

    //每个效果震动的时间
    public float[] ShakeTime;
    private bool[] CanShake;

    public bool ShakeColor = true;

	void Start () {
        for (int i = 0; i < effectList.Length; i++)
        {
            effectList[i].gameObject.SetActive(false);
        }

        CanShake = new bool[ShakeTime.Length];
        for (int i = 0; i < CanShake.Length;i++)
        {
            CanShake[i] = true;
        }

	}
	
	// Update is called once per frame
	void Update () {
        // startTimeList drives the loop, so effectList needs at least as many entries.
        // float.MaxValue marks an effect that has already fired. A start time of 0 is not below 0
        // on the first frame, so that effect fires on the second.
        for (int i = 0; i < startTimeList.Length; i++)
        {
            if (startTimeList[i] != float.MaxValue)
            {
                if (startTimeList[i] < 0)
                {
                    effectList[i].gameObject.SetActive(true);
                    if (effectList[i].FindChild("creature").GetComponent<Animator>() == null)
                    {
                        effectList[i].FindChild("creature").animation.Play("effect");
                    }

                    startTimeList[i] = float.MaxValue;
                }
                else
                {
                    startTimeList[i] -= Time.deltaTime;
                }
            }
        }


        //震动
        //屏幕震动
        if (!ShakeColor)
        {
            // With ShakeColor false, each ShakeTime entry is its own delay and triggers one shake.
            // With it true, only ShakeTime[0] is used, so the array must not be empty. The delays
            // are decremented in place.
            for (int i = 0; i < ShakeTime.Length;i++ )
            {
                if (CanShake[i])
                {
                    if (ShakeTime[i] > 0)
                        ShakeTime[i] -= Time.deltaTime;
                    else
                    {
                        common.common.shakeCamera(ShakeColor);
                        CanShake[i] = false;
                    }
                }
            }
        }
	    //屏幕变色
	    else
	    {
	        if (CanShake[0])
	        {
	            if (ShakeTime[0] > 0)
	                ShakeTime[0] -= Time.deltaTime;
	            else
	            {
	                common.common.shakeCamera(ShakeColor);
	                CanShake[0] = false;
	            }
	        }
	    }
        
        //消失
        totalTime -= Time.deltaTime;
        if (totalTime < 0)
            GameObject.Destroy(gameObject);


	}
}
