/*
 * Keeps every UI panel and shared UI resource of the game in static fields of one MonoBehaviour,
 * and holds the code that creates them. Start fetches the resource loader and manager from its own
 * GameObject, and the global getters read g_rescoureMgr, so Start must run first. FinishFirstLoad
 * counts completed first loads; on the second count it builds the login UI and asks for the
 * CommonUI bundle, whose callback stores the atlas and hides the loading page. Panels come into
 * being in two ways. Property getters build a prefab synchronously on first read. Show* callbacks
 * are handed to BundleMgr.LoadUI, often through a g* method that skips the request when the field
 * is already set. Every panel is parented by name under "UI" or "UI Root
 * (2D)/Camera/Anchor/Panel", and GameObject.Find only returns active objects, so those objects
 * must exist and be active.
 */
using common;
using UnityEngine;
using GameLogical;

/// <summary>
/// Because every member is static, the references outlive any single instance of this component and
/// are shared by all code that reads them. A field set to null is rebuilt by its getter on the next
/// read.
/// </summary>
public class gameGlobal : MonoBehaviour
{
    public static bool isshowManu = true;
    public static string MainManuInfo = string.Empty;

    /// <summary>
    /// Assigned only in Start. Every getter below that calls g_rescoureMgr.GetGameObjectResource
    /// throws a NullReferenceException if it is read before Start has run.
    /// </summary>
    public static RescoureLoader g_rescoureLoader;
    public static RescourseMgr g_rescoureMgr;
    public static LoginPanel gLoginUI;
    public static UISelectPlayer g_SelectPlayerUI;
    public static NewCreatPlayer g_CreatePlayerUI;
    public static GameMainUIPanel g_mainUI;
    public static UIMap g_mapUI;
    public static UILevelPoints g_LevelPoints;
    public static GameState g_gameState;
    public const int MAX_PET_STAR_NUM = 6;
    public static UILoading gloadingUI;
    public static PetBuildingUI g_petBuildingUI;
    /// <summary>
    /// Backing field of g_petUI. It is public, so other code can clear it to null, and the next
    /// read of g_petUI then builds a new panel.
    /// </summary>
    public static PetUI gpetUI;
    /// <summary>
    /// Builds the pet panel on first read from the "PetUI" resource and returns the same instance
    /// after that. The panel comes back inactive, so the caller has to show it.
    /// </summary>
    public static PetUI g_petUI
    {
        get
        {
            if (gpetUI == null)
            {
                GameObject gob = Instantiate(g_rescoureMgr.GetGameObjectResource("PetUI")) as GameObject;
                // The transform.parent setter keeps the world position, so the local position and
                // scale are assigned after parenting to fix the final placement. Children of "UI"
                // mostly use the same pair: scale 0.125 and local offset (60, 40, 0).
                gob.transform.parent = GameObject.Find("UI").transform;
                gob.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
                gob.transform.localPosition = new Vector3(60f, 40f, 0f);
                // GetComponent(string) returns null when the prefab lacks a PetUI component, and
                // the next line would then throw.
                gpetUI = gob.GetComponent("PetUI") as PetUI;
                // LoadObject runs while the object is still active; only after that is it hidden.
                gpetUI.LoadObject();
                gpetUI.gameObject.SetActive(false);
            }
            return gpetUI;
        }
    }
    public static GuideSelectPet gpetSelect;
	public static PetPanel g_petPanel;
    public static FightScenePanelUI g_fightSceneUI;
    public static PVPFightScenePanelUI g_PvPFightSceneUI;
    public static RecruitPetUINew g_recruitPetUI;
    public static PackageUI g_PackageUI;
    public static PetInfoUI2 g_PetInfo2;
  //Result event show   
    public static ResultUI g_LevelResultUI;
    public static ActivityUI g_ActivityUI;
    public static FuBenLevelScr g_FuBenLevel;
    public static GameLogical.GameEnitity.PetDto EvoPetData;
	public static EquipmentStrengthenUI g_StrengthenEQP;
    public static int gFightMapCount = 3;
    public static FormationUI g_FormationUI;
    public static PlayerInfoUI g_PlayerInfoUI;
    public static SelectGemPanel gSelectGemPanel;
    public static FriendUI g_FriendUI;
    public static MonsterInvasionUI g_MonsterInvasionUI;
	public static HandBookUI g_HandbookUI;
    public static MailUI g_MailUI;
    public static SortPetPanelUI g_sortPetPanelUI;
    public static TipsPanelUI gTipPanelUI;
    public static ChatUI g_ChatUI;
    public static TipsShow gShow;
    public static TipOneButtom gtipOneButtom;
    public static TipsInfoList gtipsText;
    public static ServerListPanel g_serverListPanel;
    public static FightAreaPanel g_fightAreaPanel;
    public static bool isShowAllPet = false;
    public static BuildingTowerUp g_BuildingTower;
    public static IconInterface g_IconData;
    public static LivenessScr g_liveness;
    public static SignInScr g_signIn;
    /// <summary>
    /// Slash-separated relative child paths of the form Transform.Find accepts. All the
    /// CREATURE_POIN_* paths sit under "root/Ponit", spelled exactly as written, so any rename in
    /// the prefabs has to be matched here.
    /// </summary>
    public static string CREATURE_ROOT = "root";
    public static string CREATURE = "root/creature";
    public static string CREATURE_SHADOW = "root/creature/shadow";
    public static string CREATURE_POIN_ROOT = "root/Ponit";
    public static string CREATURE_POIN_HEAD = "root/Ponit/head";
    public static string CREATURE_POIN_BODY = "root/Ponit/body";
    public static string CREATURE_POIN_FOOT = "root/Ponit/foot";
    public static string CREATURE_POIN_SKILL = "root/Ponit/skill";
    public static string CREATURE_POIN_ATTACK = "root/Ponit/attack";
    public static string CREATURE_POIN_BE_ATTACK_FORWARD = "root/Ponit/beAttackForward";
    public static string CREATURE_POIN_BE_ATTACK_BACK = "root/Ponit/beAttackBack";
    public static string OBJECT_POIN_TOP = "top";
    public static string EFFECT_CREATURE = "creature";
    public static LoadPagePanel gLoadingPage;
    public static ShopScr g_Shop;
    public static LoginUIPanel gloginUIPanel;
    public static PetEatResultPanel g_PetEatResult;
    public static UIBass g_curPage;
    public static UIBass g_lastPage;
    public static FightingPower g_fightingPower;
    public static LotteryUI g_Lottery;
    public static AddGoodPanel g_AddGoodPanel;
    public static OtherPlayer g_OtherPlayer;
    public static int index;
    public static ChoiceEffect g_ChoiceEffect;
    /// <summary>
    /// Shared by both FinishFirstLoad overloads. The parameterless overload starts the UI build
    /// only when its own increment makes the value exactly 2.
    /// </summary>
    public static int g_firstLoad=0;
    public static Rank g_Ranking;
    public static Search g_Search;
    public static Achieve g_Achieve;
    public static AchieveTips g_AchieveTips;
	public static EvoTips g_EvoTips;
	public static SellPetPanel g_sellPetPanel;
    public static Activitys g_activitys;
    public static FuBenSelectPanel gFuBenSelect;
    /// <summary>
    /// The components are looked up by name on this same GameObject. If either is missing, the "as"
    /// cast gives null and the following Init call throws.
    /// </summary>
    void Start()
    {
        // The game state starts in the login state before any resource is initialised.
        g_gameState = GameState.GAME_STATE_LOGIN;
        g_rescoureLoader = gameObject.GetComponent("RescoureLoader") as RescoureLoader;
        g_rescoureLoader.Init();
        g_rescoureMgr = gameObject.GetComponent("RescourseMgr") as RescourseMgr;
        g_rescoureMgr.Init();
    }

