/*
 * Builds and runs the end-of-battle result screen for PVE/carbon, event and PVP results.
 * LoadObject requests five assets, and LoadChildObj counts their callbacks. Once all five are in,
 * it runs Init, which looks up the panel's child transforms and wires the buttons, and then Show.
 * Show picks ShowPveResult, ShowEventResult or ShowPvPResult from m_resultData.m_type in
 * GameDataCenter; each fills labels and star sprites, starts the ResultEffect and chains iTween
 * animations, with the exp bar stepped level by level through ExpBarMove. The buttons stay hidden
 * until an InvokeAction timer calls CanClick. OnClick then tears the level down and routes to the
 * next screen by result type, and hide unloads the bundles LoadObject used.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameLevel;
using GameLogical.GameEnitity;
using AppUtility;
using MGResouce;
using MuscClip;
using common;

/// <summary>
/// 系ｻﾕｽ盖・UI
/// </summary>
public class ResultUI : UIBass
{
    //胜利或失败图标
    public UISprite m_result;
    //星星Tran
    public Transform m_starTran;
    //PVE副本二级界面
    public Transform m_pveTran;
    //事件二级界面
    public Transform m_eventTran;
    //金钱和EXP二级界面
    public Transform m_goldExp;
    //Exp界面
    public Transform m_Exp;

    //玩家的Exp
    public UILabel m_playerExp;
    //玩家获取的金币数
    public UILabel m_money;
    //进入服务事件的排名
    public UILabel m_rank;
    //进入服务器的排名二级界面
    private Transform m_RankTran;
    //进入服务器的掉血量二级界面
    private Transform m_HurtTran;

    //进入服务器的玩家的掉血量
    public UILabel m_blood;
    //物品格子图片
    public UISprite[] m_rewardArr;
    
    public Transform women;

    //是否上主界面引导装备界面
    public bool isGuideEqui = false;

    //PVP模式二级界面
    public Transform m_pvpTran;
    //PVP模式排名
    public UILabel m_pvpRank;
    //PVP模式排名区间
    public UILabel m_pvpRankRange;
    //PVP上涨或下降标示
    public UISprite m_pvpUp;
    //PVP排名级别界面
    public Transform m_rankTran;

    /// <summary>
    /// Level bar root. Init hides it. ShowPveResult places it at a fixed local position and then
    /// animates it in with iTween.MoveFrom, starting from x -878.9.
    /// </summary>
    private Transform LVBar;
    private UILabel lv;
    /// <summary>
    /// Bar fill, driven through localScale.x on a 0 to 200 scale. A value of 200 is a full level,
    /// and other values come from exp / maxExp * 200.
    /// </summary>
    private UISprite expBar;

    /// <summary>
    /// Containers for the PVE reward slots. Init and Show reset them to the origin, and
    /// ShowPveResult slides them in from x 900.
    /// </summary>
    private GameObject itemFrame;
    private GameObject petFrame;

    /// <summary>
    /// Close button. OnClick checks the sender's name only against againBtn, so any other sender,
    /// this one included, takes the leave path. Update also passes it when Escape is pressed.
    /// </summary>
    private GameObject blink;
    /// <summary>
    /// Retry button. CanClick shows it only for PVE results when the player level is above 3.
    /// </summary>
    private Transform againBtn;

    /// <summary>
    /// Panel of shortcut buttons (build, equip, hero, Pet, buyPet) handled by Click. Each Show
    /// method decides whether it stays visible.
    /// </summary>
    private Transform failPanel;

    /// <summary>
    /// Seconds for each exp bar tween, both the full-level fills and the final partial fill.
    /// </summary>
    private float moveTime = 1f;
    /// <summary>
    /// Bundle and asset name of the character figure chosen in LoadObject. hide unloads the same
    /// name, so it must keep its value until then. This field hides the inherited Object.name, so
    /// inside this class name means this string, not the GameObject's name.
    /// </summary>
    private string name;
    /// <summary>
    /// Count of LoadChildObj callbacks; the fifth one triggers Init and Show.
    /// </summary>
    private int LoadNum = 0;

    /// <summary>
    /// Level-ups still left to animate. It is set to the level gain, then decremented once after
    /// each tween is queued, so ExpBarMove can tell whether another full fill follows.
    /// </summary>
    private int expTime;
    /// <summary>
    /// Final bar scale for the new level: exp / maxExp * 200, truncated to int.
    /// </summary>
    private int endExp;

    public override void LoadObject()
    {
        // Queues five asynchronous loads, all reporting to LoadChildObj. Four are effect assets
        // from the resulteffect pack, and one is a character figure whose pack and asset names are
        // both picked from playerData.figureurl.
        base.LoadObject();

        // m_objList receives every loaded object in LoadChildObj, so it must exist before any
        // callback can arrive.
        if(m_objList == null)
            m_objList = new Dictionary<string, Object>();

        LoadUIData lineData = new LoadUIData();
        lineData.packName = "resulteffect";
        lineData.LoadUICallBack = LoadChildObj;
        lineData.name = "LineEffect";
        BundleMgr.Instance.LoadUI(lineData);

        LoadUIData starData = new LoadUIData();
        starData.packName = "resulteffect";
        starData.LoadUICallBack = LoadChildObj;
        starData.name = "StarEffect";
        BundleMgr.Instance.LoadUI(starData);

        //胜利或者失败的特效
        LoadUIData winData = new LoadUIData("resulteffect", "win", "win", LoadChildObj);
        BundleMgr.Instance.LoadUI(winData);
        //胜利获得的星星特效
        LoadUIData data = new LoadUIData("resulteffect", "ResultStarEffect", "ResultStarEffect", LoadChildObj);
        BundleMgr.Instance.LoadUI(data);
        //人物形象
        if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11001)
            name = "152017s";
        if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11002)
            name = "152018s";
        if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11003)
            name = "152019s";
        if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11004)
            name = "152020s";
        if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11005)
            name = "152021s";
        if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11006)
            name = "152022s";
        // If figureurl matches none of the six values, name is left unchanged, so the figure
        // request uses whatever name already holds (null on a first load).
        LoadUIData womenData = new LoadUIData(name, name, name, LoadChildObj);
        BundleMgr.Instance.LoadUI(womenData);
    }

    public void LoadChildObj(object ob)
    {
        // Callback for every LoadUI request from LoadObject. Each call stores the loaded object
        // under its LoadUIData.name. Init and Show run only on the call that brings LoadNum to
        // exactly 5, so the screen is built after all five assets are present, in whatever order
        // they arrive. Dictionary.Add throws on a repeated key, so the five names must differ.
        LoadUIData obtemp = (LoadUIData)ob;
        LoadNum++;

        if (LoadNum == 5)
        {
            // Stored before Init so the last asset is also in m_objList when the screen is built.
            m_objList.Add(obtemp.name, obtemp.ob as GameObject);

            Init();
            Show();
        }
        else
        {
            m_objList.Add(obtemp.name, obtemp.ob as GameObject);
        }
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    public void Init()
    {
        // Init must run before Show and the Show methods, because they use every transform, label
        // and sprite resolved here. A wrong path makes Find return null, and the chained
        // GetComponent call then throws.
        m_result = transform.Find("RightPanel/resultpar/result").GetComponent<UISprite>();
        m_starTran = this.transform.Find("RightPanel/star");
        m_pveTran = this.transform.Find("RightPanel/PVE");
        // event sits directly under the root, not under RightPanel like the other sub-panels.
        m_eventTran = this.transform.FindChild("event");
        m_pvpTran = this.transform.Find("RightPanel/pvp");

        m_playerExp = this.transform.Find("RightPanel/Exp/playerExp").GetComponent<UILabel>();
        m_goldExp = this.transform.FindChild("RightPanel/GoldExp");
        m_Exp = this.transform.FindChild("RightPanel/Exp");
        m_money = this.transform.Find("RightPanel/GoldExp/playerMoney").GetComponent<UILabel>();

        // OutRank and OutHurt are the two event sub-panels that ShowEventResult slides in
        // separately.
        m_RankTran = m_eventTran.FindChild("OutRank");
        m_HurtTran = m_eventTran.FindChild("OutHurt");
        m_rank = m_eventTran.FindChild("OutRank/rank").GetComponent<UILabel>();
        m_blood = m_eventTran.FindChild("OutHurt/blood").GetComponent<UILabel>();

        lv = transform.Find("RightPanel/LVBar/lv").GetComponent<UILabel>();
        expBar = transform.Find("RightPanel/LVBar/lvBar").GetComponent<UISprite>();
        LVBar = transform.Find("RightPanel/LVBar");
        LVBar.gameObject.SetActive(false);

        failPanel = transform.FindChild("FailPanel");
        // Shown by default; each Show path then hides or keeps it.
        failPanel.gameObject.SetActive(true);

        // Both buttons route to OnClick and start hidden. Show hides them again, and CanClick
        // reveals them after the timer.
        blink = this.transform.FindChild("BTN/closeBtn").gameObject;
        UIEventListener.Get(blink).onClick += OnClick;
        againBtn = this.transform.FindChild("BTN/againBtn");
        UIEventListener.Get(againBtn.gameObject).onClick += OnClick;
        againBtn.gameObject.SetActive(false);

        // Six slots shared by index between item icons and the pets placed after them.
        // ShowPveResult destroys whatever is left here before refilling.
        m_rewardArr = new UISprite[6];

        m_pvpRank = m_pvpTran.FindChild("RankObj/rank").GetComponent<UILabel>();
        m_pvpRankRange = m_pvpTran.FindChild("RankObj/rankRange").GetComponent<UILabel>();
        m_pvpUp = m_pvpTran.FindChild("RankObj/up").GetComponent<UISprite>();
        m_rankTran = m_pvpTran.FindChild("RankObj");
        // Publishes this panel's ResultEffect through the shared result data. The Show methods
        // reach it as m_resultData.resultEffect, so this must happen before Show.
        Singleton<GameDataCenter>.GetInstance().m_resultData.resultEffect = this.GetComponent<ResultEffect>();

        itemFrame = transform.FindChild("RightPanel/PVE/Item").gameObject;
        petFrame = transform.FindChild("RightPanel/PVE/pet").gameObject;

        itemFrame.transform.localPosition = Vector3.zero;
        petFrame.transform.localPosition = Vector3.zero;
        women = this.transform.FindChild("player");
        // Arms the one-time monster invasion check in OnClick, which sets this flag back to false
        // when it fires.
        Singleton<GameDataCenter>.GetInstance().m_resultData.m_bIsMonsterInvasion = true;

        // All five shortcut buttons share Click, which tells them apart by GameObject name. The
        // child names here must match the strings tested in Click.
        UIEventListener.Get(failPanel.FindChild("build").gameObject).onClick += Click;
        UIEventListener.Get(failPanel.FindChild("equip").gameObject).onClick += Click;
        UIEventListener.Get(failPanel.FindChild("hero").gameObject).onClick += Click;
        UIEventListener.Get(failPanel.FindChild("Pet").gameObject).onClick += Click;
        UIEventListener.Get(failPanel.FindChild("buyPet").gameObject).onClick += Click;
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    /// <param name="ob"></param>
    public void OnClick(GameObject ob)
    {
        // Handles both result buttons. The level is destroyed first. againBtn then re-enters the
        // current level task's level; every other sender picks a destination from guide state and
        // m_resultData.m_type. Only paths that do not return early reach the effect cleanup at the
        // end.
        gameGlobal.ClickEffect(ob);

        Singleton<GameLevelMgr>.GetInstance().DestroyLevel();
        //再次挑战
        if (ob.name.Equals("againBtn"))
        {
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            // Sends LEVEL_ENTER for the current task's level id and returns, skipping the effect
            // cleanup below.
            GameLogical.GameLevel.PoinEnter me = new GameLogical.GameLevel.PoinEnter();
            me.pointId = Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.GetLevelId();
            main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.LEVEL_ENTER, me.structToDic());
            return;
        }
        else
        {
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);

            // Set by ShowPveResult after three losses. It sends the player straight to the main
            // screen and returns before the cleanup.
            if (NewPlayerGuide.m_BackMain)
            {
                gameGlobal.GameMainShow();
                return;
            }
            else
            {
                // GetData(2, ...) on the min-level table supplies the level for the equipment
                // guide. The guide fires only when isGuideEqui is set and the player level equals
                // that value exactly, and isGuideEqui is cleared so it runs once.
                MinLevelMoudleData temp = Singleton<fileMgr>.GetInstance().GetData(2, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
                //引导主公开装备系统,导到装备界面
                if (isGuideEqui == true && temp.level == Singleton<GameDataCenter>.GetInstance().playerData.lv)
                {
                    NewPlayerGuide.curGuide = 1100;
                    GameLogical.Guide.GuideCheck2Message me = new GameLogical.Guide.GuideCheck2Message();
                    me.guideStep = NewPlayerGuide.curGuide;
                    Singleton<NewPlayerGuide>.GetInstance().OnMessage(me);
                    isGuideEqui = false;
                }
                //监测是否需要弹出怪物入侵UI
                //一定是主城弹出，能进入本界面表示对应的面板已经销毁
                //PVP不让怪物
                if (Singleton<GameDataCenter>.GetInstance().pveResultData != null && Singleton<GameDataCenter>.GetInstance().pveResultData.openEvent == 1 && Singleton<GameDataCenter>.GetInstance().m_resultData.m_bIsMonsterInvasion == true && Singleton<GameDataCenter>.GetInstance().m_resultData.m_type != ResultType.RESULT_TYPE_EVENT)
                {
                    // The invasion branch needs all four conditions: pve result data present,
                    // openEvent equal to 1, the flag armed by Init still true, and a result type
                    // other than event. Clearing the flag first limits this branch to one run per
                    // Init.
                    Singleton<GameDataCenter>.GetInstance().m_resultData.m_bIsMonsterInvasion = false;
                    // Hides the result UI through the global reference and shows level points. It
                    // then destroys the level again, asks the server for events, and shows the
                    // invasion panel if it exists.
                    gameGlobal.g_LevelResultUI.hide();
                    gameGlobal.gLevelPoints();

                    Singleton<GameLevelMgr>.GetInstance().DestroyLevel();
                    main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.EVENT_VIEW_EVENTS, null);

                    if (gameGlobal.g_MonsterInvasionUI != null)
                        gameGlobal.g_MonsterInvasionUI.showAndAni();
                }
                else
                {
                    //如果前面点击的是副本，则成功后进入主场景
                    if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_PVE)
                    {
                        //请求显示点的信息
                        GameLogical.GameLevel.MapShow me = new GameLogical.GameLevel.MapShow();
                        // g_iLevelPointIndex picks the map from mapList. An index outside mapList
                        // throws before the message is sent.
                        me.mapId = Singleton<GameDataCenter>.GetInstance().mapList[Singleton<GameDataCenter>.GetInstance().g_iLevelPointIndex].ID;
                        main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.POIN_SHOW, me.structToDic());
                        //引导在关关闭节点
                        if (Singleton<GameDataCenter>.GetInstance().task.m_taskTips.IsShowTaskTips())
                        {
                            Singleton<GameDataCenter>.GetInstance().task.m_bShowflag = true;
                        }

                        //设置标示为PVE节点模式
                        Singleton<GameDataCenter>.GetInstance().ShowLevelPointType = 2;
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_CARBON)
                    {
                        //boos副本
                        if (Singleton<GameDataCenter>.GetInstance().CurAtCarBonPoint.type == 3)
                        {
                            // For carbon points of type 3, a nonzero levelData.star sends
                            // SHOW_FUBEN_INFO and returns. With star 0, or any other type, control
                            // falls through to JOIN_FUBEN_INFO for the selected carbon.
                            if(Singleton<GameDataCenter>.GetInstance().levelData.star != 0)
                            {
                                main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.SHOW_FUBEN_INFO, null);
                                return;
                            }
                        }
                        
                        //发送在此挑战的请求
                        Dictionary<string, object> CarbonIdDic = new Dictionary<string, object>();
                        // The carbon sent is carbon[curSelect].ID, so curSelect must be a valid
                        // index into carbon.
                        CarbonIdDic.Add("carbonId", Singleton<GameDataCenter>.GetInstance().carbonData.carbon[Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].ID);
                        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.JOIN_FUBEN_INFO, CarbonIdDic);
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_PVP)
                    {
                        // PVP returns to the page that started the fight: the friend list, chat,
                        // or by default the fight area panel.
                        if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_enterPage == EnterPage.Friend)
                        {
                            Singleton<GameDataCenter>.GetInstance().friendUIShow = true;
                            main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.FRIEND_VIEW_FRIEND, null);
                        }
                        else if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_enterPage == EnterPage.Chat)
                        {
                            // The chat panel loads without a mask, and the guide is re-notified
                            // with its current step.
                            LoadUIData chatUI = new LoadUIData("ChatPanel", "ChatPanel", "ChatUI", gameGlobal.ShowChatUI);
                            chatUI.isMask = false;
                            BundleMgr.Instance.LoadUI(chatUI);

                            GameLogical.Guide.GuideCheck2Message me = new GameLogical.Guide.GuideCheck2Message();
                            me.guideStep = NewPlayerGuide.curGuide;
                            Singleton<NewPlayerGuide>.GetInstance().OnMessage(me);
                        }
                        else
                        {
                            // Reuses the fight area panel when one already exists; otherwise it is
                            // loaded.
                            if (gameGlobal.g_fightAreaPanel != null)
                            {
                                gameGlobal.g_fightAreaPanel.BaseShow();
                            }
                            else
                            {
                                LoadUIData data = new LoadUIData("FightAreaPanel", "FightAreaPanel", "FightAreaPanel", gameGlobal.ShowFightAreaPanel);
                                BundleMgr.Instance.LoadUI(data);
                            }
                        }
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_EVENT)
                    {
                        // A current map with ID 0 returns to the main screen. Any other map goes
                        // back to its level points in PVE point mode.
                        if (Singleton<GameDataCenter>.GetInstance().curMap.ID == 0)
                        {
                            //返回到主界面
                            gameGlobal.GameMainShow();
                        }
                        else
                        {
                            gameGlobal.gLevelPoints();
                            //设置标示为PVE节点模式
                            Singleton<GameDataCenter>.GetInstance().ShowLevelPointType = 2;
                        }
                    }
                }
            }
        }

        //删除特效
        for (int i = 0; i < 3; i++)
        {
            // The loop runs three times so that up to three ResultStarEffect objects sharing one
            // name are removed, since Find returns the first match. Destroy takes effect only at
            // the end of the frame, so each object is detached from its parent first; otherwise
            // every iteration would find the same object again.
            if (transform.FindChild("RightPanel/star/ResultStarEffect") != null)
            {
                Transform tempTran = transform.FindChild("RightPanel/star/ResultStarEffect");
                tempTran.transform.parent = null;
                Destroy(tempTran.gameObject);
            }
        }

        // win and LineEffect are removed the same way, each detached before Destroy so a later
        // Find in this frame does not see it.
        if (transform.FindChild("RightPanel/win") != null)
        {
            Transform tempTran = transform.FindChild("RightPanel/win");
            tempTran.transform.parent = null;
            Destroy(tempTran.gameObject);
        }

        if (transform.FindChild("RightPanel/LineEffect") != null)
        {
            Transform tempTran = transform.FindChild("RightPanel/LineEffect");
            tempTran.transform.parent = null;
            Destroy(tempTran.gameObject);
        }
    }
    
    public void Update()
    {
        // Runs every frame. For PVE results it raises m_resultData.exp by one per frame until it
        // reaches pvpResult.exp; going from 40 to 55 takes 15 frames. Escape acts like the close
        // button whether or not that button is shown yet.
        if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_PVE && Singleton<GameDataCenter>.GetInstance().m_resultData.exp < Singleton<GameDataCenter>.GetInstance().pvpResult.exp)
        {
            Singleton<GameDataCenter>.GetInstance().m_resultData.exp++;
        }

        if(Input.GetKeyDown(KeyCode.Escape))
           OnClick(blink);
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    public void Show()
    {
        //各界面默认先隐藏
        m_pveTran.gameObject.SetActive(false);
        m_eventTran.gameObject.SetActive(false);
        m_pvpTran.gameObject.SetActive(false);

        // Show resets shared state first: sub-panels hidden, reward frames back at the origin,
        // buttons hidden. It then calls show() and branches on the result type.
        petFrame.transform.localPosition = new Vector3(0,0,0);
        itemFrame.transform.localPosition = new Vector3(0, 0, 0);

        // show() is the UIBass method, distinct from this Show; only the case differs.
        show();
        //关闭按钮
        blink.gameObject.SetActive(false);
        againBtn.gameObject.SetActive(false);

        // Adds a new InvokeAction on each Show, which calls CanClick after 3.5 seconds to reveal
        // the close button. ShowPveResult sets a new time on the first InvokeAction it finds for
        // each dropped pet.
        gameObject.AddComponent<InvokeAction>().SetTime(3.5f, CanClick);

        //战斗中按钮隐藏
        if (gameGlobal.g_fightSceneUI != null && gameGlobal.g_fightSceneUI.m_passButtonTran != null)
        {
            // Hides the fight scene's pass button when that UI and its button still exist.
            gameGlobal.g_fightSceneUI.m_passButtonTran.gameObject.SetActive(false);
        }

        // PVE and carbon share one layout. A type matching none of the three branches gets only
        // the reset above.
        if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_PVE
            || Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_CARBON)
        {
            ShowPveResult();
        }
        //显示事件界面
        else if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_EVENT)
        {
            // Event results destroy the level here; PVE and PVP destroy it inside their own Show
            // methods.
            Singleton<GameLevelMgr>.GetInstance().DestroyLevel();
            ShowEventResult();
        }
        //竞技场
        else if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_PVP)
        {
            ShowPvPResult();
        }
    }

    /// <summary>
    /// 显示PvE的界面
    /// </summary>
    public void ShowPveResult()
    {
        // Fills the PVE/carbon layout in one pass: result sprite and stars, gold and exp labels,
        // reward slots (items, then pets), slide-in tweens, the fail shortcuts, the level bar
        // animation and the three-loss guide. It reads pveResultData throughout, so that data must
        // be set before Show. Every child of m_starTran is expected to carry a UISprite.
        Singleton<GameLevelMgr>.GetInstance().DestroyLevel();

        MinLevelMoudleData minData = (MinLevelMoudleData)(Singleton<fileMgr>.GetInstance().GetData(29, CsvType.CSV_TYPE_MINLEVEL));
        // The PVE panel is shown only when the player level reaches the value from min-level entry
        // 29. Below that, the slots are still filled under an inactive parent.
        if (Singleton<GameDataCenter>.GetInstance().playerData.lv >= minData.level)
            m_pveTran.gameObject.SetActive(true);
        //胜利或者失败把效果倒序
        if (Singleton<GameDataCenter>.GetInstance().pveResultData.starAssess == 0)
        {
            // starAssess 0 takes the losing path: sprite UI_jiesuan_002, the UI_lose clip, every
            // star set to UI_jiesuan_007, and the effect started with false and 0 stars.
            m_result.spriteName = "UI_jiesuan_002";
            Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_lose");

            for (int i = 0; i < m_starTran.childCount; i++)
            {
                UISprite sprite = m_starTran.GetChild(i).GetComponent<UISprite>();
                sprite.spriteName = "UI_jiesuan_007";
            }

            Singleton<GameDataCenter>.GetInstance().m_resultData.resultEffect.StartResultEffect(false, 0);
        }
        else
        {
            m_result.spriteName = "UI_jiesuan_001";
            Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_win");

            // Stars light from the first child on. With starAssess 2 and three children, children
            // 0 and 1 get UI_jiesuan_006 and child 2 gets UI_jiesuan_007, because starCount
            // reaches 0 after two children.
            int starCount = Singleton<GameDataCenter>.GetInstance().pveResultData.starAssess;

            for (int i = 0; i < m_starTran.childCount; i++)
            {
                UISprite sprite = m_starTran.GetChild(i).GetComponent<UISprite>();
                if (starCount > 0)
                {
                    sprite.spriteName = "UI_jiesuan_006";
                }
                else
                {
                    sprite.spriteName = "UI_jiesuan_007";
                }
                starCount--;
            }
            Singleton<GameDataCenter>.GetInstance().m_resultData.resultEffect.StartResultEffect(true, Singleton<GameDataCenter>.GetInstance().pveResultData.starAssess);
        }

        //显示Exp
        m_playerExp.text = Singleton<GameDataCenter>.GetInstance().pveResultData.rewardPlayeExp.ToString();
        //显示奖励金币大
        m_money.text = Singleton<GameDataCenter>.GetInstance().pveResultData.rewardGold.ToString();

        //需要判断特殊点的特显示
        //只打了一相配关卡
        if (Singleton<GameDataCenter>.GetInstance().pveResultData.fightCount == 1)
        {
            //取消吧桥梁出现,只做播放
            LevelItem.isAppearRoad = 1;
        }
        //清除之前的物品
        for (int i = 0; i < 6; i++)
        {
            // Destroys icons left from an earlier Show so repeated calls do not stack icons in the
            // slots.
            if (m_rewardArr[i] != null)
            {
                Object.Destroy(m_rewardArr[i].gameObject);
                m_rewardArr[i] = null;
            }
        }

        //隐藏宠物的边框
        for (int i = 0; i < 3; i++)
        {
            // Each slot ItemN holds a border child named Item(N+1), for example Item0/Item1. The
            // first three borders are reset to LockBorder before filling.
            UISprite sprite = transform.FindChild("RightPanel/PVE/Item/Item" + i.ToString() + "/Item" + (i + 1).ToString()).GetComponent<UISprite>();
            sprite.spriteName = "LockBorder";
        }

        //显示物品奖励
        List<int> itemIdList = Singleton<GameDataCenter>.GetInstance().pveResultData.dropItemList;

        // More than three drops is only logged; the loop below still tries to fill every entry.
        if (itemIdList.Count > 3)
            Singleton<debug>.GetInstance().Error(Singleton<GameDataCenter>.GetInstance().pveResultData.pointConfigId + "Result dropItemList count :" + itemIdList.Count);

        // Items take slots Item0 upward in drop order. A slot path that does not exist makes
        // FindChild return null, and the next access throws.
        for (int i = 0; i < itemIdList.Count; i++)
        {
            transform.FindChild("RightPanel/PVE/Item/Item" + i.ToString()).gameObject.SetActive(true);

            UIAtlas tempatlas = null;
            string spriteName = null;
            // g_IconData returns a template plus the atlas and sprite name for the id. The
            // template is cloned, parented into the slot and reset to unit scale at the slot
            // origin.
            GameObject temp = gameGlobal.g_IconData.GetData(IconType.Item, itemIdList[i], out tempatlas, out spriteName);
            GameObject item = Object.Instantiate(temp) as GameObject;
            item.SetActive(true);
            item.transform.parent = transform.FindChild("RightPanel/PVE/Item/Item" + i.ToString());
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 0, 0);

            m_rewardArr[i] = item.transform.FindChild("Sprite").GetComponent<UISprite>();
            m_rewardArr[i].spriteName = spriteName;
            m_rewardArr[i].atlas = tempatlas;
            //设置边框
            ItemMoudleData itemData = (ItemMoudleData)(Singleton<fileMgr>.GetInstance().GetData(itemIdList[i], CsvType.CSV_TYPE_ITEM));
            //先隐藏物品格子的边框
            transform.FindChild("RightPanel/PVE/Item/Item" + i.ToString() + "/Item" + (i + 1).ToString()).gameObject.SetActive(false);
            // The slot's own border is hidden, and the clone's Frame shows the quality colour.
            // Qualities 1 to 5 each have a frame, 6 reuses the frame for 5, and any other value
            // keeps LockBorder.
            UISprite spriteFrame = item.transform.FindChild("Frame").GetComponent<UISprite>();
            spriteFrame.spriteName = "LockBorder";
            switch (itemData.quality)
            {
                case 1: spriteFrame.spriteName = "WriteFram"; break;
                case 2: spriteFrame.spriteName = "GreemFrame"; break;
                case 3: spriteFrame.spriteName = "BlueFrame"; break;
                case 4: spriteFrame.spriteName = "PurpleFrame"; break;
                case 5: spriteFrame.spriteName = "OrangeFrame"; break;
                case 6: spriteFrame.spriteName = "OrangeFrame"; break;
            }
        }

        //剩下的格子隐藏
        for (int i = itemIdList.Count; i < 4; i++)
        {
            // Hides slots from the item count up to Item3; with 1 item, Item1 to Item3 are hidden.
            // The pet loop runs after this and reactivates the slots it fills.
            transform.FindChild("RightPanel/PVE/Item/Item" + i.ToString()).gameObject.SetActive(false);
        }

        // Base delay in seconds for the pet frame tween. It is raised by 1 below when any reward
        // exists.
        float delay = 2.5f;

        List<PetBaseInfoDto> petIdList = Singleton<GameDataCenter>.GetInstance().pveResultData.dropPetList;

        if (petIdList.Count > 3)
            Singleton<debug>.GetInstance().Error(Singleton<GameDataCenter>.GetInstance().pveResultData.pointConfigId + "Result dropPetList count :" + petIdList.Count);

        // Pets continue right after the items. With two items, itemIndex starts at 1, so the first
        // pet lands in Item2 and m_rewardArr[2].
        int itemIndex = itemIdList.Count - 1;

        for (int i = 0; i < petIdList.Count; i++)
        {
            UIAtlas tempatlas = null;
            string spriteName = null;
            GameObject temp = gameGlobal.g_IconData.GetData(IconType.Pet, petIdList[i].petBaseId, out tempatlas, out spriteName);
            GameObject item = Object.Instantiate(temp) as GameObject;
            item.SetActive(true);

            itemIndex++;
            item.name = "CommonPetItem";
            item.transform.parent = transform.FindChild("RightPanel/PVE/Item/Item" + itemIndex.ToString());
            transform.FindChild("RightPanel/PVE/Item/Item" + itemIndex.ToString()).gameObject.SetActive(true);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 0, 0);

            m_rewardArr[itemIndex] = item.transform.FindChild("Mid/petIcon").GetComponent<UISprite>();
            m_rewardArr[itemIndex].atlas = tempatlas;
            m_rewardArr[itemIndex].spriteName = spriteName;
            //设置边框
            //先隐藏物品格子的边框
            transform.FindChild("RightPanel/PVE/Item/Item" + itemIndex.ToString() + "/Item" + (itemIndex + 1).ToString()).gameObject.SetActive(false);
            // Pet frames map qualities 1 to 5. There is no case 6 here, so any other value keeps
            // LockBorder.
            UISprite spriteFrame = item.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
            spriteFrame.gameObject.SetActive(true);
            spriteFrame.spriteName = "LockBorder";
            switch (petIdList[i].quality)
            {
                case 1: spriteFrame.spriteName = "WriteFram"; break;
                case 2: spriteFrame.spriteName = "GreemFrame"; break;
                case 3: spriteFrame.spriteName = "BlueFrame"; break;
                case 4: spriteFrame.spriteName = "PurpleFrame"; break;
                case 5: spriteFrame.spriteName = "OrangeFrame"; break;
            }

            //设置星星
            for (int j = 0; j < 5; j++)
            {
                // Children star1 to star5 are shown for j below starLv. A starLv of 3 shows star1
                // to star3 and hides star4 and star5.
                if (j < petIdList[i].starLv)
                    item.transform.FindChild("Out/Star/star" + (j + 1).ToString()).gameObject.SetActive(true);
                else
                    item.transform.FindChild("Out/Star/star" + (j + 1).ToString()).gameObject.SetActive(false);
            }
            // The level, profession and quality sprites are hidden; the profession and quality
            // sprite names are still set on them.
            item.transform.FindChild("Out/lv").gameObject.SetActive(false);
            UISprite itemSp = item.transform.FindChild("Out/zhiye").GetComponent<UISprite>();
            itemSp.gameObject.SetActive(false);
            //设置职业
            switch (petIdList[i].professionId)
            {
                case 11: itemSp.spriteName = "cike"; break;
                case 12: itemSp.spriteName = "zhanshi"; break;
                case 13: itemSp.spriteName = "fashi"; break;
                case 14: itemSp.spriteName = "deluyi"; break;
            }

            UISprite mySprite = item.transform.FindChild("Out/quality").GetComponent<UISprite>();
            mySprite.gameObject.SetActive(false);
            // The name is quality00 followed by the number; quality 3 gives quality003.
            mySprite.spriteName = "quality00" + petIdList[i].quality;

            // delay is still 2.5 at this point, so each pet sets CanClick on the first
            // InvokeAction to 3.0 seconds.
            gameObject.GetComponent<InvokeAction>().SetTime(delay + 0.5f, CanClick);
        }

        for (int i = 3; i < 6; i++)
        {
            // Pet container slots Item3 to Item5 are always hidden; pets are shown in the item
            // container.
            transform.FindChild("RightPanel/PVE/pet/Item" + i.ToString()).gameObject.SetActive(false);
        }
        //播放动作
        if (itemIdList.Count > 0 || petIdList.Count > 0) { delay += 1f; itemFrame.transform.localPosition = new Vector3(900, -22.88019f, 0); iTween.MoveTo(itemFrame.gameObject, iTween.Hash("x", 46.11041, "time", 1f, "islocal", true, "delay", 2f)); }
        //播放动作
        if (petIdList.Count > 0)
        {
            // Any reward raises delay to 3.5, so the pet frame starts 1.5 seconds after the item
            // frame's 2-second delay. With no items, the pet frame takes the upper y of 90.89 in
            // place of the item frame's y.
            float y = -22.88019f;
            if (itemIdList.Count == 0)
                y = 90.89288f;

            petFrame.transform.localPosition = new Vector3(900, y, 0); iTween.MoveTo(petFrame.gameObject, iTween.Hash("x", 46.1104013f, "time", 1f, "islocal", true, "delay", delay));
        }

        //如果胜利，需要是经验条的动画
        MinLevelMoudleData equipMinLevel = (MinLevelMoudleData)(Singleton<fileMgr>.GetInstance().GetData(28, CsvType.CSV_TYPE_MINLEVEL));
        // The fail shortcuts stay hidden on any win, or while the player is below the level from
        // min-level entry 28. A loss at or above that level shows them, with equip dropped below
        // the entry-2 level.
        if (Singleton<GameDataCenter>.GetInstance().pveResultData.starAssess > 0 || Singleton<GameDataCenter>.GetInstance().playerData.lv < equipMinLevel.level)
        {
            failPanel.gameObject.SetActive(false);
        }
        else
        {
            failPanel.gameObject.SetActive(true);

            equipMinLevel = (MinLevelMoudleData)(Singleton<fileMgr>.GetInstance().GetData(2, CsvType.CSV_TYPE_MINLEVEL));
            if (Singleton<GameDataCenter>.GetInstance().playerData.lv < equipMinLevel.level)
                failPanel.FindChild("equip").gameObject.SetActive(false);
        }

        PlayerDto temp2 = Singleton<GameDataCenter>.GetInstance().playerData;
        //判断升级多少级
        expTime = temp2.lv - Singleton<GameDataCenter>.GetInstance().oldPlayData.lv;
        //算上一级Bar开始的位置
        float sx = (float)Singleton<GameDataCenter>.GetInstance().oldPlayData.exp / Singleton<GameDataCenter>.GetInstance().oldPlayData.maxExp * 200;
        // An empty old bar is bumped to scale 5 so the bar is visible at the start. Old exp 50 of
        // 100 gives sx 100.
        if (sx == 0)
            sx = 5;
        // New exp 30 of 120 gives endExp (int)(0.25 * 200) = 50.
        endExp = (int)((float)temp2.exp / temp2.maxExp * 200);
        expBar.transform.localScale = new Vector3(sx, 1, 0);

        // Placed at its final position; MoveFrom then animates it in from x -878.9 after 0.5
        // seconds.
        LVBar.localPosition = new Vector3(-478.9357f, -400.0244f, -1.19f);
        iTween.MoveFrom(LVBar.gameObject, iTween.Hash("x", -878.9357, "time", 0.5f,"delay",0.5f));

        //到满级
        if (expTime >= 1)
        {
            // Level-ups start from the old level: the bar fills to 200, then ExpBarMove takes
            // over. With old level 5 and new level 7, expTime is 2 and the label starts at 5.
            // After the decrement below, ExpBarMove sees 1.
            lv.text = Singleton<GameDataCenter>.GetInstance().oldPlayData.lv.ToString();

            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", 200, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "ExpBarMove", "oncompletetarget", this.gameObject,"delay",1f));
        }
        else
        {
            // No level gained: the label shows the current level, and the bar scales straight to
            // endExp and ends in FinalMove. A negative level difference also takes this branch.
            lv.text = temp2.lv.ToString();
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", endExp, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "FinalMove", "oncompletetarget", this.gameObject,"delay",1f));
        } 
        
        // Decremented after the tween is queued; ExpBarMove reads the value only when the tween
        // finishes.
        expTime -= 1;

        //金币EXP向左滑动
        m_goldExp.localPosition = new Vector3(700, m_goldExp.localPosition.y, -1);
        m_Exp.localPosition = new Vector3(700, m_Exp.localPosition.y, -1);

        // Gold slides in from x 700 at 0.8 seconds, and exp at 1.5 seconds.
        iTween.MoveTo(m_goldExp.gameObject, iTween.Hash("x", -76.36111f, "islocal", true, "time", 1f, "delay", 0.8f));
        iTween.MoveTo(m_Exp.gameObject, iTween.Hash("x", -74.24475f, "islocal", true, "time", 1f, "delay", 1.5f));

        //玩家失败了3次，就回到场景引导步骤
        if (Singleton<GameDataCenter>.GetInstance().pveResultData.loseCount >= 3)
        {
            // Three or more losses set the guide to step 2500 and set m_BackMain, which later
            // sends OnClick straight to the main screen.
            NewPlayerGuide.m_BackMain = true;
            NewPlayerGuide.m_loseGuide = true;
            NewPlayerGuide.curGuide = 2500;
            GameLogical.Guide.GuideCheck2Message me = new GameLogical.Guide.GuideCheck2Message();
            me.guideStep = NewPlayerGuide.curGuide;
            Singleton<NewPlayerGuide>.GetInstance().OnMessage(me);
        }

        //boss副本提示没星星就退出
        if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_CARBON)
        {
            //轻柔的调整离玩家的位置
            blink.transform.localPosition = new Vector3(0, blink.transform.localPosition.y, 3.5f);
        }
    }

    /// <summary>
    /// 显示在服务器上面的结果
    /// </summary>
    public void ShowEventResult()
    {
        // Fills the event layout from eventResult. The rank and hp labels slide in, stars and
        // effect follow the win value, then gold, exp and the same level bar animation as
        // ShowPveResult, without the LVBar slide.
        m_eventTran.gameObject.SetActive(true);

        m_RankTran.localPosition = new Vector3(700, m_RankTran.localPosition.y, 0);
        m_HurtTran.localPosition = new Vector3(700, m_HurtTran.localPosition.y, 0);
        iTween.MoveTo(m_RankTran.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.6f, "delay", 2f));
        iTween.MoveTo(m_HurtTran.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.6f, "delay", 2.6f));

        // win 0 takes the loss path, where failPanel stays active as Init left it. Any other value
        // is a win: every star child is set to UI_jiesuan_006 and the effect starts with 3 stars.
        // In both cases, children named 11 to 13 under the star root end on UI_jiesuan_007.
        if (Singleton<GameDataCenter>.GetInstance().eventResult.win == 0)
        {
            m_result.spriteName = "UI_jiesuan_002";
            Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_lose");

            for (int i = 11; i <= 13; i++)
            {
                UISprite sprite = this.transform.FindChild("RightPanel/star/" + i).GetComponent<UISprite>();
                sprite.spriteName = "UI_jiesuan_007";
            }

            //设置面板的按钮
            Singleton<GameDataCenter>.GetInstance().m_resultData.resultEffect.StartResultEffect(false, 0);
        }
        else
        {
            failPanel.gameObject.SetActive(false);
			
            m_result.spriteName = "UI_jiesuan_001";
            Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_win");

            for (int i = 0; i < m_starTran.childCount; i++)
            {
                UISprite sprite = m_starTran.GetChild(i).GetComponent<UISprite>();
                sprite.spriteName = "UI_jiesuan_006";
            }

            for (int i = 11; i <= 13; i++)
            {
                UISprite sprite = this.transform.FindChild("RightPanel/star/" + i).GetComponent<UISprite>();
                sprite.spriteName = "UI_jiesuan_007";
            }

            Singleton<GameDataCenter>.GetInstance().m_resultData.resultEffect.StartResultEffect(true, 3); ;
        }

        //显示排名
        m_rank.text = Singleton<GameDataCenter>.GetInstance().eventResult.rank.ToString();
        //显示Hp
        m_blood.text = Singleton<GameDataCenter>.GetInstance().eventResult.hp.ToString();
        //显示玩家Exp
        m_playerExp.text = Singleton<GameDataCenter>.GetInstance().eventResult.rewardPlayeExp.ToString();
        //显示玩家金币数
        m_money.text = Singleton<GameDataCenter>.GetInstance().eventResult.rewardGold.ToString();

        //直接用Exp条进行显示
        PlayerDto temp2 = Singleton<GameDataCenter>.GetInstance().playerData;
        //判断升级多少级
        expTime = temp2.lv - Singleton<GameDataCenter>.GetInstance().oldPlayData.lv;
        //算上一级Bar开始的位置
        float sx = (float)Singleton<GameDataCenter>.GetInstance().oldPlayData.exp / Singleton<GameDataCenter>.GetInstance().oldPlayData.maxExp * 200;
        // Same start rule as ShowPveResult: an old exp of 0 starts the bar at scale 5.
        if (sx == 0)
            sx = 5;
        endExp = (int)((float)temp2.exp / temp2.maxExp * 200);
        expBar.transform.localScale = new Vector3(sx, 1, 0);


        //到满级
        if (expTime >= 1)
        {
            lv.text = Singleton<GameDataCenter>.GetInstance().oldPlayData.lv.ToString();

            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", 200, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "ExpBarMove", "oncompletetarget", this.gameObject,"delay",1f));
        }
        else
        {
            lv.text = temp2.lv.ToString();
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", endExp, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "FinalMove", "oncompletetarget", this.gameObject,"delay",1f));
        } 
        
        expTime -= 1;

        //金币EXP向左滑动
        m_goldExp.localPosition = new Vector3(700, m_goldExp.localPosition.y, 0);
        m_Exp.localPosition = new Vector3(700, m_Exp.localPosition.y, 0);

        iTween.MoveTo(m_goldExp.gameObject, iTween.Hash("x", -76.00f, "islocal", true, "time", 1f, "delay", 0.8f));
        iTween.MoveTo(m_Exp.gameObject, iTween.Hash("x", -74.00f, "islocal", true, "time", 1f, "delay", 1.5f));

        //轻柔的调整离玩家的位置
        blink.transform.localPosition = new Vector3(0, blink.transform.localPosition.y, 3.5f);
    }

    /// <summary>
    /// 显示在服务器上面的结果
    /// </summary>
    public void ShowPvPResult()
    {
        // Fills the PVP layout from pvpResult. win 2 takes the loss visuals, and any other value
        // shows the win sprite with children 1 to 3 lit. The up sprite and fail panel use a
        // separate test on win equal to 1, so a value other than 1 or 2 pairs the win visuals with
        // UI_xiaotubiao_025 and a visible fail panel.
        Singleton<GameLevelMgr>.GetInstance().DestroyLevel();
        failPanel.gameObject.SetActive(false);
        m_pvpTran.gameObject.SetActive(true);

        if (Singleton<GameDataCenter>.GetInstance().pvpResult.win == 2)
        {
            m_result.spriteName = "UI_jiesuan_002";
            Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_lose");

            for (int i = 0; i < m_starTran.childCount; i++)
            {
                UISprite sprite = m_starTran.GetChild(i).GetComponent<UISprite>();
                sprite.spriteName = "UI_jiesuan_007";
            }
            //失败了播放倒序
            Singleton<GameDataCenter>.GetInstance().m_resultData.resultEffect.StartResultEffect(false, 0);
        }
        else
        {
            m_result.spriteName = "UI_jiesuan_001";
            Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_win");

            for (int i = 1; i <= 3; i++)
            {
                UISprite sprite = this.transform.FindChild("RightPanel/star/" + i).GetComponent<UISprite>();
                sprite.spriteName = "UI_jiesuan_006";
            }

            for (int i = 11; i <= 13; i++)
            {
                UISprite sprite = this.transform.FindChild("RightPanel/star/" + i).GetComponent<UISprite>();
                sprite.spriteName = "UI_jiesuan_007";
            }
            Singleton<GameDataCenter>.GetInstance().m_resultData.resultEffect.StartResultEffect(true, 3); ;
        }


        //显示玩家金币数
        m_money.text = Singleton<GameDataCenter>.GetInstance().pvpResult.gold.ToString();
        //显示玩家Exp
        m_playerExp.text = Singleton<GameDataCenter>.GetInstance().pvpResult.exp.ToString();

        m_pvpUp.gameObject.SetActive(true);
        //显示成功或失败
        if (Singleton<GameDataCenter>.GetInstance().pvpResult.win == 1)
        {
            m_pvpUp.spriteName = "UI_xiaotubiao_024";

            failPanel.gameObject.SetActive(false);
        }
        else
        {
            m_pvpUp.spriteName = "UI_xiaotubiao_025";

            failPanel.gameObject.SetActive(true);
            // In the PVP layout the fail panel is moved to local (-197, 96).
            failPanel.gameObject.transform.localPosition = new Vector3(-197, 96, 0);
        }
        //显示当前排名和段位
        m_pvpRank.text = Singleton<GameDataCenter>.GetInstance().pvpResult.curRank.ToString();
        // num fills the rank range label.
        m_pvpRankRange.text = Singleton<GameDataCenter>.GetInstance().pvpResult.num.ToString();


        //金币EXP向左滑动
        m_goldExp.localPosition = new Vector3(700, m_goldExp.localPosition.y, -1);
        m_Exp.localPosition = new Vector3(700, m_Exp.localPosition.y, -1);
        // m_rankTran is RankObj under pvp, distinct from m_RankTran in the event panel. It slides
        // in last, at 2.3 seconds.
        m_rankTran.localPosition = new Vector3(700, 0, -1);

        iTween.MoveTo(m_goldExp.gameObject, iTween.Hash("x", -76.36111f, "islocal", true, "time", 1f, "delay", 0.8f));
        iTween.MoveTo(m_Exp.gameObject, iTween.Hash("x", -74.24475f, "islocal", true, "time", 1f, "delay", 1.5f));
        iTween.MoveTo(m_rankTran.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 1f, "delay", 2.3f));

        //轻柔的调整离玩家的位置
        blink.transform.localPosition = new Vector3(0, blink.transform.localPosition.y, 3.5f);
    }

    /// <summary>
    /// 经验条动画
    /// </summary>
    private void ExpBarMove()
    {
        // Completion callback for each full-bar tween, called by iTween through its method name.
        // The bar restarts at scale 10 and the label rises one level. If expTime is 1 or more
        // another full fill follows; otherwise the bar fills to endExp and ends in FinalMove.
        // Continuing the 5 to 7 example: the first call sees 1, shows 6 and fills again; the
        // second sees 0, shows 7 and fills to endExp.
        expBar.transform.localScale = new Vector3(10, 1, 0);

        if (expTime >= 1)
        {
            // int.Parse reads the label text back, so lv.text must hold a plain integer at this
            // point.
            lv.text = (1+int.Parse(lv.text)).ToString();
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", 200, "time", moveTime, "oncomplete", "ExpBarMove", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
        }
        else
        {
            lv.text = (1 + int.Parse(lv.text)).ToString();
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", endExp, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "FinalMove", "oncompletetarget", this.gameObject));
        }

        expTime -= 1;
    }

    public override void hide()
    {
        // Destroys the scene background, then unloads the four resulteffect assets, the
        // ResultPanel bundle and the figure bundle named by name.
        Singleton<GameLevelMgr>.GetInstance().DestroySceneBG();
        BundleMgr.Instance.UnloadBundle("resulteffect", "LineEffect");
        BundleMgr.Instance.UnloadBundle("resulteffect", "StarEffect");
        BundleMgr.Instance.UnloadBundle("resulteffect", "win");
        BundleMgr.Instance.UnloadBundle("resulteffect", "ResultStarEffect");
        BundleMgr.Instance.UnloadBundle("ResultPanel", "ResultPanel");
        BundleMgr.Instance.UnloadBundle(name, name);

        if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_bIsMonsterInvasion == true)
        {
            //数据引用
            PlayerPackDto playPackDto = Singleton<GameDataCenter>.GetInstance().playerPackDto;
            PVEInfoDto pveResultData = Singleton<GameDataCenter>.GetInstance().pveResultData;
        }

        // Unity's overloaded comparison reports a destroyed GameObject as null, so base.hide is
        // skipped once it is gone.
        if (this.gameObject != null)
            base.hide();
    }

    private void CanClick()
    {
        // Timer target from Show and ShowPveResult. It always reveals the close button. Retry
        // appears only for PVE above level 3; in every other case the close button is moved to x
        // 0.
        blink.gameObject.SetActive(true);

        if (Singleton<GameDataCenter>.GetInstance().m_resultData.m_type == ResultType.RESULT_TYPE_PVE && Singleton<GameDataCenter>.GetInstance().playerData.lv > 3)
        {
            againBtn.gameObject.SetActive(true);
        }
        else
        {
            //轻柔的调整离玩家的位置
            blink.transform.localPosition = new Vector3(0, blink.transform.localPosition.y, 3.5f);
        }
    }

    private void Click(GameObject go)
    {
        // Handles the fail panel shortcuts by sender name. Each name is tested separately, and the
        // level is destroyed before any of them. equip and Pet both go through SelectFirstPet,
        // each with its own petShowPage.
        Singleton<GameLevelMgr>.GetInstance().DestroyLevel();

        if (go.name.Equals("build"))
        {
            LoadUIData data = new LoadUIData();
            data.name = "buildingTower";
            data.packName = "buildingTower";
            data.LoadUICallBack = new LoadUIData.LoadUIObj(gameGlobal.ShowBuildTower);
            BundleMgr.Instance.LoadUI(data);
        }

        if (go.name.Equals("equip"))
        {
            // With no pets, equip returns before any page change, after the level has already been
            // destroyed.
            if (Singleton<GameDataCenter>.GetInstance().petBassList.Count == 0) return;

            Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.EnterEquip;
            SelectPetOKButton.SelectFirstPet();
        }

        if (go.name.Equals("hero"))
        {
            LoadUIData data = new LoadUIData();
            data.name = "NewPlayerUI";
            data.packName = "Playerinfo";
            data.scriptName = "PlayerInfoUI";
            data.LoadUICallBack = new LoadUIData.LoadUIObj(gameGlobal.ShowPlayerUI);
            BundleMgr.Instance.LoadUI(data);
        }

        if (go.name.Equals("Pet"))
        {
            Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.EnterPet;
            SelectPetOKButton.SelectFirstPet();
        }

        if (go.name.Equals("buyPet"))
        {
            gameGlobal.gRecruitPetUI();
        }
    }
}
