/*
 * The gift-sending panel. show hides the shop's normal grid and buttons and fills in the item's
 * name, price and icon. Init builds one SendItemFriendScr row per friend from the shop's "user001"
 * prefab. The rows write the selected ids into m_userId and call UpdateUI, which shows the count
 * and the total cost. SendButton passes the item, quantity, ids and total text to the shop's
 * SendItemTips for confirmation. hide restores the shop view and destroys the rows and the icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;
using AppUtility;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using MuscClip;

public class SendItemScr : MonoBehaviour {

    GameLogical.GameEnitity.ShopDto itemdata;
    public List<FriendDto> m_friendList = new List<FriendDto>();
    /// <summary>
    /// Kept equal to m_userId.Count by the rows after each click.
    /// </summary>
    public int m_selectManCount;
    UILabel m_ManCount;
    private List<SendItemFriendScr> m_sendFriendt = new List<SendItemFriendScr>();
    /// <summary>
    /// Cleared by show and filled by the rows. SendItemTips.Show stores this same List object
    /// rather than a copy.
    /// </summary>
    public List<string> m_userId = new List<string>(); 
    /// <summary>
    /// Unit price of the currency chosen in show; it keeps its old value if no currency matches.
    /// </summary>
    int price;
    GameObject m_icon;
    GameObject FriendGo;
	// Use this for initialization
    public void Init(List<FriendDto> data)
    {
        m_friendList = data;
        m_selectManCount = 0;
        m_ManCount = transform.FindChild("Panel/ManNum").GetComponent<UILabel>();
        m_ManCount.text = m_selectManCount.ToString();
        // The "as" cast gives null if the stored entry is not a GameObject.
        FriendGo = gameGlobal.g_Shop.m_objList["user001"] as UnityEngine.GameObject;
        for (int i = 0; i < m_friendList.Count; i++)
        {
            GameObject temp = NGUITools.AddChild(transform.FindChild("UserPanel").gameObject, FriendGo);
            SendItemFriendScr scr = temp.transform.GetComponent<SendItemFriendScr>();
            scr.Init(m_friendList[i]);
            m_sendFriendt.Add(scr);
        
        }
        transform.FindChild("Panel/TotalNum").GetComponent<UILabel>().text = "0";
        // With hideInactive off, the grid also lays out inactive rows when it repositions.
        transform.FindChild("UserPanel").GetComponent<UIGrid>().hideInactive = false;
        transform.FindChild("UserPanel").GetComponent<UIGrid>().Reposition();
        UIEventListener.Get(transform.FindChild("Panel/SendButton").gameObject).onClick += Click;

    }
    public void UpdateUI()
    {
        if (m_ManCount)
        {
            m_ManCount.text = m_selectManCount.ToString();
        }

        // Total is unit price times selected friends times the chosen quantity; for example a
        // price of 50, with 3 friends and a quantity of 2, shows 300.
        transform.FindChild("Panel/TotalNum").GetComponent<UILabel>().text = (price * m_selectManCount*int.Parse(transform.FindChild("Panel/Popup List").GetComponent<UIPopupList>().value)).ToString();
            
    }
    public void show(GameLogical.GameEnitity.ShopDto data)
    {
        m_userId.Clear();
        m_selectManCount = 0;
        itemdata = data;
        gameObject.SetActive(true);
        transform.parent.FindChild("GoodTypeButtons").gameObject.SetActive(false);
        transform.parent.FindChild("PackageBackground").gameObject.SetActive(false);
        transform.parent.FindChild("chongButton").gameObject.SetActive(false);
        transform.parent.FindChild("PackageGrid").gameObject.SetActive(false);
        transform.parent.FindChild("View").gameObject.SetActive(false);
        transform.FindChild("Panel/ItemName").GetComponent<UILabel>().text = data.itemName;
        gameGlobal.g_Shop.transform.FindChild("RightTop/Panel/UI_zhaomu_003").GetComponent<UISprite>().spriteName = "zengsong";
        // The first currency that is not -1 sets the price, in the order money, gold, point.
        if (data.money != -1)
        {
            transform.FindChild("Panel/TokenNum").GetComponent<UILabel>().text = data.money.ToString();
            price = data.money;
        }
        else if (data.gold != -1)
        {
            transform.FindChild("Panel/TokenNum").GetComponent<UILabel>().text = data.gold.ToString();
            price = data.gold;
        }
        else if (data.point != -1)
        {
            transform.FindChild("Panel/TokenNum").GetComponent<UILabel>().text = data.point.ToString();
            price = data.point;
        }
        // Unlike the purchase popup, here the frame (depth 8) draws above the sprite (depth 7).
        if (data.itemConfigId != 0)
        {
            ItemMoudleData item = fileMgr.GetInstance().GetData(data.itemConfigId, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            transform.FindChild("Panel/ItemInfo").GetComponent<UILabel>().text = item.describe;
            UIAtlas atlas;
            string name;
            m_icon = NGUITools.AddChild(transform.FindChild("Panel/IconPanel").gameObject, gameGlobal.g_IconData.GetData(IconType.Item, data.itemConfigId,out atlas,out name));
            ItemMoudleData iteminfo = fileMgr.GetInstance().GetData(data.itemConfigId, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            CommonFunction.SetFrame(m_icon.transform.FindChild("Frame").GetComponent<UISprite>(), iteminfo.quality);
            m_icon.transform.FindChild("Frame").GetComponent<UISprite>().depth = 8;
            m_icon.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;
            m_icon.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = name;
            m_icon.transform.FindChild("Sprite").GetComponent<UISprite>().depth = 7;
        }
        else
        {
            transform.FindChild("Panel/ItemInfo").GetComponent<UILabel>().text = string.Empty;
        }

    }
    public void hide()
    {
        
        gameObject.SetActive(false);
        transform.parent.FindChild("GoodTypeButtons").gameObject.SetActive(true);
        transform.parent.FindChild("PackageBackground").gameObject.SetActive(true);
        transform.parent.FindChild("PackageGrid").gameObject.SetActive(true);
        transform.parent.FindChild("chongButton").gameObject.SetActive(true);
        transform.parent.FindChild("View").gameObject.SetActive(true);
        gameGlobal.g_Shop.transform.FindChild("View/Panel/PropList").gameObject.SetActive(true);
        gameGlobal.g_Shop.transform.FindChild("View/Panel/PopUpSendItem").gameObject.SetActive(false);

        
        // Each row destroys its own GameObject; a row already destroyed tests false and is
        // skipped.
        foreach (SendItemFriendScr scr in m_sendFriendt)
        {
            if (scr)
            {
                scr.hide();
            }
        }
       
        // Destroy only takes effect at the end of the frame, so the rows are detached at once to
        // remove them from UserPanel before any later Init or Reposition.
        transform.FindChild("UserPanel").DetachChildren();

        if (m_icon != null)
        {
            UnityEngine.GameObject.Destroy(m_icon);
        }

    }
    public bool GetSendItemActive()
    {
 
        return gameObject.activeSelf;
        
    }
    void Click(GameObject go)
    {
        if (go.name.Equals("SendButton"))
        {
            // The quantity comes from the popup text, and type 2 marks the request as a gift. The
            // total is passed as the label text rather than recomputed.
            int itemcount =int.Parse( transform.FindChild("Panel/Popup List").GetComponent<UIPopupList>().value);
            gameGlobal.g_Shop.m_tips.Show(itemdata,itemcount,2,m_userId,transform.FindChild("Panel/TotalNum").GetComponent<UILabel>().text);

        }
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);


 
    }
    /// <summary>
    /// Recomputes the count and total using the popup's current quantity.
    /// </summary>
    public void OnSelectionChange() 
    {
        UpdateUI();
        
    }
    public void OnSelected(bool flag) 
    {
        if (flag)
        {
            transform.FindChild("show").gameObject.SetActive(true);
            transform.FindChild("hide").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("show").gameObject.SetActive(false);
            transform.FindChild("hide").gameObject.SetActive(true);
        }
    }
}
