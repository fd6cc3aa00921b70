/*
 * Builds one row of a level's task list under an NGUI parent and handles clicks on it. Each row
 * wraps either a TaskDto (a task the player holds) or a TaskConfigDto (a configured task not yet
 * taken). The constructor clones the row and icon prefabs, picks the button state and task type
 * from the icon name, then draws the button. OnClick hides the level task panel, then starts an
 * NPC fight or dialog, accepts or selects a task, or enters the level when the id is 0.
 */
using System.Collections.Generic;
using UnityEngine;
using AppUtility;
using GameLogical;
using common;
using GameLogical.GameEnitity;
using GameLogical.Guide;
using GameMessgeHandle;
using GameLogical.GameLevel;
using MuscClip;

public class LevelTaskItem : BassStruct
{
	private UILabel m_TaskName = null;
	private GameObject m_TaskItem = null;             // 任务列表Item根节点
	private GameObject m_TaskIcon = null;			//任务的图标
	private int m_taskID = -1;
	private int m_index = -1;
	private ButtonState m_ButtonState = ButtonState.ACCEPT_TASK;
	private TaskTpye m_taskType;
	private TaskDto m_task = null;
	private TaskConfigDto m_Contask = null;
	private UISprite m_ButtonSpri = null;
	private UILabel m_ButtonLab = null;
	public LevelTaskItem(GameObject parent, GameObject me, GameObject TaskIcon, string IconName, int id, int index, object task)
	{
		TaskIcon.transform.GetComponent<UISprite>().depth = 8;
		// These blank instances serve only as a type probe through GetType, and exactly one of the
		// two fields is kept. If task is neither type, the cast gives null and reading taskName
		// throws.
		m_task = new TaskDto(null);
		m_Contask = new TaskConfigDto(null);
		string taskName;
		if (m_task.GetType() == task.GetType())
		{
			m_task = task as TaskDto;
			taskName = m_task.taskName;
			m_Contask = null;
		}
		else
		{
			m_Contask = task as TaskConfigDto;
			taskName = m_Contask.taskName;
			m_task = null;
		}
		m_index = index;
		m_TaskItem = NGUITools.AddChild(parent, me);
		// Init has to follow AddChild because it finds the "button" and "Label" children under the
		// new clone.
		Init();
		//设置ItemName
		if (index == 0)
		{
			// Names are zero-padded to three digits: index 7 gives "LevelTaskItem007" and 42 gives
			// "LevelTaskItem042". An index of 100 or more keeps the clone's own name.
			m_TaskItem.name = "LevelTaskItem000";
		}
		else if (index < 10)
		{
			m_TaskItem.name = "LevelTaskItem00" + index;
		}
		else if (index < 100)
		{
			m_TaskItem.name = "LevelTaskItem0" + index;
		}

		m_TaskName = m_TaskItem.transform.FindChild("TaskName").GetComponent<UILabel>();
		m_TaskIcon = NGUITools.AddChild(m_TaskItem, TaskIcon);
		m_TaskIcon.transform.localPosition = new Vector3(-110, 0, 0);
		m_TaskIcon.name = IconName;
		// The icon name chooses the button state and task type. "57006" leaves the name label
		// untouched. An unknown name keeps ACCEPT_TASK and the enum's default type.
		switch (IconName)
		{
			case "57001":
				m_ButtonState = ButtonState.ACCEPT_TASK;
				m_taskType = TaskTpye.MainTask;
				m_TaskName.text = taskName;
				break;
			case "57002":
				m_ButtonState = ButtonState.ACCEPT_TASK;
				m_taskType = TaskTpye.ExtenTask;
				m_TaskName.text = taskName;
				break;
			case "57003":
				m_ButtonState = ButtonState.GET_TASK;
				m_taskType = TaskTpye.FilTask;
				m_TaskName.text = taskName;
				break;
			case "57004":
				m_ButtonState = ButtonState.GET_TASK;
				m_taskType = TaskTpye.ExtenFilTask;
				m_TaskName.text = taskName;
				break;
			case "57005":
				m_ButtonState = ButtonState.NPC_TASK;
				m_taskType = TaskTpye.AttackNpc;
				m_TaskName.text = taskName;
				// Only the NPC case turns on the button and label children explicitly.
				m_TaskItem.transform.FindChild("button").gameObject.SetActive(true);
				m_TaskItem.transform.FindChild("Label").gameObject.SetActive(true);
				break;
			case "57006":
				m_ButtonState = ButtonState.CHECK_TASK;
				m_taskType = TaskTpye.AttackLevel;
				break;
			case "57007":
				m_ButtonState = ButtonState.CHECK_TASK;
				m_taskType = TaskTpye.UnFilTask;
				m_TaskName.text = taskName;
				break;
			default:
				break;
		};

		m_taskID = id;

		m_TaskItem.SetActive(true);
		UIEventListener.Get(m_TaskItem).onClick += OnClick;
		ShowButtonState();

	}

