/*
 * Builds and drives the level task panel: it creates the panel from a stored prefab, fills task
 * rows for one level point, renders reward icons and attack or mop-up counters, and turns button
 * clicks into network requests. SetCurLevelTask must run before Show, because it records the level
 * id and point data that the click handlers read. Show then calls ShowMopUp and ShowRewardList,
 * which read the shared reward data in GameDataCenter's g_PointReward. Reward icons are kept in
 * m_go and keyed by object name in m_RewardData, so a later click can be mapped back to an item or
 * pet id. The icons stay under the reward grid until the next SetCurLevelTask destroys them.
 */
using UnityEngine;

using System;


using System.Collections.Generic;

using GameMessgeHandle;

using AppUtility;

using GameLogical;

using GameLogical.GameLevel;

using GameLogical.GameEnitity;



/// <summary>
/// Holds one panel instance. Its GameObject is created once in the constructor and reused for every
/// level point.
/// </summary>
public class CurLevelTask:BassStruct{



	/// <summary>
	/// Only read and written through GetbIsFirst and SetbIsFirst; nothing in this class branches on
	/// it.
	/// </summary>
	private bool m_bIsFirst = true;

	/// <summary>
	/// Flag set through SetActive and read by GetIsShow. It is kept apart from the panel
	/// GameObject's real active state, which GetActive reports.
	/// </summary>
	private bool m_bIsShow = false;



	//副本名称

	private UILabel m_LevelName = null;

	//战斗副本的名称

	private UILabel m_AttackLevelName = null;

	//可完成任务数

	private UILabel m_FilTask = null;

	//不可完成任务数

	private UILabel m_UnFilTask = null;

	//主线任务

	private UILabel m_MainTask = null;

	//支线任务

	private UILabel m_ExtenTask = null;



	//攻打野怪

	private UILabel m_AttackNpc = null;



	/// <summary>
	/// Starts null on every new instance, so the constructor always loads it from the level point
	/// object list.
	/// </summary>
	public  GameObject m_temp=null;



	//本关卡任务面板

	private GameObject m_GoCurLevelTaskList = null;



	//本关卡任务Data

	private TaskDto  m_TaskDto = null;



	//任务条目数量

	private int m_iItemCount=0;



	//关卡ID

	private int m_iLevelID = 0;



	/// <summary>
	/// Grid object that parents reward icons. Its parent carries the UIPanel and UIScrollView that
	/// ShowRewardList configures.
	/// </summary>
	private GameObject m_Reward = null;



	/// <summary>
	/// Every reward icon ShowRewardList instantiates, so SetCurLevelTask can destroy them before a
	/// new level is shown.
	/// </summary>
	private List<GameObject> m_go = new List<GameObject>();



	/// <summary>
	/// Point data from the last SetCurLevelTask call. The mop-up buttons read its starAssess, so
	/// clicking before any SetCurLevelTask call dereferences null.
	/// </summary>
	private LevelPointDto m_pointData = null;



//////////////任务奖励

	private Transform m_ParentTaskItem = null; 



	/// <summary>
	/// Row template cloned by LevelTaskItem. SetCurLevelTask adds a drag component to it once so
	/// every later clone inherits it.
	/// </summary>
	private GameObject m_TempItem = null;



	/// <summary>
	/// Rows built by the last SetCurLevelTask. Each one is cleared before the list is rebuilt.
	/// </summary>
	private List<LevelTaskItem> m_LevelTaskItemList = null;



	private UILabel m_Exp = null;

	

	private UILabel m_Gold = null;



	/// <summary>
	/// Maps reward icon names such as "Item0" or "pet2" to their item or pet id. OnClick uses it to
	/// pick which tip to show.
	/// </summary>
	private Dictionary<string,int> m_RewardData = new Dictionary<string, int>();



	
	/// <summary>
	/// Shows the needed or maximum attack count, or the text for an attackCount of -1.
	/// </summary>
	private UILabel m_AttackCount = null;



	/// <summary>
	/// Shows the current attack count. It is hidden when attackCount is -1.
	/// </summary>
	private UILabel m_CurAttack = null;



