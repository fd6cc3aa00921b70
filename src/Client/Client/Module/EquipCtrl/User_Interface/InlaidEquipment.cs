/*
 * Runs the gem-inlay panel for one pet equipment. The constructor builds a row of four hole slots
 * (GemDetailItems) and a list of bag gems (PetEquipList), and routes clicks on the slots and on
 * the inlay button to OnClick. Update(dto) redraws the slots from the equipment's hole count and
 * mosaic list, rebuilds the gem list, and stores the hole count and equipment that OnClick,
 * ShowTips and InlaidRequest read later, so it must run before the inlay button is used. A slot
 * click sets a 1-based hole index, and a gem click in PetEquipList stores the chosen ItemDto in
 * GameDataCenter's m_equipStrDat.gemID. The inlay button then goes through ShowTips, sometimes by
 * way of a confirmation dialog, to InlaidGem and InlaidRequest, which sends the mosaic message.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;
using GameMessgeHandle;
/// <summary>
/// Panel controller for inlaying gems into the currently shown pet equipment; GetGemVaule is also
/// called from GemDetailItem and PetEquipList to build stat text.
/// </summary>
public class InlaidEquipment : UIParent {
    /// <summary>
    /// Number of open holes on the current equipment, copied from hole in Update; while it is 0,
    /// hole selection and inlaying are refused.
    /// </summary>
    private int m_holeCount;
    private GemItems gemItems;
    private GemDetailItems gemDetailItems;
    private EquipItemDetail equipItemDetail;
    /// <summary>
    /// Holds the item data from the most recent GetGemVaule lookup.
    /// </summary>
    private ItemMoudleData data = null;
    private int AttackGemVaule;
    private int BloodGemVaule;
    private GameObject ChooseGem;
    private GameObject InlaidButton;
    /// <summary>
    /// 1-based number of the selected hole, where 0 means no hole is chosen; it is set to 0 only in
    /// the constructor, so a selection survives later Update calls.
    /// </summary>
    private int m_iSelectHoleIndex;
    /// <summary>
    /// Equipment passed to the last Update; ShowTips reads its mosaic list and InlaidRequest sends
    /// its id.
    /// </summary>
    private PetEquipmentDto m_sEquiment;
    public PetEquipList equipListInfo;
    private Transform parent;
    /// <summary>
    /// parent is the panel's own transform: the base class receives the grandparent's GameObject,
    /// while show and hide switch parent itself on and off. The four IconButtom children and the
    /// inlay button all share OnClick.
    /// </summary>
    public InlaidEquipment(Transform parent)
        : base(parent.parent.gameObject) {
        this.parent = parent;
        m_iSelectHoleIndex = 0;
        equipListInfo = new PetEquipList( parent.FindChild("Panel/StrengthAttr"));
        gemDetailItems = new GemDetailItems(parent.FindChild("GemDetailItems"));
        InlaidButton = parent.FindChild("InlaidButton").gameObject;
        UIEventListener.Get(parent.FindChild("GemDetailItems/GemDetailItem1/IconButtom").gameObject).onClick += OnClick;
        UIEventListener.Get(parent.FindChild("GemDetailItems/GemDetailItem2/IconButtom").gameObject).onClick += OnClick;
        UIEventListener.Get(parent.FindChild("GemDetailItems/GemDetailItem3/IconButtom").gameObject).onClick += OnClick;
        UIEventListener.Get(parent.FindChild("GemDetailItems/GemDetailItem4/IconButtom").gameObject).onClick += OnClick;
        UIEventListener.Get(InlaidButton).onClick += OnClick;
    }

    public override void show() {
        base.show();
        parent.gameObject.SetActive(true);
    }
    public override void hide() {
        base.hide();
        parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Picks a branch by name: the inlay button is matched by its own name, but a slot is matched
    /// by its parent's name (GemDetailItemN), because the clicked object is the slot's IconButtom
    /// child. A slot click moves the selection only if that hole is open: with 2 holes, clicking
    /// slot 3 leaves the previous selection unchanged.
    /// </summary>
    private void OnClick(GameObject go) {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("InlaidButton")) {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BlueSound);
            ShowTips();
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BlueSound);
        }
        else if (go.name.Equals("ChooseGem")) {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            // Opening the gem picker needs open holes and a chosen hole; it hides the strengthen
            // panel before showing the picker in pet-gem mode.
            if (m_holeCount != 0 && m_iSelectHoleIndex != 0) {
                gameGlobal.g_SelectGemPanel.m_bGemType = false;
                gameGlobal.g_SelectGemPanel.Init(SelectGemPanel.GemType.GEM_TYPE_PET);
                gameGlobal.g_StrengthenEQP.hide();
                gameGlobal.g_SelectGemPanel.show();
            }

        }
        else if (go.transform.parent.name.Equals("GemDetailItem1")) {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            // Slot 1 is the only slot that clears the selection back to 0 when the equipment has
            // no holes.
            if (m_holeCount == 0) {
                m_iSelectHoleIndex = 0;
            }
            else if (m_holeCount >= 1) {
                m_iSelectHoleIndex = 1;
            }
        }
        else if (go.transform.parent.name.Equals("GemDetailItem2")) {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            if (m_holeCount >= 2) {
                m_iSelectHoleIndex = 2;
            }
        }
        else if (go.transform.parent.name.Equals("GemDetailItem3")) {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            if (m_holeCount >= 3) {
                m_iSelectHoleIndex = 3;
            }
        }
        else if (go.transform.parent.name.Equals("GemDetailItem4")) {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            if (m_holeCount == 4) {
                m_iSelectHoleIndex = 4;
            }
        }
    }

    /// <summary>
    /// Decides whether inlaying needs a confirmation first. A selected index larger than the mosaic
    /// list count means the hole is empty, so it inlays at once: with 2 gems mosaicked, selecting
    /// hole 3 goes straight to InlaidGem, while selecting hole 2 compares against the gem at list
    /// index 1. An index of 0 always passes the first test and ends at tip 1027.
    /// </summary>
    private void ShowTips() {
        if (m_iSelectHoleIndex <= m_sEquiment.mosaicItemList.Count) {
            if (m_iSelectHoleIndex != 0) {
                MosaicItemDto mosaicItemDto = m_sEquiment.mosaicItemList[m_iSelectHoleIndex - 1];
                // The picked gem has the same config id as the gem already in this hole: a dialog
                // is shown, and InlaidGem runs only through its confirm callback.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.gemID.itemconfigId == mosaicItemDto.itemConfigId) {
                    gameGlobal.g_Show.Show("gem", gameGlobal.GetStr(80), InlaidGem);
                }

                else {
                    // Scans the mosaic list of GameDataCenter's selectEquip, not m_sEquiment, for
                    // entries whose config id equals the gem now in the selected hole; every match
                    // shows a dialog with InlaidGem as its callback and blocks the direct inlay.
                    List<MosaicItemDto> mosaicItemList = AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectEquip.mosaicItemList;
                    bool canMosaic = true;
                    for (int i = 0; i < mosaicItemList.Count; i++) {
                        if ((AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.gemID.itemconfigId != mosaicItemDto.itemConfigId) && mosaicItemList[i].itemConfigId == mosaicItemDto.itemConfigId) {
                            gameGlobal.g_Show.Show(gameGlobal.GetStr(73), gameGlobal.GetStr(80), InlaidGem);
                            canMosaic = false;
                        }
                    }
                    // A direct inlay happens only when the scan found no match; otherwise the
                    // dialog's callback is the only route.
                    if (canMosaic)
                        InlaidGem();
                }
            }
            else {
                gameGlobal.g_tipOneButtom.ShowById(1027);

            }
        }
        else {
            InlaidGem();
        }
        // Runs on every path. On the direct paths InlaidGem has already run by this point, while
        // on the dialog paths it runs later, when the user confirms.
        gameGlobal.g_SelectGemPanel.isSelect = false;
    }
    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="petEquipmentDtoList"></param>
    public void Update(PetEquipmentDto petEquipmentDtoList) {
        for (int i = 0; i < 4; i++) {
            if (i + 1 <= petEquipmentDtoList.hole) {
                // The Null sprite is hidden for open holes here; NoOpenEquip turns it on again for
                // locked ones.
                gemDetailItems.GemDetailItemList[i].Null.gameObject.SetActive(false);
                if (petEquipmentDtoList.mosaicItemList.Count >= i + 1) {
                    int gemID = petEquipmentDtoList.mosaicItemList[i].itemConfigId;
                    ItemMoudleData data = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(gemID, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
                    gemDetailItems.GemDetailItemList[i].SetEquipInfo(data);
                }
                else {
                    gemDetailItems.GemDetailItemList[i].NoEquipButHole();
                }
            }
            else {
                gemDetailItems.GemDetailItemList[i].NoOpenEquip();
            }
        }
        // Rebuilds the bag gem list each time the equipment is redrawn.
        equipListInfo.Update();
        // Stored after the slots are drawn; OnClick, ShowTips and InlaidGem depend on these two
        // values.
        m_holeCount = petEquipmentDtoList.hole;
        m_sEquiment = petEquipmentDtoList;
    }
    /// <summary>
    /// 获取宝石显示
    /// </summary>
    /// <param name="petEquipmentDto"></param>
    public void ShowEquimentGem(PetEquipmentDto petEquipmentDto) {
        if (m_holeCount != 0) {
            if (petEquipmentDto.mosaicItemList.Count != 0) {
                for (int i = 0; i < petEquipmentDto.mosaicItemList.Count; i++) {
                    if (petEquipmentDto.mosaicItemList[i].itemConfigId == 80011) {
                        gemItems.GetGemItem(i).Icon.gameObject.SetActive(true);
                        gemItems.GetGemItem(i).LVSprite.gameObject.SetActive(true);
                        gemItems.GetGemItem(i).Icon.spriteName = "AttackGem";
                        gemDetailItems.GetGemDetailItem(i).Icon.gameObject.SetActive(true);
                        gemDetailItems.GetGemDetailItem(i).Icon.spriteName = "AttackGem";
                    }
                    else if (petEquipmentDto.mosaicItemList[i].itemConfigId == 80021) {
                        gemItems.GetGemItem(i).Icon.gameObject.SetActive(true);
                        gemItems.GetGemItem(i).LVSprite.gameObject.SetActive(true);
                        gemItems.GetGemItem(i).Icon.spriteName = "BloodGem";
                        gemDetailItems.GetGemDetailItem(i).Icon.gameObject.SetActive(true);
                        gemDetailItems.GetGemDetailItem(i).Icon.spriteName = "BloodGem";
                    }
                }
                HideGem(petEquipmentDto.mosaicItemList.Count);
            }
        }
    }
    /// <summary>
    /// 隐藏信息
    /// </summary>
    /// <param name="index"></param>
    private void HideGem(int index) {
        for (int i = index; i < 4; i++) {
            gemItems.GetGemItem(i).Icon.gameObject.SetActive(false);
            gemItems.GetGemItem(i).LVSprite.gameObject.SetActive(false);
            gemDetailItems.GetGemDetailItem(i).Icon.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Needs open holes, a chosen hole and a gem stored in m_equipStrDat.gemID by
    /// PetEquipList.OnClick. A missing gem shows tip 1028; a failed hole check only logs an error.
    /// </summary>
    public void InlaidGem() {
        if (m_holeCount != 0 && m_iSelectHoleIndex != 0) {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.gemID != null) {
                InlaidRequest();
                
            }
            else {
                Debug.Log("select gem is null");
                gameGlobal.g_tipOneButtom.ShowById(1028);
            }
        }
        else {
            Debug.LogError("hole is 0, or m_iSelectHoleIndex == 0");
        }
    }
    /// <summary>
    /// InlaidRequest
    /// </summary>
    private void InlaidRequest() {
        Dictionary<string, object> param = new Dictionary<string,object>();
        param["petId"]= AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id;
        param["equipmentId"]= m_sEquiment.id;
        param["seat"] = m_iSelectHoleIndex;
        param["itemId"] =AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.gemID.id;
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_EQUIPEMNT_MOSAIC, param);
        
    
    }
    /// <summary>
    /// Looks up the item by config id. If the item has a buff, the buff's name is returned;
    /// otherwise detalType 8001 to 8014 chooses a stat label and the field appended after the NGUI
    /// green color tag. For example, type 8001 with attack 50 gives the label followed by
    /// "[00ff00]+50". Any other type returns an empty string. The lookup is also kept in the data
    /// field.
    /// </summary>
    public string GetGemVaule(int GemID) {
        string Values = string.Empty;
        data = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(GemID, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
        // -1 marks an item with no buff.
        if (data.buffer != -1) {
            BuffMoudleData buffdata = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(data.buffer, common.CsvType.CSV_TYPE_BUFF) as BuffMoudleData;
            Values = buffdata.name;
            return Values;
        }
        switch (data.detalType) {
            case 8001:
                Values = "攻击    [00ff00]+" + data.attack;
                return Values;

            case 8002:
                Values = "气血    [00ff00]+" + data.blood;
                return Values;

            case 8003:
                 Values = "命中    [00ff00]+" + data.isBind;
                 return Values;

            case 8004:
                Values = "暴击    [00ff00]+" + data.heavy;
                return Values;
            case 8005:
             Values = "闪避    [00ff00]+" + data.dodge;
                return Values;

            case 8006:
                  Values = "水属    [00ff00]+" + data.water;
                return Values;
            case 8007:
                 Values = "火属    [00ff00]+" + data.fire;
                return Values;
            case 8008:
                 Values = "地属    [00ff00]+" + data.land;
                return Values;
            case 8009:
                 Values = "暗属    [00ff00]+" + data.dark;
                return Values;
            case 8010:
                 Values = "光属    [00ff00]+" + data.light;
                return Values;
            case 8011:
                 Values = "减伤    [00ff00]+" + data.blood;
                return Values;
            case 8012:
                 Values = "增加伤害    [00ff00]+" + data.blood;
                return Values;
            case 8013:
                 Values = "复活加血    [00ff00]+" + data.blood;
                return Values;
            case 8014:
                 Values = "气血    [00ff00]+" + data.blood;
                 return Values;
        }
        return Values;
    }
}
/// <summary>
/// One hole icon in the small gem row. The constructor adds a 45 by 45 trigger BoxCollider so the
/// slot can receive clicks, and the icon starts hidden.
/// </summary>
public class GemItem
{
    public UISprite Background;
    public UISprite Icon;
    public UISprite LVSprite;
    public BoxCollider Box;
    public GemItem(Transform parent)
    {
        Background = parent.FindChild("Background").GetComponent<UISprite>();
        Icon = parent.FindChild("Icon").GetComponent<UISprite>();
        Box = parent.gameObject.AddComponent<BoxCollider>();
        Box.isTrigger = true;
        Box.size = new Vector3(45, 45, 0);
        Icon.gameObject.SetActive(false);
    }
}
/// <summary>
/// One slot in the detail row. It switches between three display states: NoEquipButHole,
/// NoOpenEquip and SetEquipInfo.
/// </summary>
public class GemDetailItem
{
    public GemItem GemItem;
    public UILabel dodgeLabel;
    public UISprite Icon;
    public UISprite Null;
    public UIToggle IconButtom;
    public UILabel Mid;
    public UILabel noequip;
    public GemDetailItem(Transform parent)
    {
        Mid = parent.FindChild("mid").GetComponent<UILabel>();
        dodgeLabel = parent.FindChild("dodge").GetComponent<UILabel>();
        Icon = parent.FindChild("Icon").GetComponent<UISprite>();
        // Adds a UIToggle when IconButtom has none, so the later Set and enabled calls have a
        // component to act on.
        IconButtom = parent.FindChild("IconButtom").GetComponent<UIToggle>();
        if (IconButtom == null)
            IconButtom = parent.FindChild("IconButtom").gameObject.AddComponent<UIToggle>();
        Null = parent.FindChild("Null").GetComponent<UISprite>();
        noequip = parent.FindChild("noequip").GetComponent<UILabel>();
        // The labels and the icon start hidden until one of the state methods runs.
        dodgeLabel.gameObject.SetActive(false);
        Icon.gameObject.SetActive(false);
        Mid.gameObject.SetActive(false);
        noequip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Open but empty hole: the toggle is unchecked and enabled, the noequip label is shown, and
    /// the Null sprite and Mid label are hidden.
    /// </summary>
    public void NoEquipButHole() {
        IconButtom.Set(false);
        Icon.gameObject.SetActive(false);
        dodgeLabel.gameObject.SetActive(false);
        IconButtom.enabled = true;
        Null.gameObject.SetActive(false);
        Mid.gameObject.SetActive(false);
        noequip.gameObject.SetActive(true);
    }

    /// <summary>
    /// Locked hole: the toggle component is disabled, and the Null sprite and Mid label are shown.
    /// </summary>
    public void NoOpenEquip() {
        IconButtom.Set(false);
        Icon.gameObject.SetActive(false);
        dodgeLabel.gameObject.SetActive(false);
        IconButtom.enabled = false;
        Null.gameObject.SetActive(true);
        Mid.gameObject.SetActive(true);
        noequip.gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示数据
    /// </summary>
    /// <param name="mosaic"></param>
    public void SetEquipInfo(ItemMoudleData mosaic) {
        dodgeLabel.text = gameGlobal.g_StrengthenEQP.operationType.inlaidEquipment.GetGemVaule(mosaic.ID);
        dodgeLabel.gameObject.SetActive(true);
        UIAtlas iconAtlas;
        string sprName;
        gameGlobal.g_IconData.GetData(IconType.Item, mosaic.ID, out iconAtlas,out sprName);
        Icon.atlas = iconAtlas ;
        Icon.spriteName =  sprName  ;
        Icon.gameObject.SetActive(true);
        IconButtom.enabled = true;
        Mid.gameObject.SetActive(false);
        noequip.gameObject.SetActive(false);
        // The toggle is reset to unchecked last, after the slot has been made clickable.
        IconButtom.Set(false);
    }
}
/// <summary>
/// Only looks up a Background texture; show has no body.
/// </summary>
public class SelectGem {
    private UITexture Background;
    public SelectGem(Transform parent) {
        Background = parent.FindChild("Background").GetComponent<UITexture>();
    }
    /// <summary>
    /// show
    /// </summary>
    private void show() {

    }
}
/// <summary>
/// GemItems整列
/// </summary>
public class GemItems
{
    public GemItem GemItem1;
    public GemItem GemItem2;
    public GemItem GemItem3;
    public GemItem GemItem4;
    public GemItems(Transform parent)
    {
        GemItem1 = new GemItem(parent.FindChild("GemItem1"));
        GemItem2 = new GemItem(parent.FindChild("GemItem2"));
        GemItem3 = new GemItem(parent.FindChild("GemItem3"));
        GemItem4 = new GemItem(parent.FindChild("GemItem4"));
    }
    /// <summary>
    /// 通过序号获取宝石孔
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GemItem GetGemItem(int index)
    {
        switch (index)
        {
            case 0:
                return GemItem1;


            case 1:
                return GemItem2;


            case 2:
                return GemItem3;


            case 3:
                return GemItem4;
                

           
        }
        return null;
    }
}
/// <summary>
/// GemDetailItems整列
/// </summary>
public class GemDetailItems
{
    public GemDetailItem GemDetailItem1;
    public GemDetailItem GemDetailItem2;
    public GemDetailItem GemDetailItem3;
    public GemDetailItem GemDetailItem4;
    public List<GemDetailItem> GemDetailItemList = new List<GemDetailItem>();
    public GemDetailItems(Transform parent)
    {
        GemDetailItem1 = new GemDetailItem(parent.FindChild("GemDetailItem1"));
        GemDetailItemList.Add(GemDetailItem1);
        GemDetailItem2 = new GemDetailItem(parent.FindChild("GemDetailItem2"));
        GemDetailItemList.Add(GemDetailItem2);
        GemDetailItem3 = new GemDetailItem(parent.FindChild("GemDetailItem3"));
        GemDetailItemList.Add(GemDetailItem3);
        GemDetailItem4 = new GemDetailItem(parent.FindChild("GemDetailItem4"));
        GemDetailItemList.Add(GemDetailItem4);
    }
    /// <summary>
    /// 获取装备系列
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GemDetailItem GetGemDetailItem(int index)
    {
        switch (index)
        {
            case 0:
                return GemDetailItem1;
            

            case 1:
                return GemDetailItem2;
               

            case 2:
                return GemDetailItem3;
               

            case 3:
                return GemDetailItem4;
               
        }
        return null;
    }
}
/// <summary>
/// Runs the base Update with true as its second argument, then sets the name label.
/// </summary>
public class EquipItemDetail : EquipmentItem
{
    private UILabel Name;

    private int nextHole;
    public EquipItemDetail(Transform parent)
        : base(parent)
    {
        Name = parent.FindChild("Name").GetComponent<UILabel>();
    }
    public void Update(PetEquipmentDto petEquipmentDto) {
        Update(petEquipmentDto, true);
        Name.text = petEquipmentDto.itemName;
        Debug.Log(nextHole);
    }
}
/// <summary>
/// Builds the scrollable list of bag gems. EquipInit fills m_gemList and m_ipetGemCount, and each
/// entry object is named "gemItem" plus its index so that OnClick can find the matching ItemDto.
/// </summary>
public class PetEquipList {
    private List<Transform> genList = new List<Transform>();
    public List<ItemDto> m_gemList = new List<ItemDto>();
    public ItemDto SelectIndex;
    public int m_ipetGemCount = 0;
    public int m_iSelectGemIndex;
    public bool isSelect;
    private Transform parent;
    public PetEquipList(Transform parent ) {
        this.parent = parent;
    }
    /// <summary>
    /// EquipInit
    /// </summary>
    public  void EquipInit() {
        List<ItemDto> itemDtoList = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList;
        if (m_gemList.Count != 0) {
            m_gemList.Clear();
            m_ipetGemCount = 0;
        }
        for (int i = 0; i < itemDtoList.Count; i++)  {
            if (itemDtoList[i].type ==8) {
                if(AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i]==null)
                {
                    Debug.Log("data is null");
                    continue;
                }
                ItemDto playerItemDto = itemDtoList[i];
                m_gemList.Add(playerItemDto);
                m_ipetGemCount++;
            }
        }
        isSelect = false;
        Debug.Log(m_ipetGemCount);
    }
    /// <summary>
    /// Uses the same filter for any given type but returns a new list and leaves the fields
    /// unchanged.
    /// </summary>
    public List<ItemDto> EquiptInit(int type) {
        List<ItemDto> list = new List<ItemDto>(); 
        List<ItemDto> itemDtoList = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList;
        for (int i = 0; i < itemDtoList.Count; i++) {
            if (itemDtoList[i].type ==type) {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i] == null) {
                    Debug.Log("data is null");
                    continue;
                }
                ItemDto playerItemDto = itemDtoList[i];
                list.Add(playerItemDto);
            }
        }
        return list;
    }
    /// <summary>
    /// show
    /// </summary>
    public void show() {
    }
    
    
    /// <summary>
    /// DestroyItem
    /// </summary>
    /// <param name="index"></param>
    private void DestroyItem(int index)
    {
    }
    /// <summary>
    /// GetEquipKuangList
    /// </summary>
    private void GetEquipKuangList()
    {
        if (parent == null)
        {

            Debug.LogError("this. parent = null");
            return;
        }
        EquipInit();
        Transform itemObj = parent.FindChild("gemItems");

        itemObj.gameObject.SetActive(true);
        CommonFunction.DestorChildren(parent, itemObj);
        // Scrolling is turned on here and turned off again below when placeholder entries are
        // added.
        parent.parent.GetComponent<UIScrollView>().enabled = true;
        for (int i = 0; i < m_ipetGemCount; i++)
        {
            Transform item = Object.Instantiate(itemObj) as Transform;

            item.parent = itemObj.parent;
            item.localScale = itemObj.localScale;
            item.name = "gemItem" + i;
            // Toggle group 3 makes the entries act as one radio group, so only one can be checked
            // at a time.
            item.GetComponent<UIToggle>().group = 3;
            
            ItemDto gem = m_gemList[i];
            UISprite equipImage = item.FindChild("equipImage").GetComponent<UISprite>();
            equipImage.transform.localPosition = new Vector3(equipImage.transform.localPosition.x, equipImage.transform.localPosition.y, -2.09f);
            string sprName;
            UIAtlas iconAtlas;
            gameGlobal.g_IconData.GetData(IconType.Item, gem.itemconfigId, out iconAtlas,out sprName);
            equipImage.atlas = iconAtlas ;
            equipImage.spriteName = sprName ;
            equipImage.gameObject.SetActive(true);

            Transform tempTransform = item.FindChild("equipLv");
            equipImage.gameObject.SetActive(true);

            tempTransform.GetComponent<UILabel>().text = "Lv" + gem.quality;

            UILabel tempUILabel = item.FindChild("Checkbox/Label").gameObject.GetComponent<UILabel>();
            tempUILabel.depth = 21;
            tempUILabel.text = gem.count.ToString();

            UILabel label = item.FindChild("Attr").GetComponent<UILabel>();
            label.text = gameGlobal.g_StrengthenEQP.operationType.inlaidEquipment.GetGemVaule(gem.itemconfigId);

            // Only real gem entries get a click listener.
            UIEventListener.Get(item.gameObject).onClick += OnClick;

            item.gameObject.SetActive(true);
            genList.Add(item);
        }

        // Pads the list to 3 entries with placeholders that show no image, stat or count and have
        // no click listener; scrolling is then disabled. For example, 1 gem gives gemItem0 plus
        // placeholders gemItem1 and gemItem2. Placeholders are not added to genList.
        if (m_ipetGemCount < 3)
        {
            for (int i = m_ipetGemCount; i < 3; i++)
            {
                Transform item = Object.Instantiate(itemObj) as Transform;
                item.parent = itemObj.parent;
                item.localScale = itemObj.localScale;
                item.name = "gemItem" + i;
                item.GetComponent<UIToggle>().group = 3;
                item.FindChild("equipImage").gameObject.SetActive(false);
                item.FindChild("Attr").gameObject.SetActive(false);
                item.FindChild("Checkbox/Label").gameObject.SetActive(false);
                parent.parent.GetComponent<UIScrollView>().enabled = false;
            }
        }
        // The grid repositions its children before the template is hidden; clones made while the
        // template was active start out active.
        parent.GetComponent<UIGrid>().repositionNow = true;
        itemObj.gameObject.SetActive(false);
    }
    /// <summary>
    /// Update
    /// </summary>
    public void Update()
    {
        GetEquipKuangList();

    }
    /// <summary>
    /// OnClick
    /// </summary>
    /// <param name="go"></param>
    private void OnClick(GameObject go) {
        int temp = int.Parse(go.transform.name.Remove(0, 7));
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
        if (m_gemList.Count < temp)
        {
            Debug.Log("gem is null");
            return;
        }
        ItemDto gem = m_gemList[temp];
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.gemID = gem;
    }
}
