/*
 * Runs the game's main hub screen. LoadObject calls Init, which caches labels, sprites and the
 * experience slider by hierarchy path, hooks the listed buttons to the single dispatcher
 * MainUIButtonOnClick, and ends by calling show. show refreshes player stats from GameDataCenter
 * and turns buttons on or off by level thresholds from the min-level CSV, via SetManu. It also
 * moves the new-player guide forward, starts the idle animations, and fills the chat and broadcast
 * rows. MainUIButtonOnClick switches on the clicked object's name to send network messages, load
 * UI bundles or show tips, and in most branches pushes a guide step to NewPlayerGuide. Chat text
 * is laid out by SetChatItem, then ShowStrExpression turns "_000" tokens into spawned icon objects
 * and ShowStrGood turns "/001" and "/002" links into coloured names.
 */
using GameLogical.GameEnitity;
using GameLogical.GameLevel;
using MGResouce;
using MuscClip;
using SDKMGR;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using common;
using GameLogical;
using GameLogical.Guide;
using GameMessgeHandle;
using AppUtility;
/// <summary>
/// Main screen panel built on UIBass. Its state lives partly in these fields and partly in shared
/// statics: NewPlayerGuide's step fields, the gameGlobal panel references and
/// gameGlobal.MainManuInfo. Init must run before show, because show and the click handler use the
/// cached references without null checks.
/// </summary>
public class GameMainUIPanel : UIBass
{
    private bool m_ManuStatic = false;            //主界面按钮显示状态
    public Transform MailInfo;                            //邮箱显示状态
    public Transform FriendInfo;                          //好友按钮显示状态

    private UILabel Momey;                                //金币数量
    private UILabel Token;                                //钻石数量

    private UILabel Name;                                 //玩家名
    private UILabel Lv;                                   //玩家等级
    private UILabel Exp;                                  //玩家经验
    private UILabel VIP;                                  //VIP等级

    private Transform ManuList;                           //主界面按钮

    private UISprite HeadIcon;                           //玩家头像
    private UISlider Level;                              //经验条

    private UILabel CityLv;                               //城市等级条
    private UILabel PetTowerLv;                           //收宠通关次数

    /// <summary>
    /// Latch for OpenLevelShow. Once it is true, later calls only reset the caption and skip the
    /// sprite, tween and mask setup.
    /// </summary>
    private bool isOpenLevel = false;                     //是否开启区域显示
    /// <summary>
    /// Holds the name of the last clicked button. It is written at the start of
    /// MainUIButtonOnClick, before the switch.
    /// </summary>
    private String m_ClickName;
    /// <summary>
    /// Dictionary row 152, reloaded on every click. Its str field is the tip text for City,
    /// 4Achievement, 2Union, WordBoss and PK; City and PK put the required level number in front of
    /// it.
    /// </summary>
    private DictionaryData data;
    /// <summary>
    /// True while a broadcast line is on screen. AddBroadCast returns early while it is set, so
    /// only one system message shows at a time, and Reset clears it and pulls the next queued
    /// message.
    /// </summary>
    private bool isChatint;
    [HideInInspector]
    public int m_GuideEnd = NewPlayerGuide.m_GuideEnd;
    
    /// <summary>
    /// Delay timer for hiding the panel; -1 means stopped. When it is not -1, Update adds frame
    /// time to it and calls base.hide once it reaches 0.1 seconds. show sets it back to -1, which
    /// cancels any pending hide.
    /// </summary>
    private float curTime = -1;   
    /// <summary>
    /// Makes the name, head icon and the first experience values in show run only on the first
    /// display of this panel instance.
    /// </summary>
    private bool isFirst = true;

    /// <summary>
    /// Load entry point. The panel is deactivated before the base load, a full managed garbage
    /// collection runs, then Init caches references and, through its last call, shows the panel.
    /// </summary>
    public override void LoadObject()
    {
        gameObject.SetActive(false);
        base.LoadObject();
        // Forces a blocking collection of the managed heap, so loading this panel pauses for as
        // long as the collection takes.
        GC.Collect();
        Init();
    }