	public CurLevelTask(GameObject parent){

		// A new instance always has m_temp null here, so this branch runs on every construction.
		if(m_temp==null){

			m_temp=gameGlobal.g_LevelPoints.m_objList["LevelTaskList"] as GameObject;

		}

		m_TempItem = gameGlobal.g_LevelPoints.m_objList["TaskItem"] as GameObject;

		// NGUITools.AddChild instantiates the prefab under parent, so each CurLevelTask owns its
		// own copy of the panel.
		m_GoCurLevelTaskList = NGUITools.AddChild(parent,m_temp);

		m_GoCurLevelTaskList.name = "CurLevelTaskList";

		m_GoCurLevelTaskList.transform.localPosition = new Vector3(480f,400,-1f);

		m_LevelName = m_GoCurLevelTaskList.transform.FindChild("LevelName").GetComponent<UILabel>();



		m_ParentTaskItem = m_GoCurLevelTaskList.transform.FindChild("TaskList/TaskListPanel/TaskList");



		m_Reward = m_GoCurLevelTaskList.transform.FindChild("Reward/RewardPanel/RewardList").gameObject;



		m_Exp = m_GoCurLevelTaskList.transform.FindChild("Exp").GetComponent<UILabel>();

		m_Gold =  m_GoCurLevelTaskList.transform.FindChild("Gold").GetComponent<UILabel>();

		m_CurAttack = m_GoCurLevelTaskList.transform.FindChild("Attack/curNum").GetComponent<UILabel>();

		// Right-aligning the current count at x=-10 and left-aligning the needed count at x=4 puts
		// the two numbers on either side of a 14-unit gap, whatever their widths.
		m_CurAttack.pivot = UIWidget.Pivot.Right;

		m_CurAttack.transform.localPosition = new Vector3(-10,74,0f);



		m_AttackCount = m_GoCurLevelTaskList.transform.FindChild("Attack/NeedNum").GetComponent<UILabel>();

		m_AttackCount.pivot = UIWidget.Pivot.Left;

		m_AttackCount.transform.localPosition = new Vector3(4,74,0f);




		// All four buttons share OnClick, which tells them apart by GameObject name. Renaming
		// these children in the prefab breaks that dispatch.
		UIEventListener.Get(m_GoCurLevelTaskList.transform.FindChild("CloseButton").gameObject).onClick += OnClick;

		UIEventListener.Get(m_GoCurLevelTaskList.transform.FindChild("Attack/MopUp").gameObject).onClick += OnClick;

		UIEventListener.Get(m_GoCurLevelTaskList.transform.FindChild("Attack/MopUps").gameObject).onClick += OnClick;

		UIEventListener.Get(m_GoCurLevelTaskList.transform.FindChild("Attack/Attack").gameObject).onClick += OnClick;

		m_LevelTaskItemList=new List<LevelTaskItem>();

		// The panel starts hidden and only appears through Show.
		m_GoCurLevelTaskList.SetActive(false);

	}



	public int GetLevelId(){

		return m_iLevelID;

	}



	public bool GetbIsFirst(){

		return m_bIsFirst;

	}



	public void SetbIsFirst(bool isFirst){

		m_bIsFirst = isFirst;

	}



	public TaskDto GetTaskDto(){

		return m_TaskDto;

	}



	//设置当前关卡任务数据

