/*
 * Builds one row of a task list: it clones a prefab under a parent, fills its TaskName and
 * TaskInfo labels from a TaskDto plus CSV config rows fetched through fileMgr, and opens the
 * current-task panel when the row is clicked. All text is composed in the constructor. The name
 * depends on taskType and isSuccess. The info line branches on the DTO's type field and, for type
 * 0, on the config's enTaskType. The click handler later reads only the stored DTO in m_task.
 */
using System.Collections.Generic;
using UnityEngine;
using AppUtility;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using GameLogical.Guide;
using MuscClip;

public class GetTaskItem : BassStruct
{
	private GameObject m_GetTaskItem = null;
	private UILabel m_TaskName = null;
	private UILabel m_TaskInfo = null;
	private TaskMoudleData m_TaskMoudleData = null;
	private MonsterMoudleData m_MonsterMoudleData = null;
	private TalkMoudleDate m_TalkMoudleData = null;
	/// <summary>
	/// Reused for every dictionary lookup, so after construction it holds whichever entry was read
	/// last.
	/// </summary>
	private common.DictionaryData m_DictionaryData = null;
	private ItemMoudleData m_ItemMoudleData = null;
	/// <summary>
	/// Stays -1 unless enTaskType case 1, 2, 3 or 4 runs.
	/// </summary>
	private int m_iNeedId = -1;
	private TaskDto m_task = null;
	private string m_MapName = string.Empty;
	private string m_LevelName = string.Empty;
	private string m_npcName = string.Empty;
	private string m_NeedName = string.Empty;
	private string m_taskInfo = string.Empty;
	private string m_temp = string.Empty;
	/// <summary>
	/// index must be valid for taskDto, or the first line throws before any GameObject is created.
	/// </summary>
	public GetTaskItem(GameObject parent, GameObject resGo, int index, List<TaskDto> taskDto)
	{
		m_task = taskDto[index];

		m_GetTaskItem = NGUITools.AddChild(parent, resGo);
		m_GetTaskItem.name = "GetTaskItem" + index;
		m_GetTaskItem.transform.localPosition = new Vector3(0, 0, -1);
		// The handler goes through OnClick to ShowCurTask, which uses the m_task stored above.
		UIEventListener.Get(m_GetTaskItem).onClick += OnClick;
		m_TaskName = m_GetTaskItem.transform.FindChild("TaskName").GetComponent<UILabel>();
		m_TaskInfo = m_GetTaskItem.transform.FindChild("TaskInfo").GetComponent<UILabel>();
		m_TaskName.text = string.Empty;
		m_TaskInfo.text = string.Empty;
		m_TaskInfo.color = new Color(1f,1f, 1f, 255f);

		//显示内容
		m_DictionaryData = fileMgr.GetInstance().GetData(1005, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
		string mainTask = m_DictionaryData.str;
		m_DictionaryData = fileMgr.GetInstance().GetData(1006, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
		string extenTask = m_DictionaryData.str;
		m_DictionaryData = fileMgr.GetInstance().GetData(1007, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
		string finish = m_DictionaryData.str;
		m_DictionaryData = fileMgr.GetInstance().GetData(1008, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
		string unfinish = m_DictionaryData.str;
		// Only taskType 1 and 2 with isSuccess 0 or 1 set a name here. Any other combination
		// leaves the label empty, unless the type 1 completed branch below sets it.
		if (taskDto[index].taskType == 1)//主任务
		{
			if (taskDto[index].isSuccess == 0)
			{
				m_TaskName.text = "[ffcc00]" + mainTask + taskDto[index].taskName + unfinish;
			}
			else if (taskDto[index].isSuccess == 1)
			{
				m_TaskName.text = "[00ff00]" + mainTask + taskDto[index].taskName + finish;
			}
		}
		else if (taskDto[index].taskType == 2)//扩展任务
		{
			if (taskDto[index].isSuccess == 0)
			{
				m_TaskName.text = "[3399cc]" + extenTask + taskDto[index].taskName + unfinish;
			}
			else if (taskDto[index].isSuccess == 1)
			{
				m_TaskName.text = "[00ff00]" + extenTask + taskDto[index].taskName + finish;
			}
		}
		m_TaskMoudleData = fileMgr.GetInstance().GetData(taskDto[index].taskConfigId, common.CsvType.CSV_TYPE_TASK) as TaskMoudleData;
		// With no mapName, level and NPC names stay empty, so a type 1 unfinished task with
		// curValue 0 shows ">0/1".
		if (taskDto[index].mapName != null)
		{
			m_MapName = taskDto[index].mapName;
			m_LevelName = taskDto[index].pointName;
			m_npcName = m_TaskMoudleData.npcResId;
		}
		if (taskDto[index].type == 1)// 主动任务
		{
			if (taskDto[index].isSuccess == 0)//未完成任务
			{
				m_TaskInfo.text = m_LevelName + ">" + m_npcName + taskDto[index].curValue + "/1";
			}
			else if (taskDto[index].isSuccess == 1)//完成任务
			{
				// The submit point is followed directly by a fixed "1/1". The name line below
				// rebuilds the same completed text, picking mainTask for taskType 1 and extenTask
				// for every other taskType, which also covers taskTypes that got no name above.
				m_TaskInfo.text = "[00ff00]" + taskDto[index].submitTaskPoint + "1/1";
				m_TaskName.text = "[00ff00]" + (taskDto[index].taskType == 1 ? mainTask : extenTask) + taskDto[index].taskName + finish;
			}
		}
		else if (taskDto[index].type == 0)//被动任务
		{
			m_taskInfo = string.Empty;
			// A positive getTaskId adds talk text from the talk table in front of each
			// passive-task info line. Otherwise that prefix is empty.
			if (m_TaskMoudleData.getTaskId > 0)
			{
				m_TalkMoudleData = fileMgr.GetInstance().GetData(m_TaskMoudleData.getTaskId, common.CsvType.CSV_TYPE_TALK) as TalkMoudleDate;
				m_taskInfo = m_TalkMoudleData.talkString;
				debug.GetInstance().CheckNotNull(m_TalkMoudleData);
			}
			if (taskDto[index].isSuccess == 0)
			{
				// Each case looks up the needed object's name in a different table (monster,
				// level, dictionary, item or NPC id). Except for cases 5 and 6, each case then
				// writes "prefix + level name > name + red current value + white / requested
				// value". Any enTaskType outside 1 to 6 leaves TaskInfo empty.
				switch (m_TaskMoudleData.enTaskType)
				{
					case 1:
						m_iNeedId = m_TaskMoudleData.needObId;
						m_MonsterMoudleData = fileMgr.GetInstance().GetData(m_iNeedId, common.CsvType.CSV_TYPE_MONSTER) as MonsterMoudleData;
						m_NeedName = m_MonsterMoudleData.name;
						m_TaskInfo.text = m_taskInfo + GameDataCenter.GetInstance().task.GetLevelName(m_TaskMoudleData.taskObId) + ">" + m_NeedName + "[ff0000]" + taskDto[index].curValue + "[ffffff]/" + taskDto[index].requestValue;
						break;
					case 2:
						{
							m_iNeedId = m_TaskMoudleData.needObId;
							var LevelMoudleData = fileMgr.GetInstance().GetData(m_iNeedId, common.CsvType.CSV_TYPE_LEVEL) as GameLogical.LevelMoudleData;
							m_NeedName = LevelMoudleData.name;
							m_DictionaryData = fileMgr.GetInstance().GetData(1001, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
							m_temp = m_DictionaryData.str;
							// The dictionary text m_temp is added after both the current and the
							// requested value. With curValue 2, requestValue 5 and m_temp "x", the
							// end reads "2x/5x".
							m_TaskInfo.text = m_taskInfo + GameDataCenter.GetInstance().task.GetLevelName(m_TaskMoudleData.taskObId) + ">" + m_NeedName + "[ff0000]" + taskDto[index].curValue  + m_temp + "[ffffff]/" + taskDto[index].requestValue + m_temp;
							break;
						}
					case 3:
						m_iNeedId = m_TaskMoudleData.needObId;
						m_DictionaryData = fileMgr.GetInstance().GetData(1002, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
						m_NeedName = m_DictionaryData.str;
						m_TaskInfo.text = m_taskInfo + GameDataCenter.GetInstance().task.GetLevelName(m_TaskMoudleData.taskObId) + ">" + m_NeedName + "[ff0000]" + taskDto[index].curValue + "[ffffff]/" + taskDto[index].requestValue;
						break;
					case 4:
						m_iNeedId = m_TaskMoudleData.needObId;
						m_ItemMoudleData = fileMgr.GetInstance().GetData(m_iNeedId, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
						m_NeedName = m_ItemMoudleData.name;
						m_TaskInfo.text = m_taskInfo + GameDataCenter.GetInstance().task.GetLevelName(m_TaskMoudleData.taskObId) + ">" + m_NeedName + "[ff0000]" + taskDto[index].curValue + "[ffffff]/" + taskDto[index].requestValue;
						break;
					case 5:
						m_NeedName = m_TaskMoudleData.npcResId;
						m_DictionaryData = fileMgr.GetInstance().GetData(1003, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
						m_temp = m_DictionaryData.str;
						m_TaskInfo.text = m_taskInfo +  m_temp + m_NeedName;
						break;
					case 6:
						{
							m_DictionaryData = fileMgr.GetInstance().GetData(1004, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
							m_temp = m_DictionaryData.str;
							m_TaskInfo.text = m_taskInfo + GameDataCenter.GetInstance().task.GetLevelName(m_TaskMoudleData.taskObId) + ">" + m_temp + m_taskInfo;
							break;
						}
					default:
						break;
				}
			}
			else
			{
				// Completed passive tasks show where to hand in, as the submit map and the submit
				// point.
				m_TaskInfo.text = "[00ff00]" + taskDto[index].submitTaskMap + ">" + taskDto[index].submitTaskPoint;
			}
			// Every passive task, finished or not, is handed to the task tips together with its
			// config taskObId.
			GameDataCenter.GetInstance().task.m_taskTips.AddTaskToLevel(taskDto[index], m_TaskMoudleData.taskObId);
		}
	}

	private void OnClick(GameObject go)
	{
		ShowCurTask();
	}

	/// <summary>
	/// Shows the panel first and then fills it. For an isSuccess value other than 0 or 1, the panel
	/// becomes visible but nothing is set on it.
	/// </summary>
	private void ShowCurTask()
	{
		GameDataCenter.GetInstance().task.m_CurSelectTask.SetActive(true);
		if (m_task.isSuccess == 0)
		{
			// Unfinished tasks open the panel in CHECK_TASK state, and finished ones (below) in
			// GET_TASK state.
			GameDataCenter.GetInstance().task.m_CurSelectTask.SetCurSelectTask(m_task.id, m_task.taskConfigId, m_task.taskName, ButtonState.CHECK_TASK);
		}
		else
			if (m_task.isSuccess == 1)
		{
			GameDataCenter.GetInstance().task.m_CurSelectTask.SetCurSelectTask(m_task.id, m_task.taskConfigId, m_task.taskName, ButtonState.GET_TASK);
		}
	}
}