    //设置信息
    public void Init()
    {
        //请求VIP信息
        main.SendNetMessage (BuildingMessageRegister.VIP_VIEW, null);
        // The mail and friend badges start hidden; SetInfo later turns them on when
        // gameGlobal.MainManuInfo contains "Mail" or "Friend".
        MailInfo = transform.FindChild ("Panel/Building/1Mails/MailInfo");
        FriendInfo = transform.FindChild ("Panel/RightPanel/Right/RightManu/3Friends/FriendInfo");
        MailInfo.gameObject.SetActive (false);
        FriendInfo.gameObject.SetActive (false);
        // Every path here must exist in the prefab. A missing child makes FindChild return null,
        // and the chained GetComponent then throws NullReferenceException.
        Name = transform.FindChild("Panel/CharacterSheet/UserNameLabel").GetComponent<UILabel>();
        Token = transform.FindChild("Panel/TokenNum").GetComponent<UILabel>();
        Momey = transform.FindChild("Panel/GoldNum").GetComponent<UILabel>();
        VIP = transform.FindChild("Panel/CharacterSheet/VIPNum").GetComponent<UILabel>();
        Lv = transform.FindChild("Panel/CharacterSheet/RoleLevelLabel").GetComponent<UILabel>();
        Exp = transform.FindChild("Panel/CharacterSheet/Label").GetComponent<UILabel>();
        CityLv = transform.FindChild("Panel/Building/CityLevel").GetComponent<UILabel>();
        PetTowerLv = transform.FindChild("Panel/Building/PetTowerLevel").GetComponent<UILabel>();
        PetTowerLv.gameObject.SetActive(false);
        HeadIcon = transform.FindChild("Panel/CharacterSheet/RoleIcon").GetComponent<UISprite>();
        Level = transform.FindChild("Panel/CharacterSheet/Progress Bar").GetComponent<UISlider>();

        // Parent of the quick-menu buttons. The click dispatcher checks for this parent name to
        // skip the selection-ring effect for its children.
        ManuList = transform.FindChild("Panel/ManuList");

        //设置按钮回调
        UIEventListener.Get (transform.FindChild ("Panel/Setting").gameObject).onClick += MainUIButtonOnClick;        //设置
        UIEventListener.Get (transform.FindChild ("Panel/TopManu/3ActivityAnnouncement").gameObject).onClick +=
            MainUIButtonOnClick;                                        //活动公告
        UIEventListener.Get (transform.FindChild ("Panel/TopManu/1Shop").gameObject).onClick +=
            MainUIButtonOnClick;                                        //商店
        UIEventListener.Get (transform.FindChild ("Panel/TopManu/Gift").gameObject).onClick +=
			MainUIButtonOnClick;                                        //礼包码
        
        UIEventListener.Get (transform.FindChild ("Panel/Building/1Mails").gameObject).onClick +=
            MainUIButtonOnClick;                                        //邮箱
        UIEventListener.Get (transform.FindChild ("Panel/Building/City").gameObject).onClick +=
            MainUIButtonOnClick;                                        //城镇
        UIEventListener.Get (transform.FindChild ("Panel/Building/Fight").gameObject).onClick +=
            MainUIButtonOnClick;                                        //闯关
        UIEventListener.Get (transform.FindChild ("Panel/Building/PetTower").gameObject).onClick +=
            MainUIButtonOnClick;                                        //收宠塔
        UIEventListener.Get (transform.FindChild ("Panel/Building/PK").gameObject).onClick +=
            MainUIButtonOnClick;                                        //PK     
        // This object is named UnderWord, so its clicks land in the UnderWord case of the
        // dispatcher, which shows string 320 as a tip.
        UIEventListener.Get (transform.FindChild ("Panel/Building/UnderWord").gameObject).onClick +=
            MainUIButtonOnClick;                                        //Help 
        // Named Ship, so the dispatcher's Ship case handles it and shows string 320 as a tip.
        UIEventListener.Get (transform.FindChild ("Panel/Building/Ship").gameObject).onClick +=
            MainUIButtonOnClick;                                        //Share

        UIEventListener.Get (transform.FindChild ("Panel/BotPanel/Bot/BotManu/1Package").gameObject).onClick +=
            MainUIButtonOnClick;                                        //背包
        UIEventListener.Get (transform.FindChild ("Panel/BotPanel/Bot/BotManu/5Team").gameObject).onClick +=
            MainUIButtonOnClick;                                        //宠物列表
        UIEventListener.Get (transform.FindChild ("Panel/BotPanel/Bot/BotManu/2StrengthenEquipment").gameObject).onClick +=
            MainUIButtonOnClick;                                        //装备强化
        UIEventListener.Get (transform.FindChild ("Panel/BotPanel/Bot/BotManu/3StrengthenPet").gameObject).onClick +=
            MainUIButtonOnClick;                                        //宠物强化

        UIEventListener.Get (transform.FindChild ("Panel/RightPanel/Right/RightManu/2Union").gameObject).onClick +=
            MainUIButtonOnClick;                                        //公会
        // The handler sits on the SocialContact child, while SetManu shows or hides the parent
        // 3Friends by level.
        UIEventListener.Get (transform.FindChild ("Panel/RightPanel/Right/RightManu/3Friends/SocialContact").gameObject).onClick +=
            MainUIButtonOnClick;                                        //好友
        UIEventListener.Get (transform.FindChild ("Panel/RightPanel/Right/RightManu/4Achievement").gameObject).onClick +=
            MainUIButtonOnClick;                                        //成就
        UIEventListener.Get (transform.FindChild ("Panel/Building/5Ranking").gameObject).onClick +=
            MainUIButtonOnClick;                                        //排行
        UIEventListener.Get (transform.FindChild ("Panel/LeftManu/MonsterInvasion").gameObject).onClick +=
            MainUIButtonOnClick;                                        //怪物入侵
        UIEventListener.Get (transform.FindChild ("Panel/LeftManu/WordBoss").gameObject).onClick +=
            MainUIButtonOnClick;                                        //世界BOSS
        // Chat opens the chat bundle; Menu flips gameGlobal.isshowManu and plays or stops the
        // achievement tips.
        UIEventListener.Get(transform.FindChild("Panel/ChatPanel/Chat").gameObject).onClick += MainUIButtonOnClick;
        UIEventListener.Get(transform.FindChild("Panel/Menu").gameObject).onClick += MainUIButtonOnClick;
        // These names are found under ManuList rather than under the panel root, and each must
        // match a case label in the dispatcher.
        foreach (string manu in new string[] { "2Recharge", "4Lottery", "5LivenessButton", "6Sign", "IllustratedHandbook" })
        {
            UIEventListener.Get(ManuList.FindChild(manu).gameObject).onClick += MainUIButtonOnClick;   //菜单列表
        }

        // Shrinks the new-feature sprite to 1 by 1. OpenLevelShow later sizes it through
        // localScale, for example 86 by 90, rather than through width and height.
        transform.FindChild ("Panel/NewOpen/MoveObj/Open").GetComponent <UISprite >().width = 1;
        transform.FindChild ("Panel/NewOpen/MoveObj/Open").GetComponent <UISprite >().height = 1;

        // Init ends by showing the panel, so the first LoadObject both builds the references and
        // displays the screen.
        show();

    }

