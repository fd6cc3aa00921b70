/*
 * Drives the shop screen. LoadObject wires the widgets and requests two child prefabs, and once
 * both have arrived it asks the server for the friend list and the shop list. show rebuilds the
 * grid for the current goods type from the matching list in GameDataCenter, and UpdataUI refreshes
 * the money labels and item counts. BuyItemToSever sends type 2 goods to SHOP_PAY and all other
 * goods to SHOP_BUY_ITEM.
 */
using System.Collections.Generic;
using UnityEngine;
using MGResouce;
using GameLogical;
using GameLogical.GameEnitity;
using GameMessgeHandle;

/// <summary>
/// 商城界面：道具、折扣、兑换、充值四类商品，购买和赠送给好友
/// </summary>
public class ShopScr : UIBass
{
    //赠送好友面板
    public SendItemScr m_sendItem;
    //赠送确认提示
    public SendItemTips m_tips;
    //购买面板
    private BuyItemScr m_buyItem;
    //商品列表
    private Transform m_propList;
    private List<ShopItemScr> m_itemList = new List<ShopItemScr>();
    //当前显示的商品类型：1 道具 2 折扣 3 兑换 4 充值
    private int m_curType = 1;
    private UILabel m_gold;
    private UILabel m_money;
    private int LoadNum = 0;

    //商品类型按钮
    private static readonly string[] m_typeButtons = new string[] { "PropButton", "DiscountButton", "ExchangeButton" };

