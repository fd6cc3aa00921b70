/*
 * Drives the level-select map: it wraps the child objects named LevelItem1 to LevelItemN under a
 * parent as LevelItem entries, refreshes them from LevelPointDto records, and handles clicks on
 * them. A click takes the item's index from its object name and stores it in
 * m_curSelectLevelIndex. ShowPointTask then reads the point at that index from GameDataCenter's
 * pointsList, toggles the task panels and sends POINT_SHOW_POINT_INFO. Update and UpdatePointTask
 * pair item i with point i by position, so the list given to Update must be in the same order as
 * pointsList for a click to resolve the point it shows.
 */
using UnityEngine;
using GameLogical.GameLevel;
using System.Collections.Generic;
using GameLogical;
using GameLogical.Guide;
using GameMessgeHandle;
using MuscClip;

public class LevelPoint
{
    /// <summary>
    /// Entry i wraps the object named LevelItem(i+1).
    /// </summary>
    public LevelItem[] levelItemArray;
	/// <summary>
	/// Zero-based index of the last clicked item, set by OnClick and used by ShowPointTask as an
	/// index into pointList.
	/// </summary>
	public int m_curSelectLevelIndex = 0;

    public LevelPoint(int count, Transform parent)
    {
        levelItemArray = new LevelItem[count];
        // Object names are 1-based, so a count of 3 finds LevelItem1 to LevelItem3 and stores them
        // at 0 to 2. Every item's parentObj gets the same OnClick handler.
        for (int i = 1; i <= count; i++)
        {
            levelItemArray[i - 1] = new LevelItem(parent.FindChild("Parent/LevelItem" + i.ToString()));
            UIEventListener.Get(levelItemArray[i-1].parentObj).onClick += OnClick;
        }
    }

    /// <summary>
    /// ShowPointTask reads points from here, not from the list passed to Update.
    /// </summary>
    List<LevelPointDto> pointList
    {
        get
        {
            return AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList;
        }
    }
    public void Update(List<LevelPointDto> pointList)
    {
        int count = pointList.Count;
        for (int i = 0; i < count; i++)
        {
            // Points beyond the number of items are ignored. Returning here also skips the hiding
            // loop below, which has nothing to hide once every item is in use.
            if (i >= levelItemArray.Length)
            {
                return;
            }
            if (!levelItemArray[i].parentObj.activeSelf)
            {
                levelItemArray[i].SetActive(true);
            }
            if (pointList[i].type == (int)PointType.POINT_TYPE_EVENT)//活动点
            {
                levelItemArray[i].Update(pointList[i]);
            }
            else if (pointList[i].type == (int)PointType.POINT_TYPE_MAP)//地图场景
            {
                // A map point with isAttack 0 is marked as a hidden map and passed through
                // isHideLevel before its data is filled. Otherwise the hidden-map flag is cleared.
                if (pointList[i].isAttack == 0)
                {
                    levelItemArray[i].SetHideMap(true);
                    levelItemArray[i].isHideLevel();
                    levelItemArray[i].Update(pointList[i]);
                }
                else
                {
                    levelItemArray[i].SetHideMap(false);
                    levelItemArray[i].SetActive(true);
                    levelItemArray[i].Update(pointList[i]);
                }
            }
            else//PvE点
			{
                // With isAttack 0, only the item's parentObj is activated directly. Otherwise the
                // item's own SetActive is used.
                if (pointList[i].isAttack == 0)
				{
                    levelItemArray[i].parentObj.SetActive(true);
                    levelItemArray[i].Update(pointList[i]);
                }
				else
				{
                    levelItemArray[i].SetActive(true);
                    levelItemArray[i].Update(pointList[i]);
                }
            }
        }
        // Items left without a point are hidden: with 5 points and 8 items, items 5 to 7 are
        // turned off.
        for (int i = count; i < levelItemArray.Length; i++)
        {
            levelItemArray[i].SetActive(false);
		}
    }

