/*
 * Drives the achievement list inside the achievement screen. Init caches the labels and wires
 * every category button to one handler. ShowPlayerData totals the achievement points of claimed
 * records using the achievement config table, shows the player's name and that total, then redraws
 * the current category. ShowList clears the previous items and adds one item prefab per record in
 * the category's list, then asks the grid to lay them out. m_curType keeps the chosen category
 * across reopenings.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using common;

/// <summary>
/// 成就列表控制：玩家成就信息、按分类显示成就
/// </summary>
public class AchieveCtronl
{
    //分类：1 角色 2 宠物 3 闯关 4 竞技（成就表的 type）
    public int m_curType = 1;

    private Transform m_root;
    private Transform m_listParent;
    private GameObject m_itemPrefab;
    private AchieveTypeButton m_typeButton;
    private List<Achievement> m_achieveList = new List<Achievement>();
    private UILabel m_playerName;
    private UILabel m_achieveNum;

    public void Init(Transform root, GameObject itemPrefab)
    {
        m_root = root;
        m_itemPrefab = itemPrefab;
        m_listParent = root.FindChild("Achievement/AchieveList/Grid");
        m_playerName = root.FindChild("Achievement/PlayerUser/name").GetComponent<UILabel>();
        m_achieveNum = root.FindChild("Achievement/PlayerUser/Num").GetComponent<UILabel>();

        m_typeButton = new AchieveTypeButton();
        m_typeButton.Init(root);
        // All category buttons share OnTypeClick, which works out the category from the button's
        // position in this list.
        for (int i = 0; i < m_typeButton.m_button.Count; i++)
        {
            UIEventListener.Get(m_typeButton.m_button[i]).onClick += OnTypeClick;
        }
    }

    /// <summary>
    /// 显示玩家的成就点数和当前分类的成就
    /// </summary>
    public void ShowPlayerData()
    {
        List<PlayerAchieveDto> dataList = AppUtility.Singleton<GameDataCenter>.GetInstance().playerAchieveData;
        int num = 0;
        foreach (PlayerAchieveDto data in dataList)
        {
            // Only records with status 1 add points, and records with no matching config entry add
            // nothing.
            if (data.status == 1)
            {
                AchieveMoudleData moudle = AppUtility.Singleton<fileMgr>.GetInstance().GetData(data.configId, CsvType.CSV_TYPE_ACHIEVE) as AchieveMoudleData;
                if (moudle != null)
                {
                    num += moudle.achieveNum;
                }
            }
        }
        m_playerName.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.name;
        m_achieveNum.text = num.ToString();
        ShowList(m_curType);
    }

    /// <summary>
    /// 一个分类的成就：1 角色 2 宠物 3 闯关 4 竞技
    /// </summary>
    private List<PlayerAchieveDto> GetTypeList(int type)
    {
        GameDataCenter center = AppUtility.Singleton<GameDataCenter>.GetInstance();
        switch (type)
        {
            case 2:
                return center.AchievePetData;
            case 3:
                return center.AchievePVEData;
            case 4:
                return center.AchievePVPData;
            default:
                // Any other value, including 1, falls through to the hero list.
                return center.AchieveHeroQData;
        }
    }

    /// <summary>
    /// 显示一个分类的成就
    /// </summary>
    public void ShowList(int type)
    {
        m_curType = type;
        for (int i = 0; i < m_achieveList.Count; i++)
        {
            // Each old item gets ClearData before the list is emptied and new items are added.
            m_achieveList[i].ClearData();
        }
        m_achieveList.Clear();

        foreach (PlayerAchieveDto data in GetTypeList(type))
        {
            GameObject go = NGUITools.AddChild(m_listParent.gameObject, m_itemPrefab);
            // Each item object is named after its achievement config id.
            go.name = data.configId.ToString();
            Achievement achieve = go.GetComponent<Achievement>();
            achieve.Init(go, data);
            m_achieveList.Add(achieve);
        }
        // Asks the UIGrid to lay out the newly added children.
        m_listParent.GetComponent<UIGrid>().repositionNow = true;
    }

    private void OnTypeClick(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.TagSound);
        m_typeButton.ShowButtonSelect(go);
        // The button index becomes the category: index 0 gives type 1 and index 3 gives type 4. A
        // button not in the list gives -1 + 1 = 0, which shows the hero list.
        ShowList(m_typeButton.m_button.IndexOf(go) + 1);
    }
}
