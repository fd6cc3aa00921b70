/*
 * A badge that counts achievements which are completed but not yet claimed. show hides it when the
 * count is zero. Otherwise it sets the number and either plays the looping effect or stops and
 * hides, depending on whether the menu is showing. play and stop follow the menu opening and
 * closing. A click sends the show-achievement message with no payload and hides the badge.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using GameMessgeHandle;

/// <summary>
/// 成就提示：有可领取奖励的成就时在主菜单上闪动，点击打开成就界面
/// </summary>
public class AchieveTips : UIBass
{
    private UILabel m_num;
    private Animation m_effect;

    public override void LoadObject()
    {
        base.LoadObject();
        m_num = transform.FindChild("Num").GetComponent<UILabel>();
        m_effect = transform.FindChild("Effect").GetComponent<Animation>();
        UIEventListener.Get(transform.FindChild("Button").gameObject).onClick += OnClick;
        // Shows at load so the badge reflects the current achievement data.
        show();
    }

    /// <summary>
    /// 可领取奖励的成就数量
    /// </summary>
    public int GetRewardCount()
    {
        int count = 0;
        foreach (PlayerAchieveDto data in AppUtility.Singleton<GameDataCenter>.GetInstance().playerAchieveData)
        {
            // A record with isSuccess 1 and status 0 counts, but one with status 1 (already
            // claimed) does not.
            if (data.isSuccess == 1 && data.status != 1)
            {
                count++;
            }
        }
        return count;
    }

    public override void show()
    {
        int count = GetRewardCount();
        if (count == 0)
        {
            hide();
            return;
        }
        m_num.text = count.ToString();
        gameObject.SetActive(true);
        if (gameGlobal.isshowManu)
        {
            play();
        }
        else
        {
            // When the menu is closed, stop also deactivates the badge, so it stays hidden even
            // when the count is above zero.
            stop();
        }
    }

    public override void hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 菜单展开时闪动显示
    /// </summary>
    public void play()
    {
        // Checks the count again so that opening the menu never shows a badge with nothing to
        // claim.
        if (GetRewardCount() == 0)
        {
            return;
        }
        gameObject.SetActive(true);
        m_effect.wrapMode = WrapMode.Loop;
        m_effect.Play("effect");
    }

    /// <summary>
    /// 菜单收起时停止并隐藏
    /// </summary>
    public void stop()
    {
        m_effect.Stop();
        gameObject.SetActive(false);
    }

    private void OnClick(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        main.SendNetMessage(AchieveMessageRegister.ACHIEVE_SHOW_ACHIEVE, null);
        hide();
    }
}