    //UI显示
    public override void show()
    {
        //清空战斗后的统计数据
        GameDataCenter.GetInstance().theBeforeSence = 0;
        // The scene background is destroyed here at the start and again at the end of show.
        GameLevelMgr.GetInstance().DestroySceneBG();

        if (gameGlobal.g_LoadingPage != null)
        {
            gameGlobal.g_LoadingPage.hideScene();
        }

        // The base show runs before AddBroadCast and the label writes below.
        base.show();
        // Starts the next queued system broadcast unless one is already playing.
        AddBroadCast();
        // Achievement tips appear only when AchieveFirst is 1 and there is at least one
        // achievement entry. An existing tips panel is shown again; otherwise gAchieveTips is
        // called to create one.
        if (GameDataCenter.GetInstance().AchieveFirst == 1 && GameDataCenter.GetInstance().playerAchieveData.Count > 0)
        {
            if (gameGlobal.g_AchieveTips != null)
            {
                gameGlobal.g_AchieveTips.show();
            }
            else
            {
                gameGlobal.gAchieveTips();
            }
        }
        // Marks the main screen as the page other screens return to.
        GameDataCenter.GetInstance().BackPage = GameDataCenter.IsMainUI.GameMain;
        // Runs on every show, so a level gained while another screen was open unlocks its buttons
        // on return.
        SetManu();
        NewPlayerGuide.m_BackMain = false;
        // Cancels any delayed hide that Update was counting toward.
        curTime = -1;
        // m_Refresh is set by the optional guide branches in the click handler. Once the guide is
        // no longer active, the first show that sees the flag moves curGuide to the end step and
        // clears the flag, so this runs once per flag.
        if (!NewPlayerGuide.isGuide && NewPlayerGuide.m_Refresh)
        {
            NewPlayerGuide.curGuide = m_GuideEnd;
            NewPlayerGuide.m_Refresh = false;
        }
        if (NewPlayerGuide.isGuide)
        {
            // During the guide at web step 0 or 1, any curGuide below 200 is raised to 200 and
            // sent as a GuideCheck2Message. For example, curGuide 150 becomes 200.
            if (NewPlayerGuide.m_Webstep == 0 || NewPlayerGuide.m_Webstep == 1)
            {
                if (NewPlayerGuide.curGuide < 200)
                {
                    NewPlayerGuide.curGuide = 200;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
            }
        }
        // Sends a general guide check when the step is past 200, or when the web step is 2 or
        // more. After the jump above, curGuide is exactly 200 and the web step is 0 or 1, so
        // neither branch fires in that same call.
        if (NewPlayerGuide.isGuide && NewPlayerGuide.curGuide > 200)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }
        else if (NewPlayerGuide.isGuide && NewPlayerGuide.m_Webstep >= 2)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }
        //背包里使用新手礼包后需重新检查礼包是否领取
        if (!NewPlayerGuide.isGuide && NewPlayerGuide.m_CheckPackage == true)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
            // Shows the mail and friend badges again after the package guide check.
            SetInfo();
        }
        // First display only: sets the game state, player name and head icon. The head icon comes
        // from the resource CSV row keyed by playerData.figureurl, drawn from the round icon
        // atlas.
        if (isFirst)
        {
            gameGlobal.g_gameState = GameState.GAME_STATE_MAIN_GAME;
            Name.text = GameDataCenter.GetInstance().playerData.name;
            Exp.text = GameDataCenter.GetInstance().playerData.exp + "/" + GameDataCenter.GetInstance().playerData.maxExp;
            ResourceMoudleData resoucedata = (ResourceMoudleData)fileMgr.GetInstance().GetData(GameDataCenter.GetInstance().playerData.figureurl, CsvType.CSV_TYPE_RESOUCE);
            HeadIcon.atlas = gameGlobal.g_IconData.roundIconAtlas.GetComponent<UIAtlas>();
            HeadIcon.spriteName = resoucedata.headName;

            // Slider fill is exp over maxExp as floats; exp 30 with maxExp 120 gives 0.25. A
            // maxExp of 0 gives a float Infinity or NaN rather than an exception.
            Level.value = (float)GameDataCenter.GetInstance().playerData.exp / (float)GameDataCenter.GetInstance().playerData.maxExp;
            isFirst = false;
        }
        // These lines run on every show, keeping level, currency and experience in step with
        // GameDataCenter.
        Lv.text = GameDataCenter.GetInstance ().playerData.lv.ToString ();
        // Each show resets the VIP label to 0; only SetVip writes the real level from vipDto.
        VIP.text = "0";
        // The Momey label shows playerData.gold and the Token label shows playerData.money;
        // SetData uses the same pairing.
        Momey.text = GameDataCenter.GetInstance ().playerData.gold.ToString ();
        Token.text = GameDataCenter.GetInstance ().playerData.money.ToString ();
        Exp.text = GameDataCenter.GetInstance ().playerData.exp + "/" + GameDataCenter.GetInstance ().playerData.maxExp;
        Level.value = (float)GameDataCenter.GetInstance ().playerData.exp / (float)GameDataCenter.GetInstance ().playerData.maxExp;
        // Starts the main screen background music clip.
        MusicClipMgr.GetInstance().MusicClips("BG_play", null);
        // Building effects use legacy Animation clips by name, while the cloud layers below use
        // Animator states.
        transform.FindChild("Panel/Building/City/CityEffect1/creature").GetComponent<Animation>().Play("LevelCloud");
        transform.FindChild("Panel/Building/1Mails/MailEffect1/creature").GetComponent<Animation>().Play("MailBird");
        transform.FindChild("Panel/Building/Fight/Fightdoor/creature").GetComponent<Animation >().Play("effect");
        transform.FindChild("Panel/Building/Fight/Fightfire1/creature").GetComponent<Animation >().Play("effect");
        transform.FindChild("Panel/Building/Fight/Fightfire2/creature").GetComponent<Animation >().Play("effect");
        transform.FindChild("Panel/Building/UnderWord/Under/creature").GetComponent<Animation >().Play("effect");
        transform.FindChild("Panel/TopCloud1/TopCloud1").GetComponent<Animator>().Play("CloadTop1");
		transform.FindChild("Panel/TopCloud2/TopCloud2").GetComponent<Animator>().Play("CloadTop2");   
        transform.FindChild("Panel/TopCloud3/TopCloud3").GetComponent<Animator>().Play("CloadTop3");
        transform.FindChild("Panel/BotCloud1/BotCloud1").GetComponent<Animator>().Play("CloadTop4");
        transform.FindChild("Panel/BotCloud2/BotCloud2").GetComponent<Animator>().Play("CloadTop5");
        // Fills up to three world chat rows with the newest messages.
        ChatPanel();
        // Resets the current map's ID to 0 whenever a map object exists.
        if (GameDataCenter.GetInstance().curMap != null)
        {
            GameDataCenter.GetInstance().curMap.ID = 0;
        }
        GameLevelMgr.GetInstance().DestroySceneBG();
    }
    /// <summary>
    /// Writes the VIP level from GameDataCenter.vipDto and needs vipDto to be set. Until it is
    /// called after a show, the label keeps the 0 that show wrote.
    /// </summary>
    public void SetVip()
    {
        VIP.text = GameDataCenter.GetInstance().vipDto.lv.ToString(); 
    }
    /// <summary>
    /// Refreshes only the two currency labels, using the same field pairing as show; Sendgift calls
    /// it.
    /// </summary>
    public void SetData()
    {
        Momey.text = GameDataCenter.GetInstance().playerData.gold.ToString();
        Token.text = GameDataCenter.GetInstance().playerData.money.ToString();
    }
    /// <summary>
    /// 设置主界面功能行
    /// </summary>
    private void SetManu()
    {
        // leftHor counts visible bottom-bar buttons and rightHor counts visible right-bar buttons.
        // Both feed the background width formulas at the end.
        int leftHor = 0;
        int rightHor = 0;
        transform.FindChild("Panel/BotPanel/Bot/BotManu/1Package").gameObject.SetActive (true);
        transform.FindChild("Panel/BotPanel/Bot/BotManu/5Team").gameObject.gameObject.SetActive (true);
        transform.FindChild("Panel/BotPanel/Bot/BotManu/3StrengthenPet").gameObject.SetActive (true);
        transform.FindChild("Panel/TopManu/3ActivityAnnouncement").gameObject.SetActive (true);
        // The three bottom buttons switched on above are always counted. The activity announcement
        // sits in the top bar and is not counted.
        leftHor += 3;
        rightHor += 0;
        // Min-level row 2 gates the equipment-strengthening button. The test is inclusive, so a
        // player whose level equals data.level already sees it.
        MinLevelMoudleData data = (MinLevelMoudleData)fileMgr.GetInstance().GetData(2, CsvType.CSV_TYPE_MINLEVEL);
        if (GameDataCenter.GetInstance().playerData.lv >= data.level)
        {
            leftHor++;
        }
        transform.FindChild("Panel/BotPanel/Bot/BotManu/2StrengthenEquipment").gameObject.SetActive (GameDataCenter.GetInstance().playerData.lv >= data.level);

        //公会
        data = (MinLevelMoudleData)fileMgr.GetInstance().GetData(22, CsvType.CSV_TYPE_MINLEVEL);
        // Each right-bar button follows the same pattern: one comparison both adds to rightHor and
        // sets the object's active state, so the count and the visible buttons agree.
        if (GameDataCenter.GetInstance().playerData.lv >= data.level)
        {
            rightHor++;
        }
        transform.FindChild ("Panel/RightPanel/Right/RightManu/2Union").gameObject.gameObject.SetActive (GameDataCenter.GetInstance ().playerData.lv >= data.level);

        //好友
        data = (MinLevelMoudleData)fileMgr.GetInstance().GetData(3, CsvType.CSV_TYPE_MINLEVEL);
        if (GameDataCenter.GetInstance().playerData.lv >= data.level)
        {
            rightHor++;
        }
        transform.FindChild("Panel/RightPanel/Right/RightManu/3Friends").gameObject.SetActive (GameDataCenter.GetInstance().playerData.lv >= data.level);

        //成就
        data = (MinLevelMoudleData)fileMgr.GetInstance().GetData(27, CsvType.CSV_TYPE_MINLEVEL);
        if (GameDataCenter.GetInstance().playerData.lv >= data.level)
        {
            rightHor++;
        }
        transform.FindChild("Panel/RightPanel/Right/RightManu/4Achievement").gameObject.SetActive (GameDataCenter.GetInstance ().playerData.lv >= data.level);

        
        //商店
        data = (MinLevelMoudleData)fileMgr.GetInstance().GetData(8, CsvType.CSV_TYPE_MINLEVEL);
        // The shop is in the top grid, which is repositioned below without any width calculation,
        // so it adds to neither counter.
        transform.FindChild("Panel/TopManu/1Shop").gameObject.SetActive (GameDataCenter.GetInstance().playerData.lv >= data.level);

        // The monster badge is on when at least one event has result 0. The loop only ever
        // switches it on, so any single match wins, and a null or empty list leaves it off.
        if (GameDataCenter.GetInstance().plaryerMonsterEventList != null && GameDataCenter.GetInstance().plaryerMonsterEventList.Count > 0)
        {
            transform.FindChild("Panel/LeftManu/MonsterInvasion/MonsterInfo").gameObject.SetActive(false);
            foreach (EventDto temp in GameDataCenter.GetInstance().plaryerMonsterEventList)
            {
                if (temp.result == 0)
                {
                    transform.FindChild("Panel/LeftManu/MonsterInvasion/MonsterInfo").gameObject.SetActive(true);
                }
            }
        }
        else
        {
            transform.FindChild("Panel/LeftManu/MonsterInvasion/MonsterInfo").gameObject.SetActive(false);
        }
        // The monster invasion button itself is always shown.
        transform.FindChild("Panel/LeftManu/MonsterInvasion").gameObject.SetActive(true);
        //主界面按钮位置校正
        transform.FindChild ("Panel/BotPanel/Bot/BotManu").GetComponent <UIGrid > ().repositionNow = true;
        // Background width is 26 plus 86 per bottom button. Three buttons give 284, and four, once
        // row 2's level is reached, give 370.
        transform.FindChild ("Panel/BotPanel/Bot/bg").GetComponent <UISprite >().width = 26 + 86 * leftHor;
        
        transform.FindChild ("Panel/RightPanel/Right/RightManu").GetComponent <UIGrid > ().repositionNow = true;
        // Background width is 30 plus 90 per right button. All three unlocked gives 300, and none
        // gives 30.
        transform.FindChild ("Panel/RightPanel/Right/bg").GetComponent <UISprite >().width = 30 + 90 * rightHor;

        transform.FindChild ("Panel/TopManu").GetComponent <UIGrid > ().repositionNow = true;
    }

    /// <summary>
    /// Only turns badges on. Clearing happens in the mail and social click cases, which also remove
    /// the word from MainManuInfo so this method will not show the badge again.
    /// </summary>
    public void SetInfo()
    {
        if (gameGlobal.MainManuInfo.Contains ("Mail"))
        {
            MailInfo.gameObject.SetActive(true);
        }
        if (gameGlobal.MainManuInfo.Contains("Friend"))
        {
            FriendInfo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Per-frame work: advances the delayed-hide timer and handles the Escape key.
    /// </summary>
    void Update()
    {
        if (curTime != -1)
        {
            curTime += Time.deltaTime;
        }
        // Uses base.hide rather than this class's hide override, so the selection rings are not
        // removed and the bundle is not unloaded.
        if (curTime >= 0.1f)
        {
            base.hide();
            curTime = -1;
        }
        // Escape opens the quit confirmation only when neither the sign-in panel nor the liveness
        // panel exists. GetKeyDown fires once per press, so each press opens a dialog.
        if (Input.GetKeyDown(KeyCode.Escape) && gameGlobal.g_signIn == null && gameGlobal.g_liveness == null)
        {
            // Confirming sends CLOSE_GAME to the server before quitting the application.
            gameGlobal.g_Show.Show(string.Empty, gameGlobal.GetStr(221), () =>
            {
                main.SendNetMessage(PlayerMessageRegister.CLOSE_GAME, null);
                Application.Quit();
            });
        }
    }
    /// <summary>
    /// Hides the panel, removes the click rings and unloads the GameMainUI bundle.
    /// </summary>
    public override void hide()
    {
        base.hide();
        
        // Destroy only takes effect at the end of the frame, so each ring is first moved out of
        // Panel. Otherwise FindChild would keep returning the same object and the loop would never
        // end.
        while (transform.FindChild("Panel/ChoiceEffect") != null)
        {
            Transform temp = transform.FindChild("Panel/ChoiceEffect");
            temp.parent = null;
            Destroy(temp.gameObject);
        }
        // Unloads the main UI asset bundle; the base hide above runs first.
        MGResouce.BundleMgr.Instance.UnloadBundle("GameMainUI", "GameMainUI");
    }
    /// <summary>
    /// Plain hide without ring removal or bundle unload, for callers that will bring the panel
    /// back.
    /// </summary>
    public void Hide()
    {
        base.hide();
    }
    /// <summary>
    /// Plays the new-feature reveal for ids 3 and 27, the same min-level keys that SetManu uses for
    /// Friends and Achievement.
    /// </summary>
    public void OpenLevelShow(int id)
    {
        Transform temp = transform.FindChild("Panel/NewOpen/MoveObj/Open");
        UISprite sp = transform.FindChild("Panel/NewOpen/MoveObj/Open").GetComponent<UISprite>();
        UILabel label = transform.FindChild("Panel/NewOpen/MoveObj/Label").GetComponent<UILabel>();
        TweenPosition tp = transform.FindChild ("Panel/NewOpen/MoveObj/Open").GetComponent <TweenPosition >();
        // On every call the caption is made transparent and moved back to its tween start
        // position.
        label.alpha = 0;
        label.transform.localPosition = label.gameObject.GetComponent <TweenPosition >().from;
        // Only the first call sets up the reveal. Ids other than 3 and 27 fall through the switch
        // and keep the sprite, scale and tween target already on the object.
        if (!isOpenLevel)
        {
            temp.localPosition = new Vector3(0, 0, -3.1f);
            isOpenLevel = true;
            switch (id)
            {
                case 3:
                    temp.localScale = new Vector3(86, 90, 1);
                    sp.spriteName = "main_002";
                    tp.to =new Vector3 (436, -169, -3.1f);
                    break;
                case 27:
                    temp.localScale = new Vector3 (86, 90, 1);
                    sp.spriteName = "main_029";
                    tp.to = new Vector3 (436, -192, -3.1f);
                    break;
            }
            // temp.parent.parent is NewOpen, so the black mask is a sibling of MoveObj. Its alpha
            // tween fades it in and its collider is enabled so clicks cannot reach the buttons
            // underneath.
            temp.parent.parent.FindChild("MaskPanel/Black").GetComponent<TweenAlpha>().Play(true);
            temp.parent.parent.FindChild("MaskPanel/Black").GetComponent<BoxCollider>().enabled = true;
            // Static flag on OpenLevelEnd recording that the black mask is showing.
            OpenLevelEnd.isBlack = true;
        }
    }
    /// <summary>
    /// Single click handler for every main screen button; it branches on the clicked GameObject's
    /// name.
    /// </summary>
    public void MainUIButtonOnClick (GameObject go)
    {
        m_ClickName = go.name; 
        // Loads the ring prefab on every click, whether or not a ring is spawned.
        GameObject temp = RescourseMgr.GetInstance().GetGameObjectResource("MainManuCircle");
        data = (DictionaryData)fileMgr.GetInstance().GetData(152, CsvType.CSV_TYPE_DICTIONARY);
        // Building buttons and ManuList children get no ring. Other buttons get a ring that shares
        // their parent, or goes under Panel when Panel is the parent. The ring sits at z -3 in
        // front of the button and is renamed ChoiceEffect so hide can find it.
        if (go.name != "City" && go.name != "Fight"
                && go.name != "PetTower" && go.name != "PK"
                && go.name != "UnderWord"
                && go.transform.parent.name != "ManuList")
        {
            GameObject obj = (GameObject)Instantiate(temp);
            if (go.transform.parent.name != "Panel")
            {
                obj.transform.parent = go.transform.parent;
            }
            else
            {
                obj.transform.parent = transform.FindChild("Panel");
            }
            obj.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -3.0f);
            obj.transform.localScale = Vector3.one;
            obj.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
            obj.name = "ChoiceEffect";
        }
        m_ClickName = go.name;
        // Every click plays the button sound, including clicks on unknown names.
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        // A guide pattern repeats across the cases. Outside the guide, curGuide is set to
        // m_GuideEnd and sent as a GuideCheck2Message. On optional guide steps 1200, 1300, 1400,
        // 1700 and 1900 the click instead advances the guide and reports GUIDE_NEXTSTEP to the
        // server. It also strips the step's two digits from m_OptinalStep and sets m_Refresh for
        // show to consume.
        switch (go.name)
        {
            case "1Package":
                main.SendNetMessage(PackageMessageRegister.SHOW_PACK_ITEMS, null);
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break;
            // Opens the friend view, clears the friend badge and removes "Friend" from
            // MainManuInfo so SetInfo leaves it hidden.
            case "SocialContact":
                GameDataCenter.GetInstance().friendUIShow = true;
                main.SendNetMessage(BuildingMessageRegister.FRIEND_VIEW_FRIEND, null);
                FriendInfo.gameObject.SetActive(false);
                if (gameGlobal.MainManuInfo.Contains("Friend"))
                {
                    gameGlobal.MainManuInfo = gameGlobal.MainManuInfo.Replace("Friend", "");
                }
                // The else branch runs whether or not the guide is active, so any step other than
                // 1300 is replaced with m_GuideEnd.
                if (NewPlayerGuide.curGuide == 1300)
                {
                    GuideOneMessage msg = new GuideOneMessage();
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                    // Replace removes every occurrence of the two characters, so "121314" becomes
                    // "1214".
                    NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("13", "");
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("step", 13);
                    main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dic);
                    NewPlayerGuide.m_Refresh = true;
                }
                else
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break;
             // Step 1900 moves to 1901 and is sent as a GuideCheck2Message, not as the
             // GuideOneMessage used by the other optional steps.
             case "5Team":
                GameDataCenter.GetInstance().BeforeShowRecruit = 0;
                main.SendNetMessage(PlayerMessageRegister.FIGHT_SHOW_PET_PACK, null);
                 if (NewPlayerGuide.curGuide == 1900)
                 {
                     NewPlayerGuide.curGuide = 1901;
                     GuideCheck2Message msg = new GuideCheck2Message();
                     msg.guideStep = NewPlayerGuide.curGuide;
                     NewPlayerGuide.GetInstance().OnMessage(msg);
                     NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("19", "");
                     Dictionary<string, object> dic = new Dictionary<string, object>();
                     dic.Add("step", 19);
                     main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dic);
                     NewPlayerGuide.m_Refresh = true;
                 }
                 else if (!NewPlayerGuide.isGuide)
                 {
                     NewPlayerGuide.curGuide = m_GuideEnd;
                     GuideCheck2Message msg = new GuideCheck2Message();
                     msg.guideStep = NewPlayerGuide.curGuide;
                     NewPlayerGuide.GetInstance().OnMessage(msg);
                 }
                 if (gameGlobal.g_AchieveTips != null)
                 {
                     gameGlobal.g_AchieveTips.hide();
                 }
                 break;
            case "Chat":
                // Loads the chat bundle without a mask and always ends the guide, even while it is
                // active.
                MGResouce.LoadUIData ui = new LoadUIData("ChatPanel", "ChatPanel", "ChatUI", gameGlobal.ShowChatUI);
                ui.isMask = false;
                MGResouce.BundleMgr.Instance.LoadUI(ui);
                NewPlayerGuide.curGuide = m_GuideEnd;
                GuideCheck2Message msg2 = new GuideCheck2Message();
                msg2.guideStep = NewPlayerGuide.curGuide;
                NewPlayerGuide.GetInstance().OnMessage(msg2);
                break;
            case "City":
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                // The city needs the level in min-level row 33. Below it, the tip shows the level
                // followed by row 152's text; a required level of 15 puts "15" in front of the
                // string.
                MinLevelMoudleData data2 = (MinLevelMoudleData)fileMgr.GetInstance().GetData(33, CsvType.CSV_TYPE_MINLEVEL);
                if (GameDataCenter.GetInstance().playerData.lv >= data2.level)
                {
                    main.SendNetMessage(PlayerMessageRegister.SHOW_FUBEN_INFO, null);
                    if (gameGlobal.g_AchieveTips != null)
                    {
                        gameGlobal.g_AchieveTips.hide();
                    }
                }
                else
                {
                    gameGlobal.g_tipOneButtom.Show(data2.level.ToString()+data.str ); 
                }
                break;
            case "3ActivityAnnouncement":
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                gameGlobal.gActivitys();
                break;
            case "Fight":
                main.SendNetMessage(LevelMessageRegister.MAP_SHOW, null);
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                break;
            case "4Achievement":
                // Checks row 27 again, the same row SetManu uses to hide this button. Below the
                // level, the tip shows row 152's text without the level number.
                MinLevelMoudleData level2 = (MinLevelMoudleData)fileMgr.GetInstance().GetData(27, CsvType.CSV_TYPE_MINLEVEL);
                if (GameDataCenter.GetInstance().playerData.lv >= level2.level)
                {
                    main.SendNetMessage(GameMessgeHandle.AchieveMessageRegister.ACHIEVE_SHOW_ACHIEVE, null);
                    if (gameGlobal.g_AchieveTips != null)
                    {
                        gameGlobal.g_AchieveTips.hide();
                    }
                }
                else
                {
                    gameGlobal.g_tipOneButtom.Show(data.str ); 
                }
                // Step 1200 advances whether or not the level check passed.
                if (NewPlayerGuide.curGuide == 1200)
                {
                    GuideOneMessage msg = new GuideOneMessage();
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                    NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("12", "");
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("step", 12);
                    main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dic);
                    NewPlayerGuide.m_Refresh = true;
                }
                else
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                break;
            case "Help":
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(320)); 
                break;
            case "IllustratedHandbook":
                main.SendNetMessage(BuildingMessageRegister.COMMON_VIEW_LIGHT, null);
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break;
            // Requests ranking type 1 for the current player. Step 1800 only sends a
            // GuideOneMessage, without GUIDE_NEXTSTEP, m_OptinalStep or m_Refresh.
            case "5Ranking":
                Dictionary<string, object> map = new Dictionary<string, object>();
                map.Add("playerId", GameDataCenter.GetInstance().playerData.playerId);
                map.Add("type", 1);
                main.SendNetMessage(PlayerMessageRegister.COMMON_RANK, map);
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                if (NewPlayerGuide.curGuide == 1800)
                {
                    GuideOneMessage msg = new GuideOneMessage();
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                else
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                break;
            case "6Auction":
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(320));
                break; 
            // Opens the mail view, hides the mail badge and removes "Mail" from MainManuInfo so
            // SetInfo will not turn the badge back on.
            case "1Mails":
                main.SendNetMessage(BuildingMessageRegister.MAIL_VIEW, null);
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                MailInfo.gameObject.SetActive(false);
                if (gameGlobal.MainManuInfo.Contains("Mail"))
                {
                    gameGlobal.MainManuInfo = gameGlobal.MainManuInfo.Replace("Mail", "");
                }
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if ((gameGlobal.g_AchieveTips != null) && (gameGlobal.g_AchieveTips != null))
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break; 
            case "2StrengthenEquipment":
                // With no pets, the click returns at once and skips the guide update and the tip
                // hiding.
                if (GameDataCenter.GetInstance().petBassList.Count == 0)
                {
                    return;
                }
                // petShowPage tells the pet selection which page to open after SelectFirstPet,
                // here the equipment page; the 3StrengthenPet case sets the pet page instead.
                GameDataCenter.GetInstance().petShowPage = GameDataCenter.ShowPageType.EnterEquip;
                SelectPetOKButton.SelectFirstPet();
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if ((gameGlobal.g_AchieveTips != null) && (gameGlobal.g_AchieveTips != null))
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break; 
            case "3StrengthenPet":
                if (GameDataCenter.GetInstance().petBassList.Count == 0)
                {
                    return;
                }
                GameDataCenter.GetInstance().petShowPage = GameDataCenter.ShowPageType.EnterPet;
                SelectPetOKButton.SelectFirstPet();
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break; 
            // The guild button shows only row 152's text here, even though SetManu gates its
            // visibility by level.
            case "2Union":
                gameGlobal.g_tipOneButtom.Show(data.str ); 
                break;
            // Requests the event list and opens the monster invasion UI, with the same
            // optional-step handling for 1400.
            case "MonsterInvasion":
                main.SendNetMessage(LevelMessageRegister.EVENT_VIEW_EVENTS, null);
                if (NewPlayerGuide.curGuide == 1400)
                {
                    GuideOneMessage msg = new GuideOneMessage();
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                    NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("14", "");
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("step", 14);
                    main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dic);
                    NewPlayerGuide.m_Refresh = true;
                }
                else
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                gameGlobal.gMonsterInvasionUI();
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break; 
            case "WordBoss":
                gameGlobal.g_tipOneButtom.Show(data.str ); 
                break;
            case "PetTower":
                gameGlobal.gRecruitPetUI();
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break;
            case "PK":
                // PK needs the level in min-level row 10. The guide only advances when that level
                // is met, and the failure tip has the same level-plus-text form as City.
                MinLevelMoudleData data2III = (MinLevelMoudleData)fileMgr.GetInstance().GetData(10, CsvType.CSV_TYPE_MINLEVEL);

                if (GameDataCenter.GetInstance().playerData.lv >= data2III.level)
                {
                    LoadUIData uif = new LoadUIData("FightAreaPanel", "FightAreaPanel", "FightAreaPanel", gameGlobal.ShowFightAreaPanel);
                    MGResouce.BundleMgr.Instance.LoadUI(uif);
                    if (NewPlayerGuide.curGuide == 1700)
                    {
                        GuideOneMessage msg = new GuideOneMessage();
                        NewPlayerGuide.GetInstance().OnMessage(msg);
                        NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("17", "");
                        Dictionary<string, object> dic = new Dictionary<string, object>();
                        dic.Add("step", 17);
                        main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dic);
                        NewPlayerGuide.m_Refresh = true;
                    }
                    else
                    {
                        NewPlayerGuide.curGuide = m_GuideEnd;
                        GuideCheck2Message msg = new GuideCheck2Message();
                        msg.guideStep = NewPlayerGuide.curGuide;
                        NewPlayerGuide.GetInstance().OnMessage(msg);
                    }
                }
                else
                {
                    gameGlobal.g_tipOneButtom.Show(data2III.level.ToString() + data.str );
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                break;
            case "2Recharge":
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(320)); 
                break;
            case "1Shop":
                // The shop bundle is loaded only when no shop panel exists; if one exists, this
                // click loads nothing.
                if (gameGlobal.g_Shop == null)
                {
                    LoadUIData uif = new LoadUIData();
                    uif.name = "ShopUI";
                    uif.packName = "shopUI";
                    uif.scriptName = "ShopScr";
                    uif.LoadUICallBack = gameGlobal.ShowShopScr;
                    MGResouce.BundleMgr.Instance.LoadUI(uif);
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                break; 
            case "UnderWord":
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(320)); 
                break;
            case "5LivenessButton":
                // Calls the same gActivitys used by the announcement button, but only when no
                // liveness panel exists.
                if (gameGlobal.g_liveness == null)
                {
                    gameGlobal.gActivitys();
                }
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                break;
            case "Menu":
                // Toggles the shared menu flag and starts or stops the achievement tips to match.
                // The tips object is only touched when it exists.
                gameGlobal.isshowManu = !gameGlobal.isshowManu;
                if (gameGlobal.isshowManu)
                {
                    if (gameGlobal.g_AchieveTips != null)
                        gameGlobal.g_AchieveTips.play();
                }
                else
                {
                    if (gameGlobal.g_AchieveTips != null)
                        gameGlobal.g_AchieveTips.stop();
                }
                break;
            // Loads the lottery bundle on every click, with no check for an existing panel.
            case "4Lottery":
                LoadUIData ul = new LoadUIData();
                ul.name = "Lottery";
                ul.packName = "Lottery";
                ul.scriptName = "LotteryUI";
                ul.LoadUICallBack = gameGlobal.ShowLotteryUI;
                MGResouce.BundleMgr.Instance.LoadUI(ul);
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                break;
            case "Ship":
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(320)); 
                break;
            case "6Sign":
                // Loads the sign-in bundle only if it is missing. If a panel already exists and
                // GameDataCenter.isShowSign is false, ShowClose is called on it. The new-feature
                // circle is hidden when present.
                if (gameGlobal.g_signIn == null)
                {
                    LoadUIData ul1 = new LoadUIData();
                    ul1.name = "SignIn";
                    ul1.packName = "SignIn";
                    ul1.LoadUICallBack = gameGlobal.ShowSignInScr;
                    ul1.scriptName = "SignInScr";
                    ul1.isMask = false;
                    MGResouce.BundleMgr.Instance.LoadUI(ul1);
                }
                if (!GameDataCenter.GetInstance().isShowSign && gameGlobal.g_signIn != null)
                {
                    gameGlobal.g_signIn.ShowClose();
                }
                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                if (!NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.curGuide = m_GuideEnd;
                    GuideCheck2Message msg = new GuideCheck2Message();
                    msg.guideStep = NewPlayerGuide.curGuide;
                    NewPlayerGuide.GetInstance().OnMessage(msg);
                }
                if (transform.FindChild ("Panel/NewOpen/MoveObj/OpenLevelCircle") != null)
                {
                    transform.FindChild ("Panel/NewOpen/MoveObj/OpenLevelCircle").gameObject.SetActive (false);
                }
                break;
			case "Gift":
				// Opens an input dialog with string id 458; confirming calls Sendgift.
				gameGlobal.g_Show.ShowInput(458, Sendgift);
				break;
            case "Setting":
                // Settings does something only on the iPhone player; on every other platform the
                // click only plays the sound.
                if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
                {
                    ViewControl.ShowPPCenter();
                }
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// 发送礼包码
    /// </summary>
    public void Sendgift()
    {
        // Sends the code held in GameDataCenter.giftNumber as giftId, then refreshes the currency
        // labels.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("giftId", GameDataCenter.GetInstance().giftNumber);
        main.SendNetMessage(PlayerMessageRegister.GIFT_PACKAGE, dic);
        SetData();
    }
    //聊天内容
    public void ChatPanel()
    {
        // Fills rows item3, item2 and item1 in that order with the newest world messages. With 10
        // messages, indices 9, 8 and 7 land in item3, item2 and item1. With 2 messages, only item3
        // and item2 are filled and item1 keeps its earlier state; with none, nothing changes.
        int num = 3;
        for (int i = GameDataCenter.GetInstance().m_chatData.m_worldChatList.Count - 1; i >= GameDataCenter.GetInstance().m_chatData.m_worldChatList.Count - 4 && i >= 0; i--)
        {
            GameObject item = transform.FindChild("Panel/ChatPanel/item" + num).gameObject;
            item.gameObject.SetActive(true);
            SetChatItem(item, GameDataCenter.GetInstance().m_chatData.m_worldChatList[i]);
            num--;
            // The loop bound allows four indices, but this break stops it after three rows.
            if (num == 0)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Lays out one chat row left to right with a moving x cursor, temp. The channel label is 64
    /// wide, then the sender name, then the message starts after the name's width.
    /// </summary>
    private void SetChatItem(GameObject item, ChatDto msg)
    {
        UILabel type = item.transform.FindChild("type").GetComponent<UILabel>();
        type.transform.localScale = Vector3.one;
        Vector3 temp = type.transform.localPosition;
        type.text = "[0000ff]" + gameGlobal.GetStr(83);
        type.width = 64;
        temp = temp + new Vector3(type.width, 0, 0);  
        item.transform.FindChild("Button").gameObject.SetActive(true);
        UILabel name = item.transform.FindChild("Button/detail").GetComponent<UILabel>();
        UISprite batton = item.transform.FindChild("Button/Background").GetComponent<UISprite>();
        batton.gameObject.SetActive(false);
        // senderSex 1 gets the pink name colour and sprite UI_liaotian_007; any other value gets
        // blue and UI_liaotian_006. The background sprite is set up but stays hidden from the line
        // above.
        if (msg.senderSex == 1)
        {
            batton.spriteName = "UI_liaotian_007";
            batton.transform.localPosition = temp;
            batton.width = 24;
            name.text = "[ff66ff]" + msg.senderName;
            name.transform.localPosition = temp;
            temp = temp + new Vector3(name.width, 0, 0);
        }
        else
        {
            batton.spriteName = "UI_liaotian_006";
            batton.transform.localPosition = temp;
            batton.width = 24;
            name.text = "[3399ff]" + msg.senderName;
            name.transform.localPosition = temp;
            temp = temp + new Vector3(name.width, 0, 0);
        }
        // Removes icons left by an earlier render. Their clone names contain "_000" because
        // ShowStrExpression instantiates prefabs named by "_000" tokens.
        for (int x = 0; x < item.transform.GetChildCount(); x++)
        {
            if (item.transform.GetChild(x).name.IndexOf("_000") != -1)
            {
                Destroy(item.transform.GetChild(x).gameObject);
            }
        }
        UILabel content = item.transform.FindChild("chatMsg").GetComponent<UILabel>();
        content.transform.localScale = Vector3.one;
        content.transform.localPosition = temp;
        content.lineHeight = 40;
        // The label first gets the raw content after a colon. ShowStrExpression and ShowStrGood
        // may then rewrite it.
        content.text = ":  " + msg.content;
        string text = msg.content.Replace(" ", "???");
        // Passes false, so icons are placed at full scale with no offset.
        ShowStrExpression(content, text, false);
        ShowStrGood(content, text);
    }
    /// <summary>
    /// Shows the oldest queued system message as the scrolling broadcast line, unless the queue is
    /// empty or a line is already playing.
    /// </summary>
    public void AddBroadCast()
    {
        if (GameDataCenter.GetInstance().systemChatList.Count <= 0)
        {
            Debug.Log ("No chatDto");
            return;
        }
        if (isChatint)
        {
            Debug.Log ("isChatint");
            return;
        }
        isChatint = true;
        // Dequeues by removing the first entry, so each system message is shown once.
        ChatDto dto = GameDataCenter.GetInstance().systemChatList[0];
        GameDataCenter.GetInstance().systemChatList.Remove(dto);
        Transform broadItem1 = transform.FindChild("Panel/Input/broadCast/broadItem1");
        broadItem1.gameObject.SetActive(true);
        broadItem1.transform.FindChild("Button").gameObject.SetActive(true);
        broadItem1.transform.FindChild("Button/Background").gameObject.SetActive(false);
        transform.FindChild("Panel/Input/broadCast/blink").gameObject.SetActive(true);
        // Puts the line back at its start position before the "broadcast" iTween event plays it
        // again.
        broadItem1.localPosition = new Vector3(501.9386f, -197, -1);
        UILabel broadLable = broadItem1.transform.FindChild("Label").GetComponent<UILabel>();
        // The sender name is in pink and the content in white, in NGUI colour tags.
        broadLable.text = "[ff66ff]" + dto.senderName;
        broadLable.text += "   [ffffff]" + dto.content;
        broadLable.transform.localPosition = new Vector3(broadLable.transform.localPosition.x, 195, -5);
        // Clears icons from the previous broadcast, by the same clone-name rule as in SetChatItem.
        for (int x = 0; x < broadItem1.transform.GetChildCount(); x++)
        {
            if (broadItem1.transform.GetChild(x).name.IndexOf("_000") != -1)
            {
                Destroy(broadItem1.transform.GetChild(x).gameObject);
            }
        }
        // Passes true, so icons are shrunk to 0.1 and lifted slightly for the broadcast label.
        ShowStrExpression(broadLable, dto.content, true);
        ShowStrGood(broadLable, dto.content);
        iTweenEvent.GetEvent(transform.FindChild("Panel/Input/broadCast/broadItem1").gameObject, "broadcast").Play();
    }
    /// <summary>
    /// Counterpart to AddBroadCast: clears the busy flag and shows the next queued message. When
    /// the queue is empty it blanks the label and hides the blink indicator.
    /// </summary>
    private void Reset()
    {
        isChatint = false;
        if (GameDataCenter.GetInstance().systemChatList.Count > 0)
        {
            AddBroadCast();
        }
        else
        {
            transform.FindChild("Panel/Input/broadCast/broadItem1/Label").GetComponent<UILabel>().text = "";
            transform.FindChild("Panel/Input/broadCast/blink").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Replaces each five-character token beginning with "_000" by an instance of the prefab with
    /// that name, placed after the preceding text. Eight spaces are left in the label where each
    /// icon sits. Text with no token is left unchanged.
    /// </summary>
    private void ShowStrExpression(UILabel label, string str,bool isBroad)
    {
        Vector3 temp = label.transform.localPosition;
        int index1 = str.IndexOf("_000");
        if (index1 == -1)
            return;
        // The label is rebuilt from scratch, starting with two spaces, then text segments and
        // placeholder spaces in turn.
        label.text = "  ";
        while (index1 >= 0)
        {
            // str is cut after each token, so this substring is the text since the previous icon.
            label.text += str.Substring(0, index1);

            // lineWidth is cleared while measuring so that width is taken on the unwrapped line,
            // then restored below.
            int tempLine = label.lineWidth;
            label.lineWidth = 0;
            temp = label.transform.localPosition;
            if (label.text != "")
            {
                temp = temp + new Vector3(label.width + 18, 0, 0);
                float diff = temp.x - label.transform.localPosition.x;
                // Wraps the icon to the next line when the cursor passes the original line width.
                // For example, label x 0, width 300 and lineWidth 250 give a cursor of 318. Since
                // 318 exceeds 250, x becomes 318 minus 250 plus 5, which is 73, and y drops by one
                // scaled line height.
                if (diff > tempLine)
                {
                    float x = temp.x - tempLine;
                    temp = new Vector3(x + 5, temp.y - label.relativeSize.y * label.transform.localScale.y, 0);
                }
            }
            else
            {
                temp = temp + new Vector3(18, 0, 0);
            }
            label.lineWidth = tempLine;

            // A token cut short at the end of the string, with fewer than five characters left, is
            // kept as plain text and parsing stops.
            if (index1 + 5 > str.Length)
            {
                label.text += str.Substring(index1);
                break;
            }
            // If no prefab matches the token, no icon is made, but the placeholder spaces are
            // still added.
            GameObject resource = gameGlobal.g_rescoureMgr.GetGameObjectResource(str.Substring(index1, 5));
            if (resource != null)
            {
                GameObject temobj = (GameObject)Instantiate(resource);
                temobj.transform.parent = label.transform.parent;
                if (isBroad)
                {
                    temobj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    temobj.transform.localPosition = temp + new Vector3(0f, 4f, -1f); 
                }
                else
                {
                    temobj.transform.localScale = new Vector3(1f, 1f, 1f);
                    temobj.transform.localPosition = temp; 
                }
            }
            label.text += "        ";
            // Drops the text and the token just handled, then looks for the next token. When none
            // is left, the rest of the text is appended.
            str = str.Remove(0, index1 + 5);
            index1 = str.IndexOf("_000");
            if (index1 == -1)
            {
                label.text += str;
            }
        }
    }
    //显示物品。前四个字符为/001（宠物为/002），后五个为ItemID
    private void ShowStrGood(UILabel label, string str)
    {
        // Acts only when the text begins with "/00". The rest after the four-character prefix must
        // parse entirely as an integer, so "/00112345" works but trailing text makes TryParse fail
        // and the label stays as it is.
        if (str.IndexOf("/00") == 0)
        {
            if (str.StartsWith("/001", StringComparison.Ordinal))
            {
                str = str.Remove(0,4);
                int itemId;
                if (!int.TryParse(str, out itemId))
                {
                    return;
                }
                ItemMoudleData data = (ItemMoudleData)fileMgr.GetInstance().GetData(itemId, CsvType.CSV_TYPE_ITEM);
                if (data == null)
                {
                    return;
                }
                // Quality is a 1-based index into UICommon.colorString. Quality 0 or a value past
                // the end gives null from ElementAtOrDefault, and the method returns without
                // changing the label.
                string color = UICommon.colorString.ElementAtOrDefault(data.quality - 1);
                if (color == null)
                {
                    return;
                }
                // Replaces the whole label text, including the sender prefix, with the coloured
                // item name.
                label.text = "  " + color + data.name;
            }
            else if (str.StartsWith("/002", StringComparison.Ordinal))
            {
                str = str.Remove(0, 4);
                int petId;
                if (!int.TryParse(str, out petId))
                {
                    return;
                }
                PetMoudleData data = (PetMoudleData)fileMgr.GetInstance().GetData(petId, CsvType.CSV_TYPE_PET);
                if (data == null)
                {
                    return;
                }
                // The pet grade picks the colour by the same 1-based rule as item quality.
                string color = UICommon.colorString.ElementAtOrDefault(data.grade - 1);
                if (color == null)
                {
                    return;
                }
                label.text = "  " + color + data.name;
                // Adds a BoxCollider to the label's object so NGUI can hit-test it for clicks.
                BoxCollider box = label.gameObject.AddComponent<BoxCollider>();
            }
        }
    }
}
