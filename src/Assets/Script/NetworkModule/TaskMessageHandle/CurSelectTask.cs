/*
 * Shows a popup with one task's name, description, progress and rewards, and sends accept,
 * NPC-fight or submit requests from its buttons. The constructor creates the panel from a prefab
 * under the given parent, caches its labels and sprites, sends all three buttons to OnClick, and
 * hides the panel. SetCurSelectTask fills the panel from the task, talk, monster, level, item and
 * pet tables read through fileMgr and from the task lists in GameDataCenter. It also sets
 * m_taskId, m_taskConfigId, isNpcMonster and m_ButtonState, which OnClick later reads, so it must
 * run before any button click. SetActive(false) destroys the reward icons that SetCurSelectTask
 * added.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using System.Collections.Generic;
using AppUtility;
using MuscClip;
using GameMessgeHandle;
using common;
using GameLogical.GameLevel;
using GameLogical.Guide;

public class CurSelectTask:BassStruct
{
	/// <summary>
	/// True only for table task type 5. Every SetCurSelectTask call resets it, and OnClick uses it
	/// to choose between sending TASK_FIGHT_TASK_NPC and calling AttackPoint.
	/// </summary>
	bool isNpcMonster;	//是否是与npc/怪物战斗的任务

	UILabel m_TaskName;
	UILabel m_IntroTask;
	UILabel m_MainAward;
	UILabel m_GoldNum;
	UILabel m_CanLable;
	UILabel m_EnLable;
	UILabel m_require;	//完成任务所需；

	/// <summary>
	/// Template prefab, fetched from gameGlobal.g_LevelPoints.m_objList["CurSelectTask"] when the
	/// constructor runs.
	/// </summary>
	public GameObject m_temp;
	GameObject m_CurSelectTask;
	
	int m_taskConfigId;	// 任务配置id（根据任务ID去任务表得来）
	
	/// <summary>
	/// An empty id marks a task that exists only as a config entry (not yet taken). A non-empty id
	/// means SetCurSelectTask looks the task up in the player's m_taskList instead.
	/// </summary>
	string m_taskId;	// 与服务器交互的任务id
	
	UISprite CButton;
	UISprite EButton;

	TaskMoudleData m_taskData;
	TalkMoudleDate m_talkData;

	/// <summary>
	/// GET_TASK changes the panel to a single centred Cancel button, and in OnClick it makes Cancel
	/// send TASK_SUBMIT_TASK.
	/// </summary>
	ButtonState m_ButtonState;

	public CurSelectTask(GameObject parent)
	{
		if (m_temp==null)
		{
			m_temp = gameGlobal.g_LevelPoints.m_objList["CurSelectTask"] as GameObject;
		}
		// NGUITools.AddChild creates a copy of the prefab under parent, and the panel is then
		// placed at a fixed local position.
		m_CurSelectTask = NGUITools.AddChild(parent, m_temp);
		m_CurSelectTask.transform.localPosition = new Vector3(485.0f, 345.0f, -3.0f);
		m_CurSelectTask.name = "CurSelectTask";
		
		// These FindChild paths must match the prefab's hierarchy; a renamed child returns null
		// and the GetComponent call then throws NullReferenceException.
		m_TaskName = m_CurSelectTask.transform.FindChild("TaskName").GetComponent<UILabel>();
		m_IntroTask = m_CurSelectTask.transform.FindChild("MainText").GetComponent<UILabel>();
		m_MainAward = m_CurSelectTask.transform.FindChild ("Mainjiangli").GetComponent<UILabel>();
		m_GoldNum = m_CurSelectTask.transform.FindChild ("GoldNum").GetComponent<UILabel>();
		
		// All three buttons share OnClick, which chooses the action by the clicked object's name,
		// so renaming a button in the prefab silently disables its action.
		UIEventListener.Get(m_CurSelectTask.transform.FindChild("CloseButton").gameObject).onClick += OnClick;
		UIEventListener.Get(m_CurSelectTask.transform.FindChild("CancelButton").gameObject).onClick += OnClick;
		UIEventListener.Get(m_CurSelectTask.transform.FindChild("EnsureButton").gameObject).onClick += OnClick;

		m_CanLable = m_CurSelectTask.transform.FindChild("CancelButton").FindChild("Label").GetComponent<UILabel>();
		m_EnLable = m_CurSelectTask.transform.FindChild("EnsureButton").FindChild("Label").GetComponent<UILabel>();	

		CButton = m_CurSelectTask.transform.FindChild("CancelButton").FindChild("Background").GetComponent<UISprite>();
		EButton = m_CurSelectTask.transform.FindChild("EnsureButton").FindChild("Background").GetComponent<UISprite>();

		m_require = m_CurSelectTask.transform.FindChild("Require/require").GetComponent<UILabel>();

		m_CurSelectTask.SetActive(false);
	}
	public bool GetActive()
	{
		return m_CurSelectTask.activeSelf;
	}


	public void SetActive(bool active)				//添加“清除”界面
	{
		if(!active)
		{
			// Reward slots are DropItem/Item0 to Item2. A slot with exactly three children is
			// treated as holding the "icon" child added by SetCurSelectTask, and that icon is
			// removed when the panel hides.
			for(int i=0;i<3;i++)
			{
				if(m_CurSelectTask.transform.FindChild("DropItem/Item"+i).childCount==3)
				{
					GameObject icon=m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/icon").gameObject;
					if(icon!=null)
						GameObject.DestroyObject(icon);
				}
			}
		}
			
		
		m_CurSelectTask.SetActive(active);
	}
	public void OnClick(GameObject go)
	{
	   if (go.name.Equals("CloseButton"))
		{
			SetActive(false);
			MusicClipMgr.GetInstance().MusicClips( MusicClipMgr.MusicType.BackButtonSound);
		}
		else if (go.name.Equals("CancelButton"))//放弃任务
		{
			if (NewPlayerGuide.isGuide)
			{
				GuideCheckMessage msg = new GuideCheckMessage();
                NewPlayerGuide.GetInstance().OnMessage(msg);
			}
			// Only in the GET_TASK state does Cancel send TASK_SUBMIT_TASK with the stored
			// m_taskId and then refresh the task lists; in other states Cancel only closes the
			// panel.
			if(m_ButtonState==ButtonState.GET_TASK)
            {
				Dictionary<string,object> dic=new Dictionary<string, object>();  //任务对象的属性结构，方便后期修改
        		dic.Add("taskId", m_taskId);
				main.SendNetMessage(LevelMessageRegister.TASK_SUBMIT_TASK,dic);
				GameDataCenter.GetInstance().task.UpdateAllTaskList();
            }
			SetActive(false);
			MusicClipMgr.GetInstance().MusicClips( MusicClipMgr.MusicType.BackButtonSound);
		}
		else if (go.name.Equals("EnsureButton"))//接受任务
		{
			// For NPC tasks the server needs the player's task id, so GetNpcTaskId fills m_taskId
			// from the task list by config id before the message is built; other tasks go through
			// AttackPoint.
			if(isNpcMonster)
			{
				GetNpcTaskId();
				Dictionary<string, object> dic=new Dictionary<string, object>();
				dic.Add("taskId", m_taskId);
				main.SendNetMessage(LevelMessageRegister.TASK_FIGHT_TASK_NPC,dic);
			}
			else
				GameDataCenter.GetInstance().task.AttackPoint ();

			// 引导检查
			if (NewPlayerGuide.isGuide)
			{
				GuideCheckMessage msg = new GuideCheckMessage();
                NewPlayerGuide.GetInstance().OnMessage(msg);
			}
			SetActive(false);
			MusicClipMgr.GetInstance().MusicClips( MusicClipMgr.MusicType.ClickButtonSound);
		}
		// Runs for every click, whatever the button name.
		gameGlobal.ClickEffect(go);
	}
	/// <summary>
	/// 与Npc或杀死怪物完成任务的时候服务端需要任务id（通过任务配置id查找到任务id上传服务端）
	/// </summary>
	private void GetNpcTaskId()
	{
		// The loop does not stop at a match, so if several tasks share the config id the last one
		// wins. If none matches, m_taskId keeps the value SetCurSelectTask stored.
		foreach(TaskDto taskDto in GameDataCenter.GetInstance().task.m_taskList)
		{
			if(taskDto.taskConfigId==m_taskConfigId)
			{
				m_taskId=taskDto.id;
			}
		}
	}
	/// <summary>
	/// 获取当前任务的信息 由 任务配置id 去配置表中获取
	/// 设置任务描述
	/// </summary>
	/// <param name="sid">任务ID</param>
	/// <param name="id">任务配置ID</param>
	/// <param name="name">任务名称</param>
	/// <param name="state">按钮状态</param>
	public void SetCurSelectTask(string sid , int id, string name, ButtonState state)
	{
		// Reset on every call because the panel is reused, and only case 5 below sets it again.
		isNpcMonster=false;
		DropDto dto = null;
		List<DropGoodsDto> dropList=new List<DropGoodsDto>();  //掉落列表；
		m_taskId = sid;
		m_taskConfigId = id;
		m_TaskName.text = name;
		//获取任务配置信息
		m_taskData = fileMgr.GetInstance().GetData(m_taskConfigId,CsvType.CSV_TYPE_TASK) as TaskMoudleData;
		//根据文件从目录拿到任务描述
		m_talkData = fileMgr.GetInstance().GetData(m_taskData.taskInfoId,CsvType.CSV_TYPE_TALK) as TalkMoudleDate;
		DictionaryData tmpdd = fileMgr.GetInstance().GetData(1009,CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
		//选中的任务的任务单元
		MonsterMoudleData monsterData;
		ItemMoudleData itemData;
		DictionaryData dic;
		LevelMoudleData levelData;
		//击杀怪物数量
		int killNum = m_taskData.needObCount;
		string resName = string.Empty;
		m_IntroTask.text = m_talkData.talkString;

		TaskConfigDto configTask=null;
		TaskDto taskData=null;
		// An empty id means the task has not been taken, so progress is shown from 0. Otherwise
		// the matching TaskDto in m_taskList supplies curValue.
		if(m_taskId.Equals(string.Empty))
		{
			//对该对象赋值可接任务
			for(int i=0;i<GameDataCenter.GetInstance().task.m_taskConfigList.Count;i++)
			{
				if(GameDataCenter.GetInstance().task.m_taskConfigList[i].id==m_taskConfigId)
				{
					configTask=GameDataCenter.GetInstance().task.m_taskConfigList[i];
					break;
				}
			}
			// An enTaskType outside 1 to 5 matches no case and leaves m_require showing the text
			// from the previous call.
			switch(m_taskData.enTaskType)
			{
				//怪物任务
				case 1:
				monsterData= fileMgr.GetInstance().GetData( m_taskData.needObId,CsvType.CSV_TYPE_MONSTER) as MonsterMoudleData;
				resName = monsterData.name;
				m_IntroTask.text = m_talkData.talkString;
				// With killNum 10 the text ends in "0/10", after string 1003, the monster name and
				// string 157.
				m_require.text = gameGlobal.GetStr(1003) + resName+gameGlobal.GetStr (157)+ "0/" + killNum;
						break;
				//闯关任务
				case 2:
					killNum = m_taskData.needObCount;
				levelData=  fileMgr.GetInstance().GetData(m_taskData.needObId,CsvType.CSV_TYPE_LEVEL) as LevelMoudleData;
				resName = levelData.name; 
				m_require.text = gameGlobal.GetStr(1037) +gameGlobal.GetStr (95)+ gameGlobal.GetStr (97)
					+ resName +gameGlobal.GetStr (98)+ "0" +gameGlobal.GetStr (1001)+ "/" + killNum +gameGlobal.GetStr (1001);
				break;
				//收集任务
				case 3:
				dic=fileMgr.GetInstance().GetData( 1002,CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
				resName = dic.str;
				m_require.text = gameGlobal.GetStr(1038)+ resName+m_taskData.needObCount;
						break;
				//物品收集任务
				case 4:
					itemData =  fileMgr.GetInstance().GetData(m_taskData.needObId,CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
					// dropItem[3] must hold an integer monster id, the monster said to drop the
					// item; int.Parse throws FormatException on anything else.
					MonsterMoudleData MonsterData= fileMgr.GetInstance().GetData(int.Parse(m_taskData.dropItem[3]),CsvType.CSV_TYPE_MONSTER) as MonsterMoudleData;
					resName = itemData.name;
					m_IntroTask.text = m_talkData.talkString;
					m_require.text = gameGlobal.GetStr(1003) +MonsterData.name+gameGlobal.GetStr (1039)+resName+gameGlobal.GetStr (157)+ "0/" + killNum;
					break;
			    //跟NPC主动对话任务
				case 5:
					isNpcMonster=true;
					resName = m_taskData.npcResId;
					m_require.text = gameGlobal.GetStr(1003) + resName;
					break;
			}
			
		}
		else
		{
			//获取任务列表
			for(int i=0;i<GameDataCenter.GetInstance().task.m_taskList.Count;i++)
			{
				// taskData takes the first entry with this config id and stays null if none
				// matches; cases 1, 2 and 4 below read its curValue, so those types require a
				// matching entry.
				if(GameDataCenter.GetInstance().task.m_taskList[i].taskConfigId==m_taskConfigId)
				{
					taskData = GameDataCenter.GetInstance().task.m_taskList[i];
					break;
				}
			}
			switch(m_taskData.enTaskType)
			{
				//怪物任务
				case 1:
				monsterData= fileMgr.GetInstance().GetData( m_taskData.needObId,CsvType.CSV_TYPE_MONSTER) as MonsterMoudleData;
				resName = monsterData.name;
				m_require.text = gameGlobal.GetStr(1003) + resName+gameGlobal.GetStr (157)+  taskData.curValue+ "/" + killNum;
						break;
				//闯关任务
				case 2:
					killNum = m_taskData.needObCount;
				levelData=  fileMgr.GetInstance().GetData(m_taskData.needObId,CsvType.CSV_TYPE_LEVEL) as LevelMoudleData;
				resName = levelData.name;
				m_require.text =  gameGlobal.GetStr (1037) +gameGlobal.GetStr (95)+ gameGlobal.GetStr (97)
					+ resName +gameGlobal.GetStr (98)+ taskData.curValue +gameGlobal.GetStr (1001)+ "/" +taskData.requestValue+gameGlobal.GetStr (1001);
				break;
				//收集任务
				case 3:
					dic=fileMgr.GetInstance().GetData( 1002,CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
					resName = dic.str;
					m_require.text = gameGlobal.GetStr(1038) + resName+m_taskData.needObCount;
						break;
				//物品收集任务
				case 4:
					itemData =  fileMgr.GetInstance().GetData(m_taskData.needObId,CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
					MonsterMoudleData MonsterData= fileMgr.GetInstance().GetData(int.Parse(m_taskData.dropItem[3]),CsvType.CSV_TYPE_MONSTER) as MonsterMoudleData;
					resName = itemData.name;
					m_require.text = gameGlobal.GetStr(1003) +MonsterData.name+gameGlobal.GetStr (1039)+ resName+gameGlobal.GetStr (157) + taskData.curValue + "/" + killNum;
					break;
					//跟NPC主动对话任务
				case 5:
					isNpcMonster=true;
					resName = m_taskData.npcResId;
					m_require.text = gameGlobal.GetStr(1003) +resName;
					break;
			}
#region 玩家已做过的任务，会把可接的变成不同颜色
				// Overrides the text for taken tasks whose type is not 1, 2 or 4. Types 5 and 6
				// get only string 1003 plus resName; every other type gets a progress count.
				if (taskData!=null &&  m_taskData.enTaskType!=1 && m_taskData.enTaskType!=2 &&  m_taskData.enTaskType!=4 )
				{
					if( m_taskData.enTaskType!=5 &&  m_taskData.enTaskType!=6)
					{
						//任务已完成
						if (taskData.curValue  >= taskData.requestValue)
						{
							m_IntroTask.text = m_talkData.talkString;
							// "[00cc00]" is NGUI colour markup that turns the text green. For
							// example, curValue 5 and requestValue 5 give green "name 5/5", while
							// curValue 3 gives uncoloured "name3/5" with no space.
							m_require.text = "[00cc00]" + resName +" "+ taskData.curValue + "/" + taskData.requestValue;
						}
						else
						{
							m_IntroTask.text = m_talkData.talkString;
							m_require.text = resName + taskData.curValue + "/" + taskData.requestValue;
						}
					}
					else
					{
						m_require.text = gameGlobal.GetStr(1003) + resName ;
					}
					
				}
#endregion
		}
		
		// Rewards come from the config list for tasks not yet taken and from the player's task
		// list for taken tasks. Neither loop breaks, so later entries with the same config id
		// overwrite dto and add more goods to dropList.
		if(m_taskId==string.Empty)
		{
			for(int i=0;i<GameDataCenter.GetInstance().task.m_taskConfigList.Count;i++)
			{
				if((GameDataCenter.GetInstance().task.m_taskConfigList[i].id==m_taskConfigId)&& GameDataCenter.GetInstance().task.m_taskConfigList[i].dropDto!=null)
				{
					dto=GameDataCenter.GetInstance().task.m_taskConfigList[i].dropDto;
					if(dto.dropGoodsList.Count!=0)
					{
						for(int j=0;j<dto.dropGoodsList.Count;j++)
						{
							dropList.Add(dto.dropGoodsList[j]);
						}
					}
				}
			}
		}
		else
		{
			for(int i=0;i<GameDataCenter.GetInstance().task.m_taskList.Count;i++)
			{
				if((GameDataCenter.GetInstance().task.m_taskList[i].taskConfigId==m_taskConfigId)&& GameDataCenter.GetInstance().task.m_taskList[i].dropDto!=null)
				{
					dto=GameDataCenter.GetInstance().task.m_taskList[i].dropDto;
					if(dto.dropGoodsList.Count!=0)
					{
						for(int j=0;j<dto.dropGoodsList.Count;j++)
						{
							dropList.Add(dto.dropGoodsList[j]);
						}
					}
				}
			}
		}

		dic=fileMgr.GetInstance().GetData(1014,CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
		string getPet=dic.str;
		dic=fileMgr.GetInstance().GetData(1015,CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
		string getItem=dic.str;
		dic=fileMgr.GetInstance().GetData(1002,CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
		string getgold=dic.str;
		dic=fileMgr.GetInstance().GetData(1016,CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
		string getEXP=dic.str;
		if(dto!=null)
		{
			// There are only three slots, Item0 to Item2, so more than three drop goods would look
			// up a missing Item3 and throw.
			if(dropList.Count>0)
			{
				//显示协议相关奖励
				m_MainAward.text=dto.playerExp.ToString();
				m_GoldNum.text=dto.gold.ToString();
				GameObject iconPrefab=null;
				int dropItemNum=dropList.Count;
				string str;
				UIAtlas atlas;
				for(int i=0;i<dropItemNum;i++)
				{
					if(dropList[i]!=null)
					{
						// The slot background is hidden, and its sprite is switched to LockBorder.
						m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/ItemBackground").gameObject.SetActive(false);
						m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/ItemBackground").GetComponent<UISprite>().spriteName="LockBorder";

						// Type 2 goods use the item icon prefab, and type 1 goods use the pet icon
						// prefab. The new icon is parented to the slot, and the code reads it back
						// later by the name "icon".
						if(dropList[i].type==2)					//装备
						{
							iconPrefab=NGUITools.AddChild(m_CurSelectTask.transform.FindChild("DropItem/Item"+i).gameObject,gameGlobal.g_IconData.GetData(IconType.Item,dropList[i].id,out atlas, out str)); //item
		                    iconPrefab.transform.FindChild("Sprite").GetComponent<UISprite>().atlas=atlas;                
		                    iconPrefab.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName=str;                
							UISprite itemFrame=iconPrefab.transform.FindChild("Frame").GetComponent<UISprite>();
							itemFrame.depth=9;
							ItemMoudleData frametemp = fileMgr.GetInstance().GetData(dropList[i].id,CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
							// The item frame colour follows table quality 1 to 6, with 5 and 6
							// both orange; any other quality keeps the prefab's frame sprite.
							if(frametemp.quality==1)
							{
								itemFrame.spriteName="WriteFram";
							}
							else if(frametemp.quality==2)
							{
								itemFrame.spriteName="GreemFrame";
							}
							else if(frametemp.quality==3)
							{
								itemFrame.spriteName="BlueFrame";
							}
							else if(frametemp.quality==4)
							{
								itemFrame.spriteName="PurpleFrame";
							}
							else if(frametemp.quality==5)
							{
								itemFrame.spriteName="OrangeFrame";
							}
							else if(frametemp.quality==6)
							{
								itemFrame.spriteName="OrangeFrame";
							}

						}
						else if(dropList[i].type==1)      //宠物
						{
							iconPrefab=NGUITools.AddChild(m_CurSelectTask.transform.FindChild("DropItem/Item"+i).gameObject,gameGlobal.g_IconData.GetData(IconType.Pet,dropList[i].id,out atlas, out str));
							PetMoudleData pmd=fileMgr.GetInstance().GetData(dropList[i].id,CsvType.CSV_TYPE_PET) as PetMoudleData;
							iconPrefab.transform.FindChild("Out/lv").gameObject.SetActive(false);
		                    iconPrefab.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas=atlas;                
		                    iconPrefab.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName=str;      
							iconPrefab.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().depth=8;
							iconPrefab.transform.FindChild("Inside/Frame").gameObject.SetActive(true);
							iconPrefab.transform.FindChild("Inside/Frame").localPosition=new Vector3(0,0,-0.4f);
							UISprite pFrame=iconPrefab.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
							pFrame.depth=9;
							// All five stars are hidden first, then stars 1 to grade are shown;
							// for example, grade 3 lights star1 to star3. A grade above 5 looks up
							// a missing star6 and throws.
							for(int j=1;j<=5;j++)
							{
								iconPrefab.transform.FindChild("Out/Star/star"+j).gameObject.SetActive(false);
							}
							for(int j=1;j<=pmd.grade;j++)
							{

								iconPrefab.transform.FindChild("Out/Star/star"+j).GetComponent<UISprite>().depth=9;
								iconPrefab.transform.FindChild("Out/Star/star"+j).gameObject.SetActive(true);
							}
							// Pet quality 0 and 1 both get the white frame; values above 5 keep
							// the prefab's frame sprite.
							if(pmd.quality==0)
							{
								pFrame.spriteName="WriteFram";
							}
							else if(pmd.quality==1)
							{
								pFrame.spriteName="WriteFram";
							}
							else if(pmd.quality==2)
							{
								pFrame.spriteName="GreemFrame";
							}
							else if(pmd.quality==3)
							{
								pFrame.spriteName="BlueFrame";
							}
							else if(pmd.quality==4)
							{
								pFrame.spriteName="PurpleFrame";
							}
							else if(pmd.quality==5)
							{
								pFrame.spriteName="OrangeFrame";
							}
						}
						// Setting z to -0.1 moves the icon in front of the slot. The name "icon"
						// is what SetActive(false) and the loop below use to find and destroy it.
						iconPrefab.transform.localPosition=new Vector3(iconPrefab.transform.localPosition.x,iconPrefab.transform.localPosition.y,-0.1f);
						iconPrefab.SetActive(true);	
						iconPrefab.name="icon";
					}
					
				}
				// Clears the slots the current rewards don't use. For example, one drop leaves
				// Item1 and Item2 emptied of any earlier icon, with their Num and ItemBackground
				// hidden.
				for(int i=dropItemNum;i<3;i++)
				{
					if(m_CurSelectTask.transform.FindChild("DropItem/Item"+i).childCount==3)
					{
						GameObject icon=m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/icon").gameObject;
						if(icon!=null)
							GameObject.DestroyObject(icon);
					}

					m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/Num").gameObject.SetActive(false);
					m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/ItemBackground").gameObject.SetActive(false);
				}
				
			}
			else
			{
					//显示协议相关奖励
				m_MainAward.text=dto.playerExp.ToString();
				// With no goods, only experience and gold are shown, and every slot's Num and
				// ItemBackground is hidden.
				m_GoldNum.text=dto.gold.ToString();

				for(int i=0;i<3;i++)
				{
					m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/Num").gameObject.SetActive(false);
					m_CurSelectTask.transform.FindChild("DropItem/Item"+i+"/ItemBackground").gameObject.SetActive(false);
				}
			}
			
		}
		else
		{
			
			// Without drop data only the experience label is cleared; the gold label keeps
			// whatever the previous call wrote.
			m_MainAward.text=string.Empty;
			
		}

	// The default two-button layout is restored first because the panel is reused: Cancel at x
	// -102 beside Ensure, with sprite UI_anniu_023 and string 174. GET_TASK then centres Cancel at
	// x 0, hides Ensure, and uses sprite UI_anniu_022 and string 173.
	m_ButtonState=state;
	m_CurSelectTask.transform.FindChild("CancelButton").transform.localPosition = new Vector3 (-102f, -223f, 0f);
	m_CurSelectTask.transform.FindChild("EnsureButton").gameObject.SetActive(true);
	m_CurSelectTask.transform.FindChild("CancelButton/Background").GetComponent<UISprite>().spriteName = "UI_anniu_023";
	m_CurSelectTask.transform.FindChild("CancelButton/Label").GetComponent<UILabel>().text =gameGlobal.GetStr (174);
	if(m_ButtonState==ButtonState.GET_TASK)
	{
		m_CurSelectTask.transform.FindChild("CancelButton").transform.localPosition = new Vector3 (0f, -223f, 0f);
		m_CurSelectTask.transform.FindChild("EnsureButton").gameObject.SetActive(false);
		m_CurSelectTask.transform.FindChild("CancelButton/Background").GetComponent<UISprite>().spriteName = "UI_anniu_022";
		m_CurSelectTask.transform.FindChild("CancelButton/Label").GetComponent<UILabel>().text =gameGlobal.GetStr (173);
	}
		
	
	
	}

}
