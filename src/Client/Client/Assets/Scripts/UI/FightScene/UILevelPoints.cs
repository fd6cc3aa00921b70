/*
 * Drives the level-map screen shown between fights. LoadObject queues sixteen UI assets from the
 * "Level" package. Each one that finishes lands in LoadChildObj, which stores it in m_objList; the
 * sixteenth also triggers a request for the current map's own bundle. That bundle's callback,
 * LoadMapObj, advances the new-player guide and then runs Init followed by show. show places the
 * map prefab once, builds the LevelPoint helper, centres the scrolling background, refreshes menus
 * and counters, and starts the system broadcast ticker. Update refreshes the skip countdown each
 * frame, OnClick routes button presses by object name, and hide unloads every bundle requested
 * during loading.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogical;
using GameLogical.GameLevel;
using MGResouce;
using GameLogical.Guide;
using System;
using common;
using GameMessgeHandle;
using MuscClip;

/// <summary>
/// Screen controller built on UIBass; LoadObject, show and hide override base members and call the
/// base versions.
/// </summary>
public class UILevelPoints : UIBass
{
	public override void LoadObject()
	{
		// Stays hidden while assets load; LoadMapObj calls show once the map bundle arrives.
		this.gameObject.SetActive(false);
		base.LoadObject ();
		// Keyed by each load's name; Dictionary.Add in the callbacks throws if the same name
		// arrives twice.
		if(m_objList == null)
			m_objList = new Dictionary <string,UnityEngine.Object>();
		
		// Loops i = 1..7, requesting 57001 through 57007; with the nine named loads below this
		// makes sixteen requests, the count LoadChildObj waits for.
		for(int i = 1; i < 8; i++)
		{
			LoadUIData loadUIData = new LoadUIData();
			loadUIData.packName = "Level";
			loadUIData.LoadUICallBack = LoadChildObj;
			loadUIData.name = "5700" + i.ToString();
			BundleMgr.Instance.LoadUI(loadUIData);
		}
		
		LoadUIData loadUIData1 = new LoadUIData();
		loadUIData1.packName = "Level";
		loadUIData1.LoadUICallBack = LoadChildObj;
		loadUIData1.name = "CurSelectTask";
		BundleMgr.Instance.LoadUI(loadUIData1);
		
		LoadUIData loadUIData2 = new LoadUIData();
		loadUIData2.packName = "Level";
		loadUIData2.LoadUICallBack = LoadChildObj;
		loadUIData2.name = "GetTaskItem";
		BundleMgr.Instance.LoadUI(loadUIData2);
		
		LoadUIData loadUIData3 = new LoadUIData();
		loadUIData3.packName = "Level";
		loadUIData3.LoadUICallBack = LoadChildObj;
		loadUIData3.name = "GetTaskListPanel";
		BundleMgr.Instance.LoadUI(loadUIData3);
		
		LoadUIData loadUIData4 = new LoadUIData();
		loadUIData4.packName = "Level";
		loadUIData4.LoadUICallBack = LoadChildObj;
		loadUIData4.name = "LevelTaskList";
		BundleMgr.Instance.LoadUI(loadUIData4);
		
		LoadUIData loadUIData5 = new LoadUIData();
		loadUIData5.packName = "Level";
		loadUIData5.LoadUICallBack = LoadChildObj;
		loadUIData5.name = "TaskItem";
		BundleMgr.Instance.LoadUI(loadUIData5);
		
		LoadUIData loadUIData6 = new LoadUIData();
		loadUIData6.packName = "Level";
		loadUIData6.LoadUICallBack = LoadChildObj;
		loadUIData6.name = "TaskType";
		BundleMgr.Instance.LoadUI(loadUIData6);
		
		LoadUIData loadUIData8 = new LoadUIData();
		loadUIData8.packName = "Level";
		loadUIData8.LoadUICallBack = LoadChildObj;
		loadUIData8.name = "DialogBox";
		BundleMgr.Instance.LoadUI(loadUIData8);
		
		LoadUIData loadUIData10 = new LoadUIData();
		loadUIData10.packName = "Level";
		loadUIData10.LoadUICallBack = LoadChildObj;
		loadUIData10.name = "Sprite";
		BundleMgr.Instance.LoadUI(loadUIData10);
		
		LoadUIData loadUIData11 = new LoadUIData();
		loadUIData11.packName = "Level";
		loadUIData11.LoadUICallBack = LoadChildObj;
		loadUIData11.name = "GetTaskList";
		BundleMgr.Instance.LoadUI(loadUIData11);
	}
	
	public void LoadMapObj(object ob)
	{
		// Stored under the map's fightID string, the same key show later reads to instantiate the
		// map.
		m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
				
		// Branches are tested in order and only the first match runs; each sets curGuide to a new
		// step and forwards it in a GuideCheck2Message, while the fallback sends a plain
		// GuideCheckMessage.
		if(NewPlayerGuide.isGuide)
		{
			if(NewPlayerGuide.m_Webstep == 3 && 
				NewPlayerGuide.curGuide == 10001)
			{
				NewPlayerGuide.curGuide = 10003;
				GuideCheck2Message guideMessage = new GuideCheck2Message();
	    		guideMessage.guideStep = NewPlayerGuide.curGuide;
	    		AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMessage);
			}
			else if(NewPlayerGuide.m_Webstep == 4 && 
				NewPlayerGuide.curGuide == 10001)
			{
				NewPlayerGuide.curGuide = 10004;
				GuideCheck2Message guideMessage = new GuideCheck2Message();
	    		guideMessage.guideStep = NewPlayerGuide.curGuide;
	    		AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMessage);
			}
			else if(NewPlayerGuide.m_Webstep > -1 && NewPlayerGuide.m_Webstep < 2 &&
				AppUtility.Singleton<GameDataCenter>.GetInstance().isFirstEnter != 0 &&
				NewPlayerGuide.curGuide < 205)
			{
				// Reached only for web step 0 or 1, a nonzero isFirstEnter and a curGuide below
				// 205.
				NewPlayerGuide.curGuide = 203;
				GuideCheck2Message guideMessage = new GuideCheck2Message();
	    		guideMessage.guideStep = NewPlayerGuide.curGuide;
	    		AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMessage);
			}
			else if(NewPlayerGuide.m_Webstep == 2 && 
				NewPlayerGuide.curGuide == 10001)
			{
				NewPlayerGuide.curGuide = 10002;
				GuideCheck2Message guideMessage = new GuideCheck2Message();
	    		guideMessage.guideStep = NewPlayerGuide.curGuide;
	    		AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMessage);
			}
			else if(NewPlayerGuide.m_Webstep == 9 && 
				NewPlayerGuide.curGuide == 10001)
			{
				NewPlayerGuide.curGuide = 1000;
				GuideCheck2Message guideMessage = new GuideCheck2Message();
	    		guideMessage.guideStep = NewPlayerGuide.curGuide;
	    		AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMessage);
			}
			else if(NewPlayerGuide.curGuide == 1005)
			{
				// Step 1005 ends the guide: isGuide is cleared before the message is sent, so
				// later map loads skip this whole block.
				NewPlayerGuide.isGuide = false;
				NewPlayerGuide.curGuide = 1006;
				GuideCheck2Message guideMessage = new GuideCheck2Message();
				guideMessage.guideStep = NewPlayerGuide.curGuide;
				AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMessage);
			}
			else
			{
				GuideCheckMessage guideMessage = new GuideCheckMessage();
				AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMessage);
			}
		}
		
		// Init must run before show, because show reads m_attackcount through ShowAttackCount and
		// ReturnButton clicks are only wired in Init.
		Init ();
		show();
	}
	
	private UILabel m_attackcount;
	private int LoadNum = 0;
	public void LoadChildObj(object ob)
	{
		// Only the number of completed loads matters, not the order they arrive in.
		LoadNum ++;
		// Hits 16 on the last of LoadObject's sixteen requests, so the map bundle is requested
		// only after the shared Level assets are stored; packName and name are both the fightID,
		// e.g. 21001 gives "21001".
		if(LoadNum == 16)
		{
			m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
			LoadUIData loadUIData = new LoadUIData();
			loadUIData.packName = AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID.ToString();
			loadUIData.LoadUICallBack = LoadMapObj;
			loadUIData.name = AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID.ToString();
			BundleMgr.Instance.LoadUI(loadUIData);
		}
		else
		{
			m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
		}
		
	}
	
	public void Init()
	{
		// Paths are relative to this screen; FindChild returns null for a missing path, and
		// GetComponent on that null then throws.
		m_LTime = transform.FindChild("Detail/time").GetComponent <UILabel>();
		m_attackcount = transform.FindChild("Detail/count").GetComponent <UILabel>();
		m_HideLevel = transform.FindChild("HideLevel").GetComponent <HideLevel>();
		m_HideLevel.Init();
		// Copied here and later passed to the level-name animation in show.
		isFirstEnter = AppUtility.Singleton<GameDataCenter>.GetInstance().isFirstEnter;
		UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += OnClick;
	}
	
	/// <summary>
	/// Cooldown target parsed from playerData.nextSkipTime, rewritten by Update every frame.
	/// </summary>
	private long m_CdTime;
	private string m_textTime;
	private UILabel m_LTime;
	
	public int index;
	public GameObject Panel;
	
	public LevelPoint levelPoint;
	/// <summary>
	/// Shared with GameDataCenter and reassigned on each show; SetDetailData, SetAttackPointCenter
	/// and levelPoint.Update all read it.
	/// </summary>
	private List<LevelPointDto> pointList;
	private MoveBackground moveBackground;
	/// <summary>
	/// Set once the map prefab has been added under Panel, which stops a second copy being added.
	/// </summary>
	private GameObject MapGo;
	public HideLevel m_HideLevel;
	public int isFirstEnter;
	public override void show()
	{
		
		// Records this screen in GameDataCenter (theBeforeSence = 1, later BackPage = Poins)
		// before any UI is shown.
		AppUtility.Singleton<GameDataCenter>.GetInstance().theBeforeSence = 1;
		AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().DestroySceneBG();
		gameGlobal.g_LoadingPage.hide();
		
		AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips("BG_play", null);
		
		if (gameGlobal.g_AchieveTips!= null)
		{
			gameGlobal.g_AchieveTips.show();
		}
		else
		{
			gameGlobal.gAchieveTips();
		}
		
		FightScenePanelUI.fightType = FightScenePanelUI.FightType.PVE;
		AppUtility.Singleton<GameDataCenter>.GetInstance().BackPage = GameDataCenter.IsMainUI.Poins;
		
		UIEventListener.Get(transform.FindChild("MonsterInvasion").gameObject).onClick += OnClick;
		UIEventListener.Get(transform.FindChild("BotPanel/Bot/BotManu/1Package").gameObject).onClick += OnClick;
		UIEventListener.Get(transform.FindChild("BotPanel/Bot/BotManu/2StrengthenEquipment").gameObject).onClick += OnClick;
		UIEventListener.Get(transform.FindChild("BotPanel/Bot/BotManu/3StrengthenPet").gameObject).onClick += OnClick;
		UIEventListener.Get(transform.FindChild("BotPanel/Bot/BotManu/5Team").gameObject).onClick += OnClick;
		// The add button gets a 38 by 36 BoxCollider so NGUI can register clicks on it.
		transform.FindChild("Detail/add").gameObject.AddComponent<BoxCollider>().size =new UnityEngine.Vector3(38,36,-1);
		UIEventListener.Get(transform.FindChild("Detail/add").gameObject).onClick += OnClick;
		
		// Must be assigned before SetDetailData, levelPoint.Update and SetAttackPointCenter, which
		// all index it.
		pointList = AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList;
		
		SetManu();
		SetDetailData();
		base.show ();
		// First show only: the map prefab is instantiated under Panel and renamed LevelPoint so
		// every later Panel/LevelPoint path resolves. The LevelPoint helper is then sized from the
		// child count of Background/Parent.
		if(levelPoint == null)
		{
			if(MapGo == null)
			{
				MapGo = m_objList[AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID.ToString()] as GameObject;
				
				AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(MapGo);
				
				GameObject tmpGo = NGUITools.AddChild(transform.FindChild("Panel").gameObject, MapGo);
				tmpGo.name = "LevelPoint";
				
				// task.Init receives the renamed instance, so it has to follow the rename.
				AppUtility.Singleton<GameDataCenter>.GetInstance().task.Init(transform.FindChild("Panel/LevelPoint").gameObject);
			}		
			
			Transform tempTrans = transform.FindChild("Panel/LevelPoint/Background/Parent");			
			levelPoint = new LevelPoint(tempTrans.childCount, transform.FindChild("Panel/LevelPoint/Background"));
			
			moveBackground = (MoveBackground)transform.FindChild("Panel/LevelPoint/Background/Background").GetComponent<MoveBackground>();
		}
		
		// Map 21001 starts its scenery effects: creatures yang0 to yang4, two ship children and
		// the ship Animator. Map 21002 gets none.
		if( AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID == 21001)
		{			
			for(int i = 0; i < 5; i++)
			{
				transform.FindChild("Panel/LevelPoint/Background/Effect/yang" + i.ToString() + "/creature").GetComponent<Animation>().Play("effect");
			}
			
			transform.FindChild("Panel/LevelPoint/Background/Effect/ship/ship/ship/shiphj/creature").GetComponent<Animation>().Play("effect");
	        transform.FindChild("Panel/LevelPoint/Background/Effect/ship/ship/ship1/shiphj/creature").GetComponent<Animation>().Play("effect");
        	(transform.FindChild("Panel/LevelPoint/Background/Effect/ship/ship").GetComponent<Animator>()).Play("ship");
		}
		else if( AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID == 21002)
		{
		}
		
		main.SendNetMessage(LevelMessageRegister.TASK_VIEW_ALL_TASK, null);
		
		// Points are refreshed before centring, since SetAttackPointCenter reads
		// levelPoint.levelItemArray.
		levelPoint.Update(pointList);
		SetAttackPointCenter();
		
		// The level-name animation plays only while this flag is set, and the flag is cleared
		// right after.
		if (gameGlobal.g_mapUI.m_isPlayLevelName)
		{
			transform.FindChild("Panel/LevelName").GetComponent<LevelNameAni>().show(transform.FindChild("Panel/LevelPoint").gameObject.AddComponent<MapEffect2>(), isFirstEnter);
			gameGlobal.g_mapUI.m_isPlayLevelName = false;
		}
		
		// Overrides the visibility SetManu gave MonsterInvasion; from here only isShowLevelMsInv
		// decides it.
		if(AppUtility.Singleton<GameDataCenter>.GetInstance().isShowLevelMsInv)
		{
			transform.FindChild("MonsterInvasion").gameObject.SetActive(true);
		}
		else
		{
			transform.FindChild("MonsterInvasion").gameObject.SetActive(false);
		}
		
		ShowAttackCount();
		
		// The invasion effect plays only when the flag is on and at least one monster event is
		// listed.
		if( AppUtility.Singleton<GameDataCenter>.GetInstance().isShowLevelMsInv && AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList.Count > 0)
		{
			showAndAni();
		}
		
		AddBroadCast();
	}
	
	private void SetDetailData()
	{
		// Sums stars over all points, e.g. starAssess values 3, 2 and 0 show "5"; an empty list
		// shows "0".
		int t_allStarPoints = 0;
		for(int i = 0; i < pointList.Count; i++)
		{
			t_allStarPoints += pointList[i].starAssess;
		}
		
		transform.transform.FindChild("Detail/star").GetComponent<UILabel>().text = t_allStarPoints.ToString();
	}
	
	public void SetManu()
	{
		transform.FindChild("BotPanel/Bot/BotManu/1Package").gameObject.SetActive(true);
		transform.FindChild("BotPanel/Bot/BotManu/5Team").gameObject.gameObject.SetActive(true);
		transform.FindChild("BotPanel/Bot/BotManu/3StrengthenPet").gameObject.SetActive(true);
		
		// Row 2 of the min-level table gates the equipment button: with a required level of 10, a
		// level-9 player hides it and level 10 shows it. The row must exist, since the cast result
		// is dereferenced.
		MinLevelMoudleData minlevelData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(2, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData; 
		if(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv >= minlevelData.level)
		{
			
		}
		transform.FindChild("BotPanel/Bot/BotManu/2StrengthenEquipment").gameObject.SetActive(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv >= minlevelData.level);
		
		minlevelData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(25, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData; 
		if(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv >= minlevelData.level)
		{
			
		}
		
		// MonsterInvasion is shown only for a non-null, non-empty event list.
		if(AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList == null)
		{
			transform.FindChild("MonsterInvasion").gameObject.SetActive(false);
		}
		else
		{
			transform.FindChild("MonsterInvasion").gameObject.SetActive(AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList.Count > 0);
		}
		
		
		// Asks the grid to lay out its buttons again after their visibility changed.
		transform.FindChild("BotPanel/Bot/BotManu").GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void SetAttackPointCenter()
	{
		// pointList must be non-empty. If its last point has isHaveAttack == 1, the view mode is
		// forced to 1.
		if(pointList[pointList.Count-1].isHaveAttack == 1)
		{
			AppUtility.Singleton<GameDataCenter>.GetInstance().ShowLevelPointType = 1;
		}
		
		if(AppUtility.Singleton<GameDataCenter>.GetInstance().ShowLevelPointType == 0)
		{						
			// Mode 0 centres on the first point with isAttack == 1 and no stars, scanning only
			// indices valid in both lists; with no match the background stays put.
			for(int i = 0; i < pointList.Count && i < levelPoint.levelItemArray.Length; i++)
			{
				if(pointList[i].isAttack == 1 && pointList[i].starAssess == 0)
				{
					Vector3 v3 = levelPoint.levelItemArray[i].parentObj.transform.localPosition;
					moveBackground.SetCenter(new Vector2(v3.x, v3.y));
					break;
				}
			}
			return ;
		}
		else if(AppUtility.Singleton<GameDataCenter>.GetInstance().ShowLevelPointType == 1)
		{
			
			// Mode 1 always centres on the fixed point (480, 320).
			moveBackground.SetCenter(new Vector2(480, 320));
		}
		else if(AppUtility.Singleton<GameDataCenter>.GetInstance().ShowLevelPointType == 2)
		{
			// Mode 2 centres on the point at m_CurSelectAttack, which must be a valid
			// levelItemArray index; other mode values move nothing.
			Vector3 v3 = levelPoint.levelItemArray[AppUtility.Singleton<GameDataCenter>.GetInstance().m_CurSelectAttack].parentObj.transform.localPosition;
			moveBackground.SetCenter(new Vector2(v3.x, v3.y));
		}
	}
	
	public void Update()
	{		
		// Runs every frame; a null nextSkipTime leaves the time label as it was.
		if(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.nextSkipTime != null)
		{
			// TryParse leaves m_CdTime at 0 on unreadable text, which falls through to the
			// "00:00:00" branch.
			Int64.TryParse(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.nextSkipTime, out m_CdTime);
			
			if (m_CdTime > 0)
			{
				// Remaining time is the target minus the stored login time, e.g. 5000 - 4400 =
				// 600, which is passed to TimeToDataFont.
				long cutTime = m_CdTime - (long)AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
				if (cutTime > 0)
				{
					// The countdown shows only when skipPveCount is 0; with charges left, or the
					// time passed, the label reads 00:00:00. A negative count leaves it unchanged.
					if(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.skipPveCount == 0)
					{
						string D, H, M, S;
						UICommon.TimeToDataFont(cutTime, out D, out H, out M, out S);
						m_LTime.text = H + ":" + M + ":" + S;
					}
					else if(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.skipPveCount > 0)
					{
						m_LTime.text = "00:00:00";
					}
				}
				else
				{
					m_LTime.text = "00:00:00";
				}
			}
			else
			{
				m_LTime.text = "00:00:00";
			}
		}
		
		// Called every frame, whichever branch ran above.
		gameGlobal.ExitToMainPage(this);
	}
	
	public void ShowPointTask()
	{
		levelPoint.ShowPointTask();
	}
	
	public override void hide()
	{ 
		// Mirrors the loading order: seven numbered and nine named Level assets, plus the map
		// bundle keyed by fightID, so curMap must still be this map when hide runs.
		for(int i = 1; i < 8; i++)
		{
			BundleMgr.Instance.UnloadBundle("Level", "5700" + i.ToString());
		}
		
		BundleMgr.Instance.UnloadBundle("Level", "CurSelectTask");
		BundleMgr.Instance.UnloadBundle("Level", "GetTaskItem");
		BundleMgr.Instance.UnloadBundle("Level", "GetTaskListPanel");
		BundleMgr.Instance.UnloadBundle("Level", "LevelTaskList");
		BundleMgr.Instance.UnloadBundle("Level", "TaskItem");
		BundleMgr.Instance.UnloadBundle("Level", "TaskType");
		BundleMgr.Instance.UnloadBundle("Level", "DialogBox");
		BundleMgr.Instance.UnloadBundle("Level", "Sprite");
		BundleMgr.Instance.UnloadBundle("Level", "GetTaskList");
		BundleMgr.Instance.UnloadBundle(AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID.ToString(), AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID.ToString());
		
		// 清除客户端缓存关卡任务信息，防止下一个关卡在未刷新情况下显示同样任务数据
		AppUtility.Singleton<GameDataCenter>.GetInstance().task.ClearData();
		// m_GetTaskList may be null, so the window is hidden only when it exists.
		if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList != null)
		{
			// 隐藏完成任务窗口
			AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList.SetGetTaskListActive(false);
		}
		
		base.hide();
	}
	
	public void UpLevelPointTask()
	{
		levelPoint.UpdatePointTask();
	}
	
	public void OnClick(GameObject go)
	{
		// Routes by GameObject name, so these strings must match the hierarchy nodes wired in Init
		// and show; an unmatched name does nothing.
		if(go.name.Equals("MonsterInvasion"))
		{
			main.SendNetMessage(LevelMessageRegister.EVENT_VIEW_EVENTS, null);
			gameGlobal.gMonsterInvasionUI();
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		}
		else if(go.name.Equals("1Package"))
		{
			main.SendNetMessage(PackageMessageRegister.SHOW_PACK_ITEMS, null);
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		}
		else if(go.name.Equals("2StrengthenEquipment"))
		{
			// With no pets the equipment button does nothing at all, not even the click effect or
			// sound.
			if(AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count == 0)
			{
				return;
			}
			
			AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.EnterEquip;
			SelectPetOKButton.SelectFirstPet();
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		}
		else if(go.name.Equals("3StrengthenPet"))
		{
			AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.EnterPet;
			SelectPetOKButton.SelectFirstPet();
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		}
		else if(go.name.Equals("4Skills"))
		{
			gameGlobal.g_PlayerInfoUI.show();
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		}
		else if(go.name.Equals("5Team"))
		{
			AppUtility.Singleton<GameDataCenter>.GetInstance().BeforeShowRecruit = 1;
			main.SendNetMessage(PlayerMessageRegister.FIGHT_SHOW_PET_PACK, null);
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		}
		else if(go.name.Equals("6Auction"))
		{
		}
		else if(go.name.Equals("ReturnButton"))
		{
			// Return plays the back sound instead of the click sound.
			gameGlobal.GameMainShow();
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
		}
		else if(go.name.Equals("add"))
		{
			// Opens the m_mopup window with argument 3.
			AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_mopup.Show(3);
			gameGlobal.ClickEffect(go);
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		}
	}
	
	/// <summary>
	///显示宰杀次数 
	/// </summary>
	public void ShowAttackCount()
	{
		// Shows skipPveCount, the same counter Update checks when choosing between countdown and
		// zeros.
		m_attackcount.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.skipPveCount.ToString();
	}
	
	public void showAndAni()
	{
		// Parents a new InvasionEffect under the scene object named UI at local (60, 40, -1) and
		// one-eighth scale, then plays its creature's effect clip; each call adds another
		// instance.
		GameObject obj = GameObject.Find("UI");
		GameObject magicicon = gameGlobal.g_rescoureMgr.GetGameObjectResource("InvasionEffect") as GameObject;
        GameObject magic = Instantiate(magicicon) as GameObject;
        magic.transform.parent = obj.transform;
        magic.transform.localPosition = new Vector3(60, 40, -1);
        magic.transform.localScale = new Vector3(0.125f, 0.125f, 1);
        magic.transform.FindChild("creature").gameObject.animation.Play("effect");
		
		transform.FindChild("MonsterInvasion").gameObject.SetActive(true);
	}
	
	private bool isChatint = false;
	public void AddBroadCast()
	{
		// Shows one queued system message at a time: it returns if the queue is empty or a message
		// is already on screen. Otherwise it sets isChatint, so later calls wait until Reset
		// clears it.
		if (AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList.Count <= 0)
		{
	    	Debug.Log("No chatDto");
	        return;
		}
		if (isChatint == true)
		{
			Debug.Log("isChatint");
	        return;
		}
		isChatint = true;
		
		// Takes the oldest message and removes it from the shared list before displaying it.
		ChatDto chatDto = AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList[0];
		
		AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList.Remove(chatDto);
		
		Transform tempTrans = transform.FindChild("ChatPanel/Input/broadCast/broadItem1");
		tempTrans.gameObject.SetActive(true);
		tempTrans.FindChild("Button").gameObject.SetActive(true);
        tempTrans.FindChild("Button/Background").gameObject.SetActive(false);
        transform.FindChild("ChatPanel/Input/broadCast/blink").gameObject.SetActive(true);
		
		tempTrans.localPosition = new Vector3(501.9386f , -197, -1);
		UILabel itemLabel = tempTrans.FindChild("Label").GetComponent<UILabel>();
		// NGUI colour codes: the sender appears in [ff66ff], the content in [ffffff].
		itemLabel.text = ("[ff66ff]" + chatDto.senderName);
        itemLabel.text += "   [ffffff]" + chatDto.content;

        itemLabel.transform.localPosition = new Vector3(itemLabel.transform.localPosition.x, 195, -5);
        // Removes children whose names contain _000, the marker ShowStrExpression uses for icons.
        // Destroy is deferred to the end of the frame, so childCount holds steady during the loop.
        for (int i = 0; i < tempTrans.childCount; i++)
        {
            if (tempTrans.GetChild(i).name.IndexOf("_000") != -1)
            {
                Destroy(tempTrans.GetChild(i).gameObject);
            }
        }
        // Order matters: ShowStrExpression may rebuild the text around emoticons, then ShowStrGood
        // may replace it for item or pet links.
        ShowStrExpression(itemLabel, chatDto.content, true);
        ShowStrGood(itemLabel, chatDto.content);

        // Starts the "broadcast" tween event on the item.
        iTweenEvent.GetEvent(transform.FindChild("ChatPanel/Input/broadCast/broadItem1").gameObject, "broadcast").Play(); 
	}
	
	private void Reset()
	{
		// Clears the busy flag, then either shows the next queued message or empties the label and
		// hides the blink marker.
		isChatint = false;
		if (AppUtility.Singleton<GameDataCenter>.GetInstance().systemChatList.Count > 0)
		{
		    AddBroadCast();
		}
		else
		{
			transform.FindChild("ChatPanel/Input/broadCast/broadItem1/Label").GetComponent<UILabel>().text = string.Empty;
			transform.FindChild("ChatPanel/Input/broadCast/blink").gameObject.SetActive(false);
		}
	}
	
	private void ShowStrExpression(UILabel label, string str, bool isBroad)
    {
        Vector3 tempVerctor = label.transform.localPosition;
        // Null or marker-free text leaves the label as AddBroadCast set it.
        if (str == null)
        {
            return;
        }
        int index = str.IndexOf("_000");
        if (index == -1)
        {
            return;
        }
        // When a marker is present the label is rebuilt from the content alone, so the sender
        // prefix is dropped.
        label.text = "  ";
        // Each pass handles one five-character code beginning _000. For "hi_0001yo": index is 2,
        // "hi" is appended, icon _0001 goes after it, eight spaces reserve its room, and "yo" is
        // appended once no marker remains.
        while (index >= 0)
        {
            // A code cut off by the end of the string is appended as plain text and ends the loop.
            if (index + 5 > str.Length)
            {
                label.text += str;
                break;
            }
            label.text += str.Substring(0, index);
            int temp = label.lineWidth;
            // lineWidth is zeroed while measuring so the width is not limited by wrapping, then
            // restored.
            label.lineWidth = 0;
            tempVerctor = label.transform.localPosition;
            if (label.text != string.Empty)
            {
                // The icon goes 18 units right of the text. If that passes the wrap width, it
                // moves to the next line, 5 units past the overflow and one scaled line height
                // lower.
                tempVerctor += new Vector3(label.width + 18, 0, 0);

                float offset = tempVerctor.x - label.transform.localPosition.x;
                if (offset > temp)
                {
                    float x = tempVerctor.x - temp;
                    tempVerctor = new Vector3(x + 5, tempVerctor.y - label.relativeSize.y * label.transform.localScale.y, 0);
                }
            }
            else
            {
                tempVerctor += new Vector3(18, 0, 0);
            }
            label.lineWidth = temp;

            // The prefab is looked up by the five-character code; an unknown code adds no icon but
            // still reserves the spaces.
            GameObject magicicon = gameGlobal.g_rescoureMgr.GetGameObjectResource(str.Substring(index, 5)) as GameObject;
            
            if (magicicon != null)
            {
                GameObject magic = Instantiate(magicicon) as GameObject;

                magic.transform.parent = label.transform.parent;
                
                if (isBroad)
                {
                    // Broadcast icons are shrunk to 0.1 and raised 4 units.
                    magic.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    magic.transform.localPosition = tempVerctor + new Vector3(0, 4, -1);
                }
                else
                {
                    magic.transform.localScale = new Vector3(1, 1, 1);
                    magic.transform.localPosition = tempVerctor;
                }
            }
            label.text += "        ";
            str = str.Remove(0, index + 5);
            index = str.IndexOf("_000");
            if (index == -1)
            {
                label.text += str;
            }
        }
    }
    private void ShowStrGood(UILabel label, string str)
    {
        // Only text starting "/00" is considered: /001 marks an item and /002 a pet, followed by a
        // numeric id, e.g. "/001105" looks up item 105.
        if (str != null && str.Length >= 4 && str.IndexOf("/00") == 0)
        {
            string prefix = str.Substring(0, 4);
            if (prefix == "/001")
            {
                str = str.Remove(0, 4);

                int itemId;
                if (int.TryParse(str, out itemId))
                {
                    ItemMoudleData item = AppUtility.Singleton<fileMgr>.GetInstance().GetData(itemId, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;

                    if (item != null && item.quality > 0)
                    {
                        // Replaces the whole label with the name coloured by quality, where
                        // quality 1 uses colorString[0]; missing data or quality 0 leaves the text
                        // unchanged.
                        label.text = "  " + UICommon.colorString[item.quality - 1] + item.name;
                    }
                }
            }
            else if (prefix == "/002")
            {
                str = str.Remove(0, 4);
                int petId;
                if (int.TryParse(str, out petId))
                {
                    PetMoudleData item = AppUtility.Singleton<fileMgr>.GetInstance().GetData(petId, CsvType.CSV_TYPE_PET) as PetMoudleData;
                   
                    if (item != null && item.grade > 0)
                    {
                        // Pet names use grade the same way, and the label also gets a BoxCollider.
                        label.text = "  " + UICommon.colorString[item.grade - 1] + item.name;
                        
                        BoxCollider collider = label.gameObject.AddComponent<BoxCollider>();
                    }
                }
            }

        }
    }
	
}
