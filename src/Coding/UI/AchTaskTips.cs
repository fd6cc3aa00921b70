/*
 * Groups task records by level ID and reports the tasks of one chosen current level. Callers fill
 * levels with AddTaskToLevel, choose one with SetCurAtLevelId, then query it.
 */
using System.Collections.Generic;
using GameLogical.GameEnitity;

public class AchTaskTips
{
    Dictionary<int, List<TaskDto>> m_levelId = new Dictionary<int, List<TaskDto>>();
    int m_curAttackLevel;
    
    public AchTaskTips() 
    {

    }

    public void ClearLevelIdData()
    {
        if (m_levelId.Count > 0)
        {
            m_levelId.Clear();
        }
    }

    public void AddTaskToLevel(TaskDto  task,int levelId ) 
    {
        if (m_levelId.ContainsKey(levelId))
        {
            List<TaskDto> li = m_levelId[levelId];
            li.Add(task);
            m_levelId[levelId] = li;
        }
        else 
        {
            List<TaskDto> li = new List<TaskDto>() ;
            li.Add(task);
            m_levelId.Add(levelId, li);
        }
    }

    public void SetCurAtLevelId(int id) 
    {
        m_curAttackLevel = id;
    }


    public bool IsShowTaskTips() 
    {

        bool IsShow = false;
        // A level that has an entry but an empty list still yields false.
        if (m_levelId.ContainsKey(m_curAttackLevel)) 
        {
            if (m_levelId[m_curAttackLevel].Count > 0)
            {
                return true;
            }
        }
        
        return IsShow;

    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller alter this map; returns null
    /// when the current level was never added.
    /// </summary>
    public List<TaskDto> GetCurTaskDto() 
    {

        if (m_levelId.ContainsKey(m_curAttackLevel))
        {
            return m_levelId[m_curAttackLevel];
        }

        return null;
    }
}
