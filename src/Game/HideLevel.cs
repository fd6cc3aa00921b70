/*
 * An info panel for a level point that has no task. Init caches the labels, sends both buttons to
 * OnClick and hides the panel. SetLevelData stores the point and its name. Show reads the reward
 * from GameDataCenter.g_PointReward, so that data must be filled first. Attack records the point
 * as the current attack level, sends an enter request built from PoinEnter, and closes the panel.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameLevel;
using GameMessgeHandle;

/// <summary>
/// 没有任务的关卡点的信息面板：关卡名、奖励、攻打次数，可直接攻打
/// </summary>
public class HideLevel : MonoBehaviour
{
    /// <summary>
    /// Set by SetLevelData and read by the Attack click, so SetLevelData must run before the panel
    /// can be attacked from.
    /// </summary>
    private LevelPointDto m_pointData;
    private UILabel m_LevelName;
    private UILabel m_Exp;
    private UILabel m_Gold;
    private UILabel m_CurAttack;
    private UILabel m_AttackCount;

    /// <summary>
    /// 初始化控件
    /// </summary>
    public void Init()
    {
        m_LevelName = transform.FindChild("LevelName").GetComponent<UILabel>();
        m_Exp = transform.FindChild("Exp").GetComponent<UILabel>();
        m_Gold = transform.FindChild("Gold").GetComponent<UILabel>();
        m_CurAttack = transform.FindChild("Attack/curNum").GetComponent<UILabel>();
        m_AttackCount = transform.FindChild("Attack/NeedNum").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("CloseButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("Attack/Attack").gameObject).onClick += OnClick;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置选中的关卡点
    /// </summary>
    public void SetLevelData(LevelPointDto pointData)
    {
        m_pointData = pointData;
        m_LevelName.text = pointData.name;
    }

    /// <summary>
    /// 收到关卡奖励信息后显示
    /// </summary>
    public void Show()
    {
        PointRewardDto reward = AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward;
        m_Exp.text = reward.exp.ToString();
        m_Gold.text = reward.gold.ToString();
        // An attackCount of -1 hides the current count and puts dictionary string 403 in the
        // maximum label. Otherwise, for example, 3 and 5 fill the two count labels.
        if (reward.attackCount == -1)
        {
            m_CurAttack.gameObject.SetActive(false);
            m_AttackCount.text = gameGlobal.GetStr(403);
        }
        else
        {
            m_CurAttack.gameObject.SetActive(true);
            m_CurAttack.text = reward.attackCount.ToString();
            m_AttackCount.text = reward.maxAttackCount.ToString();
        }
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnClick(GameObject go)
    {
        // The buttons are told apart by GameObject name, and the attack button's object is named
        // Attack.
        if (go.name.Equals("CloseButton"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
            Hide();
        }
        else if (go.name.Equals("Attack"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            PoinEnter pointenter = new PoinEnter();
            pointenter.pointId = m_pointData.id;
            // The level is recorded in the task tips before the request is sent, and the panel
            // closes without waiting for a reply.
            AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskTips.SetCurAtLevelId(pointenter.pointId);
            main.SendNetMessage(LevelMessageRegister.LEVEL_ENTER, pointenter.structToDic());
            Hide();
        }
    }
}
