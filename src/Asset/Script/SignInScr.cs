/*
 * Runs the daily sign-in panel. LoadObject hides the panel and requests the RewardItem prefab; the
 * first load callback runs Init and show. show fills the day count, the current gold reward and
 * one reward cell per entry in the sign-in resource list. Cells are built by ItemRewardFac from
 * each entry's type and then shifted by SetListPosition. Pressing the sign button sends a check
 * request, swaps to the close button and plays the date animation.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogical;
using GameMessgeHandle;
using AppUtility;
using common;
using MGResouce;
using GameLogical.GameEnitity;

public class SignInScr : UIBass
{
    UILabel m_CurReward;
    UILabel m_signDays;
    GameObject m_RewardPrb;
    List<SignInItemReward> m_RewardList;
    private List<string> m_RewardInfo;
    public GameObject m_upeffect;

    /// <summary>
    /// The panel stays inactive until the prefab callback arrives and show turns it on.
    /// </summary>
    public override void LoadObject()
    {
        gameObject.SetActive(false);
        base.LoadObject();
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        LoadUIData loadUIObData = new LoadUIData();
        loadUIObData.packName = "SignIn";
        loadUIObData.LoadUICallBack = LoadChildObj;
        loadUIObData.name = "RewardItem";
        loadUIObData.isMask = false;
        MGResouce.BundleMgr.Instance.LoadUI(loadUIObData);
    }

    int LoadNum = 0;
    public void LoadChildObj(object ob)
    {
        // Only the first callback builds and shows the panel; later ones just store their object,
        // and a repeated name would make Dictionary.Add throw.
        LoadNum++;
        if (LoadNum == 1)
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
            Init();
            show();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        }
    }

  public void Init()
    {
        m_RewardList = new List<SignInItemReward>();
        // RewardItem is the name requested in LoadObject, so the prefab is stored before the first
        // callback calls Init.
        m_RewardPrb = m_objList["RewardItem"] as GameObject;
        m_upeffect = gameGlobal.g_rescoureMgr.GetGameObjectResource("upeffect");
        Singleton<debug>.GetInstance().CheckNotNull(m_RewardPrb);
        Singleton<debug>.GetInstance().CheckNotNull(m_upeffect);
        m_signDays = transform.FindChild("SignDate/date").GetComponent<UILabel>();
        m_CurReward = transform.FindChild("CurReward/CurGoldReward").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("CloseButton").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("SignButton").gameObject).onClick += Click;
        transform.FindChild("DataEffect").gameObject.SetActive(false);
    }

  public void SetRewardInfo(List<string> info)
  {
      m_RewardInfo = info;
  }

    public override void show()
    {
        gameObject.SetActive(true);
        UpdateUI();
        // When isShowSign is false, the close button replaces the sign button at once, so no
        // further check can be sent from this panel.
        if (!GameDataCenter.GetInstance().isShowSign)
        {
            ShowClose();
        }
    }

    public void Update()
    {
        gameGlobal.ExitToMainPage(this);
    }

	private void Click(GameObject go)
	{
		if (go.name.Equals("SignButton"))
		{
			Dictionary<string, object> _dics = new Dictionary<string, object>();
			_dics.Add("playerId", GameDataCenter.GetInstance().playerData.playerId);
			// The buttons swap and the effect plays right after sending, without waiting for a
			// reply.
			main.SendNetMessage(PlayerMessageRegister.COMMON_CHECK, _dics);
            ShowClose();
			PlayEffect();
			if (GameDataCenter.GetInstance().isShowSign)
			{
				GameDataCenter.GetInstance().isShowSign = false;
			}
            Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
		}
		else if (go.name.Equals("CloseButton"))
		{
            hide();
            Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
        }

        // Both registered buttons end with the shared click effect.
        gameGlobal.ClickEffect(go);
	}

	public void UpdateUI()
	{
        m_signDays.text = GameDataCenter.GetInstance().signIn.checkDay.ToString();
		m_CurReward.text = GameDataCenter.GetInstance().signIn.dayCheckGold.ToString();
        // CreateRewardList adds new cells on every call, so running UpdateUI again adds a second
        // set; ShowUI refreshes the existing cells instead.
        CreateRewardList();
	}

	private void CreateRewardList()
	{
		ItemRewardFac _rewardFac = new ItemRewardFac();
        Transform _rewardTran = transform.FindChild("MainReward/RewardList");
        for (int i = 0; i < GameDataCenter.GetInstance().signIn.resourcesList.Count; i++)
		{
            GameObject _rewardObject = NGUITools.AddChild(_rewardTran.gameObject, m_RewardPrb);
            SignInItemReward _reward = _rewardFac.CreateReward(GameDataCenter.GetInstance().signIn.resourcesList[i].type);
			_reward.Init(_rewardObject.transform, i);
            _reward.ShowItem(GameDataCenter.GetInstance().signIn.resourcesList[i]);
            // Each cell except the last gets ShowPower with its own entry and the next one.
            if(i < GameDataCenter.GetInstance().signIn.resourcesList.Count - 1 )
            {
                _reward.ShowPower(GameDataCenter.GetInstance().signIn.resourcesList[i], GameDataCenter.GetInstance().signIn.resourcesList[i+1]);
            }
			m_RewardList.Add(_reward);
		}
        SetListPosition();
	}

	public void ShowUI()
	{
        m_signDays.text = GameDataCenter.GetInstance().signIn.checkDay.ToString();
        for (int i = 0; i < GameDataCenter.GetInstance().signIn.resourcesList.Count; i++)
        {
			// Indexes m_RewardList by the resource list, so CreateRewardList must already have
			// built at least this many cells.
			m_RewardList[i].ShowItem(GameDataCenter.GetInstance().signIn.resourcesList[i]);
            if (i < GameDataCenter.GetInstance().signIn.resourcesList.Count - 1)
            {
                m_RewardList[i].ShowPower(GameDataCenter.GetInstance().signIn.resourcesList[i], GameDataCenter.GetInstance().signIn.resourcesList[i + 1]);
            }
        }
	}

    /// <summary>
    /// 列表坐标
    /// </summary>
    private void SetListPosition()
    {
        // A cell whose item type is 3 moves to x 26 and every later cell to x 13, and a later
        // type-3 cell resets itself to 26. Types [1,3,1,3,1] end as unchanged, 26, 13, 26, 13.
        for (int i = 0; i < m_RewardList.Count; i++)
        {
            if (m_RewardList[i].GetItemType() == 3)
            {
                m_RewardList[i].SetLocalPositionX(26);
                for (int j = i + 1; j < m_RewardList.Count; j++)
                {
                    m_RewardList[j].SetLocalPositionX(13);
                }
            }
        }
    }
    /// <summary>
    /// 关闭按钮显示
    /// </summary>
    public void ShowClose()
    {
        transform.FindChild("CloseButton").gameObject.SetActive(true);
        transform.FindChild("SignButton").gameObject.SetActive (false);
    }
    /// <summary>
    /// 播放签到动画
    /// </summary>
    private void PlayEffect()
    {
        transform.FindChild("DataEffect").gameObject.SetActive(true);
        transform.FindChild("DataEffect/creature").GetComponent<Animation>().Play("DateEffect");
    }
}
