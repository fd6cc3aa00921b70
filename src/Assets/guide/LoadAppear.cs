/*
 * Shows a road as a row of child sprites named "0" to "n-1", each set to an open or closed sprite.
 * m_LevelState keeps the last requested state, 0 closed and 1 open, so Init can apply it again.
 * While m_isPlay is set, Init and ShowRoad leave the sprites alone, and Update opens one segment
 * about every 0.2 s. When the last step is done, the state becomes open, and if m_roadIndex is
 * non-zero, the name label of the matching LevelItem sibling slides into place.
 */
using UnityEngine;
using GameLogical.Guide;

public class LoadAppear : MonoBehaviour
{
    int m_LevelState = 0;
    int m_RoadCount;
    /// <summary>
    /// The m_curtime.
    /// </summary>
    float m_Curtime;
    bool m_isPlay;
    int index = 0;
    public int m_roadIndex;
    Transform m_NewPoint;
    // Use this for initialization
    void Start()
    {

    }
    public void Init()
    {
        // Every loop here and in ShowRoad looks up segments by index name. A child named otherwise
        // makes FindChild return null and throws.
        m_RoadCount = transform.childCount;
       if(m_LevelState==0)
        {
         for (int i = 0; i < m_RoadCount; i++)
         {
            (transform.FindChild(i.ToString()).GetComponent<UISprite>()).spriteName = "roadclose"; 
         }
        }
        
       if(!m_isPlay&& m_LevelState == 1)
        {
            for (int i = 0; i < m_RoadCount; i++)
            {
                (transform.FindChild(i.ToString()).GetComponent<UISprite>()).spriteName = "roadopen";
            }
        }
    }
    /// <summary>
    /// 是否展示路的状态
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowRoad(bool isShow)
    {
        if (isShow)
        {
            m_LevelState = 1;
        }
        else
        {
            m_LevelState = 0;
        }
            if (!m_isPlay)
        {
            for (int i = 0; i < m_RoadCount; i++)
            {
                if (isShow)
                {
                    (transform.FindChild(i.ToString()).GetComponent<UISprite>()).spriteName = "roadopen";
                }
                else
                {
                    (transform.FindChild(i.ToString()).GetComponent<UISprite>()).spriteName = "roadclose";
                }
            }
        }
    }

    // Update is called once per frame
    void Update ()
	{
	    if (m_isPlay)
	    {
	        // A zero m_Curtime marks an unstarted timer. The first frame stores the time, and once
	        // more than 0.2 s has passed, one step runs and the timer resets.
	        if (m_Curtime == 0.0f)
	        {
	            m_Curtime = Time.time;
	        }
	        float runTime = Time.time - m_Curtime;
	        if (runTime > 0.2f)
	        {
	            RoadAnimation(index);
	            m_Curtime = 0.0f;
                index++;
	            // index runs up to m_RoadCount inclusive. RoadAnimation's bound check ignores the
	            // extra step, which only ends playback, so 4 segments take 5 steps.
	            if (index > m_RoadCount)
	            {
                    m_isPlay = false;
                    index = 0;
                    m_LevelState = 1;
                    // The target item is found by name under the grandparent and is skipped when
                    // its Background shows that one sprite. The label starts at y 62 and springs
                    // down to minus half of this node's Background height, so a height of 90 ends
                    // at -45.
                    if (m_roadIndex != 0 && !transform.parent.parent.FindChild("LevelItem" + m_roadIndex +
                            "/Background").GetComponent<UISprite>().spriteName.Equals("qizi-54011"))
                    {
                        m_NewPoint = transform.parent.parent.FindChild("LevelItem" + m_roadIndex + "/ShowLevelName");
                        m_NewPoint.localPosition = new Vector3(0, 62, 0);
                        m_NewPoint.gameObject.SetActive(true);
                        iTween.MoveTo(m_NewPoint.gameObject, iTween.Hash("y", -transform.parent.FindChild("Background").GetComponent<UISprite>().height / 2, "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.58f, "delay", 0.1f));
                    }
	            }
	        }
	    }
	}

    /// <summary>
    /// Play this instance.
    /// </summary>
    public void Play()
    {
        m_isPlay = true;
    }
    /// <summary>
    /// Roads the animation.
    /// </summary>
    /// <param name="index">Index.</param>
    public void RoadAnimation(int index)
    {
        if (index < transform.childCount)
        {
            (transform.FindChild(index.ToString()).GetComponent<UISprite>()).spriteName = "roadopen";
        }
    }
}
