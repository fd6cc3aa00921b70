using System.Collections.Generic;
using UnityEngine;
using MGResouce;
using GameLogical;
using GameLogical.GameEnitity;
using common;

/// <summary>
/// 成就界面：成就列表和称号
/// </summary>
public class Achieve : UIBass
{
    //领取奖励时的按钮特效
    public GameObject ResObj;
    //成就列表
    public AchieveCtronl m_ctronl;
    //称号界面
    public AchieveTitle m_title;
    private int LoadNum = 0;
    //称号格子
    private List<GameObject> m_titleList = new List<GameObject>();

    /// <summary>
    /// 读取界面，加载成就格子和称号格子
    /// </summary>
    public override void LoadObject()
    {
        base.LoadObject();
        gameObject.SetActive(false);
        ResObj = gameGlobal.g_rescoureMgr.GetGameObjectResource("MainManuCircle");
        LoadChild("AchieveItem");
        LoadChild("TittleItem");
    }

    private void LoadChild(string name)
    {
        LoadUIData data = new LoadUIData();
        data.packName = "Achievement";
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
        m_ctronl = new AchieveCtronl();
        m_ctronl.Init(transform, m_objList["AchieveItem"] as GameObject);
        m_title = transform.FindChild("Title").GetComponent<AchieveTitle>();
        m_title.Init();
        m_title.gameObject.SetActive(false);

        UIEventListener.Get(transform.FindChild("Achievement/TitleButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("Achievement/ReturnButton").gameObject).onClick += OnClick;
    }

    public override void show()
    {
        if (m_ctronl == null)
        {
            //格子还没加载完，加载完后显示
            return;
        }
        base.show();
        if (gameGlobal.g_mainUI != null)
        {
            gameGlobal.g_mainUI.hide();
        }
        transform.FindChild("Achievement").gameObject.SetActive(true);
        m_ctronl.ShowPlayerData();
    }

    /// <summary>
    /// 称号列表：称号表里的称号，领取了奖励这个称号的成就后可以佩戴，已佩戴的显示它的加成
    /// </summary>
    private void ShowTitleList()
    {
        GameDataCenter center = AppUtility.Singleton<GameDataCenter>.GetInstance();
        if (center.TitleData.Count == 0)
        {
            foreach (KeyValuePair<int, AppUtility.BassStruct> data in AppUtility.Singleton<fileMgr>.GetInstance().titleCsvData.dataDic)
            {
                center.TitleData.Add(data.Value as TitleMoudleData);
            }
        }
        foreach (GameObject go in m_titleList)
        {
            go.transform.parent = null;
            Destroy(go);
        }
        m_titleList.Clear();

        Transform grid = transform.FindChild("Title/TittleList/Grid");
        foreach (TitleMoudleData data in center.TitleData)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, m_objList["TittleItem"] as GameObject);
            go.name = data.id.ToString();
            go.GetComponent<TitleItem>().Init(go, data, IsTitleGot(data.id) ? 1 : 0);
            UIEventListener.Get(go).onClick += OnTitleClick;
            m_titleList.Add(go);
        }
        grid.GetComponent<UIGrid>().repositionNow = true;
        if (center.g_CurSelectTitle != null)
        {
            m_title.UpdateUI(center.g_CurSelectTitle);
        }
    }

    /// <summary>
    /// 奖励这个称号的成就已领奖
    /// </summary>
    private bool IsTitleGot(int titleId)
    {
        foreach (PlayerAchieveDto data in AppUtility.Singleton<GameDataCenter>.GetInstance().playerAchieveData)
        {
            AchieveMoudleData moudle = AppUtility.Singleton<fileMgr>.GetInstance().GetData(data.configId, CsvType.CSV_TYPE_ACHIEVE) as AchieveMoudleData;
            if (moudle != null && moudle.tittleId == titleId && data.status == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 点称号(TitleItem 记下佩戴的称号)后显示佩戴的称号
    /// </summary>
    private void OnTitleClick(GameObject go)
    {
        TitleMoudleData data = AppUtility.Singleton<GameDataCenter>.GetInstance().g_CurSelectTitle;
        if (data != null)
        {
            m_title.UpdateUI(data);
        }
    }

    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("TitleButton"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            transform.FindChild("Achievement").gameObject.SetActive(false);
            m_title.gameObject.SetActive(true);
            m_title.show();
            ShowTitleList();
        }
        else if (go.name.Equals("ReturnButton"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
            hide();
            gameGlobal.GameMainShow();
        }
    }
}