	public void SetCurLevelTask(LevelPointDto pointData,List<TaskConfigDto> taskconfiglist,List<TaskDto> tasklist){

		// Rebuilds the task rows for one level point. It destroys the previous rows and reward
		// icons, creates LevelTaskItem rows from the config list and then from the player list,
		// rewrites the rows' display indexes by category, and repositions the grid.
		m_pointData = pointData;

		int	levelid = pointData.id;

		string name = pointData.name;

		TaskMoudleData taskdata = null;



		//删除掉上次对象

		for (int i = 0; i < m_ParentTaskItem.transform.childCount; i++) {

			// GameObject.Destroy only takes effect at the end of the frame, so the children are
			// still counted here. They are detached below so the grid reposition in this same
			// frame does not lay them out.
			GameObject.Destroy(m_ParentTaskItem.transform.GetChild(i).gameObject);

		}

		

		if (m_ParentTaskItem.childCount > 0) {

			m_ParentTaskItem.DetachChildren();

		}



		// Detaching first removes the old icons from the reward grid at once, while the deferred
		// Destroy calls remove them later.
		m_Reward.transform.DetachChildren();

		foreach (  GameObject tempgo in m_go) {

			GameObject.Destroy(tempgo);

		}

		m_go.Clear ();



		UIGrid itemgrid = m_ParentTaskItem.GetComponent<UIGrid>();

		

		m_iLevelID = levelid;



		// Counts every input entry, including the ones filtered out below, so it can exceed the
		// number of rows actually built.
		m_iItemCount = taskconfiglist.Count + tasklist.Count;



		m_LevelName.text = name;



		//数据清空:

		foreach (LevelTaskItem item in m_LevelTaskItemList) {

			item.Clear();

		}



		// m_LevelTaskItemList was already enumerated above, so this null check never changes the
		// outcome.
		if (m_LevelTaskItemList != null)

		{

			m_LevelTaskItemList.Clear();

		}



		// The drag component is added to the template only once; later calls find it already
		// present. It points at the UIScrollView on the reward grid's parent.
		if (m_TempItem.GetComponent<UIDragScrollView>() == null) {



			m_TempItem.AddComponent<UIDragScrollView>().draggablePanel = m_Reward.transform.parent.GetComponent<UIScrollView>();



		}



		//首先得到本关卡中的配置任务（已做完的和没做过的）

		for(int i=0;i<taskconfiglist.Count;++i){

			// Each config entry is looked up in the task CSV by id. Only entries whose taskLevelId
			// equals this level become rows, and only for taskType 1 or 2. Their index is i+1, so
			// the third config entry gets index 3.
			taskdata = common.fileMgr.GetInstance().GetData(taskconfiglist[i].id, common.CsvType.CSV_TYPE_TASK) as TaskMoudleData;



			if(taskdata.taskLevelId == levelid){

				if(taskconfiglist[i].taskType ==  1){

					LevelTaskItem mitem = new LevelTaskItem(m_ParentTaskItem.gameObject,m_TempItem,GameDataCenter.GetInstance().taskTypeObject.GetTaskTypeObject("57001"),"57001",System.Convert.ToInt32(taskconfiglist[i].id),i+1,taskconfiglist[i]);

					m_LevelTaskItemList.Add(mitem);

				}else if(taskconfiglist[i].taskType == 2){



					LevelTaskItem mitem = new LevelTaskItem(m_ParentTaskItem.gameObject,m_TempItem,GameDataCenter.GetInstance().taskTypeObject.GetTaskTypeObject("57002"),"57002",System.Convert.ToInt32(taskconfiglist[i].id),i+1,taskconfiglist[i]);

					m_LevelTaskItemList.Add(mitem);

				}

			}		



		}





		//其次是玩家任务数据列表中的，完成任务的支线，任务和未完成的版接任务

		for(int i=0;i<tasklist.Count;++i){



			// Player tasks use taskConfigId for the CSV lookup, and their indexes continue after
			// the config entries. For example, with 4 config entries, player task 0 gets index 5.
			taskdata = common.fileMgr.GetInstance().GetData(tasklist[i].taskConfigId, common.CsvType.CSV_TYPE_TASK) as TaskMoudleData;



			// This writes isFightPoint back into the caller's TaskDto. A task with an npcResId
			// other than "#" that has not succeeded counts as a fight point, and every other task
			// gets 0.
			if(!taskdata.npcResId.Equals("#") && tasklist[i].isSuccess == 0){

				tasklist[i].isFightPoint = 1;



			}else{

				tasklist[i].isFightPoint = 0;



			}



			if(tasklist[i].isFightPoint == 0){

				if(tasklist[i].isSuccess == 1){

					// A completed non-fight task is listed when its ensureTaskLevelId matches this
					// level. Its type key comes from taskType 1 or 2; any other taskType adds no
					// row.
					if(taskdata.ensureTaskLevelId == levelid){

						if(taskdata.taskType ==  1){

							LevelTaskItem mitem = new LevelTaskItem(m_ParentTaskItem.gameObject,m_TempItem,GameDataCenter.GetInstance().taskTypeObject.GetTaskTypeObject("57003"),"57003",tasklist[i].taskConfigId,i+taskconfiglist.Count+1,tasklist[i]);

							m_LevelTaskItemList.Add(mitem);

						}else if(taskdata.taskType == 2){



							LevelTaskItem mitem = new LevelTaskItem(m_ParentTaskItem.gameObject,m_TempItem,GameDataCenter.GetInstance().taskTypeObject.GetTaskTypeObject(TaskTpye.ExtenFilTask),"57004",tasklist[i].taskConfigId,i+taskconfiglist.Count+1,tasklist[i]);

							m_LevelTaskItemList.Add(mitem);

						}

					}

				}else{

					// An unfinished non-fight task is matched on taskObId rather than on
					// taskLevelId.
					if(taskdata.taskObId == levelid){

						LevelTaskItem mitem = new LevelTaskItem(m_ParentTaskItem.gameObject,m_TempItem,GameDataCenter.GetInstance().taskTypeObject.GetTaskTypeObject(TaskTpye.UnFilTask),"57007",tasklist[i].taskConfigId,i+taskconfiglist.Count+1,tasklist[i]);

						m_LevelTaskItemList.Add(mitem);

					}

				}



			}else if(tasklist[i].isFightPoint == 1){

				if(taskdata.npcLevel == levelid){

					// Fight-point rows get index 1 no matter where they sit in the list.
					LevelTaskItem mitem = new LevelTaskItem(m_ParentTaskItem.gameObject,m_TempItem,GameDataCenter.GetInstance().taskTypeObject.GetTaskTypeObject("57005"),"57005",tasklist[i].taskConfigId,1,tasklist[i]);

					m_LevelTaskItemList.Add(mitem);

				}

			}



		}



		//排序:

		int j=1;



		//攻击野怪

		for (int k = 1; k < m_LevelTaskItemList.Count; k++) {

			// Index rewrite passes run in this category order: AttackNpc, FilTask, ExtenFilTask,
			// MainTask, ExtenTask, UnFilTask. Each match swaps indexes with list slot j and then
			// advances j. For example, with j=2 and a FilTask at k=4 holding index 7, slot 2 takes
			// index 7, slot 4 takes index 2, and j becomes 3. Slot 0 is never visited by any pass.
			// This first pass always writes slot 1, not slot j.
			if(m_LevelTaskItemList[k].GetTaskType() ==  TaskTpye.AttackNpc){

				int index = m_LevelTaskItemList[k].GetIndex();



				m_LevelTaskItemList[1].SetIndex(index);

				m_LevelTaskItemList[k].SetIndex(1);



				j++;

			}

		}



		for (int k = j; k < m_LevelTaskItemList.Count; k++) {

			if(m_LevelTaskItemList[k].GetTaskType() == TaskTpye.FilTask){

				int index = m_LevelTaskItemList[k].GetIndex();



				m_LevelTaskItemList[j].SetIndex(index);

				m_LevelTaskItemList[k].SetIndex(j);



				j++;

			}

		}



		for (int k = j; k < m_LevelTaskItemList.Count; k++) {

			if(m_LevelTaskItemList[k].GetTaskType() == TaskTpye.ExtenFilTask){

				int index = m_LevelTaskItemList[k].GetIndex();



				m_LevelTaskItemList[j].SetIndex(index);

				m_LevelTaskItemList[k].SetIndex(j);



				j++;

			}



		}



		for (int k = j; k < m_LevelTaskItemList.Count; k++) {

			if(m_LevelTaskItemList[k].GetTaskType() == TaskTpye.MainTask){

				int index = m_LevelTaskItemList[k].GetIndex();



				m_LevelTaskItemList[j].SetIndex(index);

				m_LevelTaskItemList[k].SetIndex(j);



				j++;

			}



		}



		for (int k = j; k < m_LevelTaskItemList.Count; k++) {

			if(m_LevelTaskItemList[k].GetTaskType() == TaskTpye.ExtenTask){

				int index = m_LevelTaskItemList[k].GetIndex();



				m_LevelTaskItemList[j].SetIndex(index);

				m_LevelTaskItemList[k].SetIndex(j);



				j++;

			}

		}





		for (int k = j; k < m_LevelTaskItemList.Count; k++) {

			if(m_LevelTaskItemList[k].GetTaskType() == TaskTpye.UnFilTask){

				int index = m_LevelTaskItemList[k].GetIndex();



				m_LevelTaskItemList[j].SetIndex(index);

				m_LevelTaskItemList[k].SetIndex(j);



				j++;

			}



		}







		// hideInactive=false keeps inactive rows in the layout, and Reposition applies the layout
		// immediately instead of waiting for the grid's next update.
		itemgrid.hideInactive = false; 

		itemgrid.repositionNow = true;

		itemgrid.Reposition();



	}



