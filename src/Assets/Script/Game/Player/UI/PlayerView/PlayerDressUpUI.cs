/*
 * Builds and drives the player dress-up panel: three fixed equipment slots, a gem grid and a
 * sorted grid of owned dress-up items, all rebuilt from the pack item list held by GameDataCenter.
 * The constructor creates the slots and wires the click handlers. Update runs when the panel is
 * shown and after item-change messages. It filters the pack by type (7 for gems, 1 for dress-up
 * items), tears down and rebuilds both grids, and selects the first entry of each if there is one.
 * Selection lives in fields that OnClick reads to pick the item id for its wear and remove network
 * messages, and grid children are named by list index or slot number so handlers can parse names
 * back to indices.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using GameLogical;
using AppUtility;

/// <summary>
/// Panel controller; grid child names and list order must stay in step, because every handler maps
/// a clicked GameObject back to data through int.Parse of its name.
/// </summary>
public class PlayerDressUpUI : UIParent
{
    public InlaidPlayerEquipment inlaidPlayerEquipment;
    public PlayerData playerData;
    /// <summary>
    /// Index i holds the slot whose GameObject is named i+1, which is why EquipmentItemOnClick
    /// subtracts 1 from the parsed name.
    /// </summary>
    public PlayerEquipmentItem[] playerEquipmentItems = new PlayerEquipmentItem[3];
    public PlayerEquipmentItem currentSelectItem;
    /// <summary>
    /// Both are reset to 0 on slot change and in Update, and written to info1/info2 only when the
    /// label text differs.
    /// </summary>
    public int InfoData1, InfoData2;
    public UILabel info1, info2;
    GameLogical.ItemMoudleData data;
    GameLogical.BuffMoudleData buffdata;
    /// <summary>
    /// m_currentItemTemp is the gem cell showing its Choice marker, and m_currentAllEquit is the
    /// dress-up cell. OnClick parses the dress-up cell's name as an index into m_allEquipList, so
    /// DressButton and TipsButton depend on a selection existing.
    /// </summary>
    public GameObject m_currentItemTemp, m_currentAllEquit;
    /// <summary>
    /// Index of the selected gem, parsed from the selected cell's name.
    /// </summary>
    public int m_currentItem;
    public List<ItemDto> itemList;     //宝石
    public List<ItemDto> m_allEquipList;    //装扮列表
    /// <summary>
    /// Zero-based index of the last slot clicked, from slot name minus 1.
    /// </summary>
    public int m_dressUplistNum;
    Transform m_parent;
    public GameObject gameObj;
    private Transform m_allEquipObj;

    /// <summary>
    /// Reads the "DressUpItem" prefab from gameGlobal.g_PlayerInfoUI.m_objList, so that list must
    /// already be filled when this panel is built.
    /// </summary>
    public PlayerDressUpUI(Transform parent) : base(parent.gameObject)
    {

        GameObject dressUpList = parent.transform.FindChild("DressUp/DressUpList").gameObject;
        GameObject playerEquipmentItem = gameGlobal.g_PlayerInfoUI.m_objList["DressUpItem"] as GameObject;
        m_parent = parent;
        info1 = parent.transform.FindChild("DressUp/DataGerm1d").GetComponent<UILabel>();
        info2 = parent.transform.FindChild("DressUp/DataGerm2d").GetComponent<UILabel>();
        // Each slot gets its own silhouette sprite by index, a 1-based name and the empty-slot
        // look from SetNoItem.
        for (int i = 0; i < 3; i++)
        {
            GameObject itemTemp = NGUITools.AddChild(dressUpList, playerEquipmentItem);

            switch (i)
            {
                case 0:
                    itemTemp.transform.FindChild("Silhouette").GetComponent<UISprite>().spriteName = "UI_zhuangban_003";
                   
                    break;
                case 1:
                    itemTemp.transform.FindChild("Silhouette").GetComponent<UISprite>().spriteName = "UI_zhuangban_002";
                   
                    break;
                case 2:
                    itemTemp.transform.FindChild("Silhouette").GetComponent<UISprite>().spriteName = "UI_zhuangban_004";
                    break;
            }
            // The 1-based name is the slot number that EquipmentItemOnClick and FindBySeat parse
            // back.
            itemTemp.name = (i + 1).ToString();
            itemTemp.transform.FindChild("CommonObjectItem/Frame").GetComponent<UISprite>().spriteName = "UI_dikuang_013";
            playerEquipmentItems[i] = new PlayerEquipmentItem(itemTemp.transform);
            // The handler receives the clicked GameObject and identifies the slot by its name.
            UIEventListener.Get(playerEquipmentItems[i].parentObj).onClick += EquipmentItemOnClick;
            playerEquipmentItems[i].SetNoItem();

        }
        // repositionNow makes UIGrid lay out the new children on its next update.
        dressUpList.GetComponent<UIGrid>().repositionNow = true;
        // Selecting slot 0 here means currentSelectItem is set for every later FindBySeat and
        // OnReceiveUpdateMessage call.
        currentSelectItem = playerEquipmentItems[0];
        currentSelectItem.OnSelect();
        inlaidPlayerEquipment = new InlaidPlayerEquipment(parent.FindChild("DressUp/EquipemnHoldList"));
        // All three buttons share OnClick, which dispatches on the GameObject name.
        UIEventListener.Get(parent.transform.FindChild("TipsButton").gameObject).onClick += OnClick;
        UIEventListener.Get(parent.transform.FindChild("DressButton").gameObject).onClick += OnClick;
        UIEventListener.Get(parent.transform.FindChild("DressUp/ChangeUp").gameObject).onClick += OnClick;
    }
    //宝石
    public void GemReFresh()
    {
        // Type 7 items are the gems; the list is rebuilt from the pack on every call.
        itemList = EquiptInit(7);
        gameObj = m_parent.transform.FindChild("GemPack/GemList").gameObject;
        GameObject gemItem = gameGlobal.g_PlayerInfoUI.m_objList["PlayerGemItem"] as GameObject;
        // The count is captured first because each pass detaches child 0 and so shrinks
        // childCount. Detaching matters because Destroy only takes effect at the end of the frame.
        // Without it, the old children would still be counted and reached by GetChild later in the
        // same frame, such as GetChild(0) below and GetChild(i) in Update.
        int childCount = gameObj.transform.childCount;
        //删除多余的部件
        for (int n = 0; n < childCount; n++)
        {
            Transform childTrasform = gameObj.transform.GetChild(0);
            childTrasform.parent = null;
            GameObject.Destroy(childTrasform.gameObject);
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject gemobj = NGUITools.AddChild(gameObj, gemItem);
            gemobj.name = i.ToString();
            gemobj.transform.FindChild("Choice").gameObject.SetActive(false);
            gemobj.transform.FindChild("Icon").gameObject.SetActive(true);

            UIAtlas atlas;
            string sprite;
            // Fills atlas and sprite through out parameters from the item config id.
            gameGlobal.g_IconData.GetData(IconType.Item, itemList[i].itemconfigId, out atlas, out sprite);
            gemobj.transform.FindChild("Icon").GetComponent<UISprite>().atlas = atlas;
            gemobj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = sprite;
            gemobj.transform.FindChild("Label").GetComponent<UILabel>().text = itemList[i].count.ToString();
            // The text comes from GetGemVaule and is empty when that lookup fails or the detail
            // type is unhandled.
            gemobj.transform.FindChild("name").GetComponent<UILabel>().text = GetGemVaule(itemList[i].itemconfigId);
            UIEventListener.Get(gemobj).onClick += GemOnClick;
            // GetChild(0) is the gem just created, since the old children were detached above;
            // clicking it makes the first gem the selection.
            if (i == 0)
            {
                GemOnClick(gameObj.transform.GetChild(0).gameObject);
                
            }
        }
        // When there are fewer than 8 gems, filler cells with hidden icons are appended; they get
        // no click handler.
        if (itemList.Count < 8)
        {
            for (int i = itemList.Count - 1; i < 8; i++)
            {

                GameObject gemobj = NGUITools.AddChild(gameObj, gemItem);
                gemobj.name = i.ToString();
                gemobj.transform.FindChild("Choice").gameObject.SetActive(false);
                gemobj.transform.FindChild("Icon").gameObject.SetActive(false);

            }

        }

        gameObj.GetComponent<UIGrid>().repositionNow = true;
    }

    //装备列表
    public void AllDressupEquipment()
    {
        // Resolved on each call and kept in m_allEquipObj for the drag camera lookup and the
        // rebuild.
        m_allEquipObj = m_parent.transform.FindChild("EquipObjectLisr/Grid");
        GameObject commonObjectItem = gameGlobal.g_IconData.CommonObjectItem;
        // Type 1 items are the dress-up items.
        m_allEquipList = EquiptInit(1);
        //按品质排序
        for (int i = 0; i < m_allEquipList.Count; i++)
        {
            for (int j = m_allEquipList.Count - 1; j > i; j--)
            {
                if (m_allEquipList[i].detailType > m_allEquipList[j].detailType)
                {
                    ItemDto temp = m_allEquipList[i];
                     m_allEquipList[i] = m_allEquipList[j];
                    m_allEquipList[j] = temp;   
                }
                else if (m_allEquipList[i].detailType == m_allEquipList[j].detailType)
                {
                    if (m_allEquipList[i].useLv > m_allEquipList[j].useLv)
                    {
                        ItemDto temp = m_allEquipList[i];
                         m_allEquipList[i] = m_allEquipList[j];
                        m_allEquipList[j] = temp; 
                    }
                }
            }

        }

        // Same detach-then-destroy pattern as in GemReFresh, so that GetChild(0) further down
        // finds the new first cell.
        int childCount = m_allEquipObj.transform.childCount;
        //删除多余的部件
        for (int n = 0; n < childCount; n++)
        {
            Transform childTrasform = m_allEquipObj.transform.GetChild(0);
            childTrasform.parent = null;
            GameObject.Destroy(childTrasform.gameObject);
        }
        for (int i = 0; i < m_allEquipList.Count; i++)
        {
            GameObject allEquip = NGUITools.AddChild(m_allEquipObj.gameObject, commonObjectItem);
            allEquip.name = i.ToString();
            allEquip.transform.FindChild("Choice").gameObject.SetActive(false);
            allEquip.transform.FindChild("Sprite").gameObject.SetActive(true);

            UIAtlas atlas;
            string sprite;
            gameGlobal.g_IconData.GetData(IconType.Item, m_allEquipList[i].itemconfigId, out atlas, out sprite);
            allEquip.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;
            allEquip.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = sprite;
            // Shows the required level as "Lv.N".
            allEquip.transform.FindChild("Count").GetComponent<UILabel>().text = "Lv." + m_allEquipList[i].useLv.ToString();
            GameDataCenter.GetInstance().SetQualityFrame(allEquip.transform.FindChild("Frame").GetComponent<UISprite>(), m_allEquipList[i].quality);

            // UIDragCamera passes drags on the cell to the UIDraggableCamera on the grid's sibling
            // "Camera", so the list scrolls when dragged over an item.
            allEquip.AddComponent("UIDragCamera");
            allEquip.GetComponent<UIDragCamera>().draggableCamera = m_allEquipObj.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
            // The "Dressup" badge marks worn items (isEquipment == 1); AllEquitOnClick enables the
            // wear button only for items where it is 0.
            allEquip.transform.FindChild("Dressup").gameObject.SetActive(m_allEquipList[i].isEquipment == 1);
            UIEventListener.Get(allEquip).onClick += AllEquitOnClick;
            if (i == 0)
            {
                // Selecting the first item also sets the DressButton state for it through
                // AllEquitOnClick.
                AllEquitOnClick(m_allEquipObj.transform.GetChild(0).gameObject);
            }

        }
        m_allEquipObj.GetComponent<UIGrid>().repositionNow = true;
    }

    //获得宝石描述
    string GetGemVaule(int GemID)
    {
        // str stays null when the item has no buff, i.e. data.buffer is -1.
        string[] str = null;

        string gemvaule = string.Empty;

        data = Singleton<fileMgr>.GetInstance().GetData(GemID, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
        if (data.buffer != -1)
        {
            buffdata = Singleton<fileMgr>.GetInstance().GetData(data.buffer, CsvType.CSV_TYPE_BUFF) as BuffMoudleData;
            // The buff argument is split on '#'; the switch reads part 0, or part 1 for the damage
            // case.
            str = buffdata.argument.Split('#');
        }
        else
            buffdata = null;


        // The buff-based cases index str, which throws when the item has no buff or too few '#'
        // parts; the catch turns that into a log line and an empty result. Detail types not listed
        // also return an empty string.
        try
        {
            switch (data.detalType)
            {
                case (int)Gem_Sanctuary.Gem_Sanctuary_One:

                    gemvaule = "攻击    +" + data.attack;

                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_two:
                    gemvaule = "暴击    +" + data.heavy;
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_three:
                    gemvaule = "提升英雄经验掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_four:
                    gemvaule = "伤害    +" + str[1];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_five:
                    gemvaule = "提升游戏币掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_six:
                    gemvaule = "宠物掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_seven:
                    gemvaule = "橙色宠物掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_eiget:
                    gemvaule = "紫色宠物掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_nine:
                    gemvaule = "蓝色宠物掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_ten:
                    gemvaule = "材料掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_eleven:
                    gemvaule = "英雄宝石掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_twelve:
                    gemvaule = "宠物宝石掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_thirteen:
                    gemvaule = "英雄装扮掉率    +" + str[0];
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_fourteen:
                    gemvaule = "命中    +" + data.precision;
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_fifteen:
                    gemvaule = "水属性    +" + data.water;
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_sixteen:
                    gemvaule = "火属性    +" + data.fire;
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_seventeen:
                    gemvaule = "地属性    +" + data.land;
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_eighteen:
                    gemvaule = "暗属性    +" + data.dark;
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_nineteen:
                    gemvaule = "光属性    +" + data.light;
                    break;
                case (int)Gem_Sanctuary.Gem_Sanctuary_twenty:
                    gemvaule = "风掉率    +" + data.wind;
                    break;
            }
        }
        catch
        {
            // The indexing runs before the assignment, so gemvaule is still empty whenever a case
            // throws and the log is written.
            if (gemvaule == string.Empty)
                Singleton<debug>.GetInstance().Log("Gem Error BuffData: GemId " + GemID + ",data.buffer:" + data.buffer);
        }

        return gemvaule;
    }
    /// <summary>
    /// 初始化装备数据
    /// </summary>
    public List<ItemDto> EquiptInit(int type)
    {
        // The new list holds the same ItemDto references as the pack, in pack order.
        List<ItemDto> modelList = new List<ItemDto>();

        List<ItemDto> ItemDtoList = GameDataCenter.GetInstance().playerPackDto.itemDtoList;
        for (int i = 0; i < ItemDtoList.Count; i++)
        {
            if (ItemDtoList[i].type == type)
            {
                if (GameDataCenter.GetInstance().playerPackDto.itemDtoList[i] == null)
                {
                    Debug.Log("data is null");
                }
                else
                {
                    ItemDto itemdto = ItemDtoList[i];
                    modelList.Add(itemdto);
                }
            }
        }

        return modelList;
    }
    /// <summary>
    /// Moves the Choice marker from the old gem cell to the clicked one; clicking the current gem
    /// changes nothing.
    /// </summary>
    public void GemOnClick(GameObject go)
    {
        if (m_currentItemTemp == null)
        {
            {
                m_currentItemTemp = go;
                m_currentItem = int.Parse(go.name);
                m_currentItemTemp.transform.FindChild("Choice").gameObject.SetActive(true);
            }
        }
        else
        {
            if (go != m_currentItemTemp)
            {
                {
                    m_currentItemTemp.transform.FindChild("Choice").gameObject.SetActive(false);
                    m_currentItemTemp = go;
                    m_currentItem = int.Parse(go.name);
                    m_currentItemTemp.transform.FindChild("Choice").gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Same selection pattern as GemOnClick, plus the looping "effect" animation under Choice; the
    /// wear button state is then set from the clicked item's level.
    /// </summary>
    public void AllEquitOnClick(GameObject go)
    {
        if (m_currentAllEquit == null)
        {
            if (m_currentAllEquit == null)
            {
                m_currentAllEquit = go;
                m_currentAllEquit.transform.FindChild("Choice").gameObject.SetActive(true);
                m_currentAllEquit.transform.FindChild("Choice/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
                m_currentAllEquit.transform.FindChild("Choice/creature").GetComponent<Animation>().Play("effect");
            }
        }
        else
        {
            if (go != m_currentAllEquit)
            {
                if (m_currentAllEquit != null)
                {
                    m_currentAllEquit.transform.FindChild("Choice").gameObject.SetActive(false);
                    m_currentAllEquit = go;
                    m_currentAllEquit.transform.FindChild("Choice").gameObject.SetActive(true);
                    m_currentAllEquit.transform.FindChild("Choice/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
                    m_currentAllEquit.transform.FindChild("Choice/creature").GetComponent<Animation>().Play("effect");
                }
            }
        }
        //可穿戴状态检测（判断等级是否满足）

        if (m_allEquipList[int.Parse(go.name)].useLv <= GameDataCenter.GetInstance().playerData.lv)
        {
            if(m_allEquipList[int.Parse(go.name)].isEquipment==0)
            { 
            m_parent.FindChild("DressButton").GetComponent<BoxCollider>().enabled = true;
            m_parent.FindChild("DressButton/Sprite").GetComponent<UISprite>().spriteName = "UI_tansuo_018";
            }
        }
        if (m_allEquipList[int.Parse(go.name)].useLv > GameDataCenter.GetInstance().playerData.lv)
        {

            m_parent.FindChild("DressButton").GetComponent<BoxCollider>().enabled = false;
            m_parent.FindChild("DressButton/Sprite").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
        }


    }

    #region 武器装备操作
    /// <summary>
    /// A click on the slot that is already selected is ignored; slots are compared by name.
    /// </summary>
    public void EquipmentItemOnClick(GameObject go)
    {
        if (go.name.Equals(currentSelectItem.parentObj.name))
        {
            return;
        }

        int index = int.Parse(go.name) - 1;
        go.transform.FindChild("Panel/ChooseIcon").gameObject.SetActive(false);
        // Moves the shared choice effect onto the clicked slot.
        gameGlobal.g_ChoiceEffect.show(go.transform, 0, 0);
        currentSelectItem.OnLeave();
        playerEquipmentItems[index].OnSelect();
        currentSelectItem = playerEquipmentItems[index];

        // The slot's equipment, possibly null, goes to the inlaid view, and the ChangeUp remove
        // button is shown only when the slot has equipment.
        inlaidPlayerEquipment.Update(this.FindBySeat());

        if (this.FindBySeat() != null)
        {

            m_parent.FindChild("DressUp/ChangeUp").gameObject.SetActive(true);
        }
        else
        {
            m_parent.FindChild("DressUp/ChangeUp").gameObject.SetActive(false);
        }

        InfoData1 = 0; InfoData2 = 0;
        if (info1.text != InfoData1.ToString())
        {
            info1.text = InfoData1.ToString();
        }
        if (info2.text != InfoData2.ToString())
        {
            info2.text = InfoData2.ToString();
        }
        m_dressUplistNum = int.Parse(go.name) - 1;
    }


    /// <summary>
    /// Swaps currentSelectItem for the double-clicked slot so FindBySeat resolves that slot, sends
    /// the remove message, then restores the previous selection; FindBySeat must return non-null
    /// here.
    /// </summary>
    public void EquipmentItemOnDoubleClick(GameObject go)
    {
        PlayerEquipmentItem tempCurrentSelectItem = this.currentSelectItem;

        int index = int.Parse(go.name) - 1;
        this.currentSelectItem = playerEquipmentItems[index];

        //发送消息 卸下装备
        ItemDto itemDto = this.FindBySeat().itemDto;
        Dictionary<string, object> option = new Dictionary<string, object>();
        option.Add("itemId", itemDto.id);
        main.SendNetMessage(GameMessgeHandle.PackageMessageRegister.PLAYER_OFF_EQUIPMENT, option);

        this.currentSelectItem = tempCurrentSelectItem;
    }
    #endregion

    #region 按钮点击
    /// <summary>
    /// Dispatches on the name of the clicked button GameObject.
    /// </summary>
    public void OnClick(GameObject go)
    {
        if (go.name.Equals("ChangeUp"))
        {
            //主动卸载该装备
            Dictionary<string, object> option = new Dictionary<string, object>();
            option.Add("itemId", this.FindBySeat().itemDto.id);
            main.SendNetMessage(GameMessgeHandle.PackageMessageRegister.PLAYER_OFF_EQUIPMENT, option);
            // The button is hidden right after sending, without waiting for a reply.
            go.SetActive(false);
        }
        else if (go.name.Equals("DressButton"))
        {
            //发送穿戴装备消息
            Dictionary<string, object> option = new Dictionary<string, object>();
            // The id comes from the selected dress-up cell, whose name is its index in the current
            // m_allEquipList.
            option.Add("itemId", m_allEquipList[int.Parse(m_currentAllEquit.name)].id);
            main.SendNetMessage(GameMessgeHandle.PackageMessageRegister.PLAYER_ADD_EQUIPMENT, option);

        }
        //查看tips
        else if (go.name.Equals("TipsButton"))
        {
            // Opens the weapon tips panel for the same selected dress-up item.
            gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PLAYER_WEAPON_PANEL, m_allEquipList[int.Parse(m_currentAllEquit.name)], null);//Tips
        }
    }

    //当Item发生变化时
    public void OnReceiveUpdateOneItem(ItemDto itemDto)
    {
        // Replaces the pack entry with the matching id in place and rebuilds the panel; an id with
        // no match changes nothing, so new items are not added here.
        for (int i = 0; i < GameDataCenter.GetInstance().playerPackDto.itemDtoList.Count; i++)
        {
            ItemDto itemDtoTemp = GameDataCenter.GetInstance().playerPackDto.itemDtoList[i];

            //如果是更新最新拥有的道具
            if (itemDto.id == itemDtoTemp.id)
            {
                GameDataCenter.GetInstance().playerPackDto.itemDtoList[i] = itemDto;
                this.Update();
            }
        }
    }
    //删除一个物品
    public void OnReceiveUpdateOneID(string itemDtoID)
    {
        // Removes the entry with the matching id from the pack and rebuilds the panel.
        for (int i = 0; i < GameDataCenter.GetInstance().playerPackDto.itemDtoList.Count; i++)
        {
            ItemDto itemDtoTemp = GameDataCenter.GetInstance().playerPackDto.itemDtoList[i];

            //如果是更新最新拥有的道具
            if (itemDtoID == itemDtoTemp.id)
            {
                GameDataCenter.GetInstance().playerPackDto.itemDtoList.Remove(itemDtoTemp);
                this.Update();
            }
        }
    }
    
    #endregion

    /// <summary>
    /// Rebuilds everything from the pack: the gem list, both grids, the gem counts, the info labels
    /// and the selected slot's panel.
    /// </summary>
    public void Update()
    {
        InfoData1 = 0; InfoData2 = 0;

        itemList = this.EquiptInit(7);
        GemReFresh();
        AllDressupEquipment();
        for (int i = 0; i < itemList.Count; i++)
        {
            // GetChild(i) lines up with itemList[i] because GemReFresh detached the old children
            // and created the new ones in list order.
            gameObj.transform.GetChild(i).FindChild("Icon").gameObject.SetActive(true);

            gameObj.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = itemList[i].count.ToString();
        }
        if (info1.text != InfoData1.ToString())
        {
            info1.text = InfoData1.ToString();
        }
        if (info2.text != InfoData2.ToString())
        {
            info2.text = InfoData2.ToString();
        }

        inlaidPlayerEquipment.Update(this.FindBySeat());

    }
    /// <summary>
    /// Returns null when no slot is selected; otherwise the slot's 1-based name is used as the seat
    /// number.
    /// </summary>
    PlayerEquipmentDto FindBySeat()
    {
        if (this.currentSelectItem == null)
        {
            return null;
        }
        int index = int.Parse(currentSelectItem.parentObj.name);
        return FindBySeat(index);
    }

    PlayerEquipmentDto FindBySeat(int seat)
    {
        return null;
    }
    /// <summary>
    /// Showing the panel rebuilds it from the pack and hides the shared choice effect before the
    /// base class toggles visibility.
    /// </summary>
    public override void SetActive(bool isActive)
    {
        if (isActive)
        {
            this.Update();
            gameGlobal.g_ChoiceEffect.hide();
        }

        base.SetActive(isActive);
    }


    /// <summary>
    /// Replaces every pack entry whose id matches the equipment's item, then rebuilds the panel.
    /// </summary>
    public void OnReceiveUpdateMessage(PlayerEquipmentDto playerEquipment)
    { 
        int index = int.Parse(currentSelectItem.parentObj.name);

        for (int i = 0; i < GameDataCenter.GetInstance().playerPackDto.itemDtoList.Count; i++)
        {
            if (playerEquipment.itemDto.id == GameDataCenter.GetInstance().playerPackDto.itemDtoList[i].id)
            {
                GameDataCenter.GetInstance().playerPackDto.itemDtoList[i] = playerEquipment.itemDto;
            }
        }

        this.Update();
    }
}

/// <summary>
/// Wraps the widgets of one equipment slot and switches it between the empty, selected and filled
/// looks.
/// </summary>
public class PlayerEquipmentItem : UIParent
{
    UILabel Text;
    UISprite ChooseIcon;
    UISprite SkillSprite;
    UISprite Bg;
    UILabel Lv;
    UISprite bigBg;
    /// <summary>
    /// Child widgets are found by fixed paths, so the prefab must contain Panel/Lv, Panel/LBg,
    /// Panel/ChooseIcon, Label and CommonObjectItem/Frame and Sprite.
    /// </summary>
    public PlayerEquipmentItem(Transform parent) : base(parent.gameObject)
    {
        Lv = parent.FindChild("Panel/Lv").GetComponent<UILabel>();
        Bg = parent.FindChild("Panel/LBg").GetComponent<UISprite>();
        bigBg = parent.FindChild("CommonObjectItem/Frame").GetComponent<UISprite>();
        Text = parent.FindChild("Label").GetComponent<UILabel>();
        ChooseIcon = parent.FindChild("Panel/ChooseIcon").GetComponent<UISprite>();
        SkillSprite = parent.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>();
        ChooseIcon.enabled = false;
        Bg.enabled = false;
        Lv.text = string.Empty;
    }

    public void OnSelect()
    {
        ChooseIcon.enabled = true;
        // The effect is placed on SkillSprite's parent, the CommonObjectItem node.
        gameGlobal.g_ChoiceEffect.show(SkillSprite.transform.parent, 0, 0);
    }

    public void OnLeave()
    {
        ChooseIcon.enabled = false;
    }

    /// <summary>
    /// Empty look: icon and level background hidden, neutral frame, placeholder label shown.
    /// </summary>
    public void SetNoItem()
    {
        SkillSprite.gameObject.SetActive(false);
        bigBg.spriteName = "UI_dikuang_013";
        Bg.gameObject.SetActive(false);
        ChooseIcon.enabled = false;
        Text.enabled = true;
        Lv.text = string.Empty;
    }

    /// <summary>
    /// Filled look from data.itemDto; data and its itemDto must be non-null.
    /// </summary>
    public void Update(PlayerEquipmentDto data)
    {
        Text.enabled = false;
        Lv.text = "lv"+ data.itemDto.useLv.ToString();
        GameDataCenter.GetInstance().SetQualityFrame(bigBg, data.itemDto.quality);
        Bg.gameObject.SetActive(true);
        UIAtlas atlas; string sprite;
        gameGlobal.g_IconData.GetData(IconType.Item, data.itemDto.itemconfigId, out atlas, out sprite);
        SkillSprite.atlas = atlas;
        SkillSprite.spriteName = sprite;
        SkillSprite.gameObject.SetActive(true);
        CommonFunction.SetFrame(bigBg, data.itemDto.quality);
    }
}
