/*
 * Counts blink and talk animation cycles and stops the NPC's legacy animation when either count
 * reaches its maximum (3 blinks and 10 talks by default). The reset and setter methods rearm
 * either counter.
 */
using UnityEngine;

public class NpcAniFun : MonoBehaviour
{
    int m_talkTimes = 0;
    int m_talkMaxTimes = 10;
    int m_blinkTimes = 0;
    int m_blinkMaxTimes = 3;

	void eyeEnd()
	{

        m_blinkTimes += 1;
        // The test is for equality, so a maximum set below the current count is never reached
        // until the counter is reset.
        if (m_blinkTimes == m_blinkMaxTimes)
        {
            animation.Stop();
        }
		
	}

    void mouthEnd()
    {
        m_talkTimes += 1;
        if (m_talkTimes == m_talkMaxTimes)
        {
            animation.Stop();
        }
    }

    public void ReSettalkTimes()
    {
        this.m_talkTimes = 0;
    }

    public void setMaxtalkTime( int i )
    {
        m_talkMaxTimes = i;
    }

    public void ReSetblinkTimes()
    {
        this.m_blinkTimes = 0;
    }

    public void setMaxblinkTime(int i)
    {
        m_blinkMaxTimes = i;
    }
	
}