	public void Show(){

		// Nothing is shown when the shared mop-up panel is missing.
		if(GameDataCenter.GetInstance().task.m_mopup == null || GameDataCenter.GetInstance().task.m_mopup.gameObject == null){



			return;

		}



		// The panel opens only while the mop-up panel is inactive, so the two never appear at the
		// same time through this path. Counters and rewards are refreshed before activation.
		if(!GameDataCenter.GetInstance().task.m_mopup.gameObject.activeSelf){

			ShowMopUp();

			ShowRewardList();

			m_GoCurLevelTaskList.SetActive(true);

		}



	}



	public void Hide(){

		m_GoCurLevelTaskList.SetActive(false);

	}



	public void SetActive(bool active){



		// Only records the flag and leaves the GameObject untouched; call Show or Hide to change
		// visibility.
		m_bIsShow = active;

	}



	public bool GetIsShow(){

		return m_bIsShow;



	}



	public bool GetActive(){

		// Returns false when the panel object is missing instead of throwing.
		if(m_GoCurLevelTaskList == null){

			return false;

			

		}

		return m_GoCurLevelTaskList.activeSelf;

	}



	/// <summary>
	/// Sends the level-enter request for the level id held by the shared task manager's
	/// m_CurLevelTask, which can be a different instance from this one. The same id is recorded on
	/// the task tips first.
	/// </summary>
	private void AttackFight(){





		PoinEnter pointenter = new PoinEnter ();

		pointenter.pointId = GameDataCenter.GetInstance().task.m_CurLevelTask.GetLevelId();

		GameDataCenter.GetInstance().task.m_taskTips.SetCurAtLevelId (pointenter.pointId);

		

		main.SendNetMessage (LevelMessageRegister.LEVEL_ENTER, pointenter.structToDic ());



		// During the guide, web step 8 with current guide 904 or 10009 sends guide step 907. Web
		// step 3 with guide 10009 sends step 400. The enter request above is sent whatever the
		// guide state.
		if(NewPlayerGuide.m_Webstep == 8 && NewPlayerGuide.isGuide){

			//新手引导



			if(NewPlayerGuide.curGuide == 904 || NewPlayerGuide.curGuide == 10009 ){

				GameLogical.Guide.GuideCheck2Message gMessage = new GameLogical.Guide.GuideCheck2Message();

				gMessage.guideStep = 907;



				NewPlayerGuide.GetInstance().OnMessage(gMessage);

			}





		}else if(NewPlayerGuide.m_Webstep == 3 && NewPlayerGuide.isGuide && NewPlayerGuide.curGuide == 10009 ){

			GameLogical.Guide.GuideCheck2Message gMessage = new GameLogical.Guide.GuideCheck2Message();

			gMessage.guideStep = 400;

			NewPlayerGuide.GetInstance().OnMessage(gMessage);

		}





	}