    /// <summary>
    /// Sends a request for the CommonUI bundle, which is loaded without caching, and hands it
    /// LoadCommonAtlas as the callback. It then creates IconInterface and ChoiceEffect at once,
    /// without waiting for the bundle to arrive.
    /// </summary>
    public static void LoadCommonRes()
    {
        Debug.Log("LoadCommonRes");
        MGResouce.LoadUIData data = new MGResouce.LoadUIData();
        data.packName = "CommonUI";
        data.name = "CommonUI";
        data.isCaching = false;
        data.LoadUICallBack = LoadCommonAtlas;
        // commonAtlas stays null until the bundle manager invokes LoadCommonAtlas. Code that runs
        // between this call and the callback sees no atlas.
        MGResouce.BundleMgr.Instance.LoadStatic(data);

        g_IconData = new IconInterface();
        g_IconData.Init();
        g_ChoiceEffect = new ChoiceEffect();
        g_ChoiceEffect.Init();
    }
    /// <summary>
    /// Callback shape for a bundle load: it stores the UIFont component of the loaded object in
    /// heiti.
    /// </summary>
    static void LoadFontHeiTi(MGResouce.LoadUIData data)
    {
        heiti = ((GameObject)data.ob).GetComponent<UIFont>();
    }
    /// <summary>
    /// Same pattern as LoadFontHeiTi, storing into fzhzgb.
    /// </summary>
    static void LoadFontFZHZGB(MGResouce.LoadUIData data)
    {
        fzhzgb = ((GameObject)data.ob).GetComponent<UIFont>();
    }
    /// <summary>
    /// Completion callback of LoadCommonRes. It stores the atlas and then hides the loading page.
    /// If g_LoadingPage has not been read before, the getter creates the page first, and it is then
    /// hidden.
    /// </summary>
    static void LoadCommonAtlas(MGResouce.LoadUIData data)
    {
        Debug.Log("load commonui success");
        commonAtlas = ((GameObject)data.ob).GetComponent<UIAtlas>();
        g_LoadingPage.hide();
    }
    /// <summary>
    /// Builds the first visible UI. It clones the top background and loads the two fonts
    /// synchronously from Resources, overwriting any fonts set by the bundle callbacks. It then
    /// shows the loading page and the login panel, which both getters create on this first read.
    /// Finally it creates the fighting-power helper and starts the login music.
    /// </summary>
    public static void InitUI()
    {
        //background
        GameObject topbackground = g_rescoureMgr.GetGameObjectResource("topBackground");
        GameObject topBackground = Instantiate(topbackground) as GameObject;

        // Resources.Load looks the path up inside a Resources folder and returns null when nothing
        // is found. In that case the GetComponent on the following line throws.
        GameObject hetiprefab = Resources.Load("object/HEITI") as GameObject;
        heiti = hetiprefab.GetComponent<UIFont>();
        GameObject fzhzgbprefab = Resources.Load("object/FZHZGB") as GameObject;
        fzhzgb = fzhzgbprefab.GetComponent<UIFont>();

        

        //loading UI
        g_LoadingPage.show();
        //LoginPanel UI
        g_loginUIPanel.show();
        g_fightingPower = new FightingPower();
        
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("BG_login", null, true);
    
    }

    /// <summary>
    /// Example: the first call moves the counter from 0 to 1 and does nothing. The second moves it
    /// from 1 to 2 and runs InitUI, then LoadCommonRes. A third moves it to 3 and runs nothing. If
    /// the TextAsset overload makes the second increment, this overload will see 3 and the UI is
    /// never built.
    /// </summary>
    public static void FinishFirstLoad()
    {
        g_firstLoad++;
        if (g_firstLoad == 2)
        {
            InitUI();
            LoadCommonRes();
        }
    
    
    }
    /// <summary>
    /// Raises the same counter as the parameterless overload, so a call here counts toward the two
    /// loads.
    /// </summary>
    public static void FinishFirstLoad(TextAsset asset)
    {
        g_firstLoad++;
        if (g_firstLoad == 2)
        {
        }
    }
    //////////////////////////////////////////////////////////////////////////////////////////////
   /// <summary>
    /// 各个界面初始化
   /// </summary>
    public static TipsShow g_Show
    {
        get
        {
            if (gShow == null)
            {
                // GameObject.Find returns null if this path is missing or inactive. AddChild would
                // then get a null parent.
                GameObject gob = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel");
                GameObject prefab = g_rescoureMgr.GetGameObjectResource("Show");
                GameObject p = NGUITools.AddChild(gob, prefab);
                p.name = "Show";
                p.transform.localPosition = new Vector3(0f, 0f, 0f);
                p.transform.localScale = new Vector3(1f, 1f, 1f);
                gShow = p.GetComponent<TipsShow>();
                gShow.Init();
                gShow.gameObject.SetActive(false);
            }
            return gShow;
        }
    }

    /// <summary>
    /// Same lazy pattern as g_Show, using the "TipOneButtom" prefab: initialised, then left
    /// inactive.
    /// </summary>
    public static TipOneButtom g_tipOneButtom
    {
        get
        {
            if (gtipOneButtom == null)
            {
                GameObject gob = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel");
                GameObject prefab = g_rescoureMgr.GetGameObjectResource("TipOneButtom");
                GameObject p = NGUITools.AddChild(gob, prefab);
                p.name = "TipOneButtom";
                p.transform.localPosition = new Vector3(0f, 0f, 0f);
                p.transform.localScale = new Vector3(1f, 1f, 1f);
                gtipOneButtom = p.GetComponent<TipOneButtom>();
                gtipOneButtom.Init();
                gtipOneButtom.gameObject.SetActive(false);
            }
            return gtipOneButtom;
        }
    }

