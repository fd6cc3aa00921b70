/*
 * Fills one sign-in reward cell for stones. data.param is shown directly as the count, and the
 * icon is a fixed sprite in the cell's current atlas. Claimed and current days are marked against
 * checkDay as in ItemReward.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using common;
using AppUtility;


public class StoneReward : SignInItemReward
{
    public StoneReward()
        : base()
    {

    }
    public override void ShowItem(RewardDto data)
    {
        m_CurData = data;
        m_day.text = data.day.ToString() + gameGlobal.GetStr(64);
        m_Cout.text = data.param.ToString();
        m_icon.spriteName = "buleStone";
        if (GameDataCenter.GetInstance().signIn.checkDay > data.day)
        {
            m_flag.gameObject.SetActive(true);
            m_full.SetActive(true);
        }
        else
        {

            if (GameDataCenter.GetInstance().signIn.checkDay == data.day)
            {
                m_full.SetActive(true);
            }
            m_flag.gameObject.SetActive(false);
        }
    }
}