	/// <summary>
	/// Returns whichever of the two DTOs the constructor kept, so callers must check the runtime
	/// type.
	/// </summary>
	public object GetTaskDto()
	{
		if (m_task != null)
			return m_task;
		return m_Contask;
	}

	public void Init()
	{
		m_ButtonSpri = m_TaskItem.transform.FindChild("button").GetComponent<UISprite>();
		m_ButtonLab = m_TaskItem.transform.FindChild("Label").GetComponent<UILabel>();
	}
	public void OnClick(GameObject go)
	{
		GameDataCenter.GetInstance().task.m_CurLevelTask.Hide();
		// A task id of 0 makes the row an entry into the level instead of a task.
		if (m_taskID != 0)
		{
			if (m_TaskIcon.name == "57005")//目标NPC任务
			{
				// The module data is found by the task's config id. Both an empty talk list and a
				// first talk id of -1 send the fight request at once; any other value opens the
				// dialog in NPC_TASK state.
				var taskMoudleData = fileMgr.GetInstance().GetData(m_task.taskConfigId, common.CsvType.CSV_TYPE_TASK) as TaskMoudleData;
				if (taskMoudleData.attackNpcTalkId.Count == 0)//对话内容为空的话抛出，直接攻击
				{
					Dictionary<string, object> task = new Dictionary<string, object>();
					task.Add("taskId", m_task.id);
					main.SendNetMessage(LevelMessageRegister.TASK_FIGHT_TASK_NPC, task);
				}
				else if ( taskMoudleData.attackNpcTalkId[0] == -1)//对话内容为-1的话抛出，直接攻击
				{
					Dictionary<string, object> task = new Dictionary<string, object>();
					task.Add("taskId", m_task.id);
					main.SendNetMessage(LevelMessageRegister.TASK_FIGHT_TASK_NPC, task);
				}
				else
				{
					GameDataCenter.GetInstance().task.m_DialogBox.InitTalkList(m_task.id, m_task.taskConfigId, ButtonState.NPC_TASK);
				}
			}
			else
			{
				// On the first visit, the dialog opens with an empty task id and the guide gets a
				// check message. A configured task also sends the accept message and refreshes all
				// lists before the row is selected.
				if (GameDataCenter.GetInstance().task.m_CurLevelTask.GetbIsFirst())//未领取过任务
				{
					GameDataCenter.GetInstance().task.m_DialogBox.InitTalkList(string.Empty, m_taskID, m_ButtonState);
					if (NewPlayerGuide.isGuide)
					{
						GuideCheckMessage CheckMsg = new GuideCheckMessage();
						NewPlayerGuide.GetInstance().OnMessage(CheckMsg);
					}
					if (m_Contask != null)
					{
						Dictionary<string, object> task = new Dictionary<string, object>();
						task.Add("taskConfigId", m_Contask.id);
						main.SendNetMessage(LevelMessageRegister.TASK_ACCEPT_TASK, task);
						GameDataCenter.GetInstance().task.UpdateAllTaskList();
					}

					if (m_task != null)
					{
						GameDataCenter.GetInstance().task.SetCurSelectTask(m_task.id, m_taskID, m_TaskName.text, m_ButtonState);
					}
					else
					{
						GameDataCenter.GetInstance().task.SetCurSelectTask(string.Empty, m_taskID, m_TaskName.text, m_ButtonState);
					}
				}
				else
				{
					// On later visits, the selection panel is just shown and filled, with no
					// dialog or accept message.
					GameDataCenter.GetInstance().task.m_CurSelectTask.SetActive(true);
					if (m_task != null)
					{
						GameDataCenter.GetInstance().task.SetCurSelectTask(m_task.id, m_taskID, m_TaskName.text, m_ButtonState);
					}
					else
					{
						GameDataCenter.GetInstance().task.SetCurSelectTask(string.Empty, m_taskID, m_TaskName.text, m_ButtonState);
					}
				}
			}
		}
		else
		{
			// The point id comes from the current level task panel and is also given to the task
			// tips before the enter message is sent.
			PoinEnter CyBaseInstanceEnter = new PoinEnter();
			CyBaseInstanceEnter.pointId = GameDataCenter.GetInstance().task.m_CurLevelTask.GetLevelId();
			GameDataCenter.GetInstance().task.m_taskTips.SetCurAtLevelId(CyBaseInstanceEnter.pointId); 
			main.SendNetMessage(LevelMessageRegister.LEVEL_ENTER, CyBaseInstanceEnter.structToDic());
		}
		// The sound and click effect run on every path through the click.
		MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect(go);
	}
	#region Get and Set
	public int GetTaskId()
	{
		return m_taskID;
	}

