/*
 * Freezes the lottery Animator on its current frame and slides in the OpenBox buttons. If the
 * lost-guide flag is set, it clears the flag and sends the guide manager a check for step 2505.
 */
using UnityEngine;
using GameLogical.Guide;

public class LotteryAnimStop : MonoBehaviour
{
    void AnimaStop()
    {
        transform.GetComponent<Animator>().speed = 0;
        transform.parent.FindChild("OpenBox/Buttons").GetComponent<TweenPosition>().Play(true);
        if (NewPlayerGuide.m_loseGuide)
        {
            NewPlayerGuide.m_loseGuide = false;
            NewPlayerGuide.curGuide = 2505;
            GuideCheck2Message message = new GuideCheck2Message();
            message.guideStep = NewPlayerGuide.curGuide;
            NewPlayerGuide.GetInstance().OnMessage(message);
        }
    }
}
