/*
 * Drives the backpack's item pop-ups: a per-item action menu, a sell confirmation, a bag-expansion
 * prompt, a quantity dialog and a treasure chest picker. The PackagePopUP constructor finds each
 * pop-up by path under the package panel. It wires every button to one click handler per pop-up,
 * and each handler switches on the clicked GameObject's name. The handlers act on currentItem, so
 * a caller must set it before ShowPopUpGameObject or any click. Most actions end in a server
 * request through main.SendNetMessage rather than a local change to the bag. TreasureChestsPanel
 * keeps the chosen slot indexes, which GetBoxDictionary turns into a request and then clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameMessgeHandle;
using GameLogical;
using UnityEngine;
using common;
using UI;
using MuscClip;
public class PackagePopUP
{
   


    public PopUpGameObject popUpGameObject;//点击格子出现的弹窗就是赛尔达传说里面丢弃按钮的那个东西
    public PopUpGameObjectSell popUpGameObjectSell;//点击出售按钮出现的那个弹窗
    public Transform PopUpGameObjectAddPa;//那个输入按钮、个数那个弹窗
    public PopUpGameObjectUse popUpGameObjectUse;//点击使用就会出来的弹窗
    UIInput currentInputLabe;
    /// <summary>
    /// Not created by the constructor; it must be assigned from outside before a chest item is used
    /// or its picker is touched.
    /// </summary>
    public TreasureChestsPanel treasureChestsPanel;//宝箱那个出现的界面
    /// <summary>
    /// The item the open pop-ups act on. Every handler reads it without a null check, so it must be
    /// set before the menu opens.
    /// </summary>
    public GameLogical.ItemDto currentItem;//被选中的格子的物体
    /// <summary>
    /// Local position the Sell button is moved to in every branch of ShowPopUpGameObject.
    /// </summary>
    Vector3 pos1=new Vector3(0,5.602703f,0);//弹窗不同的大小和坐标的设置
    Vector3 pos2 = new Vector3(0, -66.6f, 0);//大小设置

    static Dictionary<string, int> purple_add;

    static Dictionary<string, int> orange_add;

    static Dictionary<string, int> yellow_add;

    static Dictionary<string, int> blue_add;

    static Dictionary<string, int> green_add;
    /// <summary>
    /// Expects parent to be the package panel node. The action menu, the sell prompt and the
    /// expansion prompt are found from parent.parent under View/Panel, while the use dialog is a
    /// direct child of parent. Exit2, Exit3 and Exit4 match no case name in PopUpGameObjectOnClick,
    /// so they fall to its default case, which hides the menu the same way Exit does.
    /// </summary>
    public PackagePopUP(Transform parent)
    {
        
        GameObject go = parent.parent.Find("View/Panel/Poptip/PopUpGameObject").gameObject;
        Transform tf = go.transform;
        UIEventListener.Get(tf.FindChild("Exit").gameObject).onClick += PopUpGameObjectOnClick;
        UIEventListener.Get(tf.FindChild("Exit2").gameObject).onClick += PopUpGameObjectOnClick;
        UIEventListener.Get(tf.FindChild("Exit3").gameObject).onClick += PopUpGameObjectOnClick;
        UIEventListener.Get(tf.FindChild("Exit4").gameObject).onClick += PopUpGameObjectOnClick;
        UIEventListener.Get(tf.FindChild("Sell").gameObject).onClick += PopUpGameObjectOnClick;
        UIEventListener.Get(tf.FindChild("Use").gameObject).onClick += PopUpGameObjectOnClick;
        UIEventListener.Get(tf.FindChild("Info").gameObject).onClick += PopUpGameObjectOnClick;
        popUpGameObject = new PopUpGameObject(go);

        go = parent.parent.Find("View/Panel/PopUpGameObjectSell").gameObject;
        tf = go.transform;
        UIEventListener.Get(tf.FindChild("Exit").gameObject).onClick += PopUpGameObjectSellOnClick;
        UIEventListener.Get(tf.FindChild("Confirm").gameObject).onClick += PopUpGameObjectSellOnClick;
        popUpGameObjectSell = new PopUpGameObjectSell(go);

        // Only the Transform is stored for the expansion prompt and no wrapper is built. The
        // packageUI property also climbs up from this transform.
        PopUpGameObjectAddPa = parent.parent.Find("View/Panel/PopUpGameObjectAddPa");
        tf = PopUpGameObjectAddPa;
        UIEventListener.Get(tf.FindChild("Exit").gameObject).onClick += PopUpGameObjectShowOnClick;
        UIEventListener.Get(tf.FindChild("Confirm").gameObject).onClick += PopUpGameObjectShowOnClick;
    
        go = parent.FindChild("PopUpGameObjectUse").gameObject;
        tf = go.transform;
        UIEventListener.Get(tf.FindChild("Exit").gameObject).onClick += PopUpGameObjectUseOnClick;
        UIEventListener.Get(tf.FindChild("Confirm").gameObject).onClick += PopUpGameObjectUseOnClick;
        popUpGameObjectUse = new PopUpGameObjectUse(go);
    }
    /// <summary>
    /// Found again on every access by walking three parents up from the expansion prompt, so it
    /// depends on that scene hierarchy staying as it is.
    /// </summary>
    PackageUI packageUI { get { return PopUpGameObjectAddPa.parent.parent.parent.GetComponent<PackageUI>(); } }
    //隐藏弹窗
    public void Hide()
    {
        // Hides the sell, expansion and use dialogs only. The action menu and the chest picker
        // keep their state.
        popUpGameObjectSell.SetActive(false);
        PopUpGameObjectAddPa.gameObject.SetActive(false);
        popUpGameObjectUse.SetActive(false);
    }
    //显示弹窗
    public void ShowPopUpGameObject(Transform go)
    {
        popUpGameObject.parent.SetActive(true);
        // This first placement is replaced by the assignment at the end of the method, so only the
        // offsets -720 and -94 decide where the menu finally appears.
        popUpGameObject.parent.transform.localPosition = new Vector3(go.localPosition.x - 1000, go.localPosition.y - 164, go.localPosition.z);
        Debug.Log("popx = "+popUpGameObject.parent.transform.localPosition.x.ToString()+" popy = "+popUpGameObject.parent.transform.localPosition.y.ToString());
        Debug.Log((gameGlobal.g_PackageUI.m_Camera.transform.position.y - go.position.y).ToString());
        // Vertical world distance from the package camera down to the tapped slot; a positive
        // value means the slot lies below the camera centre.
        float distance = gameGlobal.g_PackageUI.m_Camera.transform.position.y - go.position.y;
        // When the slot is more than 0.095 below, the spring target's y is moved so the slot ends
        // up 0.09 below the camera. For example, camera y 0 and slot y -0.2 give a distance of 0.2
        // and a new target y of 0 - 0.2 + 0.09 = -0.11. The target's x and z are kept.
        if (distance > 0.095)
        {
            distance = gameGlobal.g_PackageUI.m_Camera.transform.position.y - distance + 0.09f;
            Vector3 target = new Vector3();
            // Enabling the SpringPosition makes it carry the camera toward the new target.
            gameGlobal.g_PackageUI.m_Camera.transform.GetComponent<SpringPosition>().enabled = true;
            target = gameGlobal.g_PackageUI.m_Camera.transform.GetComponent<SpringPosition>().target;
            gameGlobal.g_PackageUI.m_Camera.transform.GetComponent<SpringPosition>().target = new Vector3(target.x, distance, target.z);
            Debug.Log(distance.ToString()+"distance ~~~~~~~~~~~~~~~`");
        }
        //根据不同的格子类型可以显示不一样的弹窗
        if (currentItem.isUse == 1)//可使用
        {
           // A usable non-equipment item shows only Sell, and usable equipment hides both Sell and
           // Use. The background is resized to 120×140 only in the equipment and non-usable
           // branches, so a usable non-equipment item keeps whatever size the menu had last.
           popUpGameObject.parent.transform.FindChild("Sell").localPosition = pos1;
            if (currentItem.isEquipment == 0)//不可以装备
            {
                popUpGameObject.parent.transform.FindChild("Use").gameObject.SetActive(false);
                popUpGameObject.parent.transform.FindChild("Sell").gameObject.SetActive(true);

            }
            else//装备
            {
                popUpGameObject.parent.transform.FindChild("Sell").localPosition = pos1;
                popUpGameObject.parent.transform.FindChild("Background").GetComponent<UISprite>().width = 120;
                popUpGameObject.parent.transform.FindChild("Background").GetComponent<UISprite>().height = 140;
                popUpGameObject.parent.transform.FindChild("Use").gameObject.SetActive(false);
                popUpGameObject.parent.transform.FindChild("Sell").gameObject.SetActive(false);
                
            }
        }
        else//不可使用
        {

            popUpGameObject.parent.transform.FindChild("Background").GetComponent<UISprite>().width = 120;
            popUpGameObject.parent.transform.FindChild("Background").GetComponent<UISprite>().height = 140;
            popUpGameObject.parent.transform.FindChild("Sell").localPosition=pos1 ;
            popUpGameObject.parent.transform.FindChild("Use").gameObject.SetActive(false);
            popUpGameObject.parent.transform.FindChild("Sell").gameObject.SetActive(true);
            
        }
        // Final placement relative to the tapped slot's local position. A slot at (100, 50) puts
        // the menu at (-620, -44).
        popUpGameObject.parent.transform.localPosition = new Vector3(go.localPosition.x - 720, go.localPosition.y  - 94, go.localPosition.z);
    }
    //出现的弹框点击事件
    void PopUpGameObjectOnClick(GameObject go)
    {
        // Use and Off return early after sending a request, so they skip the shared click sound
        // and effect at the end. Every other case reaches them.
        switch (go.name)
        {
            case "Exit"://退出
                popUpGameObject.parent.SetActive(false);
                break;

            case "Sell"://出售
                // Turns the camera's offset from -0.609 into a local shift for the sell dialog
                // with a factor of 350. For example, camera y -0.709 gives moveDis 0.1 and
                // SetTranform(35), which puts the dialog at local y -255.
                float moveDis = -0.609f-gameGlobal.g_PackageUI.m_Camera.transform.position.y;
                
                popUpGameObjectSell.SetTranform(moveDis*350);
                popUpGameObjectSell.SetActive(true);
                // The sell dialog is filled from currentItem before the menu is hidden, so the
                // selection must already be set.
                popUpGameObjectSell.Update(currentItem);
                popUpGameObject.parent.SetActive(false);
                break;
            case "Show"://展示
                popUpGameObject.parent.SetActive(false);
                break;
            case "Info":
                packageUI.OnTipsClick(currentItem);
                break;
            case "Use"://装备穿上
                // For a non-chest item, type 1 asks the server to equip it and any other type asks
                // it to use the item. This handler leaves the menu open.
                if (currentItem.isBox == 0)//不是宝箱
                {
                    if (currentItem.type == 1)//道具类型
                    {
                        Dictionary<string, object> data = new Dictionary<string, object>();
                        data.Add("itemId", currentItem.id);
                        main.SendNetMessage(PackageMessageRegister.PLAYER_ADD_EQUIPMENT, data);
                    }
                    else
                    {
                        Dictionary<string, object> data = new Dictionary<string, object>();
                        data.Add("itemId", currentItem.id);
                        main.SendNetMessage(PackageMessageRegister.USE_ITEM, data);
                    }
                    return;
                }
                else//是宝箱
                {
                    // A chest opens the picker instead of sending a request.
                    // popUpGameObject.SetActive hides the same root that parent.SetActive does.
                    popUpGameObject.parent.transform.FindChild("Sell").localPosition = pos1;
                    popUpGameObject.SetActive(false);
                    treasureChestsPanel.SetActive(true);
                    treasureChestsPanel.Update(currentItem);
                }
                break;
            case "Off"://脱下
                // Only a type 1 non-chest item sends an unequip request; other non-chest types
                // return with no effect. A chest opens the picker and also asks PackageUI to
                // rebuild the grid.
                if (currentItem.isBox == 0)//不是宝箱
                {
                    if (currentItem.type == 1)//道具类型
                    {
                        Dictionary<string, object> data = new Dictionary<string, object>();
                        data.Add("itemId", currentItem.id);
                        main.SendNetMessage(PackageMessageRegister.PLAYER_OFF_EQUIPMENT, data);
                    }
                    return;
                }
                else//是宝箱
                {
                    popUpGameObject.SetActive(false);
                    treasureChestsPanel.SetActive(true);
                    treasureChestsPanel.Update(currentItem);
                    packageUI.UpdatePackageGrid();
                }
                break;
            default:
                popUpGameObject.parent.SetActive(false);
                break;
        }
        //点击音效
        {
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            gameGlobal.ClickEffect(go);
        }
    }
    //出售弹框点击事件
    void PopUpGameObjectSellOnClick(GameObject go)
    {
        // Exit only closes the dialog with a click sound. Confirm sends the sell request with the
        // yellow sound and leaves the dialog open.
        switch (go.name)
        {
            case "Exit":
                popUpGameObjectSell.SetActive(false);
                {
                    AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
                    gameGlobal.ClickEffect(go);
                }
                break;
            case "Confirm"://确认
                //出售成功
                Dictionary<string, object> data = new Dictionary<string, object>();
                // The whole stack is sold: the count sent is currentItem.count, not an amount the
                // player picked.
                data.Add("itemId", currentItem.id);
                data.Add("count",currentItem.count);
                main.SendNetMessage(PackageMessageRegister.SELL_ITEM, data);
                {
                    AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
                    gameGlobal.ClickEffect(go);
                }
                break;
        }
    }

    public void OnSellMessageBack()
    {
    }
    /// 数量检验
    bool NumValidate(int target)
    {
        // Accepts targets from 0 up to the selected item's count, inclusive. With a count of 5,
        // the values 0–5 pass and 6 or -1 fail.
        if (this.currentItem.count >= target && target >= 0)
        {
            return true;
        }
        return false;
    }
    //显示点击事件
    void PopUpGameObjectShowOnClick(GameObject go)
    {
        switch (go.name)
        {
            case "Exit":
                PopUpGameObjectAddPa.gameObject.SetActive(false);
                {
                    AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
                }
                break;
            // Confirm always sends the expansion request with a fixed count of 10 and then hides
            // the prompt.
            case "Confirm":
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("count",10);
                main.SendNetMessage(PackageMessageRegister.EXPAND_PACK,data);
                PopUpGameObjectAddPa.gameObject.SetActive(false);
                {
                    AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
                }
                break;
        }
        gameGlobal.ClickEffect(go);
    }
    //使用点击事件
    void PopUpGameObjectUseOnClick(GameObject go)
    {
        // Add and Subtract parse the label text on each click, so the label must hold an integer.
        // SetActive on the dialog ensures this by resetting it to "1". Add stops at the item's
        // count through NumValidate, and Subtract stops at 0. Confirm only shows tip 1022 and
        // sends nothing.
        switch (go.name)
        {
            case "Exit":
                popUpGameObjectUse.SetActive(false);

                break;
            case "Add":

                UILabel label = popUpGameObjectUse.InputLabel;
                if (NumValidate(int.Parse(label.text) + 1))
                {
                    label.text = (int.Parse(label.text) + 1).ToString();
                }
                break;
            case "Confirm":
                gameGlobal.g_tipOneButtom.ShowById(1022);

                break;
            case "Subtract":
                label = popUpGameObjectUse.InputLabel;
                if (int.Parse(label.text) > 0)
                {
                    label.text = (int.Parse(label.text) - 1).ToString();
                }
                break;
        }
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
    //宝箱
    void TreasureChestsOnClick(GameObject go)
    {
        
        switch (go.name)
        {
            // Exit goes back from the chest picker to the action menu.
            case "Exit"://退出
                treasureChestsPanel.SetActive(false);
                popUpGameObject.SetActive(true);
                break;
            case "Sell"://出售
                // Sell needs at least one chosen slot and has no space check.
                if (treasureChestsPanel.selectIndexList.Count != 0)
                {
                    main.SendNetMessage(PackageMessageRegister.SELL_BOX_ITEM, GetBoxDictionary());
                }

                break;
            case "Get"://获得
                PlayerPackDto playerPackDto = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto;
                // Get needs between 1 and the number of free bag slots chosen, where free slots
                // are packCount minus the items already held. For example, packCount 40 with 38
                // items allows at most 2.
                if (treasureChestsPanel.selectIndexList.Count > 0 && treasureChestsPanel.selectIndexList.Count <= playerPackDto.packCount - playerPackDto.itemDtoList.Count)
                {
                   
                    main.SendNetMessage(PackageMessageRegister.RECEIVE_BOX_ITEM, GetBoxDictionary());
                }

                break;
            case "GetAll"://获得全部
                 playerPackDto = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto;
                 // GetAll replaces the selection with every chest entry and sends only if all of
                 // them fit. Otherwise it empties the selection list and sends nothing.
                 treasureChestsPanel.selectIndexList.Clear();
                 for (int i = 0; i < currentItem.boxItems.Count; i++)
                 {
                     treasureChestsPanel.selectIndexList.Add(i);
                 }
                if (treasureChestsPanel.selectIndexList.Count <= playerPackDto.packCount - playerPackDto.itemDtoList.Count)
                {

                    main.SendNetMessage(PackageMessageRegister.RECEIVE_BOX_ITEM, GetBoxDictionary());
                }
                else
                {
                    treasureChestsPanel.selectIndexList.Clear();
                }

                break;
        }
    }
    //使用宝箱需要发送的数据
    Dictionary<string, object> GetBoxDictionary()
    {
        // Maps each chosen slot index to the id of that chest entry, in the order the slots were
        // chosen: selections [2, 0] send boxItems[2].id and then boxItems[0].id. The chest's own
        // item id is added under itemId. The selection and its markers are cleared as a side
        // effect, so checks on selectIndexList must run before this call.
        Dictionary<string, object> boxDictionary = new Dictionary<string, object>();
        List<int> itemConfigIds = new List<int>();
        int length=treasureChestsPanel.selectIndexList.Count;
        for (int i = 0; i < length; i++)
        {
            itemConfigIds.Add(currentItem.boxItems[treasureChestsPanel.selectIndexList[i]].id);
        }
        boxDictionary.Add("itemConfigIds",itemConfigIds);
        boxDictionary.Add("itemId",currentItem.id);
        treasureChestsPanel.selectIndexList.Clear();
        treasureChestsPanel.ClearSelectSprite();
        return boxDictionary;
    }
}

/// <summary>
/// 物品信息
/// </summary>
public class PopUpGameObject : UIParent, PackagePopUpInterFace
{

    /// <summary>
    /// Root of the action menu. SetActive shows or hides this root directly.
    /// </summary>
    public GameObject parent;
    public PopUpGameObject(GameObject parent)
        : base(parent)
    {
        this.parent = parent;
    }
    public void Update(GameLogical.ItemDto itemDto)
    {

    }
    public override void SetActive(bool isActive)
    {
        this.parent.SetActive(isActive);
    }

}
/// <summary>
/// Sell confirmation dialog. Update fills its labels from an item, and SetTranform moves it
/// vertically to follow the camera.
/// </summary>
public class PopUpGameObjectSell : UIParent, PackagePopUpInterFace
{

    UILabel m_NumSell;
    public UILabel SinglePriceLabel;
    public UILabel TotalPriceLabel;
    UILabel m_CostNum;
    UILabel m_CostMoney;
    UILabel m_ItemName;//装备名称

    GameObject m_meGo;
    public PopUpGameObjectSell(GameObject parent)
        : base(parent)
    {
        m_meGo = parent;
        m_NumSell = parent.transform.FindChild("NumSell").GetComponent<UILabel>();
        SinglePriceLabel = parent.transform.FindChild("SinglePrice").GetComponent<UILabel>();
        TotalPriceLabel = parent.transform.FindChild("TotalPrice").GetComponent<UILabel>();
        m_CostNum = parent.transform.FindChild("CostNum").GetComponent<UILabel>();
        m_CostMoney = parent.transform.FindChild("CostMoney").GetComponent<UILabel>();
        m_ItemName = parent.transform.FindChild("ItemName").GetComponent<UILabel>();

    }


    public void Update(ItemDto itemDto)
    {

        // The item's config row supplies the unit price. The total shown is price × count, so a
        // price of 25 with a count of 4 shows 100.
        ItemMoudleData itemMoudleData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(itemDto.itemconfigId, CsvType.CSV_TYPE_ITEM) as GameLogical.ItemMoudleData;
        m_CostMoney.text = (itemMoudleData.price*itemDto.count).ToString();

        m_CostNum.text = itemDto.count.ToString();
        // quality - 1 is the index into UICommon.colorString, so quality must be at least 1 and
        // within that array; quality 1 uses the first colour code.
        m_ItemName.text = UICommon.colorString[itemDto.quality - 1] + itemDto.itemName + "[663333]?";
    }
    public override void SetActive(bool isActive)
    {
        parentObj.SetActive(isActive);
    }
    public void SetTranform(float y)
    {
        // Keeps x and z and sets local y to -220 minus the given offset.
        m_meGo.transform.localPosition = new Vector3(m_meGo.transform.localPosition.x, -220 - y, m_meGo.transform.localPosition.z);
        Debug.Log("now y = " + (-220 - y).ToString());
    }
    
}

/// <summary>
/// Quantity dialog with an embedded slot view and the label that holds the chosen amount.
/// </summary>
public class PopUpGameObjectUse : UIParent, PackagePopUpInterFace
{
    public GridGameOject PackageItem;
    public UILabel InputLabel;
    public PopUpGameObjectUse(GameObject parent)
        : base(parent)
    {
        InputLabel = parent.transform.FindChild("Input/Label").GetComponent<UILabel>();
        PackageItem = new GridGameOject(parent.transform.FindChild("PackageItem").gameObject);
    }

    public void Update(GameLogical.ItemDto itemDto)
    {
        PackageItem.NumLabel.text = itemDto.count.ToString();
    }
    public override void SetActive(bool isActive)
    {
        parentObj.SetActive(isActive);
        // Every show or hide resets the amount to 1, so each opening starts at one.
        InputLabel.text = "1";
    }
}
/// <summary>
/// Expansion-cost labels; Update writes 10 into both of them whatever the item is.
/// </summary>
public class PopUpGameObjectAdd : UIParent, PackagePopUpInterFace
{

    public Transform PopUpGameObjectAddPa;
    public UILabel m_CostNum;
    public UILabel m_CostMoney;

    public PopUpGameObjectAdd(GameObject parent)
        : base(parent)
    {
        m_CostNum=parent.transform.FindChild("CostNum").GetComponent<UILabel>();
        m_CostMoney=parent.transform.FindChild("CostMoney").GetComponent<UILabel>();
    }

    public void Update(GameLogical.ItemDto itemDto)
    {
        int a=10;
        m_CostNum.text = a.ToString();
        a = 10;
        m_CostMoney.text = a.ToString();
    }
    public override void SetActive(bool isActive)
    {
        parentObj.SetActive(isActive);
    }
}
/// <summary>
/// 宝箱物品
/// </summary>

public class TreasureChestsPanel : UIParent, PackagePopUpInterFace
{
    /// <summary>
    /// Six slot views bound to the children PackageItem1 to PackageItem6. Clicks on any of them go
    /// to GridOnChoose.
    /// </summary>
    public GridGameOject[] gridGameOjectList;
    /// <summary>
    /// Indexes into the current chest's boxItems, in the order the player chose them. GridOnChoose
    /// toggles, so an index appears at most once.
    /// </summary>
    public List<int> selectIndexList;
    /// <summary>
    /// Number of filled slots for the current chest; GridOnChoose ignores clicks on slots at or
    /// beyond it.
    /// </summary>
    int count=0;
    public TreasureChestsPanel(GameObject parent)
        : base(parent)
    {
        selectIndexList = new List<int>();
        gridGameOjectList = new GridGameOject[6];
        for (int i = 0; i < 6; i++)
        {
            gridGameOjectList[i] = new GridGameOject(parent.transform.FindChild("PackageItem" + (i + 1).ToString()).gameObject);
            UIEventListener.Get(gridGameOjectList[i].parent).onClick += GridOnChoose;
        }
    }

    /// <summary>
    /// Fills the first boxItems.Count slots with each entry's image id as the sprite name in the
    /// slot's existing atlas, and blanks the rest. The chest must hold at most six entries.
    /// Selection marks are left as they are.
    /// </summary>
    public void Update(ItemDto itemDto)
    {

        List<GameLogical.ItemBaseDto> boxitemList = itemDto.boxItems;

        count=boxitemList.Count;
        int i=0;
        for (; i < count; i++)
        {
            gridGameOjectList[i].NumLabel.enabled = false;
            gridGameOjectList[i].PackageSprite.enabled = true;
            gridGameOjectList[i].PackageSprite.spriteName = boxitemList[i].imageId.ToString();
        }
        for (; i < 6; i++)
        {
            gridGameOjectList[i].PackageSprite.enabled = false;
            gridGameOjectList[i].NumLabel.text = string.Empty;
        }
    }
    public void ClearSelectSprite()
    {
        for (int i = 0; i < 6; i++)
        {
            gridGameOjectList[i].BoundItem.enabled = false;
        }
    }
    public override void SetActive(bool isActive)
    {
        parentObj.SetActive(isActive);
    }
    public void GridOnChoose(GameObject go)
    {
        
        // Slot names are PackageItem followed by a number from 1. Remove(0, 11) strips that
        // eleven-character prefix, so PackageItem3 gives index 2.
        int index=int.Parse(go.name.Remove(0, 11)) - 1;
        if (index < count)
        {
            // The BoundItem sprite's enabled flag serves as the selection mark, so the mark and
            // selectIndexList are always flipped together.
            if (gridGameOjectList[index].BoundItem.enabled)
            {
                gridGameOjectList[index].BoundItem.enabled = false;
                selectIndexList.Remove(index);
            }
            else
            {
                gridGameOjectList[index].BoundItem.enabled = true;
                selectIndexList.Add(index);
            }
        }
    }
    /// <summary>
    /// Clears the selection and its marks and hides the panel. The slot icons stay until the next
    /// Update.
    /// </summary>
    public void OnNetWorkMessageBack()
    {
        selectIndexList.Clear();
        ClearSelectSprite();
        this.SetActive(false);
    }
}