    void OnClick(GameObject go)
    {
		// This drops the first nine characters, the length of "LevelItem", so "LevelItem4" gives 4
		// and index 3. A name not in that form makes int.Parse throw.
		int index = int.Parse(go.name.Remove(0, 9)) - 1;
		m_curSelectLevelIndex = index;
        // This runs before the guide handling, so the task panels already reflect the new
        // selection.
        ShowPointTask();

        AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList.SetActive(true);
        // While the guide runs, certain current steps are moved on and announced with
        // GuideCheck2Message: for example, 10002 becomes 301. Any other step sends a plain
        // GuideCheckMessage.
        if (NewPlayerGuide.isGuide)
        {
            if (NewPlayerGuide.curGuide == 10002)
            {
                NewPlayerGuide.curGuide = 301;
                GuideCheck2Message m = new GuideCheck2Message();
                m.guideStep = NewPlayerGuide.curGuide;
                AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(m);
            }
            else if (NewPlayerGuide.curGuide == 10003)
            {
                NewPlayerGuide.curGuide = 10009;
                GuideCheck2Message m = new GuideCheck2Message();
                m.guideStep = NewPlayerGuide.curGuide;
                AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(m);
            }
            else if (NewPlayerGuide.curGuide == 10004)
            {
                NewPlayerGuide.curGuide = 501;
                GuideCheck2Message m = new GuideCheck2Message();
                m.guideStep = NewPlayerGuide.curGuide;
                AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(m);
            }
            else if (NewPlayerGuide.m_Webstep == 8 && NewPlayerGuide.curGuide == 902)
            {
                NewPlayerGuide.curGuide = 10009;
                GuideCheck2Message m = new GuideCheck2Message();
                m.guideStep = NewPlayerGuide.curGuide;
                AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(m);
            }
			else
			{
				GuideCheckMessage m = new GuideCheckMessage();
				AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(m);
			}
        }
        //出发DD的引导 2014-12-6 
        if (!NewPlayerGuide.isGuide && AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.ID == 21002 && NewPlayerGuide.m_OptinalStep.Contains("25"))
        {
            // Removing "25" from m_OptinalStep afterwards keeps this branch from firing again on
            // later clicks on map 21002.
            NewPlayerGuide.curGuide = 2600;
            GuideCheck2Message m = new GuideCheck2Message();
            m.guideStep = NewPlayerGuide.curGuide;
            AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(m);

            NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("25", string.Empty);
        }

		// The sound and click effect play on every click, whatever the guide state.
		AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
	
	public void ShowPointTask()
	{
		// Nothing happens while the current-selected-task panel is showing.
		if(!AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurSelectTask.GetActive())
		{
			PoinEnter poinEnter = new PoinEnter();
			poinEnter.pointId = pointList[m_curSelectLevelIndex].id;
			
			// 增添条件判断---如果去掉皇家大厅的右下角的任务列表（主任务列表~~！！），点击关卡弹出任务的条件为此。
			if(!AppUtility.Singleton<GameDataCenter>.GetInstance().task.ComPointTask(pointList[m_curSelectLevelIndex].name,pointList[m_curSelectLevelIndex].id) && !AppUtility.Singleton<GameDataCenter>.GetInstance().task.ComPointFinishTask(pointList[m_curSelectLevelIndex].id) && !AppUtility.Singleton<GameDataCenter>.GetInstance().task.ComPointConfigTask(pointList[m_curSelectLevelIndex].id))			
			{
				// This branch runs when none of the three task checks matches. A point counts as
				// attackable when isAttack or isHaveAttack is 1; only then is the level-task panel
				// shown and the selection recorded.
				if(pointList[m_curSelectLevelIndex].isAttack == 1 || pointList[m_curSelectLevelIndex].isHaveAttack == 1)
				{
					AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.SetActive(true);
					AppUtility.Singleton<GameDataCenter>.GetInstance().m_CurSelectAttack = m_curSelectLevelIndex;
					AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskTips.SetCurAtLevelId(poinEnter.pointId);
					gameGlobal.g_LevelPoints.m_HideLevel.SetLevelData(pointList[m_curSelectLevelIndex]);
					main.SendNetMessage(LevelMessageRegister.POINT_SHOW_POINT_INFO, poinEnter.structToDic());
					AppUtility.Singleton<GameDataCenter>.GetInstance().task.SetCurLevelTask(pointList[m_curSelectLevelIndex]);
				}
				else
				{
					AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.SetActive(false);
					gameGlobal.g_LevelPoints.m_HideLevel.SetLevelData(pointList[m_curSelectLevelIndex]);
					main.SendNetMessage(LevelMessageRegister.POINT_SHOW_POINT_INFO, poinEnter.structToDic());
				}
			} 
			// 点击之后，是否任务类型，不显示为其他点的任务，进行隐藏（增添判断条件！！！）
			else if(!AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.GetActive()) 
			{
				// This branch runs when a task check matched and the level-task panel is hidden.
				// If that panel is already visible, the click changes nothing here.
				if(pointList[m_curSelectLevelIndex].isAttack == 1 || pointList[m_curSelectLevelIndex].isHaveAttack == 1)
				{
					AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.SetActive(true);
				}
				else
				{
					AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.SetActive(false);
					gameGlobal.g_LevelPoints.m_HideLevel.SetLevelData(pointList[m_curSelectLevelIndex]);
				}
				
				AppUtility.Singleton<GameDataCenter>.GetInstance().task.SetCurLevelTask(pointList[m_curSelectLevelIndex]);
				AppUtility.Singleton<GameDataCenter>.GetInstance().m_CurSelectAttack = m_curSelectLevelIndex;
				main.SendNetMessage(LevelMessageRegister.POINT_SHOW_POINT_INFO, poinEnter.structToDic());
    		}
		}
	}
	
	public void UpdatePointTask()
	{
		int count = pointList.Count;
		// Bounded by both lengths, so extra points or extra items are skipped.
		for(int i = 0; i < count && i < levelItemArray.Length; i++)
		{
			levelItemArray[i].UpdateLevelTaskState(pointList[i]);	
		}
	}
}