	private void FightAndAddTime(){

		

		// The attack-purchase request is sent before the enter request, so the server receives the
		// purchase first.
		Tips2CallBack ();

		AttackFight ();

	}



	private void Tips2CallBack(){

		Dictionary<string,object> pointenter = new Dictionary<string, object> ();

		pointenter.Add ("pointId",GameDataCenter.GetInstance().task.m_CurLevelTask.GetLevelId());		

		main.SendNetMessage (LevelMessageRegister.POINT_BUY_POINY_ATTACK, pointenter);



	}



	public void OnClick(GameObject go){

		// Dispatches on the clicked object's name. Any name other than the four button names is
		// treated as a reward icon key in m_RewardData, so only the buttons and the icons built by
		// ShowRewardList are registered here.
		if (go.name.Equals ("CloseButton")) {



			MuscClip.MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);



			Hide();



		} else if (go.name.Equals ("MopUp")) {

			MuscClip.MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);



			// Single mop-up requires a nonzero star rating for the point; otherwise tip 400 is
			// shown. With skip count left it requests one skip, and with none it opens the mop-up
			// panel.
			if(m_pointData.starAssess > 0){



				if(GameDataCenter.GetInstance().playerData.skipPveCount >0){

					GameDataCenter.GetInstance().isShowMopUp = true;

					int levelid = GameDataCenter.GetInstance().task.m_CurLevelTask.GetLevelId();

					Dictionary<string,object> reportContent =new Dictionary<string,object> ();

					reportContent.Add("pointId",levelid);

					reportContent.Add("count",1);

					main.SendNetMessage (LevelMessageRegister.SKIP_LEVEL_RESULT, reportContent);



				}else{

					GameDataCenter.GetInstance().task.m_mopup.Show(1);

				}

			}else{

				gameGlobal.g_tipOneButtom.ShowById(400);

			}





		} else if (go.name.Equals ("MopUps")) {

			MuscClip.MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);

			// Unlike the single mop-up branch, this sets isShowMopUp before the star check, so it
			// is set even when tip 400 is shown.
			GameDataCenter.GetInstance().isShowMopUp = true;

			if(m_pointData.starAssess > 0){



				if(GameDataCenter.GetInstance().playerData.skipPveCount >0){



					// The count is the smaller of skipPveCount and attackCount when attackCount is
					// positive, otherwise skipPveCount, then capped at 5. For example, skip 12 and
					// attack 3 give 3; skip 12 and attack -1 give 12, capped to 5. ShowMopUp
					// computes the button label the same way.
					int times = 0;



					if(GameDataCenter.GetInstance().g_PointReward.attackCount > 0){

						if(GameDataCenter.GetInstance().playerData.skipPveCount > GameDataCenter.GetInstance().g_PointReward.attackCount){

							times = GameDataCenter.GetInstance().g_PointReward.attackCount;

						}else{

							times = GameDataCenter.GetInstance().playerData.skipPveCount;

						}

					}else{

						times = GameDataCenter.GetInstance().playerData.skipPveCount;

					}



					if(times > 5){

						times = 5;

					}



					int levelid = GameDataCenter.GetInstance().task.m_CurLevelTask.GetLevelId();



					Dictionary<string,object> reportContent =new Dictionary<string,object> ();

					reportContent.Add("pointId",levelid);

					reportContent.Add("count",times);

					main.SendNetMessage (LevelMessageRegister.SKIP_LEVEL_RESULT, reportContent);



				}else{



					GameDataCenter.GetInstance().task.m_mopup.Show(1);



				}

			}else{

				gameGlobal.g_tipOneButtom.ShowById(400);

			}





		} else if (go.name.Equals ("Attack")) {

			MuscClip.MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);



			// An attackCount of -1 never blocks an attack. Zero or any other negative value opens
			// a purchase dialog built from strings 408 and 409 around the buy price, and its
			// confirm button runs FightAndAddTime.
			if(GameDataCenter.GetInstance().g_PointReward.attackCount > 0 || GameDataCenter.GetInstance().g_PointReward.attackCount == -1){

				AttackFight ();

			}else{



				gameGlobal.g_Show.Show(string.Empty,gameGlobal.GetStr(408)+GameDataCenter.GetInstance().playerData.buyFightCountMoney+gameGlobal.GetStr(409),FightAndAddTime);



				//消息显示次数不足

			}



		} else {

			MuscClip.MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);

			// Pet icons are named "pet" plus an index by ShowRewardList. Every other icon is
			// looked up as an item, and its item type picks the tip panel.
			if(go.name.StartsWith("pet")){

				gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_PANEL,m_RewardData[go.name],null);



			}else{



				ItemMoudleData data = common.fileMgr.GetInstance().GetData(m_RewardData[go.name], common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;

				// Types 3 to 6 all use the material panel. An unlisted type sets no data, but
				// show() below still runs.
				switch(data.type){

				case 1:



				



				gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_WEAPON_PANEL,m_RewardData[go.name],null);

				break;

				case 2:

					gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_WEAPON_PANEL,m_RewardData[go.name],null);

					break;

				case 3:

					gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL,m_RewardData[go.name],null);

					break;

				case 4:

					gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL,m_RewardData[go.name],null);

					break;

					

				case 5:

					gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL,m_RewardData[go.name],null);

					break;

					

				case 6:

					gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL,m_RewardData[go.name],null);

					break;

				case 7:





					gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_STONE_PANEL,m_RewardData[go.name],null);

					break;

				default:

					break;

					

					

				}

			}

			gameGlobal.g_tipPanelUI.show();

		}



		// The click effect plays for every branch, buttons and icons alike.
		gameGlobal.ClickEffect(go);

	}



	/// <summary>
	/// Fills exp and gold, then instantiates one icon per reward item and pet under m_Reward. Each
	/// icon is registered in m_go and m_RewardData, and the grid is repositioned at the end.
	/// </summary>
	public void ShowRewardList(){

		m_Exp.text = GameDataCenter.GetInstance().g_PointReward.exp.ToString();

		m_Gold.text = GameDataCenter.GetInstance().g_PointReward.gold.ToString();



		// Icon names restart at "Item0" and "pet0" on every call, so the map is cleared first to
		// keep Add from throwing on a duplicate key.
		m_RewardData.Clear();

		UIAtlas atlas;

		string name;



		UIPanel panel = m_Reward.transform.parent.GetComponent<UIPanel>();





		// The soft-clipped panel with a fixed offset and rect limits visible icons to that area;
		// the scroll view on the same parent moves them.
		panel.clipping = UIDrawCall.Clipping.SoftClip;

		panel.transform.localPosition = new Vector3 (-20,-24,0);



		panel.clipOffset = new Vector2(0,0);

		panel.SetRect (15,0,45,16);



		for (int i = 0; i < GameDataCenter.GetInstance().g_PointReward.itemList.Count; i++) {

			GameObject go = gameGlobal.g_IconData.GetData(IconType.Item, GameDataCenter.GetInstance().g_PointReward.itemList [i], out atlas, out name);

			GameObject newgo =NGUITools.AddChild(m_Reward,go);

			// Removing the icon prefab's own UIPanel lets the icon draw inside the parent's
			// clipped panel.
			GameObject.Destroy(newgo.GetComponent<UIPanel>());

			newgo.AddComponent<UIDragScrollView>().draggablePanel = m_Reward.transform.parent.GetComponent<UIScrollView>();

			// The collider is what lets NGUI deliver clicks to the icon's OnClick listener.
			newgo.AddComponent<BoxCollider>().size = new Vector3(100,100,1);



			newgo.name = "Item"+i.ToString();



			UIEventListener.Get(newgo).onClick += OnClick;



			m_RewardData.Add(newgo.name,GameDataCenter.GetInstance().g_PointReward.itemList [i]);



			newgo.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;

			newgo.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = name;



			UISprite framesprite = newgo.transform.FindChild("Frame").GetComponent<UISprite>();



			ItemMoudleData data = common.fileMgr.GetInstance().GetData(GameDataCenter.GetInstance().g_PointReward.itemList [i], common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;



			// Item quality 1 to 6 picks a frame sprite, with 5 and 6 sharing the orange one. Any
			// other quality keeps the prefab's frame.
			if(data.quality == 1){



				framesprite.spriteName = "WriteFram";

				



			}else if(data.quality == 2){

				framesprite.spriteName = "GreemFrame";

			}else if(data.quality == 3){

				framesprite.spriteName = "BlueFrame";

			}else if(data.quality == 4){

				framesprite.spriteName = "PurpleFrame";



			}else if(data.quality == 5){

				framesprite.spriteName = "OrangeFrame";

			}else if(data.quality == 6){

				framesprite.spriteName = "OrangeFrame";

				

			}





			

			m_go.Add(newgo);

			

			

		}



		for (int i = 0; i < GameDataCenter.GetInstance().g_PointReward.petList.Count; i++) {

			GameObject go = gameGlobal.g_IconData.GetData(IconType.Pet, GameDataCenter.GetInstance().g_PointReward.petList [i], out atlas, out name);

			GameObject newgo =NGUITools.AddChild(m_Reward,go);

			GameObject.Destroy(newgo.GetComponent<UIPanel>());

			newgo.AddComponent<UIDragScrollView>().draggablePanel = m_Reward.transform.parent.GetComponent<UIScrollView>();



			newgo.AddComponent<BoxCollider>().size = new Vector3(100,100,1);



			newgo.name = "pet"+i.ToString();



			UIEventListener.Get(newgo).onClick += OnClick;



			m_RewardData.Add(newgo.name,GameDataCenter.GetInstance().g_PointReward.petList [i]);



	



			// Level, quality and profession marks are hidden on pet reward icons, leaving the
			// icon, frame and stars.
			newgo.transform.FindChild("Out/lv").gameObject.SetActive(false);



			newgo.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = atlas;

			newgo.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = name;

				newgo.transform.FindChild("Inside/Frame").gameObject.SetActive(true);



			newgo.transform.FindChild("Out/quality").gameObject.SetActive(false);

			newgo.transform.FindChild("Out/zhiye").gameObject.SetActive(false);



			UISprite framesprite = newgo.transform.FindChild("Inside/Frame").GetComponent<UISprite>();



			PetMoudleData data = common.fileMgr.GetInstance().GetData(GameDataCenter.GetInstance().g_PointReward.petList [i], common.CsvType.CSV_TYPE_PET) as PetMoudleData;



			// Pet quality 0 and 1 both use the white frame. Any value outside 0 to 5 keeps the
			// prefab's frame.
			if(data.quality == 0){

				framesprite.spriteName = "WriteFram";



			}else if(data.quality == 1){



				framesprite.spriteName = "WriteFram";



			}else if(data.quality == 2){

				framesprite.spriteName = "GreemFrame";

			}else if(data.quality == 3){

				framesprite.spriteName = "BlueFrame";

			}else if(data.quality == 4){

				framesprite.spriteName = "PurpleFrame";

			}else if(data.quality == 5){

				framesprite.spriteName = "OrangeFrame";

			}





			// All five stars are hidden first and then the first grade stars are shown, so grade 3
			// lights star1 to star3. Only star1 to star5 exist to be found.
			for (int j = 1; j <= 5; j++) {



				newgo.transform.FindChild("Out/Star/star"+j.ToString()).gameObject.SetActive(false);

			}



			for (int j = 1; j <= data.grade; j++) {



				newgo.transform.FindChild("Out/Star/star"+j.ToString()).gameObject.SetActive(true);

			}



			

			m_go.Add(newgo);

			

			

		}







		// Same layout settings as the task grid, applied to the reward icons just added.
		m_Reward.transform.GetComponent<UIGrid>().hideInactive = false;



		m_Reward.transform.GetComponent<UIGrid>().repositionNow = true;



		m_Reward.transform.GetComponent<UIGrid>().Reposition();

		





	}



	private void ShowMopUp(){



		// An attackCount of -1 shows string 403 in place of the needed count and hides the tip and
		// current count. Otherwise the label reads current over maximum.
		if(GameDataCenter.GetInstance().g_PointReward.attackCount == -1){



			m_AttackCount.text = gameGlobal.GetStr(403);



			m_GoCurLevelTaskList.transform.FindChild("Attack/tips").gameObject.SetActive(false);



			m_CurAttack.gameObject.SetActive(false);



		}else{



			m_GoCurLevelTaskList.transform.FindChild("Attack/tips").gameObject.SetActive(true);



			m_CurAttack.gameObject.SetActive(true);



			m_CurAttack.text = GameDataCenter.GetInstance().g_PointReward.attackCount.ToString();



			m_AttackCount.text = GameDataCenter.GetInstance().g_PointReward.maxAttackCount.ToString();



		}



		// Only type1 to type3 are hidden. The one matching camp is then moved and shown, so a camp
		// value outside 1 to 3 finds no child.
		for(int i=1;i<4;i++){



			m_GoCurLevelTaskList.transform.FindChild("Attack/type"+i.ToString()).gameObject.SetActive(false);



		}



		m_GoCurLevelTaskList.transform.FindChild("Attack/type"+GameDataCenter.GetInstance().g_PointReward.camp.ToString()).localPosition = new Vector3(-14,111,0);



		m_GoCurLevelTaskList.transform.FindChild("Attack/type"+GameDataCenter.GetInstance().g_PointReward.camp.ToString()).gameObject.SetActive(true);





		



		// The mop-up button label uses the same count rule as the MopUps click. For example,
		// attack 3 and skip 10 label it with 3, while attack 0 and skip 8 label it with 5.
		if(GameDataCenter.GetInstance().g_PointReward.attackCount > 0){

			if(GameDataCenter.GetInstance().playerData.skipPveCount > GameDataCenter.GetInstance().g_PointReward.attackCount){



				if(GameDataCenter.GetInstance().g_PointReward.attackCount > 5){

					m_GoCurLevelTaskList.transform.FindChild("Attack/MopUps/Label").GetComponent<UILabel>().text = gameGlobal.GetStr(401) + "5" + gameGlobal.GetStr(402);



				}else{



					m_GoCurLevelTaskList.transform.FindChild("Attack/MopUps/Label").GetComponent<UILabel>().text = gameGlobal.GetStr(401)+GameDataCenter.GetInstance().g_PointReward.attackCount.ToString() + gameGlobal.GetStr(402);





				}





			}else{

				if(GameDataCenter.GetInstance().playerData.skipPveCount > 5){

					

					m_GoCurLevelTaskList.transform.FindChild("Attack/MopUps/Label").GetComponent<UILabel>().text = gameGlobal.GetStr(401) + "5" + gameGlobal.GetStr(402);



				}else{





					m_GoCurLevelTaskList.transform.FindChild("Attack/MopUps/Label").GetComponent<UILabel>().text = gameGlobal.GetStr(401)+GameDataCenter.GetInstance().playerData.skipPveCount.ToString() + gameGlobal.GetStr(402);



				}



			}



		}else{



			if(GameDataCenter.GetInstance().playerData.skipPveCount > 5){

				

				m_GoCurLevelTaskList.transform.FindChild("Attack/MopUps/Label").GetComponent<UILabel>().text = gameGlobal.GetStr(401) + "5" + gameGlobal.GetStr(402);



			}else{

				

				

				m_GoCurLevelTaskList.transform.FindChild("Attack/MopUps/Label").GetComponent<UILabel>().text = gameGlobal.GetStr(401)+GameDataCenter.GetInstance().playerData.skipPveCount.ToString() + gameGlobal.GetStr(402);

				

			}



		}





	}



}