    /// <summary>
    /// 读取界面，加载商品和好友格子，向服务器要商品列表和好友列表
    /// </summary>
    public override void LoadObject()
    {
        base.LoadObject();
        gameObject.SetActive(false);

        m_propList = transform.FindChild("View/Panel/PropList");
        m_gold = transform.FindChild("RightTop/Panel/Gold").GetComponent<UILabel>();
        m_money = transform.FindChild("RightTop/Panel/Money").GetComponent<UILabel>();

        m_sendItem = transform.FindChild("SendItem").GetComponent<SendItemScr>();
        m_sendItem.gameObject.SetActive(false);
        m_tips = transform.FindChild("View/Panel/PopUpSendItem").GetComponent<SendItemTips>();
        m_tips.Init();
        m_tips.gameObject.SetActive(false);
        m_buyItem = transform.FindChild("View/Panel/PopUpBuyItem").GetComponent<BuyItemScr>();
        m_buyItem.gameObject.SetActive(false);

        // Button i of m_typeButtons maps to goods type i + 1 in OnClick. The recharge button sits
        // outside that group and is handled separately as type 4.
        for (int i = 0; i < m_typeButtons.Length; i++)
        {
            UIEventListener.Get(transform.FindChild("GoodTypeButtons/" + m_typeButtons[i]).gameObject).onClick += OnClick;
        }
        UIEventListener.Get(transform.FindChild("chongButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += OnClick;

        LoadChild("ShopItem");
        LoadChild("user001");
    }

    private void LoadChild(string name)
    {
        LoadUIData data = new LoadUIData();
        data.packName = "shopUI";
        data.name = name;
        data.isMask = false;
        data.LoadUICallBack = LoadChildObj;
        BundleMgr.Instance.LoadUI(data);
    }

    public void LoadChildObj(LoadUIData data)
    {
        m_objList[data.name] = data.ob;
        LoadNum++;
        // Counts prefab callbacks; the two server requests are sent on the second arrival,
        // whichever prefab it is.
        if (LoadNum == 2)
        {
            main.SendNetMessage(BuildingMessageRegister.FRIEND_VIEW_FRIEND, null);
            main.SendNetMessage(PlayerMessageRegister.SHOP_VIEW_SHOP, null);
        }
    }

    /// <summary>
    /// 收到商品列表后显示
    /// </summary>
    public override void show()
    {
        base.show();
        if (gameGlobal.g_mainUI != null)
        {
            // The main screen stays hidden while the shop is open; the Return path in OnClick
            // brings it back through GameMainShow.
            gameGlobal.g_mainUI.hide();
        }
        //好友列表到达时赠送面板已按好友建好格子，赠送时再按好友建，这里先清掉
        m_sendItem.hide();
        ShowList(m_curType);
    }

    public override void hide()
    {
        if (m_sendItem.gameObject.activeSelf)
        {
            m_sendItem.hide();
        }
        base.hide();
    }

    /// <summary>
    /// Type 1 and any unknown value fall through to the prop list; for example, 5 shows props.
    /// </summary>
    private List<ShopDto> GetList(int type)
    {
        GameDataCenter dataCenter = AppUtility.Singleton<GameDataCenter>.GetInstance();
        switch (type)
        {
            case 2:
                return dataCenter.discountList;
            case 3:
                return dataCenter.exchangeList;
            case 4:
                return dataCenter.chongList;
            default:
                return dataCenter.propList;
        }
    }

    /// <summary>
    /// 显示一类商品
    /// </summary>
    private void ShowList(int type)
    {
        // Stored so later UpdataUI and show calls use the same type. It persists across hide and
        // show, so reopening the shop returns to the last type viewed.
        m_curType = type;
        for (int i = 0; i < m_itemList.Count; i++)
        {
            // Old items are detached before hiding so the grid reposition below lays out only the
            // new ones.
            m_itemList[i].transform.parent = null;
            m_itemList[i].hide();
        }
        m_itemList.Clear();

        List<ShopDto> list = GetList(type);
        GameObject prefab = m_objList["ShopItem"] as GameObject;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject item = NGUITools.AddChild(m_propList.gameObject, prefab);
            item.name = list[i].id;
            ShopItemScr scr = item.GetComponent<ShopItemScr>();
            scr.Init(list[i], m_buyItem);
            m_itemList.Add(scr);
        }
        m_propList.GetComponent<UIGrid>().repositionNow = true;
        UpdataUI();
    }

    /// <summary>
    /// 刷新金钱和商品剩余数量
    /// </summary>
    public void UpdataUI()
    {
        PlayerDto player = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData;
        m_gold.text = player.gold.ToString();
        m_money.text = player.money.ToString();

        List<ShopDto> list = GetList(m_curType);
        // Each shown item is offered list entries until Updatedata accepts one. The break stops at
        // the first accepted entry, so each shown item is refreshed at most once per call.
        for (int i = 0; i < m_itemList.Count; i++)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (m_itemList[i].Updatedata(list[j]))
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 显示一个弹出面板（购买或赠送确认），关掉另一个
    /// </summary>
    public void ShowTips(GameObject go)
    {
        // Hides whichever of the buy panel and the send tips is not go, then shows go, so at most
        // one of the two stays open. Passing any other object closes both and shows that object.
        if (m_buyItem.gameObject != go)
        {
            m_buyItem.gameObject.SetActive(false);
        }
        if (m_tips.gameObject != go)
        {
            m_tips.gameObject.SetActive(false);
        }
        go.SetActive(true);
    }

    /// <summary>
    /// 向服务器购买商品
    /// </summary>
    /// <param name="data">商品</param>
    /// <param name="count">数量</param>
    /// <param name="type">1 自己购买 2 赠送好友</param>
    /// <param name="userIds">赠送的好友id</param>
    public void BuyItemToSever(ShopDto data, int count, int type, List<string> userIds)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("shopId", data.id);
        dic.Add("count", count);
        dic.Add("type", type);
        // userIds is added only when given, so a purchase for oneself sends just shopId, count and
        // type.
        if (userIds != null)
        {
            dic.Add("userIds", userIds);
        }

        // Type 2 goods go through payment. The unit price is point, unless money or gold holds
        // something other than -1, with money checked first. For example, money -1, gold 50 and
        // count 3 store a price of 150.
        if (data.type == 2)
        {
            //充值商品：生成订单后由平台支付
            int price = data.point;
            if (data.money != -1)
            {
                price = data.money;
            }
            else if (data.gold != -1)
            {
                price = data.gold;
            }
            AppUtility.Singleton<GameDataCenter>.GetInstance().price = price * count;
            main.SendNetMessage(PlayerMessageRegister.SHOP_PAY, dic);
        }
        else
        {
            main.SendNetMessage(PlayerMessageRegister.SHOP_BUY_ITEM, dic);
        }
    }

    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        if (go.name.Equals("ReturnButton"))
        {
            hide();
            gameGlobal.GameMainShow();
        }
        else if (go.name.Equals("chongButton"))
        {
            ShowList(4);
        }
        else
        {
            // The loop has no break, but the button names are distinct, so at most one type is
            // shown.
            for (int i = 0; i < m_typeButtons.Length; i++)
            {
                if (go.name.Equals(m_typeButtons[i]))
                {
                    ShowList(i + 1);
                }
            }
        }
    }
}
