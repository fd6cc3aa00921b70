/*
 * Builds and drives a collapsible task-list panel. The constructor instantiates the panel prefab
 * under the parent's great-grandparent and starts it collapsed, and the showhide button toggles
 * between a collapsed and an expanded layout. SetGetTaskList rebuilds the item rows from task
 * data. m_bState holds the current layout, and OnClick and SetActive both write the same two
 * position-and-sprite layouts, so the three must stay in step. A rebuild removes the old rows,
 * orders the tasks by completion and type, creates one GetTaskItem per task, and asks the grid to
 * lay them out again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AppUtility;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using GameLogical.Guide;
using MGResouce;
using GameMessgeHandle;
using MuscClip;
using GameLogical.TaskEntity;

/// <summary>
/// 任务列表（上方）
/// </summary>
public class GetTaskList : BassStruct
{
    GameObject m_temp;

    GameObject m_GOGetTaskList;
    GameObject m_GOGetTaskItem;
    GameObject m_GetTaskList;

    /// <summary>
    /// True while collapsed: the list is hidden, the panel sits at x=134 and the button sprite is
    /// "hide". False while expanded: the panel sits at x=103.6 and the sprite is "show".
    /// </summary>
    bool m_bState;

    List<GetTaskItem> m_GetTaskItemList;
    UISprite m_ShowHide;

    public GetTaskList(GameObject parent)
    {
        m_GetTaskItemList = new List<GetTaskItem>();
        if (m_temp == null)
        {
            m_temp = gameGlobal.g_LevelPoints.m_objList["GetTaskListPanel"] as GameObject;
        }
        if (m_GOGetTaskItem == null)
        {
            m_GOGetTaskItem = gameGlobal.g_LevelPoints.m_objList["GetTaskItem"] as GameObject;
        }

        // The panel is attached three levels above parent, so parent needs at least three
        // ancestors or this line throws a null reference.
        m_GOGetTaskList = NGUITools.AddChild(parent.transform.parent.parent.parent.gameObject, m_temp);
        m_GOGetTaskList.transform.localScale = new Vector3(0.125f, 0.125f, 0.125f);

        m_GOGetTaskList.transform.localPosition = new Vector3(134, 60, -3f);
        m_GOGetTaskList.name = "GetTaskListPanel";

        UIEventListener.Get(m_GOGetTaskList.transform.FindChild("showhide").gameObject).onClick += OnClick;
        // Starts collapsed, matching the grid being hidden below.
        m_bState = true;

        m_GOGetTaskList.transform.FindChild("backrenwu").GetComponent<UISprite>().type = UIBasicSprite.Type.Tiled;

        m_GetTaskList = m_GOGetTaskList.transform.FindChild("TaskListPanel").FindChild("GetTaskList").gameObject;

        m_ShowHide = m_GOGetTaskList.transform.FindChild("showhide").GetComponent<UISprite>();

        m_GetTaskList.SetActive(false);
        m_GOGetTaskList.SetActive(true);
    }

    public void ClearData()
    {
        if (m_GOGetTaskList != null)
        {
            UnityEngine.Object.DestroyObject(m_GOGetTaskList);
        }

        if (m_GetTaskList != null)
        {
            UnityEngine.Object.DestroyObject(m_GetTaskList);
        }
    }
    public void SetGetTaskListActive(bool active)
    {
        if (m_GOGetTaskList == null)
        {
            Debug.Log("m_GOGetTaskList == null");
            return;
        }

        m_GOGetTaskList.SetActive(active);
    }

    /// <summary>
    /// True applies the collapsed layout and hides the list, while false expands it. These are the
    /// same two layouts the showhide toggle in OnClick uses.
    /// </summary>
    public void SetActive(bool active)
    {
        if (active)
        {
            m_bState = true;
	        m_GetTaskList.gameObject.SetActive(false);
            m_GOGetTaskList.transform.localPosition = new Vector3(134, 60, -3f);
            m_ShowHide.transform.localPosition = new Vector3(-132, -160f, 0);
            m_ShowHide.spriteName = "hide";
        }
        else
        {
            m_ShowHide.transform.localPosition = new Vector3(-115, -160f, 0);
            m_GOGetTaskList.transform.localPosition = new Vector3(103.6f, 60, -3f);
	        m_ShowHide.spriteName = "show";
	        m_bState = false;
	        m_GetTaskList.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A click on anything other than showhide only notifies the new-player guide, and only while
    /// the guide runs. The click sound and effect play for every click.
    /// </summary>
    public void OnClick(GameObject go)
    {
        if (go.name.Equals("showhide"))
        {
            if (m_bState)
            {
                m_ShowHide.transform.localPosition = new Vector3(-115, -160f, 0);
                m_GOGetTaskList.transform.localPosition = new Vector3(103.6f, 60, -3f);
                m_ShowHide.spriteName = "show";
                m_bState = false;
                m_GetTaskList.gameObject.SetActive(true);
            }
            else
            {
                m_GOGetTaskList.transform.localPosition = new Vector3(134, 60, -3f);
                m_ShowHide.transform.localPosition = new Vector3(-132, -160f, 0);
                m_ShowHide.spriteName = "hide";
                m_bState = true;
                m_GetTaskList.SetActive(false);
                m_GOGetTaskList.transform.FindChild("backrenwu").gameObject.SetActive(true);
            }
        }
        else
        {
            if (NewPlayerGuide.isGuide)
            {
                GuideCheckMessage message = new GuideCheckMessage();
                NewPlayerGuide.GetInstance().OnMessage(message);
            }
        }
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }

    public void SetGetTaskList(List<TaskDto> taskDto)
    {
        UIGrid grid = m_GetTaskList.GetComponent<UIGrid>();

        Transform trans = m_GetTaskList.transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            // Destroy is deferred to the end of the frame, so InitGetTaskItem also detaches the
            // children; otherwise the grid would lay out rows that are still pending destruction.
            GameObject.Destroy(trans.GetChild(i).gameObject);
        }

        InitGetTaskItem(taskDto);
    }

    public void InitGetTaskItem(List<TaskDto> taskDto)
    {
        UIGrid grid = m_GetTaskList.GetComponent<UIGrid>();
        List<int> iDNum = new List<int>();
        List<TaskDto> taskDtod = new List<TaskDto>();
        List<TaskDto> taskDtodS = new List<TaskDto>();
        int index = 0;
        // Four passes append tasks in this order: completed main, completed sub, unfinished main,
        // unfinished sub. Insert at index acts as an append because index always equals the count.
        // Tasks that match none of these pairs are left out. Example: [sub unfinished A, main done
        // B, main unfinished C, sub done D] gives [B, D, C, A].
        if (taskDto.Count != 0)
        {
            for (int i = 0; i < taskDto.Count; i++)
            {
                if (taskDto[i].isSuccess == (int)StaticTaskConst.TASK_ISSUCCESS_1 && taskDto[i].taskType == (int)StaticTaskConst.TASK_MAIN)
                {
                    taskDtodS.Insert(index, taskDto[i]);
                    index++;
                }
            }

            for (int i = 0; i < taskDto.Count; i++)
            {
                if (taskDto[i].isSuccess == (int)StaticTaskConst.TASK_ISSUCCESS_1 && taskDto[i].taskType == (int)StaticTaskConst.TASK_SUB)
                {
                    taskDtodS.Insert(index, taskDto[i]);
                    index++;
                }
            }

            for (int i = 0; i < taskDto.Count; i++)
            {
                if (taskDto[i].isSuccess == (int)StaticTaskConst.TASK_ISSUCCESS_0 && taskDto[i].taskType == (int)StaticTaskConst.TASK_MAIN)
                {
                    taskDtodS.Insert(index, taskDto[i]);
                    index++;
                }
            }

            for (int i = 0; i < taskDto.Count; i++)
            {
                if (taskDto[i].isSuccess == (int)StaticTaskConst.TASK_ISSUCCESS_0 && taskDto[i].taskType == (int)StaticTaskConst.TASK_SUB)
                {
                    taskDtodS.Insert(index, taskDto[i]);
                    index++;
                }
            }
        }
        
        m_GetTaskList.transform.DetachChildren();

        Singleton<GameDataCenter>.GetInstance().task.m_taskTips.ClearLevelIdData();

        for (int i = 0; i < taskDtodS.Count; i++)
        {
            // Each item receives the grid object, the item prefab, its own index and the full
            // sorted list; the reference is not kept here.
            GetTaskItem item = new GetTaskItem(m_GetTaskList, m_GOGetTaskItem, i, taskDtodS);
        }

        // Makes NGUI reposition the grid's children on its next update so the new rows line up.
        grid.repositionNow = true;
    }
}
