/*
 * Builds the exploration screen once both child prefabs, the point item and the reward item, have
 * arrived from the bundle loader. It then lays out one point per exploration entry, wires the
 * buttons and shows the screen. While m_iSShowCdTime is set, Update drives the countdown label and
 * progress bar from an estimated server clock, with m_sCDtime set from outside this class. Clicks
 * are told apart by button name.
 */
using System.Collections.Generic;
using UnityEngine;
using MGResouce;
using GameLogical;
using common;

/// <summary>
/// 探索界面：探索区域列表、区域说明、探索倒计时和收取的奖励
/// </summary>
public class Search : UIBass
{
    //探索区域
    public List<SPonitItem> m_PointList = new List<SPonitItem>();
    //收取奖励的显示
    public CollectResult m_CollectResult;
    //是否显示探索倒计时
    public bool m_iSShowCdTime;
    //探索结束时间（毫秒）
    public long m_sCDtime;

    private MovePointEffect m_moveEffect;
    private Transform m_pointParent;
    private UILabel m_describeName;
    private UILabel m_describeTime;
    private UILabel m_cdLabel;
    private UISlider m_cdSlider;
    private float m_startTime;
    /// <summary>
    /// Counts prefab callbacks. Init runs only when the count reaches exactly 2, whichever prefab
    /// arrives first.
    /// </summary>
    private int LoadNum = 0;

    /// <summary>
    /// 读取界面，加载区域格子和奖励格子
    /// </summary>
    public override void LoadObject()
    {
        base.LoadObject();
        // Stays hidden until both child prefabs are in and Init has run.
        gameObject.SetActive(false);
        LoadChild("SearchPointItem");
        LoadChild("SearchRewardItem");
    }

    private void LoadChild(string name)
    {
        LoadUIData data = new LoadUIData();
        data.packName = "Search";
        data.name = name;
        data.isMask = false;
        data.LoadUICallBack = LoadChildObj;
        BundleMgr.Instance.LoadUI(data);
    }

    public void LoadChildObj(LoadUIData data)
    {
        m_objList[data.name] = data.ob;
        LoadNum++;
        if (LoadNum == 2)
        {
            Init();
            show();
        }
    }

    private void Init()
    {
        // Reference point for CurTime: local seconds elapsed after this moment are added to the
        // login server time.
        m_startTime = Time.time;
        m_CollectResult = new CollectResult();
        m_CollectResult.Init(m_objList["SearchRewardItem"] as GameObject);

        m_pointParent = transform.FindChild("PointPanel/Panel/PointList");
        m_describeName = transform.FindChild("Describe/Name").GetComponent<UILabel>();
        m_describeTime = transform.FindChild("Describe/Time").GetComponent<UILabel>();
        m_cdLabel = transform.FindChild("MainFrame/Begining/Ljindu").GetComponent<UILabel>();
        m_cdSlider = transform.FindChild("MainFrame/Begining/Progress Bar").GetComponent<UISlider>();

        //探索区域：宠物、装备品质、装备强化三类
        List<SreachingMoudleData> dataList = new List<SreachingMoudleData>();
        dataList.AddRange(AppUtility.Singleton<GameDataCenter>.GetInstance().SearchPetData);
        dataList.AddRange(AppUtility.Singleton<GameDataCenter>.GetInstance().SearchEquiptQData);
        dataList.AddRange(AppUtility.Singleton<GameDataCenter>.GetInstance().SearchEquiptSData);
        GameObject prefab = m_objList["SearchPointItem"] as GameObject;
        // Points sit 200 units apart on x in the order pet, equipment quality, equipment
        // strengthening, so the fourth entry (i = 3) lands at x = 600. Each point is named by its
        // config id.
        for (int i = 0; i < dataList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(m_pointParent.gameObject, prefab);
            go.name = dataList[i].id.ToString();
            go.transform.localPosition = new Vector3(200f * i, 0f, 0f);
            SPonitItem point = go.AddComponent<SPonitItem>();
            point.Init(dataList[i], go);
            m_PointList.Add(point);
        }

        m_moveEffect = new MovePointEffect();
        m_moveEffect.Init(m_pointParent);
        m_moveEffect.SetEffectCount(m_PointList.Count);

        UIEventListener.Get(transform.FindChild("PointPanel/LeftButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("PointPanel/RightButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("ResultTips/OkButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += OnClick;

        // The result tip and all three main-frame states start hidden; nothing in this class turns
        // them back on.
        transform.FindChild("ResultTips").gameObject.SetActive(false);
        transform.FindChild("MainFrame/Begin").gameObject.SetActive(false);
        transform.FindChild("MainFrame/Begined").gameObject.SetActive(false);
        transform.FindChild("MainFrame/Begining").gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示探索区域的说明
    /// </summary>
    public void ShowDescribe(SreachingMoudleData data)
    {
        m_describeName.text = data.name;
        // Scaled by 1000 to match the millisecond values that Update passes to TimeToDateFont. The
        // long literal keeps the product from overflowing int; for example, 3600 becomes 3600000.
        m_describeTime.text = UICommon.TimeToDateFont(data.cdTime * 1000L);
    }

    /// <summary>
    /// 当前服务器时间（毫秒）
    /// </summary>
    private long CurTime()
    {
        // An estimate, not a query: the login time plus the local time elapsed since Init, in
        // milliseconds. With login time T and 2.5 s elapsed, it returns T + 2500.
        return AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time + (long)((Time.time - m_startTime) * 1000);
    }

    void Update()
    {
        if (!m_iSShowCdTime)
        {
            return;
        }
        long curTime = CurTime();
        long leftTime = m_sCDtime - curTime;
        // Clamped so an overdue countdown shows zero rather than a negative time.
        if (leftTime < 0)
        {
            leftTime = 0;
        }
        m_cdLabel.text = UICommon.TimeToDateFont(leftTime);
        for (int i = 0; i < m_PointList.Count; i++)
        {
            // Only points in state 2 update the slider; if several are in that state, the last one
            // in the list wins.
            if (m_PointList[i].GetState() == 2)
            {
                m_cdSlider.value = m_PointList[i].CdTimeListen(curTime) / 100f;
            }
        }
        // The flag is cleared after the zero has been drawn, so the final frame shows 0 and later
        // frames skip all work.
        if (leftTime == 0)
        {
            m_iSShowCdTime = false;
        }
    }

    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        if (go.name.Equals("LeftButton"))
        {
            m_moveEffect.Play(true);
        }
        else if (go.name.Equals("RightButton"))
        {
            m_moveEffect.Play(false);
        }
        else if (go.name.Equals("OkButton"))
        {
            m_CollectResult.HideResult();
        }
        else if (go.name.Equals("ReturnButton"))
        {
            hide();
            gameGlobal.GameMainShow();
        }
    }
}