    /// <summary>
    /// Bundle-load callback. The pet-eat result panel is built only when the field is still null,
    /// so later deliveries are ignored. The panel is left active after LoadObject.
    /// </summary>
    public static void ShowPeteat(MGResouce.LoadUIData data)
    {
        if (g_PetEatResult == null)
        {
            GameObject gob = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel"); 
            GameObject go = Instantiate(data.ob) as GameObject;
            go.transform.parent = gob.transform;
            go.name = "PetEatResultPanel";
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            g_PetEatResult = go.GetComponent<PetEatResultPanel>();
            g_PetEatResult.LoadObject();
        }
    }

    /// <summary>
    /// Builds the floating text list under "UI" on first read. It sets the world position
    /// (transform.position) rather than a local one, and it calls no Init before hiding the object.
    /// </summary>
    public static TipsInfoList g_tipsText
    {
        get
        {
            if (gtipsText == null)
            {
                GameObject gob = GameObject.Find("UI");
                GameObject prefab = g_rescoureMgr.GetGameObjectResource("Text");
                GameObject p = NGUITools.AddChild(gob, prefab);
                p.name = "TipsText";
                p.transform.position = new Vector3(60, 20f, 0f);
                p.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
                gtipsText = p.GetComponent<TipsInfoList>();
                gtipsText.gameObject.SetActive(false);
            }
            return gtipsText;
        }
    }
    /// <summary>
    /// Unlike most getters, this one leaves the loading page active after Init. InitUI and
    /// LoadCommonAtlas then toggle it with show() and hide().
    /// </summary>
    public static LoadPagePanel g_LoadingPage
    {
        get
        {
            if (gLoadingPage == null)
            {
               
                GameObject gob = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel");
                GameObject prefab = g_rescoureMgr.GetGameObjectResource("LoadPagePanel");
                GameObject p = NGUITools.AddChild(gob, prefab);
                p.name = "LoadPagePanel";
                p.transform.localPosition = new Vector3(0f, 0f, 0f);
                p.transform.localScale = new Vector3(1f, 1f, 1f);
                gLoadingPage = p.GetComponent<LoadPagePanel>();
                gLoadingPage.Init();
            }
            return gLoadingPage;
        }
    }
    /// <summary>
    /// The object is renamed "SelectStone". No position, scale or Init is set here beyond what
    /// AddChild gives, and the panel is hidden.
    /// </summary>
    public static SelectGemPanel g_SelectGemPanel
    {
        get
        {
            if (gSelectGemPanel == null)
            {
                GameObject gob = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel");
                GameObject prefab = g_rescoureMgr.GetGameObjectResource("SelectGemPanel");
                GameObject p = NGUITools.AddChild(gob, prefab);
                p.name = "SelectStone";
                gSelectGemPanel = p.GetComponent<SelectGemPanel>();
                gSelectGemPanel.gameObject.SetActive(false);
            }
            return gSelectGemPanel;
        }
    }