	public TaskTpye GetTaskType()
	{
		return m_taskType;
	}

	public GameObject GetLevelItemOb()
	{
		return m_TaskItem;
	}

	/// <summary>
	/// The row object is swapped without calling Init again, so the cached button sprite and label
	/// still point into the old row.
	/// </summary>
	public void SetLevelItemOb(GameObject ob)
	{
		m_TaskItem = ob;
	}

	public int GetIndex()
	{
		return m_index;
	}

	/// <summary>
	/// Only the object name changes here; m_index keeps the constructor's value, which GetIndex
	/// still returns.
	/// </summary>
	public void SetIndex(int index)
	{
		//设置ItemName
		if (index == 0)
		{
			m_TaskItem.name = "LevelTaskItem000";
		}
		else if (index < 10)
		{
			m_TaskItem.name = "LevelTaskItem00" + index;
		}
		else if (index < 100)
		{
			m_TaskItem.name = "LevelTaskItem0" + index;
		}
	}
	#endregion

	public void Clear()
	{
		// Destroying the row also destroys the icon, since the icon was added as its child.
		Object.Destroy(m_TaskItem);
	}

	/// <summary>
	/// GET_TASK and CHECK_TASK share text 1013 but use different sprites. Any other state leaves
	/// the button as the prefab had it.
	/// </summary>
	public void ShowButtonState()
	{
		if (m_ButtonState == ButtonState.ACCEPT_TASK)
		{
			m_ButtonSpri.spriteName = "UI_anniu_023";//灰色按钮，接受任务
			m_ButtonLab.text = gameGlobal.GetStr(1010);
		}
		else if (m_ButtonState == ButtonState.CHECK_TASK)
		{
			m_ButtonSpri.spriteName = "UI_biaoqian_004";//小字按钮，查看任务
			m_ButtonLab.text = gameGlobal.GetStr(1013);
		}
		else if (m_ButtonState == ButtonState.GET_TASK)
		{
			m_ButtonSpri.spriteName = "UI_anniu_022";//金色按钮，领取任务
			m_ButtonLab.text = gameGlobal.GetStr(1013);
		}
		else if (m_ButtonState == ButtonState.NPC_TASK)
		{
			m_ButtonSpri.spriteName = "UI_anniu_011";//红色按钮，挑战任务
			m_ButtonLab.text = gameGlobal.GetStr(1000);
		}
	}
}
