/*
 * Hosts the activities screen, with four tabs (VIP, liveness, lottery, announcements) and a back
 * button. LoadObject requests two prefabs through BundleMgr, and LoadChildObj stores each one.
 * Once the second arrives, LoadChildObj runs Init to find the child panels and hook every button
 * to OnClick, then show to animate the panel in. OnClick hides all four sub-panels, prepares the
 * one for the clicked tab and records it in m_curButton. ShowButton then redraws the tab
 * highlights and, for announcements, requests the list from the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MGResouce;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;
using MuscClip;
using GameLogical.MessageHanel;
using GameMessgeHandle;

public class Activitys : UIBass
{
    /// <summary>
    /// Selected tab, stored as an EActivity value cast to int; Init starts it at 1.
    /// </summary>
    int m_curButton ;
    UILabel m_money;
    UILabel m_gold;
    Transform title;
    Transform right;
    Transform left;
    public LivenessScr m_liveness;
    public ActivityUI m_Activity;
    public LotteryUI m_Lottery;
    public VIP m_Vip;
    /// <summary>
    /// Number of completed prefab loads; LoadChildObj acts on the second.
    /// </summary>
    int LoadNum;
    public void Init()
    {
        m_curButton = 1;
        m_money = transform.FindChild("RightTop/Gold").GetComponent<UILabel>();
        m_gold = transform.FindChild("RightTop/Money").GetComponent<UILabel>();
        title = transform.FindChild("RightTop");
        left = transform.FindChild("TypeButton");
        right = transform.FindChild("Main");

        m_liveness = transform.FindChild("Main/liveness").GetComponent<LivenessScr>();
        m_Activity = transform.FindChild("Main/ActivityUI").GetComponent<ActivityUI>();
        m_Lottery = transform.FindChild("Main/Lottery").GetComponent<LotteryUI>();
        m_Vip = transform.FindChild("Main/VIP").GetComponent<VIP>();
        // All five buttons share OnClick, which tells them apart by GameObject name, so renaming a
        // button in the prefab stops its branch from running.
        UIEventListener.Get(transform.FindChild("TypeButton/VIPButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("TypeButton/ActivityButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("TypeButton/RewardButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("TypeButton/ActivitysButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("RightTop/goBack").gameObject).onClick += OnClick;
    }
    public override void show()
    {
        // MoveFrom animates each part from the given local offset back to its current position.
        // The top bar drops in from y 90, the main area slides from x 320 and the tab column from
        // x -660, each over 0.2 s after a 0.2 s delay with a spring ease.
        iTween.MoveFrom(title.gameObject, iTween.Hash("y", 90, "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.2f, "delay", 0.2f));
        iTween.MoveFrom(right.gameObject, iTween.Hash("x", 320, "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.2f, "delay", 0.2f));
        iTween.MoveFrom(left.gameObject, iTween.Hash("x", -660, "islocal", true, "easetype", iTween.EaseType.spring, "time", 0.2f, "delay", 0.2f));
        base.show();
        ShowButton();
        ShowMoney();
        // When m_loseGuide is set, the new-player guide is moved to a fixed step and a check
        // message for that step is sent.
        if (NewPlayerGuide.m_loseGuide)
        {
            NewPlayerGuide.curGuide = 2502;
            GameLogical.Guide.GuideCheck2Message v = new GameLogical.Guide.GuideCheck2Message();
            v.guideStep = NewPlayerGuide.curGuide;
            Singleton<NewPlayerGuide>.GetInstance().OnMessage(v);
        }
       
        if (gameGlobal.g_AchieveTips != null)
        {
            gameGlobal.g_AchieveTips.hide();
        }
    }
    public override void hide()
    {
        base.hide();
        // Releases the two assets requested in LoadObject, plus the panel's own "Activitys" entry.
        BundleMgr.Instance.UnloadBundle("Activitys", "LivenessItem");
        BundleMgr.Instance.UnloadBundle("Activity", "Act");
        BundleMgr.Instance.UnloadBundle("Activitys", "Activitys");
    }
    public override void LoadObject()
    {
        // Kept hidden until both prefabs have been stored.
        gameObject.SetActive(false);
        base.LoadObject();

        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        // Both requests share LoadChildObj. The counter, not the name, decides when to initialise,
        // so it does not matter which request completes second.
        LoadUIData liveness = new LoadUIData();
        liveness.packName = "Activitys";
        liveness.LoadUICallBack = LoadChildObj;
        liveness.name = "LivenessItem";
        BundleMgr.Instance.LoadUI(liveness);

        LoadUIData LoadActiv = new LoadUIData();
        LoadActiv.packName = "Activity";
        LoadActiv.LoadUICallBack = LoadChildObj;
        LoadActiv.name = "Act";
        BundleMgr.Instance.LoadUI(LoadActiv);
    }
    public void LoadChildObj(object ob)
    {
        LoadNum++;
        // Init and show need both prefabs stored, so they run only on the second callback; the
        // first callback only stores its object.
        if (LoadNum == 2)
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

    /// <summary>
    /// Each tab has three state children: RoundButton is visible when the tab is unselected, and
    /// Select and SharpSelect are visible when it is selected. This puts all four tabs into the
    /// unselected look.
    /// </summary>
    private void HideButton()
    {
        transform.FindChild("TypeButton/VIPButton/RoundButton").gameObject.SetActive(true);
        transform.FindChild("TypeButton/VIPButton/Select").gameObject.SetActive(false);
        transform.FindChild("TypeButton/VIPButton/SharpSelect").gameObject.SetActive(false);
        transform.FindChild("TypeButton/ActivityButton/RoundButton").gameObject.SetActive(true);
        transform.FindChild("TypeButton/ActivityButton/Select").gameObject.SetActive(false);
        transform.FindChild("TypeButton/ActivityButton/SharpSelect").gameObject.SetActive(false);
        transform.FindChild("TypeButton/RewardButton/RoundButton").gameObject.SetActive(true);
        transform.FindChild("TypeButton/RewardButton/Select").gameObject.SetActive(false);
        transform.FindChild("TypeButton/RewardButton/SharpSelect").gameObject.SetActive(false);
        transform.FindChild("TypeButton/ActivitysButton/RoundButton").gameObject.SetActive(true);
        transform.FindChild("TypeButton/ActivitysButton/Select").gameObject.SetActive(false);
        transform.FindChild("TypeButton/ActivitysButton/SharpSelect").gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示选择按钮
    /// </summary>
    public void ShowButton()
    {
        // Every tab is cleared first, so only one tab ends up highlighted.
        HideButton();
        string path=string.Empty;
        if (m_curButton == (int)EActivity.VIP)
        {
            path = "TypeButton/VIPButton/";
        }
        else if (m_curButton == (int)EActivity.ETin)
        {
            path = "TypeButton/ActivityButton/";
        }
        else if (m_curButton == (int)EActivity.ENumber)
        {
            path = "TypeButton/RewardButton/";
        }
        else if (m_curButton == (int)EActivity.EAnnouncement)
        {
            path = "TypeButton/ActivitysButton/";
            // The activity list is requested from the server every time ShowButton runs with this
            // tab current, including the call from show.
            main.SendNetMessage(BuildingMessageRegister.ACTIVITY_VIEW, null);
        }
        transform.FindChild(path + "RoundButton").gameObject.SetActive(false);
        transform.FindChild(path + "Select").gameObject.SetActive(true);
        transform.FindChild(path + "SharpSelect").gameObject.SetActive(true);
    }
    void OnClick(GameObject go)
    {
        // All sub-panels are hidden first; each branch then prepares only its own panel.
        m_Activity.gameObject.SetActive(false);
        m_Lottery.gameObject.SetActive(false);
        m_liveness.gameObject.SetActive(false);
        m_Vip.gameObject.SetActive(false);
        if (go.name.Equals("VIPButton"))
        {
            m_curButton = (int)EActivity.VIP;
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            gameGlobal.ClickEffect(go);
            // The VIP panel is initialised locally and its data is requested from the server.
            m_Vip.Inist();
            main.SendNetMessage(BuildingMessageRegister.VIP_VIEW, null);
        }
        else if (go.name.Equals("ActivityButton"))
        {
            m_curButton = (int)EActivity.ETin;
            m_liveness.Init();
            m_liveness.show();
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            gameGlobal.ClickEffect(go);
        }
        else if(go.name.Equals("RewardButton"))
        {
            m_curButton = (int)EActivity.ENumber;
            m_Lottery.Init();
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            gameGlobal.ClickEffect(go);
        }
        else if (go.name.Equals("ActivitysButton"))
        {
            m_curButton = (int)EActivity.EAnnouncement;
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            gameGlobal.ClickEffect(go);
        }
        else if (go.name.Equals("goBack"))
        {
            // Going back leaves m_curButton unchanged, so the same tab is highlighted the next
            // time show runs.
            gameGlobal.GameMainShow();
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
            gameGlobal.ClickEffect(go);
        }
        // Redraws the highlights, and for announcements sends the request, after the tab state has
        // changed.
        ShowButton();
    
    }
    /// <summary>
    /// 显示数值
    /// </summary>
    public void ShowMoney()
    {
        // Values are read from GameDataCenter.playerData at call time. show calls this each time
        // the panel opens, so later changes need another call to appear.
        m_money.text = Singleton<GameDataCenter>.GetInstance().playerData.money.ToString();
        m_gold.text = Singleton<GameDataCenter>.GetInstance().playerData.gold.ToString();
    }
}