    /// <summary>
    /// Bundle-load callback. Destroy is deferred until the end of the frame, so the old and new
    /// components sit side by side briefly. AddComponent gives the new component its default field
    /// values, not the values serialized on the prefab's copy.
    /// </summary>
    public static void ShowMonsterInvasionUI(MGResouce.LoadUIData data)
    {
        GameObject ob = GameObject.Find("UI");
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = ob.transform;
        go.transform.localPosition = new Vector3(60f,40f,0f);
        go.transform.localScale = new Vector3(0.125f,0.125f,1f);
        go.name = "MonsterInvasion";
        Destroy(go.GetComponent(data.scriptName));
        g_MonsterInvasionUI = go.AddComponent(data.scriptName) as MonsterInvasionUI;
        g_MonsterInvasionUI.LoadObject();
    }
	/// <summary>
	/// The null check happens only at request time. ShowMonsterInvasionUI builds a new panel on
	/// every call it receives.
	/// </summary>
	public static void gMonsterInvasionUI()
    {
        if (g_MonsterInvasionUI == null)
        {
            MGResouce.LoadUIData data = new MGResouce.LoadUIData();
            data.name = "MonsterInvasionUI";
            data.packName = "MonsterInvasion";
            data.LoadUICallBack = ShowMonsterInvasionUI;
            data.scriptName = "MonsterInvasionUI";
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }

	/// <summary>
	/// Builds the fight-scene panel only once. Setting the component's name renames its GameObject.
	/// No scale is set, so the prefab's scale is kept.
	/// </summary>
	public static void ShowFightScenePanelUI(MGResouce.LoadUIData data)
    {
        if (g_fightSceneUI == null)
        {
			GameObject go = Instantiate(data.ob) as GameObject;
			go.transform.parent = GameObject.Find("UI").transform;
			go.transform.localPosition = new Vector3(60f,40f,0f);
			g_fightSceneUI =  go.GetComponent("FightScenePanelUI") as FightScenePanelUI;
			g_fightSceneUI.name = "FightSceneUI";
			g_fightSceneUI.LoadObject();
        }

    }

	/// <summary>
	/// Has no null check. Every call requests the bundle, and ShowActivitys builds a further
	/// instance that overwrites g_activitys.
	/// </summary>
	public static void gActivitys()
    {
        MGResouce.LoadUIData data = new MGResouce.LoadUIData();
        data.name = "Activitys";
        data.packName = "Activitys";
        data.LoadUICallBack = ShowActivitys;
        data.scriptName = "Activitys";
        MGResouce.BundleMgr.Instance.LoadUI(data);
    }
    
	public static void ShowActivitys(MGResouce.LoadUIData data)
	{
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.name = "ActivitysUI";
        g_activitys = go.GetComponent(data.scriptName) as Activitys;
        g_activitys.LoadObject();
	}

	/// <summary>
	/// The position is assigned while the clone has no parent, so (60, 40, 0) is a world position.
	/// Parenting then keeps that world position instead of applying it as a local offset.
	/// </summary>
	public static void ShowRank(MGResouce.LoadUIData data)
	{
        GameObject go = Instantiate(data.ob) as GameObject;
		go.transform.localPosition = new Vector3(60f,40f,0f);
        go.transform.parent = GameObject.Find("UI").transform;
        go.name = "RangkingUI";
		Destroy(go.GetComponent(data.scriptName));
		g_Ranking = go.AddComponent(data.scriptName) as Rank;
		g_Ranking.LoadObject();
	}
	/// <summary>
	/// The caller supplies the whole request, including the callback. The request is sent only when
	/// no ranking panel is stored yet.
	/// </summary>
	public static void gRanking(MGResouce.LoadUIData data)
	{
		if(g_Ranking == null)
		{
			MGResouce.BundleMgr.Instance.LoadUI(data);
		}
	}
	public static void ShowSearch(MGResouce.LoadUIData data)
	{
		
		GameObject go = Instantiate(data.ob) as GameObject;
		go.transform.parent = GameObject.Find("UI").transform;
		go.name = "SearchkingUI";
		g_Search = go.GetComponent("Search") as Search;
		Destroy(go.GetComponent(data.scriptName));
		g_Search = go.AddComponent(data.scriptName) as Search;
		g_Search.LoadObject();

	}
	public static void gSearch(MGResouce.LoadUIData data)
	{
		if(g_Search == null)
		{
			MGResouce.BundleMgr.Instance.LoadUI(data);
		}
	}
    /// <summary>
    /// Same destroy-and-re-add pattern as ShowMonsterInvasionUI, storing the result in g_Achieve.
    /// </summary>
    public static void ShowAchieve(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.name = "AchieveUI";
        Destroy(go.GetComponent(data.scriptName));
        g_Achieve = go.AddComponent(data.scriptName) as Achieve;
        g_Achieve.LoadObject();
        
    }
    /// <summary>
    /// Builds a request from the Achievement bundle with ShowAchieve as the callback, but only when
    /// g_Achieve is null.
    /// </summary>
    public static void gAchieve()
    {
        if (g_Achieve == null)
        {
            MGResouce.LoadUIData data = new MGResouce.LoadUIData();
            data.name = "AchieveUI";
            data.packName = "Achievement";
            data.LoadUICallBack = ShowAchieve;
            data.scriptName = "Achieve";
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }
    /// <summary>
    /// Builds the achievement tip once, at scale 0.125 with z scale 1. It sets no position, so
    /// parenting keeps the clone's world position.
    /// </summary>
    public static void ShowAchieveTips(MGResouce.LoadUIData data)
    {
        if (g_AchieveTips == null)   
        {
            GameObject go = Instantiate(data.ob) as GameObject;
            go.transform.parent = GameObject.Find("UI").transform;
            go.name = "AchieveTipsUI";
            go.transform.localScale = new Vector3(0.125f, 0.125f, 1f);
            Destroy(go.GetComponent(data.scriptName));
            g_AchieveTips = go.AddComponent(data.scriptName) as AchieveTips;
            g_AchieveTips.LoadObject();
        }
    }
    /// <summary>
    /// Acts only when the player level reaches the level stored in the min-level table row read
    /// here. For example, with a stored level of 10, a player at level 9 gets nothing and a player
    /// at 10 goes on. If that row is missing, the cast gives null and reading level throws.
    /// </summary>
    public static void gAchieveTips()
    {
        MinLevelMoudleData mdata = AppUtility.Singleton<fileMgr>.GetInstance().GetData(27, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
        int level = mdata.level;
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv >= level)
        {
            // The first time, only the load is requested, and the callback shown above does not
            // call show(). Later calls show the existing tip, but only when there is at least one
            // achievement entry.
            if (g_AchieveTips == null)
            {
                MGResouce.LoadUIData data = new MGResouce.LoadUIData();
                data.name = "AchieveTips";
                data.packName = "Achievement";
                data.LoadUICallBack = ShowAchieveTips;
                data.scriptName = "AchieveTips";
                data.isMask = false;
                MGResouce.BundleMgr.Instance.LoadUI(data);
            }
            else
            {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerAchieveData.Count > 0)
                {   
                        g_AchieveTips.show();
                }
            }
        }
    }
	/// <summary>
	/// No null check, so each call builds a new PvP panel. The clone is renamed to the source
	/// object's name, which drops the "(Clone)" suffix that Instantiate adds.
	/// </summary>
	public static void ShowPVPFightScenePanelUI(MGResouce.LoadUIData data)
	{
        GameObject gObj = Instantiate(data.ob) as GameObject;
        gObj.transform.parent = GameObject.Find("UI").transform;
		gObj.transform.localScale = new Vector3(0.125f, 0.125f, 1f);
		gObj.transform.localPosition = new Vector3(60f,40f,0f);
		Destroy(gObj.GetComponent(data.scriptName));
        g_PvPFightSceneUI = gObj.AddComponent(data.scriptName) as PVPFightScenePanelUI;
        gObj.name = data.ob.name;
        g_PvPFightSceneUI.LoadObject();
    }

    /// <summary>
    /// Each call sends a new request. ShowResultUI ignores deliveries once g_LevelResultUI is set.
    /// </summary>
    public static void ResultShow()
    {
        MGResouce.LoadUIData data = new MGResouce.LoadUIData("ResultPanel", "ResultPanel", "ResultUI", ShowResultUI);
        MGResouce.BundleMgr.Instance.LoadUI(data);
    }
    public static void ShowResultUI(MGResouce.LoadUIData data)
    {
        if (g_LevelResultUI == null)
        {
            GameObject go = Instantiate(data.ob) as GameObject;
            go.transform.parent = GameObject.Find("UI").transform;
            go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
            go.transform.localPosition = new Vector3(60f, 40f, 0f);
            // The result panel is deactivated before LoadObject runs. g_petUI uses the opposite
            // order.
            go.gameObject.SetActive(false);
            g_LevelResultUI = go.GetComponent("ResultUI") as ResultUI;
            g_LevelResultUI.LoadObject();
        }
    }
    //////////////////////////////////////////////////////////////////
    
    //////////////////////////////////////////////////////////////////

    public static void ShowBuildTower(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f, 0f);
        g_BuildingTower = go.GetComponent<BuildingTowerUp>();
        g_BuildingTower.LoadObject();
    }
    public static void gBuildingTower(MGResouce.LoadUIData data)
    {
        if (g_BuildingTower == null)
        {
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }

    /// <summary>
    /// Panels parented under the 2D panel path use zero position and unit scale, while children of
    /// "UI" mostly use (60, 40) and 0.125.
    /// </summary>
    public static void InitSortPetPanel()
    {
        MGResouce.LoadUIData data = new MGResouce.LoadUIData("sortPetPanel", "sortPetPanel", "SortPetPanelUI", ShowSortPetPanelUI);
        data.isMask = false;
        MGResouce.BundleMgr.Instance.LoadUI(data);
    }
	
    public static void ShowSortPetPanelUI(MGResouce.LoadUIData data)
    {
        if (g_sortPetPanelUI == null)
        {
            GameObject go = Instantiate(data.ob) as GameObject;
            go.transform.parent = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel").transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            g_sortPetPanelUI = go.GetComponent("SortPetPanelUI") as SortPetPanelUI;
            g_sortPetPanelUI.LoadObject();
        }
    }

	/// <summary>
	/// Builds the tips panel under the 2D panel on first read. It is initialised and then hidden.
	/// </summary>
	public static TipsPanelUI g_tipPanelUI
	{
		get{
			if(gTipPanelUI == null)
			{
				GameObject obj = g_rescoureMgr.GetGameObjectResource("TipsPanel");
				GameObject gob = Instantiate(obj) as GameObject;
				gob.transform.parent = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel").transform;
				gob.transform.localPosition = Vector3.zero;
				gob.transform.localScale = Vector3.one;
				gTipPanelUI = gob.GetComponent("TipsPanelUI") as TipsPanelUI;
				gTipPanelUI.Init();
				gTipPanelUI.gameObject.SetActive(false);
			}
			return gTipPanelUI;
		}
	}

	/// <summary>
	/// Adds the named component without removing one of the same name first, and there is no null
	/// check. Each call builds another handbook panel.
	/// </summary>
	public static void ShowHandBookUI(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f, 0f);
		g_HandbookUI = go.AddComponent(data.scriptName) as HandBookUI;
		g_HandbookUI.LoadObject();
    }

