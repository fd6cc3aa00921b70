/*
 * Fills one sign-in reward cell for an item. data.param selects both the icon and the item table
 * row, and the row's name becomes the cell text. The cell is then marked by comparing the player's
 * checkDay with the reward's day.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using common;
using AppUtility;


public class ItemReward : SignInItemReward
{
    public ItemReward()
        : base()
    {

    }

    public override void ShowItem(RewardDto data)
    {
        m_CurData = data;
        UIAtlas uiAtlas;
        string name;
        gameGlobal.g_IconData.GetData(IconType.Item, data.param, out uiAtlas, out name);
        ItemMoudleData itemData = Singleton<fileMgr>.GetInstance().GetData(data.param, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
        m_day.text = data.day.ToString() + gameGlobal.GetStr(64);
        m_Cout.text = itemData.name;
        m_icon.atlas = uiAtlas;
        m_icon.spriteName = name;
        m_icon.transform.localPosition = new Vector3(m_icon.transform.localPosition.x, m_icon.transform.localPosition.y, -0.1f);
        // With checkDay 3, day 2 shows the flag and m_full, day 3 shows only m_full, and day 4 has
        // neither switched on here.
        if (GameDataCenter.GetInstance().signIn.checkDay > data.day)
        {
            m_flag.gameObject.SetActive(true);
            m_full.SetActive(true);
        }
        else
        {
            if (GameDataCenter.GetInstance().signIn.checkDay == data.day)
            {
                m_full.SetActive(true);
            }
            m_flag.gameObject.SetActive(false);
        }
    }
}
