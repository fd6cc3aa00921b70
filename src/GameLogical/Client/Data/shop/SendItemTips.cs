using System;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;
using AppUtility;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using MuscClip;

/// <summary>
/// A confirmation dialog for sending a gift. Init caches its labels, wires Confirm and Exit to
/// OnClick, and saves the recipient label's starting text as a prefix. Init must run before Show.
/// Show switches the shop to its View without the prop list and fills in the recipients' names,
/// their count, the cost and the item name. Confirm sends the gift through BuyItemToSever with type
/// 2, then closes this dialog and the send panel; Exit only closes the dialog.
/// </summary>
public class SendItemTips : MonoBehaviour 
{
    private UILabel m_friendName;
    private UILabel m_friendNum;
    private UILabel m_NeedCost;
    private UILabel m_ItemName;
    private GameLogical.GameEnitity.ShopDto m_itemdata;
    private int m_Itemcount;
    private List<string> m_UsrIdList;
    string temp;
    public void Init()
    {
        m_UsrIdList = new List<string>();
        m_friendName = transform.FindChild("ButtonPanel/ItemInfo").GetComponent<UILabel>();
        m_friendNum = transform.FindChild("ButtonPanel/friendnum").GetComponent<UILabel>();
        m_NeedCost = transform.FindChild("ButtonPanel/TokenNum").GetComponent<UILabel>();
        m_ItemName = transform.FindChild("ButtonPanel/ItemName").GetComponent<UILabel>();

        UIEventListener.Get(transform.FindChild("ButtonPanel/Confirm").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("ButtonPanel/Exit").gameObject).onClick += OnClick;
        // Captured once, so each Show rebuilds the recipient text from this prefix instead of
        // adding to the names from an earlier call.
        temp = m_friendName.text;
    
    }
    public void Show(GameLogical.GameEnitity.ShopDto itemdata, int Itemcount, int type, List<string> m_userId, string cost)
    {
        gameGlobal.g_Shop.ShowTips(gameObject);
        gameGlobal.g_Shop.transform.FindChild("View").gameObject.SetActive(true);
        gameGlobal.g_Shop.transform.FindChild("View/Panel/PropList").gameObject.SetActive(false);
        gameObject.SetActive(true);
        // This is the same list the send panel fills and its show clears, so the ids sent on
        // Confirm are whatever it holds at that moment.
        m_UsrIdList = m_userId;
        m_itemdata = itemdata;
        m_Itemcount = Itemcount;
        string names = string.Empty;
        // Names follow the order of the ids, each looked up in the friend data and joined with
        // commas; for example, two selected ids whose friends are "Ann" and "Bob" give "Ann,Bob".
        for (int i = 0; i < m_userId.Count; i++)
        {
            foreach (FriendDto data in Singleton<GameLogical.GameDataCenter>.GetInstance().FriendData)
            {
                if (data.friendId.Equals(m_userId[i]))
                {
                    if (i == 0)
                    {
                        names = data.friendName;
                    }
                    else
                    {
                        names = names+"," + data.friendName;
                    }
                    // Stops at the first friend whose id matches.
                    break;
                }
            }
        
        }
        m_friendName.text = temp + names;
        m_friendNum.text = gameGlobal.GetStr(158) + m_userId.Count.ToString() + gameGlobal.GetStr(159);
        // The cost is shown exactly as the send panel formatted it.
        m_NeedCost.text = cost;
        m_ItemName.text = gameGlobal.GetStr(160) + itemdata.itemName + gameGlobal.GetStr(161);

    }
    public void Hide()
    {
        // Undoes Show: the shop's View is turned off and its prop list back on.
        gameGlobal.g_Shop.transform.FindChild("View").gameObject.SetActive(false);
        gameGlobal.g_Shop.transform.FindChild("View/Panel/PropList").gameObject.SetActive(true);
        gameObject.SetActive(false);

    }
    public void OnClick(GameObject go)
    {
        if (go.name.Equals("Confirm"))
        {
            // The send panel is hidden after the request is sent, which restores the shop's views
            // and destroys the recipient rows.
            gameGlobal.g_Shop.BuyItemToSever(m_itemdata,m_Itemcount, 2, m_UsrIdList);
            Hide();
            gameGlobal.g_Shop.m_sendItem.hide();
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
        }
        else if (go.name.Equals("Exit"))
        {
            Hide();
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        }
        gameGlobal.ClickEffect(go);
    }
}