    public static void ShowRecruitPetUINew(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f,-1f);

        Destroy(go.GetComponent(data.scriptName));
        g_recruitPetUI = go.AddComponent(data.scriptName) as RecruitPetUINew;
        g_recruitPetUI.LoadObject();
    }

    /// <summary>
    /// Requests the PetRecruitPet bundle only while g_recruitPetUI is null. The callback replaces
    /// the prefab's component with a fresh one.
    /// </summary>
    public static void gRecruitPetUI()
    {
        if (g_recruitPetUI == null)
        {
            MGResouce.LoadUIData data = new MGResouce.LoadUIData();
            data.name = "PetRecruitPetPanel";
            data.packName = "PetRecruitPet";
            data.LoadUICallBack = ShowRecruitPetUINew;
            data.scriptName = "RecruitPetUINew";
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }

	/// <summary>
	/// Built once. It sits at z = -1, as do the recruit and liveness panels; most other panels
	/// under "UI" use z = 0.
	/// </summary>
	public static void ShowFightAreaPanel(MGResouce.LoadUIData data)
	{
		if(g_fightAreaPanel == null)
		{
			GameObject go = Instantiate(data.ob) as GameObject;
			go.transform.parent = GameObject.Find("UI").transform;
			go.transform.localPosition = new Vector3(60f,40f,-1f);
			g_fightAreaPanel = go.GetComponent("FightAreaPanel") as FightAreaPanel;
			g_fightAreaPanel.LoadObject();
		}
	}

    public static void ShowLivenessScr(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f,-1f);

        Destroy(go.GetComponent(data.scriptName));
        g_liveness = go.AddComponent(data.scriptName) as LivenessScr;
        g_liveness.LoadObject();
    }

    /// <summary>
    /// Sends the caller's request only when no liveness panel exists.
    /// </summary>
    public static void gliveness(MGResouce.LoadUIData data)
    {
        if (g_liveness == null)
        {
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }

    /// <summary>
    /// Built once. No scale is set, so the prefab's own scale is kept.
    /// </summary>
    public static void ShowChatUI(MGResouce.LoadUIData data)
    {
        if (g_ChatUI == null)
        {
            GameObject gObj = Instantiate(data.ob) as GameObject;
            gObj.transform.parent = GameObject.Find("UI").transform;
            gObj.transform.localPosition = new Vector3(60f,40f,0f);
            g_ChatUI = gObj.GetComponent("ChatUI") as ChatUI;
            g_ChatUI.LoadObject();
        }
    }

    /// <summary>
    /// The component is removed and re-added using data.name, not data.scriptName, so the request's
    /// name must equal the ServerListPanel component name. No null check, so each call builds
    /// another list.
    /// </summary>
    public static void ShowServerList(MGResouce.LoadUIData data)
    {
        {
            GameObject gob = Instantiate(data.ob) as GameObject;
            gob.transform.parent = GameObject.Find("UI").transform;
            gob.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
            gob.transform.localPosition = new Vector3(60f, 40f, 0f);
            Destroy(gob.GetComponent(data.name));
            g_serverListPanel = gob.AddComponent(data.name) as ServerListPanel;
            g_serverListPanel.LoadObject();
        }
    }

    public static void ShowSignInScr(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f, 0f);

        Destroy(go.GetComponent(data.scriptName));
        g_signIn = go.AddComponent(data.scriptName) as SignInScr;
        g_signIn.LoadObject();
    }
    /// <summary>
    /// Sends the caller's request only when g_signIn is null; ShowSignInScr re-creates the
    /// component on the clone.
    /// </summary>
    public static void gSignIn(MGResouce.LoadUIData data)
    {
        if (g_signIn == null)
        {
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }

    /// <summary>
    /// GetComponent with the script name requires the prefab to carry that component already.
    /// Otherwise the field is null and LoadObject throws.
    /// </summary>
    public static void ShowMailUI(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f, 0f);
        g_MailUI = go.GetComponent(data.scriptName) as MailUI;
        g_MailUI.LoadObject();
    }

    /// <summary>
    /// The object is deactivated before its component is replaced, so the new component is added
    /// and LoadObject called while the package panel is inactive. It stays inactive after this
    /// method.
    /// </summary>
    public static void ShowPackageUI(MGResouce.LoadUIData data)
    {
        GameObject go = NGUITools.AddChild(GameObject.Find("UI"), (GameObject)data.ob);
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f, 0f);
		go.name = "PackageUIPanel";
        g_PackageUI = go.GetComponent<PackageUI>();
		g_PackageUI.gameObject.SetActive(false);
        Destroy(go.GetComponent(data.scriptName));
        g_PackageUI = go.AddComponent(data.scriptName) as PackageUI;
        g_PackageUI.LoadObject();
    }
	public static void gPackageUI(MGResouce.LoadUIData data)
	{
		if (g_PackageUI == null)
        {
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
	}

    /// <summary>
    /// Each call sends a request; ShowPetInfoUI builds the panel only on the first delivery.
    /// </summary>
    public static void ShowPetInfo()
    {
        MGResouce.LoadUIData data = new MGResouce.LoadUIData("PetInfoPanel", "PetInfoPanel", "PetInfoPanel", ShowPetInfoUI);
        MGResouce.BundleMgr.Instance.LoadUI(data);
    }

    public static void ShowPetInfoUI(MGResouce.LoadUIData data)
    {
        if (g_PetInfo2 == null)
        {
            GameObject gob =  Instantiate(data.ob) as GameObject;
            gob.transform.parent = GameObject.Find("UI").transform;
            gob.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
            gob.transform.localPosition = new Vector3(60f, 40f, 0f);
            gob.name = "PetInfoPanel";
            g_PetInfo2 = gob.GetComponent<PetInfoUI2>();
            g_PetInfo2.LoadObject();
        }
    }

    /// <summary>
    /// Placed at zero with unit scale under "UI", unlike the 0.125 and (60, 40) used by most
    /// siblings.
    /// </summary>
    public static void ShowPetPanel(MGResouce.LoadUIData data)
    {
        GameObject gob = Instantiate(data.ob) as GameObject;
        gob.transform.parent = GameObject.Find("UI").transform;
        gob.transform.localScale = Vector3.one;
        gob.transform.localPosition = Vector3.zero;
        g_petPanel = gob.GetComponent(data.scriptName) as PetPanel;
        g_petPanel.LoadObject();
    }

   


    public static void ShowEquipPage()
    {
        // The callback argument names the static method EquipmentStrengthenUI below, not the
        // component type of the same name. The generic GetComponent call inside that method
        // resolves to the type.
        MGResouce.LoadUIData data = new MGResouce.LoadUIData("EquipmentStrengthenPanel", "EquipmentStrengthenPanel", "EquipmentStrengthenUI", EquipmentStrengthenUI);
        MGResouce.BundleMgr.Instance.LoadUI(data);
    }
    public static void EquipmentStrengthenUI(MGResouce.LoadUIData data)
    {
        if (g_StrengthenEQP == null)
        {
            GameObject go = Instantiate(data.ob) as GameObject;
            go.transform.parent = GameObject.Find("UI").transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
			go.name = "EquipmentStrengthen";
            g_StrengthenEQP = go.GetComponent<EquipmentStrengthenUI>();
            g_StrengthenEQP.LoadObject();
        }

    }

    /// <summary>
    /// AddChild parents the clone, and the world position (not the local one) is then set to (60,
    /// 40, 0).
    /// </summary>
    public static void ShowShopScr(MGResouce.LoadUIData data)
    {
        GameObject go = NGUITools.AddChild(GameObject.Find("UI"), (GameObject)data.ob);
		go.name = "ShopUI";
        go.transform.position = new Vector3(60f, 40f, 0f);
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);

        Destroy(go.GetComponent(data.scriptName));
        g_Shop = go.AddComponent(data.scriptName) as ShopScr;
        g_Shop.LoadObject();
    }

    public static void gShop(MGResouce.LoadUIData data)
    {
        if (g_Shop == null)
        {
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }

    public static void ShowFormationUI(MGResouce.LoadUIData data)
    {
        GameObject go = NGUITools.AddChild(GameObject.Find("UI"), (GameObject)data.ob);
        go.name = "FormationUI";
        go.transform.position = new Vector3(60f, 40f, 0f);
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);

        Destroy(go.GetComponent(data.scriptName));
        g_FormationUI = go.AddComponent(data.scriptName) as FormationUI;
        g_FormationUI.LoadObject();
    }

	/// <summary>
	/// Requests the FormationUI bundle only while g_FormationUI is null. ShowFormationUI then swaps
	/// in a fresh component.
	/// </summary>
	public static void gFormationUI()
    {
        if (g_FormationUI == null)
        {
            MGResouce.LoadUIData data = new MGResouce.LoadUIData();
            data.name = "FormationUI";
            data.packName = "FormationUI";
            data.LoadUICallBack = ShowFormationUI;
            data.scriptName = "FormationUI";
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }	

    public static void ShowPlayerUI(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f, 0f);
        g_PlayerInfoUI = go.GetComponent(data.scriptName) as PlayerInfoUI;
        g_PlayerInfoUI.LoadObject();
    }

    /// <summary>
    /// Builds the login panel on first read at unit scale and zero position under "UI". It stays
    /// active after Init.
    /// </summary>
    public static LoginPanel g_LoginUI
    {
        get
        {
            if (gLoginUI == null)
            {
                GameObject obj = g_rescoureMgr.GetGameObjectResource("LoginPanel");
                GameObject gob = Instantiate(obj) as GameObject;
                gob.transform.parent = GameObject.Find("UI").transform;
                gob.transform.localScale = new Vector3(1f, 1f, 1f);
                gob.transform.localPosition = new Vector3(0f, 0f, 0f);
                gLoginUI = gob.GetComponent("LoginPanel") as LoginPanel;
                gLoginUI.Init();
            }
            return gLoginUI;
        }
    }

    /// <summary>
    /// Built hidden after Init. InitUI reads it for the first time and calls show() on it right
    /// away.
    /// </summary>
    public static LoginUIPanel g_loginUIPanel
    {
        get
        {
            if (gloginUIPanel == null)
            {
                GameObject obj = g_rescoureMgr.GetGameObjectResource("LoginUIPanel");
                GameObject gob = Instantiate(obj) as GameObject;
                gob.transform.parent = GameObject.Find("UI").transform;
                gob.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
                gob.transform.localPosition = new Vector3(60f, 40f, 0f);
                gloginUIPanel = gob.GetComponent("LoginUIPanel") as LoginUIPanel;
                gloginUIPanel.Init();
                gloginUIPanel.gameObject.SetActive(false);
            }
            return gloginUIPanel;
       }
    }

    

    /// <summary>
    /// No position or scale is set, so the clone keeps the world transform it was instantiated with
    /// after parenting.
    /// </summary>
    public static void ShowSelectPlayer(MGResouce.LoadUIData data)
    {
        GameObject gob = Instantiate(data.ob) as GameObject;
        gob.transform.parent = GameObject.Find("UI").transform;
        g_SelectPlayerUI = gob.GetComponent(data.scriptName) as UISelectPlayer;
        g_SelectPlayerUI.LoadObject();
    }

    public static void ShowcreatPlayer(MGResouce.LoadUIData data)
    {
        GameObject gob = Instantiate(data.ob) as GameObject;
        gob.transform.parent = GameObject.Find("UI").transform;
        g_CreatePlayerUI = gob.GetComponent(data.scriptName) as NewCreatPlayer;
        g_CreatePlayerUI.LoadObject();
    }

    /// <summary>
    /// Builds the guide pet selector on first read. No Init is called, and the object is
    /// deactivated.
    /// </summary>
    public static GuideSelectPet g_petSelect
    {
        get
        {
            if (gpetSelect == null)
            {
                GameObject obj = g_rescoureMgr.GetGameObjectResource("Selectpet");
                GameObject gob = Instantiate(obj) as GameObject;
                gob.transform.parent = GameObject.Find("UI").transform;
                gpetSelect = gob.GetComponent("GuideSelectPet") as GuideSelectPet;
                gob.SetActive(false);
            }
             return gpetSelect;
        }
    }



    /// <summary>
    /// Has no null check. Every call, including each one from ExitToMainPage, requests the bundle,
    /// and ShowGameMainUI builds a new main UI that overwrites g_mainUI.
    /// </summary>
    public static void GameMainShow()
    {
        MGResouce.LoadUIData data = new MGResouce.LoadUIData();
        data.name = "GameMainUI";
        data.packName = "GameMainUI";
        data.scriptName = "GameMainUIPanel";
        data.LoadUICallBack = ShowGameMainUI;
        MGResouce.BundleMgr.Instance.LoadUI(data);
    }

    public static void ShowGameMainUI(MGResouce.LoadUIData data)
    {
        GameObject gob = Instantiate(data.ob) as GameObject;
        gob.transform.parent = GameObject.Find("UI").transform;
        gob.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        // It sits at z = 2, behind the z = 0 and z = -1 panels that share the same parent.
        gob.transform.localPosition = new Vector3(60f, 40f,2f);


        g_mainUI = gob.GetComponent(data.scriptName) as GameMainUIPanel;
        g_mainUI.LoadObject();
    }

    public static void ShowMapUI(MGResouce.LoadUIData data)
    {
        GameObject gob = Instantiate(data.ob) as GameObject;
        gob.transform.parent = GameObject.Find("UI").transform;
        g_mapUI = gob.GetComponent(data.scriptName) as UIMap;
        g_mapUI.LoadObject();

    }

    /// <summary>
    /// The clone is renamed "PoinsUI" and given unit scale. Its position is left to AddChild.
    /// </summary>
    public static void ShowUILevelPoints(MGResouce.LoadUIData data)
    {
        GameObject go = NGUITools.AddChild(GameObject.Find("UI"), (GameObject)data.ob);
		go.name = "PoinsUI";
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        g_LevelPoints = go.GetComponent("UILevelPoints") as UILevelPoints;
        g_LevelPoints.LoadObject();
    }

    /// <summary>
    /// Requests the Level bundle only while g_LevelPoints is null.
    /// </summary>
    public static void gLevelPoints()
    {
        if (g_LevelPoints == null)
        {
            MGResouce.LoadUIData data = new MGResouce.LoadUIData();
            data.name = "PoinsUI";
            data.packName = "Level";
            data.LoadUICallBack = ShowUILevelPoints;
            data.scriptName = "UILevelPoints";
            MGResouce.BundleMgr.Instance.LoadUI(data);
        }
    }

    /// <summary>
    /// Builds the loading UI under "UI" on first read and hides it. Unlike g_LoadingPage, it calls
    /// no Init.
    /// </summary>
    public static UILoading g_loadingUI
    {
        get
        {
            if (gloadingUI == null)
            {
                GameObject prefab = g_rescoureMgr.GetGameObjectResource("LoadingUI");
                GameObject gob = NGUITools.AddChild(GameObject.Find("UI"), prefab);
                gob.name = "LoadingUI";
                gloadingUI = gob.GetComponent("UILoading") as UILoading;
                gloadingUI.gameObject.SetActive(false);
            }
            return gloadingUI;
        }
        
    }


    public static void ShowFriendUI(MGResouce.LoadUIData data)
    {
        GameObject go = Instantiate(data.ob) as GameObject;
        go.transform.parent = GameObject.Find("UI").transform;
        go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
        go.transform.localPosition = new Vector3(60f, 40f, 0f);
        g_FriendUI = go.GetComponent(data.scriptName) as FriendUI;
        g_FriendUI.LoadObject();
    }

	public static void ShowAtivity(MGResouce.LoadUIData data)
	{
		GameObject go = Instantiate(data.ob) as GameObject;
		go.transform.parent = GameObject.Find("UI").transform;
		go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
		go.transform.localPosition = new Vector3(60f, 40f, 0f);
		g_ActivityUI = go.GetComponent(data.scriptName) as ActivityUI;
		g_ActivityUI.LoadObject();
	}

	/// <summary>
	/// Adds the named component to the clone without removing an existing one. Each call builds a
	/// new panel.
	/// </summary>
	public static void ShowFuBenLevel(MGResouce.LoadUIData data)
	{
		GameObject go = Instantiate(data.ob) as GameObject;
		go.transform.parent = GameObject.Find("UI").transform;
		go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
		go.transform.localPosition = new Vector3(60f, 40f, 0f);
		g_FuBenLevel = go.AddComponent(data.scriptName) as FuBenLevelScr;
		g_FuBenLevel.LoadObject();
	}

	public static void ShowLotteryUI(MGResouce.LoadUIData data)
	{
		GameObject go = Instantiate(data.ob) as GameObject;
		go.transform.parent = GameObject.Find("UI").transform;
		go.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
		go.transform.localPosition = new Vector3(60f, 40f, 0f);
		g_Lottery = go.GetComponent(data.scriptName) as LotteryUI;
		g_Lottery.LoadObject();
	}

    public static void ShowAddGoodPanel(MGResouce.LoadUIData data)
    {
        // Built once; later deliveries are ignored.
        if (g_AddGoodPanel == null)
        {
            GameObject gObj = Instantiate(data.ob) as GameObject;
            gObj.transform.parent = GameObject.Find("UI").transform;
            gObj.name = "AddGoodPanel";
            gObj.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
            gObj.transform.localPosition = new Vector3(60f, 40f, 0f);
            g_AddGoodPanel = gObj.GetComponent<AddGoodPanel>();
            g_AddGoodPanel.LoadObject();

          
        }
    }

    /// <summary>
    /// 显示其他玩家信息界面
    /// </summary>
    public static void ShowOtherPlayer(MGResouce.LoadUIData data)
    {
        // The other-player panel is created only once; later deliveries of the bundle leave the
        // existing instance in place.
        if (g_OtherPlayer == null)
        {
            GameObject gObj = Instantiate(data.ob) as GameObject;
            gObj.transform.parent = GameObject.Find("UI").transform;
            gObj.name = "OtherPlayer";
            gObj.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);
            gObj.transform.localPosition = new Vector3(60f, 40f, 0f);
            g_OtherPlayer = gObj.GetComponent<OtherPlayer>();
             g_OtherPlayer.LoadObject();


        }
    }
	
	/// <summary>
	/// 显示出售精灵界面
	/// </summary>
	/// <param name="data">Data.</param>
	public static void ShowSellPet(MGResouce.LoadUIData data)
	{
		// The sell panel is built once, at unit scale and zero position under "UI".
		if(g_sellPetPanel == null)
		{
			GameObject gObj = Instantiate(data.ob) as GameObject;
			gObj.transform.parent = GameObject.Find("UI").transform;
			gObj.name = "SellPetPanel";
			gObj.transform.localScale = new Vector3(1, 1, 1);
			gObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			g_sellPetPanel = gObj.GetComponent<SellPetPanel>();
			g_sellPetPanel.LoadObject();
		}
	}

    public static void ShowEvoTipsUI(MGResouce.LoadUIData data)
    {
        {
            // Has no null check. Each delivery places a new tip under the 2D panel at a fixed
            // local offset.
            GameObject gObj = Instantiate(data.ob) as GameObject;
            gObj.transform.parent = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel").transform;
            gObj.transform.localScale = new Vector3(1, 1, 1);
            gObj.transform.localPosition = new Vector3(-29.38232f, 127.6672f, 0f);
            g_EvoTips = gObj.GetComponent(data.scriptName) as EvoTips;
            g_EvoTips.LoadObject();
        }
    }

	/// <summary>
	/// Writes the same field as the g_fuBenSelect getter. Whichever path runs first creates the
	/// panel. The callback calls LoadObject while the getter calls Init, and only the getter hides
	/// the panel.
	/// </summary>
	public static void ShowFubenSelect(MGResouce.LoadUIData data)
	{
		GameObject gob = Instantiate(data.ob) as GameObject;
		gob.transform.parent = GameObject.Find("UI").transform;
		gob.transform.localScale = new Vector3(1f, 1f, 1f);
		gob.transform.localPosition = new Vector3(60f, 40f, 0f);
        gFuBenSelect = gob.GetComponent<FuBenSelectPanel>();
		gFuBenSelect.LoadObject();
	}

	public static FuBenSelectPanel g_fuBenSelect
	{
		get
		{
			if(gFuBenSelect == null)
			{
				GameObject obj = GameObject.Find("UI");
				GameObject prefab = g_rescoureMgr.GetGameObjectResource("FuBenSelectPanel");
				var p = NGUITools.AddChild(obj,prefab);
				p.name = "FuBenSelectPanel";
				p.transform.localPosition = new Vector3(60f, 40f, 0f);
				p.transform.localScale = Vector3.one;
                gFuBenSelect = p.GetComponent<FuBenSelectPanel>();
                gFuBenSelect.Init();
				gFuBenSelect.gameObject.SetActive(false);
			}
			return gFuBenSelect;
		}
	}

    /////////////////////////////////////////////////////////////////////////////////

    public static UIFont heiti;
    /// <summary>
    /// Set from the "object/FZHZGB" resource by InitUI, or by LoadFontFZHZGB when that callback
    /// runs.
    /// </summary>
    public static UIFont fzhzgb;
    public static int heitiIndex = 0;
    public static string dicText;
    public static object fontHeiTi;
    /// <summary>
    /// Null until LoadCommonAtlas runs after the CommonUI bundle has loaded.
    /// </summary>
    public static UIAtlas commonAtlas;

    /// <summary>
    /// Looks up a text entry by id in the dictionary table. It returns that entry's string, or logs
    /// and returns null when the id has no record, so callers have to handle null.
    /// </summary>
    public static string GetStr(int id)
    {
        DictionaryData data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(id, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;

        if (data != null)
        {
            return (data.str); 
        }
        else
        {
        Debug.Log("data is null");
        }
        return null;
    }
    
    /// <summary>
    /// Creates the click effect at the scene root and places it at the world x and y of go, with z
    /// = -3. It then plays the "effect" clip on the child "creature". FindChild returns null when
    /// that child is missing, and the GetComponent call would then throw.
    /// </summary>
    public static void ClickEffect(GameObject go)
    {
        GameObject ResObj = RescourseMgr.GetInstance().GetGameObjectResource("MainManuCircle"); 
        GameObject ClickObj = Instantiate(ResObj) as GameObject;
        // A null parent puts the effect at the scene root, so its position and scale are in world
        // space.
        ClickObj.transform.parent = null;
        ClickObj.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -3f);
        ClickObj.transform.localScale = new Vector3(0.125f, 0.125f, 1f);

        ClickObj.transform.FindChild("creature").GetComponent<Animation>().Play("effect");

        ClickObj.name = "ChoiceEffect";
    }

	/// <summary>
	/// Goes backwards so indices stay valid while children are detached. For example, with 3
	/// children the loop takes indices 2, 1, 0. Going forwards would shift the later children down
	/// after each detach. Detaching first empties the parent at once, because Destroy only takes
	/// effect at the end of the frame.
	/// </summary>
	public static void DestroyChild(Transform parent)
	{
		int count = parent.GetChildCount();
		for(int i = count-1; i>= 0; i--)
		{
			var child = parent.GetChild(i);
            parent.GetChild(i).parent = null;
            Destroy(child.gameObject);
		}
	}


    /// <summary>
    /// Returns To the main interface
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public static bool ExitToMainPage(UIBass page)
    {
        // During the new-player guide the method returns false at once and leaves the page alone.
        if (NewPlayerGuide.isGuide == true)
        {
            return false;
        }

        // GetKey is true on every frame while Escape is held, so this branch can run again on
        // consecutive frames. Each run calls GameMainShow, which builds another main UI.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            page.hide();
            if (page.gameObject.activeSelf)
            {
                page.gameObject.SetActive(false);
            }
            GameMainShow();
            // Both null checks are needed: the task data, or its list, may not exist yet.
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().task != null)
            {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList.SetGetTaskListActive(false);
                }
            }
            return true;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer && Input.GetKey(KeyCode.Escape))
        {
            page.hide();
            if (page.gameObject.activeSelf)
            {
                page.gameObject.SetActive(false);
            }
            GameMainShow();
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().task != null)
            {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList.SetGetTaskListActive(false);
                }
            }
            return true;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetKey(KeyCode.Escape))
        {
            page.hide();
            if (page.gameObject.activeSelf)
            {
                Destroy(page.gameObject);
            }
            GameMainShow();
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().task != null)
            {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList.SetGetTaskListActive(false);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clones ResObj next to go. When go's parent is named "Panel", the effect is placed under "UI"
    /// instead. The effect copies go's local x and y with z = -3, so the positions match only when
    /// it shares go's parent.
    /// </summary>
    public static void ShowButtonEffect(GameObject ResObj, GameObject go)
    {
        GameObject ClickObj = Instantiate(ResObj) as GameObject;
        if (go.transform.parent.name != "Panel")
        {
            ClickObj.transform.parent = go.transform.parent;
        }
        else
        {
            ClickObj.transform.parent = GameObject.Find("UI").transform;
        }
       ClickObj.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y,-3f);
       ClickObj.transform.localScale = Vector3.one;
        
        ClickObj.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
        ClickObj.name = "ChoiceEffect";
        // Sets a sort order of 1 on the effect's 2D animation component of the "creature" child.
        ClickObj.transform.FindChild("creature").GetComponent<Bass2D.Amin_2D_Ex>().mSortOrder = 1;
    }

    /// <summary>
    /// The flag is set before the message is sent, so it is already true when any handler of that
    /// message runs. The message carries a null payload.
    /// </summary>
    public static void FristFightShow()
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().isFristLevel = true;
        main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.FRIST_LEVEL, null);
    }
}
