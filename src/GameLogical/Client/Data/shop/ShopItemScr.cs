/*
 * Drives one item card in a shop list. Init lays the card out from a ShopDto: it picks the price,
 * shortens the name, shows or hides the count, timer and discount parts, and adds an item icon.
 * Updatedata refreshes the purchase limit when a DTO with the same id arrives. Update redraws the
 * sale countdown every frame. Click sends Buy and Send presses to the buy panel, the shop or the
 * send panel. Init must run before Update, because Update reads m_ItemData.
 */
using System;
using UnityEngine;
using System.Resources;
using AppUtility;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using MuscClip;

public class ShopItemScr : MonoBehaviour {
    private string m_ItemName;
    private long m_time;
    private int m_price;
    private int m_count;
    private int Imageid;
    private string id;
    private UILabel m_ShenTime;
    private Transform m_TrItemName;
    GameLogical.GameEnitity.ShopDto m_ItemData;
    BuyItemScr BuyPanel;

    public void Init(GameLogical.GameEnitity.ShopDto data,BuyItemScr scr)
    {
        BuyPanel = scr;

        // The card is first reset to its default layout (collider size, Send shown, Buy offset
        // right), so the type 2 branch below only needs to override it.
        transform.GetComponent<BoxCollider>().size = new Vector3(285f, 194f, 0f);
        transform.FindChild("SendButton").gameObject.SetActive(true);
        transform.FindChild("BuyButton").localPosition = new Vector3(64f, -60f, 0f);
        // Type 2 items hide the token icon and the Send button and centre Buy at x=0. Their price
        // is shown with an "RMB" suffix.
        if (data.type == 2)
        {
            transform.FindChild("Panel1/Token").gameObject.SetActive(false);
            transform.FindChild("SendButton").gameObject.SetActive(false);
            transform.FindChild("BuyButton").localPosition = new Vector3(0f, -60f, 0f);
        }
        // Both buttons share Click, which tells them apart by GameObject name.
        UIEventListener.Get(transform.FindChild("BuyButton").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("SendButton").gameObject).onClick += Click;
        m_ItemData = data;
        m_ItemName = data.itemName;
        // The price is taken from the first of money, gold and point that is not -1. If all three
        // are -1, m_price keeps its current value, which is 0 on a fresh component.
        if (data.money!=-1)
        {
            m_price = data.money;
        }
        else if (data.gold!=-1)
        {
            m_price = data.gold;
        }
        else if(data.point!=-1)
        {
            m_price = data.point;
        }
        m_count = data.limitCount;
        Imageid = data.itemConfigId;
        id = data.id;
        m_ShenTime = transform.FindChild("Time").GetComponent<UILabel>();
        m_TrItemName = transform.FindChild("ItemName");
        // Names of six or more characters are cut to their first six, so an eight-character name
        // loses its last two.
        if (m_ItemName.Length >= 6)
        {
            m_ItemName = m_ItemName.Substring(0, 6);
        }
        m_TrItemName.GetComponent<UILabel>().text = m_ItemName; 

        // A discount of -1 means no discount: the discount panel is hidden and the price panel
        // sits at y -10. Otherwise the discount panel stays and the price panel drops to y -25.
        if (m_ItemData.discount == -1)
        {
            m_TrItemName.localPosition = new Vector3(58f, 70f, -1f);
            if (data.type == 2)
            {
                transform.FindChild("Panel1/TokenNum").GetComponent<UILabel>().text = m_price.ToString()+"RMB";
            }
            else
            {
                transform.FindChild("Panel1/TokenNum").GetComponent<UILabel>().text = m_price.ToString();
            }
            transform.FindChild("dicountPanel").gameObject.SetActive(false);

            transform.FindChild("Panel1").localPosition = new Vector3(0f, -10f, -1f);

        }
        else
        {
            m_TrItemName.localPosition = new Vector3(58f, 70f, -1f);
            if (data.type == 2)
            {
                transform.FindChild("Panel1/TokenNum").GetComponent<UILabel>().text = m_price.ToString()+"RMB";
            }
            else
            {
                transform.FindChild("Panel1/TokenNum").GetComponent<UILabel>().text = m_price.ToString();
            }
       
            transform.FindChild("Panel1").localPosition = new Vector3(0f, -25f, -1f);
        }
        // A limitCount of -1 means no limit. The count label is hidden and the Time label moves
        // into its slot at (55, -18).
        if (m_count == -1)
        {
            transform.FindChild("ItemCount").gameObject.SetActive(false);

            transform.FindChild("Time").localPosition = new Vector3(55f, -18f, -1f);
        }
        else
        {
            // Fills the "#" placeholder in the label's own text with the count.
            transform.FindChild("ItemCount").GetComponent<UILabel>().text = transform.FindChild("ItemCount").GetComponent<UILabel>().text.Replace("#",m_count.ToString());
        }
        // isSell == 1 marks a timed sale, and endTime is kept for the countdown in Update.
        // Otherwise the timer is hidden and the count label takes its slot.
        if (m_ItemData.isSell == 1)
        {
            m_time = Convert.ToInt64(data.endTime);
        }
        else
        {
            transform.FindChild("Time").gameObject.SetActive(false);

            transform.FindChild("ItemCount").localPosition = new Vector3(55f, -18f, -1f);
        }
        // Type 1 items get no icon. Other types clone the icon prefab into IconPanel and set the
        // frame from the item's quality. The sprite's depth is set above the frame's, and the
        // icon's collider is turned off.
        if (m_ItemData.type != 1)
        {
            UIAtlas atlas;
            string name;
            GameObject go = gameGlobal.g_IconData.GetData(IconType.Item, data.itemConfigId, out atlas, out name);
            GameObject icon = NGUITools.AddChild(transform.FindChild("IconPanel").gameObject, go);

            ItemMoudleData item = fileMgr.GetInstance().GetData(data.itemConfigId, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            CommonFunction.SetFrame(icon.transform.FindChild("Frame").GetComponent<UISprite>(), item.quality);
            icon.transform.FindChild("Frame").GetComponent<UISprite>().depth = 5;
            icon.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;
            icon.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = name;
            icon.transform.FindChild("Sprite").GetComponent<UISprite>().depth = 6;

            icon.GetComponent<BoxCollider>().enabled = false;

        }
        
    }
    /// <summary>
    /// Returns true only when the ids match, so a caller can tell whether this card owned the
    /// update.
    /// </summary>
    public bool Updatedata(GameLogical.GameEnitity.ShopDto Item)
    {
        bool flag = false;
 
        if (Item.id.Equals(m_ItemData.id))
        {
            flag = true;
            // Turns the old count back into "#" so the Replace below can write the new count into
            // the same template.
            if (transform.FindChild("ItemCount").gameObject.activeSelf)
            {
                transform.FindChild("ItemCount").GetComponent<UILabel>().text = transform.FindChild("ItemCount").GetComponent<UILabel>().text.Replace(m_count.ToString(), "#");
            }
            m_count = Item.limitCount;

            if (m_count == -1)
            {
                transform.FindChild("ItemCount").gameObject.SetActive(false);

                transform.FindChild("Time").localPosition = new Vector3(55f, -18f, -1f);
            }
            else
            {
                transform.FindChild("ItemCount").GetComponent<UILabel>().text = transform.FindChild("ItemCount").GetComponent<UILabel>().text.Replace("#", m_count.ToString());
            }
        }
        return flag;
    }
	// Update is called once per frame
	void Update ()
	{
        // Only timed-sale items have a countdown.
        if (m_ItemData.isSell == 1)
        {
            // Remaining time is the end time minus the login data time. The division by 3600000
            // below treats this value as milliseconds.
            long m_shentime = m_time - Singleton<GameLogical.GameDataCenter>.GetInstance().userLoginData.time;
            string day, hour, min, second;
            day = hour = min = second = string.Empty;
            int temp = 0;


            DateTime time;
            DateTime time1;

            time = UICommon.GetDateTime(m_time);
            time1 = UICommon.GetDateTime(Singleton<GameLogical.GameDataCenter>.GetInstance().userLoginData.time);
            if (time.Month > time1.Month)
            {

                if (time.Day > time1.Day)
                {
                    temp = (time.Day - time1.Day) * 24;
                }
                else
                {
                    temp = (time1.Day - time.Day) * 24;
                }
            }
            else
            {
                if (time.Day > time1.Day)
                {
                    temp = (time.Day - time1.Day) * 24;
                }
            }
            // Because hours are total hours rather than the remainder after days, a remaining
            // 108000000 gives 30 and the label reads "30:min:second".
            if (m_shentime > 0)
            {
                UICommon.TimeToDataFont(m_shentime, out day, out hour, out min, out second);
                temp = (int)(m_shentime / 3600000);
                m_ShenTime.text = temp.ToString()+":"+ min + ":" + second;
            }
            else
            {
                UICommon.TimeToDataFont(m_shentime, out day, out hour, out min, out second);
                // Once the end time is reached or passed, the label is fixed at zeros.
                m_ShenTime.text = "00:00:00";
            }
        }
    }
    /// <summary>
    /// Removes the card by destroying its whole GameObject.
    /// </summary>
    public void hide()
    {
        UnityEngine.GameObject.Destroy(gameObject);
    }
    public void Click(GameObject go)
    {
        if (go.name.Equals("BuyButton"))
        {
            // For type 2, iPhone players only see tip text 457. On other platforms the buy request
            // goes straight to the server with arguments 1 and 1. Other types open BuyPanel with
            // the item and the resolved price.
            if (m_ItemData.type == 2)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {

                    gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(457));

                }
                else
                {
                    gameGlobal.g_Shop.BuyItemToSever(m_ItemData, 1, 1, null);
                }
            }
            else
            {
               
                  BuyPanel.show(m_ItemData, m_price);

            }
        }
        else if (go.name.Equals("SendButton"))
        {
            // The send panel opens only if the friend list has entries. Otherwise tip 426 is
            // shown.
            if (gameGlobal.g_Shop.m_sendItem.m_friendList.Count > 0)
            {
            gameGlobal.g_Shop.m_sendItem.Init(gameGlobal.g_Shop.m_sendItem.m_friendList);
            gameGlobal.g_Shop.m_sendItem.show(m_ItemData);
            }
            else
            {
                gameGlobal.g_tipOneButtom.ShowById(426);
            }


        }
        // The click sound and effect play for every click, including ones on objects with neither
        // button name.
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }

}
