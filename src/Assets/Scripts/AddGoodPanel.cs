/*
 * Lets the player pick a pack item or a pet and insert a tagged reference to it into chat. Opening
 * the panel simulates a click on the goods tab. The tab buttons rebuild one shared NGUI table with
 * item or pet entries, and their toggles share group 1, so only one entry is checked at a time.
 * Clicking an item fills the GoodInfo pane locally; clicking a pet sends PET_SHOW_PET to the
 * server, and UpdatePetInfo fills PetInfo from GameDataCenter's curSelectPet. UpdateGoodInfo and
 * UpdatePetInfo each clear the other's selection, and AddButton sends whichever is set to the chat
 * UI before returning to chat.
 */
using System.Collections.Generic;
using System;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using UnityEngine;
using GameMessgeHandle;
using MuscClip;

public class AddGoodPanel : UIBass
{
    public enum ChatGoodType
    {
        Good,
        Pet,
    }
    Transform goodBtn;
    Transform petBtn;
    Transform closeBtn;
    Transform showBtn;
    UITable goodTable;
    /// <summary>
    /// Item chosen in the goods list. UpdateGoodInfo sets it and UpdatePetInfo clears it, so after
    /// either runs at most one of this and selectPet is non-null.
    /// </summary>
    private ItemDto selectItem;
    /// <summary>
    /// Pet shown in the pet pane, taken from curSelectPet by UpdatePetInfo and cleared by
    /// UpdateGoodInfo.
    /// </summary>
    private PetDto selectPet;
    private ChatGoodType chatGoodType;
    /// <summary>
    /// Counts calls to LoadChildObj; Init runs when the count reaches 2.
    /// </summary>
    int LoadNum;
    /// <summary>
    /// 得到自己的对象
    /// </summary>
    public override void LoadObject()
    {
        // The panel stays hidden while loading; show() activates it once Init has found the child
        // widgets.
        gameObject.SetActive(false );
        base.LoadObject();
        // Makes sure the dictionary exists before LoadChildObj adds to it.
        if (m_objList == null)
            m_objList = new Dictionary<string, UnityEngine.Object>();
        Init();
    }
    public void LoadChildObj(System.Object ob)
    {
        // Each call stores one loaded sub-resource under its name; Dictionary.Add throws if the
        // same name arrives twice.
        LoadNum++;
        if (LoadNum == 2 )
        {
            m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject );
            Init();
        }
        else 
        m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject );
    }
    /// <summary>
    /// Looks up the tab, close and add buttons and the grid table by path under this transform,
    /// routes each button to BtnClick, then shows the panel. FindChild returns null for a missing
    /// path, so a renamed child makes these lines throw.
    /// </summary>
    public void Init() 
    {
        goodBtn = transform.FindChild("PageType/GoodBtn");
        petBtn = transform.FindChild("PageType/PetBtn");
        closeBtn = transform.FindChild("CloseButton");
        showBtn = transform.FindChild("AddButton");
        goodTable = transform.FindChild("ViewPet/Panel/Grid").GetComponent<UITable>();
        // All four buttons share BtnClick, which tells them apart by GameObject name, so the names
        // in the scene must match the strings compared there.
        UIEventListener.Get(goodBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(petBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(closeBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(showBtn.gameObject).onClick += BtnClick;
        show();
    }
    //////////////////////////////////////////////////////////////////////////
    public override void show()
    {
        gameObject.SetActive(true);
        // Simulating a goods-tab click fills the table with pack items and selects the first one.
        BtnClick(goodBtn.gameObject);
        // Passes Repos to an InvokeAction component with a time of 0.5, so the table is
        // repositioned again after it is filled. Each call to show adds another such component.
        gameObject.AddComponent<InvokeAction>().SetTime(0.5f, () =>
        {
            Repos();
        });
    }
    public void OnGUI()
    {
        // Draws an immediate-mode "repos" button at x 50, 50 by 50 pixels, which repositions the
        // table when clicked.
        if (GUI.Button(new Rect(50f, 0, 50, 50), "repos"))
        {
            Repos();
        }
        GUI.color = Color.red;
    }
    //////////////////////////////////////////////////////////////////////////
    void Repos()
    {
        // Asks the NGUI table to lay out its children again on its next update rather than
        // immediately.
        goodTable.repositionNow = true;
    }
   
    //////////////////////////////////////////////////////////////////////////
    void CreatePetList()
    {

        // Clears the previous list, then builds one entry per pet in petBassList.
        DestroyChildren(goodTable.transform);
        GameObject go = gameGlobal.g_IconData.CommonPetItem;

        //////////////////////////////////////////////////////////////////////////
        for (int i = 0; i < GameDataCenter.GetInstance().petBassList.Count; i++)
        {
            GameObject petObj = Instantiate(go) as GameObject;
            petObj.SetActive(true);
            // The check-mark sprite is activated here and then handed to the toggle as
            // activeSprite, so from then on the toggle controls whether it is visible.
            UISprite mySprite = petObj.transform.FindChild("Out/Sprite (gou)").GetComponent<UISprite>();
            mySprite.gameObject.SetActive(true);
            if (petObj.transform.GetComponent<SelectPet>() == null)
            {
                petObj.AddComponent<SelectPet>();
            }
            // Points drag input at the Camera two levels above the grid, so dragging an entry
            // scrolls the list.
            petObj.GetComponent<UIDragCamera>().draggableCamera = goodTable.transform.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
            if (petObj.GetComponent<UIToggle>() == null)
            {
                petObj.AddComponent<UIToggle>();
            }
            // Toggles in the same group are exclusive, so checking one entry unchecks the others.
            petObj.GetComponent<UIToggle>().group = 1;
            petObj.GetComponent<UIDragCamera>().enabled = true;
            // m_Index carries the pet id that petClick later sends to the server.
            petObj.GetComponent<SelectPet>().m_Index = GameDataCenter.GetInstance().petBassList[i].id;
            // The clone is parented first, and local position and scale are reset afterwards so it
            // sits at the grid origin at unit size. The table's reposition then places it.
            petObj.transform.parent = goodTable.transform;
            petObj.transform.localPosition = Vector3.zero;
            petObj.transform.localScale = Vector3.one;
            petObj.GetComponent<UIDragCamera>().draggableCamera = goodTable.transform.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
            GameDataCenter.GetInstance().SetPetIconAttr(petObj.transform, GameDataCenter.GetInstance().petBassList[i], false);
            UIToggle toggle = petObj.GetComponent<UIToggle>();
            toggle.activeSprite = mySprite;
            UIEventListener.Get(petObj).onClick += petClick;

            // Only the first pet starts checked, which matches the request BtnClick sends for
            // petBassList[0].
            if (i == 0)
            {
                petObj.GetComponent<UIToggle>().isChecked = true;
            }
            else
            {
                petObj.GetComponent<UIToggle>().isChecked = false;
            }
        }
        //////////////////////////////////////////////////////////////////////////
        goodTable.repositionNow = true;
    }
    /// <summary>
    /// Builds one entry per item in SortItemByQuality order and wires each to UpdateGoodInfo, then
    /// describes a default item.
    /// </summary>
    public void CreateGoodList() 
    {
        DestroyChildren(goodTable.transform);
        GameObject go = gameGlobal.g_IconData.CommonObjectItem;
        List<ItemDto> myList = CommonFunction.SortItemByQuality;
        for(int i =0;i<myList.Count ;i++)
        {
            GameObject ob = Instantiate(go) as GameObject;
            UISprite mySprite = ob.transform.FindChild("gou").GetComponent<UISprite>();
            mySprite.gameObject.SetActive(true);
            ob.transform.parent = goodTable.transform;
            ob.transform.localScale = Vector3.one ;
            if (ob.GetComponent<UIDragCamera>() == null)
            {
                ob.AddComponent<UIDragCamera>();
            }
            ob.GetComponent<UIDragCamera>().draggableCamera = goodTable.transform.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
            // Clones are named by their list index, for example "0" and "1".
            ob.name = i.ToString();
            // m_Index holds the item id; UpdateGoodInfo reads it back through GetItemByID to find
            // the ItemDto.
            ob.AddComponent<SelectPet>().m_Index = myList[i].id;  
            ob.transform.localPosition = Vector3.zero;
            ob.SetActive(true);
            // The collider is enabled so the clone receives click and toggle events.
            ob.GetComponent<BoxCollider>().enabled = true;
            if (ob.GetComponent<UIToggle>() == null)
                ob.AddComponent<UIToggle>();
            ob.GetComponent<UIToggle>().group = 1;
            ob.GetComponent<UIToggle>().activeSprite = mySprite;
            // With startsChecked off, only the first entry, checked below, starts as the choice.
            ob.GetComponent<UIToggle>().startsChecked = false ;
            //////////////////////////////////////////////////////////////////////////
            SetItem(ob.transform, myList[i]);
            if (ob.GetComponent<SelectPet>() == null)
            {                ob.AddComponent<SelectPet>();            }
            ob.GetComponent<SelectPet>().m_Index = myList[i].id;     
            //////////////////////////////////////////////////////////////////////////
            UIEventListener.Get(ob).onClick += UpdateGoodInfo;
            if (i == 0)
            {
                ob.GetComponent<UIToggle>().isChecked = true;   
            }
        }
        goodTable.repositionNow = true;
        // With null, UpdateGoodInfo describes the first item in the pack's itemDtoList.
        UpdateGoodInfo(null); 
    }
    /// <summary>
    /// Writes one item's count, icon and quality frame onto a cloned entry and hides its level and
    /// lock badges.
    /// </summary>
    void SetItem(Transform go,ItemDto item)
    {
        go.FindChild("Count").GetComponent<UILabel>().text = item.count.ToString();
        UISprite mFrame = go.FindChild("Frame").GetComponent<UISprite>();
        go.FindChild("Level").gameObject.SetActive(false );
        go.FindChild("lock").gameObject.SetActive(false);
        UISprite mSprite = go.FindChild("Sprite").GetComponent<UISprite>();
        UIAtlas altas;
        string name;
        // Resolves the atlas and sprite name for the item's config id from the icon data.
        gameGlobal.g_IconData.GetData(IconType.Item, item.itemconfigId, out altas, out name);
        mSprite.atlas = altas;
        mSprite.spriteName = name;
        // Qualities 1 to 5 each pick a frame sprite; for example, quality 3 gives "BlueFrame". Any
        // other value leaves the prefab's frame unchanged.
        switch (item.quality)
        {
            case 1:
                mFrame.spriteName = "WriteFram";
                break;
            case 2:
                mFrame.spriteName = "GreemFrame";
                break;
            case 3:
                mFrame.spriteName = "BlueFrame";
                break;
            case 4:
                mFrame.spriteName = "PurpleFrame";
                break;
            case 5:
                mFrame.spriteName = "OrangeFrame";
                break;
        }
    }
    //////////////////////////////////////////////////////////////////////////
    void petClick(GameObject go)
    {
        // Plays a click sound and asks the server to show the tapped pet, sending its id under
        // "petId". The pet pane itself is not filled here.
        MusicClipMgr.GetInstance().MusicClips("UI034");
        Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
        data["petId"] = go.GetComponent<SelectPet>().m_Index;
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET, data);
    }
    //////////////////////////////////////////////////////////////////////////
    public override void hide()
    {
        // Unloads this panel's asset bundle before base.hide, then reactivates the chat UI if one
        // exists.
        MGResouce.BundleMgr.Instance.UnloadBundle("AddGoodPanel", "AddGoodPanel");
        base.hide();
        if (gameGlobal.g_ChatUI != null)
        {
            gameGlobal.g_ChatUI.gameObject.SetActive(true);
        }
    }
    //////////////////////////////////////////////////////////////////////////
    void BtnClick(GameObject go)
    {
        // Dispatches on the clicked object's name; any name not matched below does nothing.
        if (go.name.Equals("CloseButton"))
        {
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound );
            gameGlobal.ClickEffect(go);
            hide();
            // Closing reloads the ChatPanel bundle with ShowChatUI as its callback and no mask.
            MGResouce.BundleMgr.Instance.LoadUI(new MGResouce.LoadUIData("ChatPanel", "ChatPanel", "ChatUI",
                new MGResouce.LoadUIData.LoadUIObj(gameGlobal.ShowChatUI)) { isMask = false });
        }
        else if (go.name.Equals("AddButton"))
        {
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            gameGlobal.ClickEffect(go);
           
            // An item selection takes priority over a pet. For example, item config id 2005 gives
            // the chat text "/0012005", while a pet gives "/002" plus its betConfigId. If neither
            // is set, nothing is inserted, but the panel still closes.
            if (selectItem != null)
            {
                gameGlobal.g_ChatUI.ShowGoodString("/001" + selectItem.itemconfigId);
            }
            else if (selectPet != null)
            {
                gameGlobal.g_ChatUI.ShowGoodString("/002" + selectPet.betConfigId);
            }
            hide();
            gameGlobal.g_ChatUI.show();
        }
        else if (go.name.Equals("GoodBtn"))
        {
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            gameGlobal.ClickEffect(go);
            CreateGoodList();
        }
        else if (go.name.Equals("PetBtn"))
        {
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            gameGlobal.ClickEffect(go);
            CreatePetList();
            // Requests details for the first pet to match the entry CreatePetList pre-checked;
            // when there are no pets, nothing is sent.
            if (GameDataCenter.GetInstance().petBassList.Count > 0)
            {
                Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
                data["petId"] = GameDataCenter.GetInstance().petBassList[0].id;
                main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET, data);
            }
        }
    }
    //PetInfo 
    public void UpdatePetInfo()
    {
        // Shows the pet pane filled from curSelectPet, hides the goods pane and makes the pet the
        // current selection.
        transform.FindChild("PetInfo").gameObject.SetActive(true);
        transform.FindChild("GoodInfo").gameObject.SetActive(false);
        PetDto pet =GameDataCenter.GetInstance().curSelectPet;
        selectItem = null;
        selectPet = pet;
        // The sprite name is "quality00" plus the quality; for example, quality 2 gives
        // "quality002".
        transform.FindChild("PetInfo/quality").GetComponent<UISprite>().spriteName = "quality00" + pet.quality;
        transform.FindChild("PetInfo/quality").gameObject.SetActive(false);
        UISprite mySprite = transform.FindChild("PetInfo/zhiye").GetComponent<UISprite>();
        // Profession ids 11 to 14 select a class icon; any other id keeps the previous sprite.
        switch (pet.professionId)
        {
            case 11:
                mySprite.spriteName = "cike";
                break;
            case 12:
                mySprite.spriteName = "zhanshi";
                break;
            case 13:
                mySprite.spriteName = "fashi";
                break;
            case 14:
                mySprite.spriteName = "deluyi";
                break;
            default :
                break;
        }
        transform.FindChild("PetInfo/zhiye").gameObject.SetActive(false);
        transform.FindChild("PetInfo/name").GetComponent<UILabel>().text = pet.name;
        // The level shows as "Lv" plus the number, for example "Lv12".
        transform.FindChild("PetInfo/lv").GetComponent<UILabel>().text = "Lv" + pet.lv;
        transform.FindChild("PetInfo/attack").GetComponent<UILabel>().text = pet.attack.ToString();
        transform.FindChild("PetInfo/blood").GetComponent<UILabel>().text = pet.hp.ToString();
        transform.FindChild("PetInfo/mingzhong").GetComponent<UILabel>().text = pet.spell.ToString();
        transform.FindChild("PetInfo/baoji").GetComponent<UILabel>().text = pet.crit.ToString();
        transform.FindChild("PetInfo/chengzhang").GetComponent<UILabel>().text = pet.growFactor.ToString();
        transform.FindChild("PetInfo/shanbi").GetComponent<UILabel>().text = pet.duck.ToString();
        transform.FindChild("PetInfo/zhandouli").GetComponent<UILabel>().text = pet.fightPower.ToString();
    }
    /// <summary>
    /// Fills gongneng1 from the first stat, in a fixed order, that counts as set. Most stats are
    /// set when nonzero; heavy, buffer, precision and dodge are set when not -1. A buffer shows the
    /// buff's name from the buff table. The level requirement is always shown.
    /// </summary>
    void StoneDes(ItemMoudleData moudleData)
    {
        UILabel mType = transform.FindChild("GoodInfo/gongneng1").GetComponent<UILabel>();
        // Both description labels are cleared first, so a stone with no set stat shows empty
        // lines.
        mType.text = string.Empty;
        transform.FindChild("GoodInfo/gongneng").GetComponent<UILabel>().text = string.Empty;
        if (moudleData.attack != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(445) +  moudleData.attack;
            }
        }
        else if (moudleData.heavy != -1)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(446) + moudleData.heavy;
            }
        }
        else if (moudleData.blood != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(447) + moudleData.blood;
            }
        }
        else if (moudleData.magic != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(448) + moudleData.magic;
            }
        }
        else if (moudleData.water != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(449) + moudleData.water;
            }
        }
        else if (moudleData.fire != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(450) + moudleData.fire;
            }
        }
        else if (moudleData.land != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(451) + moudleData.land;
            }
        }
        else if (moudleData.dark != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(452) + moudleData.dark;
            }
        }
        else if (moudleData.light != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(453) + moudleData.light;
            }
        }
        else if (moudleData.wind != 0)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(454) + moudleData.wind;
            }
        }
        else if (moudleData.buffer != -1)
        {
            BuffMoudleData buffMoudleData = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(moudleData.buffer, CsvType.CSV_TYPE_BUFF) as BuffMoudleData;
            if (mType.text == string.Empty)
            {
                mType.text = buffMoudleData.name;
            }
        }
        else if (moudleData.precision != -1)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(455) + moudleData.precision;
            }
        }
        else if (moudleData.dodge != -1)
        {
            if (mType.text == string.Empty)
            {
                mType.text = gameGlobal.GetStr(456) + moudleData.dodge;
            }
        } 
        transform.FindChild("GoodInfo/LimitLv").gameObject.SetActive(true);
        // For example, a levelType of 20 shows "Lv20".
        transform.FindChild("GoodInfo/LimitLv/useLevel").GetComponent<UILabel>().text = "Lv" + moudleData.levelType;
    }
    //GoodInfo
    public void UpdateGoodInfo(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips("UI034");
        transform.FindChild("GoodInfo").gameObject.SetActive(true);
        transform.FindChild("PetInfo").gameObject.SetActive(false);
        ItemDto _itemDto;
        // When the pack is empty, the goods pane is hidden and the current selection is left
        // unchanged.
        if (GameDataCenter.GetInstance().playerPackDto.itemDtoList.Count == 0) 
        {
            transform.FindChild("GoodInfo").gameObject.SetActive(false);
            return;
        }
       else 
        {
            if (go != null)
            {
                _itemDto = GameDataCenter.GetInstance().GetItemByID(go.GetComponent<SelectPet>().m_Index);
            }
            else
            {
                _itemDto = GameDataCenter.GetInstance().playerPackDto.itemDtoList[0];
            }
            selectItem = _itemDto;
            selectPet = null;

            // The item's config record, looked up by config id in the item table.
            ItemMoudleData _itemMoudle = fileMgr.GetInstance().GetData(_itemDto.itemconfigId, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            UILabel _type = transform.FindChild("GoodInfo/type").GetComponent<UILabel>();
            // Types 3, 4 and 8 get a category label; other types keep the previous text.
            if (_itemMoudle.type == 3)
            {
                _type.text = gameGlobal.GetStr(442);
            }
            else if (_itemMoudle.type == 4)
            {
                _type.text = gameGlobal.GetStr(443);
            }

            else if (_itemMoudle.type == 8)
            {
                _type.text = gameGlobal.GetStr(81);
            }
            // Stones (type 8) get their stat text from StoneDes. Type 3 with sub-types 3001 to
            // 3004, and type 4, get fixed strings and hide the level limit.
            if (_itemMoudle.type == 8)
            {
                
                StoneDes(_itemMoudle);
            }
            else if (_itemMoudle.type == 3)
            {
                if (_itemMoudle.detalType == 3001)
                {
                    transform.FindChild("GoodInfo/gongneng").GetComponent<UILabel>().text = gameGlobal.GetStr(214);
                    transform.FindChild("GoodInfo/gongneng1").GetComponent<UILabel>().text = gameGlobal.GetStr(218);
                }
                else if (_itemMoudle.detalType == 3002)
                {
                    transform.FindChild("GoodInfo/gongneng").GetComponent<UILabel>().text = gameGlobal.GetStr(215);
                    transform.FindChild("GoodInfo/gongneng1").GetComponent<UILabel>().text = gameGlobal.GetStr(218);
                }
                else if (_itemMoudle.detalType == 3003)
                {
                    transform.FindChild("GoodInfo/gongneng").GetComponent<UILabel>().text = gameGlobal.GetStr(216);
                    transform.FindChild("GoodInfo/gongneng1").GetComponent<UILabel>().text = gameGlobal.GetStr(218);
                }
                else if (_itemMoudle.detalType == 3004)
                {
                    transform.FindChild("GoodInfo/gongneng").GetComponent<UILabel>().text = gameGlobal.GetStr(217);
                    transform.FindChild("GoodInfo/gongneng1").GetComponent<UILabel>().text = gameGlobal.GetStr(218);
                }
                transform.FindChild("GoodInfo/LimitLv").gameObject.SetActive(false);
            }
            else if (_itemMoudle.type == 4)
            {
                transform.FindChild("GoodInfo/gongneng").GetComponent<UILabel>().text = gameGlobal.GetStr(444);
                transform.FindChild("GoodInfo/gongneng1").GetComponent<UILabel>().text = gameGlobal.GetStr(218);
                transform.FindChild("GoodInfo/LimitLv").gameObject.SetActive(false);
            }
            // colorString is indexed by quality minus one, so quality 1 uses entry 0 as the name's
            // prefix.
            transform.FindChild("GoodInfo/name").GetComponent<UILabel>().text =   UICommon.colorString[_itemMoudle.quality - 1] + _itemDto.itemName;
          
            transform.FindChild("GoodInfo/gold").GetComponent<UILabel>().text = _itemMoudle.price.ToString();
            transform.FindChild("GoodInfo/describe").GetComponent<UILabel>().text = _itemMoudle.describe;
        }
      
    }
    /// <summary>
    /// Destroys every child of parent, starting from the last index; Unity's Destroy takes effect
    /// at the end of the frame.
    /// </summary>
    public void DestroyChildren(Transform parent)
    {
        for (int i = parent.GetChildCount() - 1; i >= 0; --i)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

}
