/*
 * Keeps one MonsterInvasionItem per event under a parent object and tracks which one is selected.
 * The constructor builds count items and takes the UITable on parent. InitEventDto then passes
 * each item the event list with its index and asks the table to re-layout. GetCurSelectEvent uses
 * the stored index to pick from a caller-supplied event list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.GameEnitity;
using GameLogical;

public class MonsterInvasionItems
{
    private int m_iItemCount;
    private MonsterInvasionItem m_MonsterInvasionItem;
    private int m_iSelectedItem;//记录当前选择的item
    private UITable m_UIGrid;
    private EventDto m_curSelectEvent;
    public List<MonsterInvasionItem> m_ListMonsterInvasionItem;
    private bool m_bIsSelect;
    /// <summary>
    /// parent must carry a UITable for the later reposition. Selection is on from construction, and
    /// the index starts at 0.
    /// </summary>
    public MonsterInvasionItems(GameObject parent, int count)
    {
        
        m_iItemCount = count;
        m_ListMonsterInvasionItem = new List<MonsterInvasionItem>();
        for (int i = 0; i < m_iItemCount; i++)
        {
            m_MonsterInvasionItem = new MonsterInvasionItem(parent, i, m_iItemCount);
            m_ListMonsterInvasionItem.Add(m_MonsterInvasionItem);
        }

        m_UIGrid = parent.transform.GetComponent<UITable>();

        m_bIsSelect = true;
    }

    public void SetSelectItem(int index)
    {

        m_iSelectedItem = index;

    }

    public void ClearSelectItem()
    {
        for (int i = 0; i < m_iItemCount; i++)
        {
        }
        

    }

    public int GetSelectItem()
    {
        return m_iSelectedItem;
    }

    public void SortItem(GameObject parent,List<EventDto> list,int count) 
    {
        int j=1;
        MonsterInvasionItem tmp=new MonsterInvasionItem();
        for (int i = 0; i < count; i++)
        {
            for (int k = j; k < count; k++)
            {
                if (m_ListMonsterInvasionItem[k].GetEndTime() > m_ListMonsterInvasionItem[i].GetEndTime())
                {
                }
            }
            j++;
        }
    }

    /// <summary>
    /// count must not exceed the count given to the constructor, or indexing the item list throws.
    /// </summary>
    public void InitEventDto(GameObject parent,List<EventDto> list, int count)
    {
        for (int i = 0; i < count; i++)
        {
            m_ListMonsterInvasionItem[i].SetData(list,i);
        }
        // Tells NGUI to lay out the table rows again now that their data has changed.
        m_UIGrid.repositionNow = true;
    }

    /// <summary>
    /// 获得当前选择的怪兽请愿
    /// </summary>
    /// <returns></returns>
    public EventDto GetCurSelectEvent(List<EventDto> list)
    {
        // For example, after SetSelectItem(2) this returns list[2], and it throws if the list
        // holds fewer than three events.
        if (m_bIsSelect)
        {
            return list[m_iSelectedItem];
        }
        else
        {
            return null;
        }
    }
}
