/*
 * Cross-fades two labels: the Out/lv label when m_flag is 1 and the Out/jiNum label when it is 0.
 * Every 0.05 s or more, alpha moves 0.1. A fade-out that drops below 0 switches to the other label
 * and starts fading that one in. A fade-in that passes 1.0 turns around into a fade-out.
 */
using UnityEngine;
using common;
using GameLogical.GameEnitity;

public class LvEffect : MonoBehaviour
{

	public int petId;
	private int m_flag = 0;
	private int m_ChangeTextFlag = 0;
    private float firstTime = 0;
    private float alpha = 0;
	// Use this for initialization
	public void show()
	{
        // Restarts on the lv label with alpha 0, in fade-out mode.
        m_flag = 1;
        m_ChangeTextFlag = 0;
        firstTime = 0;
        alpha = 0;
	}

	// Update is called once per frame
	void Update()
	{
		// A firstTime of 0 means no interval is running, so the current time starts one. Resetting
		// it after each step makes every step at least 0.05 s plus one frame long.
		if(firstTime == 0)
		{
			firstTime = Time.time;
		}

		float time = Time.time - firstTime;
        if (time >= 0.05f)
		{
			 firstTime = 0;
			 if (m_flag == 1)
			 {
			 	AlphaCtronl (m_flag);
			 }

			 else if (m_flag == 0)
			 {
			 	 AlphaCtronl (m_flag);
			 }
		}
	}


	
	/// <summary>
	/// Trace after show: alpha 0 is applied to lv and becomes -0.1. On the next step -0.1 &lt; 0
	/// returns -1, so the effect switches to jiNum and fade-in. jiNum then rises from -0.2 in 0.1
	/// steps until alpha exceeds 1.0. After that it fades out again.
	/// </summary>
	void AlphaCtronl(int flag)
	{
		
		
		if (flag == 0)
		{
			if (m_ChangeTextFlag == 0)
			{
				if (SetTextAlphaTo (alpha, m_flag) == -1)
				{
					m_ChangeTextFlag = 1;
					m_flag = 1;
				}
				alpha -= 0.1f;
			}
			else if (m_ChangeTextFlag == 1)
			{
				if (SetTextAlphaFrom (alpha,m_flag) == -1)
				{
					m_ChangeTextFlag = 0;
				}
				alpha += 0.1f;
			}
		}
		else if (flag == 1)
		{
			
			if (m_ChangeTextFlag == 0)
			{
				if (SetTextAlphaTo (alpha, m_flag) == -1)
				{
					m_ChangeTextFlag = 1;
					m_flag = 0;
				}
				alpha -= 0.1f;
			}
			else if (m_ChangeTextFlag == 1)
			{
				if (SetTextAlphaFrom (alpha,m_flag) == -1)
				{
					m_ChangeTextFlag = 0;
				}
				alpha += 0.1f;
			}
		}
	}

	int SetTextAlphaFrom(float alpha,int flag)
	{
		
		// -1 tells AlphaCtronl the fade-in is finished; no label is changed on that step.
		if (alpha > 1.0f)
		{

			return -1;
		}
		if (flag == 1)
		{
			transform.FindChild("Out/lv").GetComponent<UILabel>().alpha = alpha;
		}
		else if (m_flag == 0)
		{
			transform.FindChild("Out/jiNum").GetComponent<UILabel>().alpha = alpha;
		}
		return 0;
	}

	int SetTextAlphaTo(float alpha,int flag)
	{
		// -1 ends the fade-out and lets the caller switch to the other label.
		if (alpha < 0.0f)
		{
			return -1;
		}
		if (flag == 1)
		{
			transform.FindChild("Out/lv").GetComponent<UILabel>().alpha = alpha;
		}
		else if (m_flag == 0)
		{
			transform.FindChild("Out/jiNum").GetComponent<UILabel>().alpha = alpha;
		}

		return 0;
		
	}	
}
