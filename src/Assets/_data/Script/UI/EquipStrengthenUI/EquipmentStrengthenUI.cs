/*
 * Runs the equipment-strengthening screen: it lists the pets, tracks which of the current pet's
 * equipment slots is selected, shows the player's currencies, and applies server updates to the
 * shared game data before redrawing. EquipmentStrengthenUI builds the screen in Init and fills it
 * in show. It passes equipment and pack changes to EuqipmentGrid, which draws the four slots, and
 * to OperationType, which drives the strengthening panels. Selection is not kept in these objects
 * but in the GameDataCenter singleton (curSelectPet, m_equipStrDat) and in
 * gameGlobal.g_StrengthenEQP, so most methods assume a pet is selected and this screen is the
 * registered global instance. PopUpEquipment is a small stat popup that fills its labels from one
 * equipment DTO and then shows itself.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MGResouce;
using GameLogical;
using GameLogical.GameEnitity;
using common;
using GameLogical.Guide;
using GameMessgeHandle;
using MuscClip;


/// <summary>
/// Screen controller on the UIBass lifecycle. LoadObject or LoadChildObj leads to Init, Init ends
/// in show, and hide animates the panel out before the private Hide unloads the bundle.
/// </summary>
public class EquipmentStrengthenUI : UIBass 
{
    Transform petInfoBtn;
    Transform equipInfoBtn;

    public OperationType operationType;
    EuqipmentGrid euqipmentGrid;
    public NormalTransformSTR normalTransformSTR;
    public UITable petlistTable;
    Transform title;
    Transform Bottom;
    public Transform curObj;
    public bool isEnterPetinfo = false;
    /// <summary>
    /// Counts the child objects passed to LoadChildObj; Init runs only when this reaches exactly 2.
    /// </summary>
    int LoadNum = 0;
    /// <summary>
    /// Deactivates the object before the base load. It creates m_objList if the base did not, so
    /// LoadChildObj can add to it, and then runs Init, which also calls show.
    /// </summary>
    public override void LoadObject()
    {
        gameObject.SetActive(false);
        base.LoadObject();

        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        Init();

    }

    /// <summary>
    /// Stores each loaded child under its name. On the second delivery it stores the child and then
    /// initialises; a third or later delivery only stores.
    /// </summary>
    public void LoadChildObj(object ob)
    {
        LoadNum++;

        if (LoadNum == 2)
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
            Init();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        }
    }

    /// <summary>
    /// Finds children by fixed paths under NGUIPixelFix and ViewPet, so renaming any node in the
    /// prefab breaks these lookups. The grid and OperationType are built here, before show uses
    /// them.
    /// </summary>
    public void Init()
    {
        equipUiData = new EquipMentUIData(transform.FindChild("NGUIPixelFix"));
        // The close and navigation buttons share OnClick, which chooses its action by the clicked
        // object's name.
        UIEventListener.Get(equipUiData.closeButton).onClick += (GameObject) => { OnClick(GameObject); };

        petInfoBtn = transform.FindChild("NGUIPixelFix/bottom/BtnPetInfo");
        equipInfoBtn = transform.FindChild("NGUIPixelFix/parent/BtnEquipInfo");

        euqipmentGrid = new EuqipmentGrid(transform.FindChild("NGUIPixelFix/parent/EuqipmentGrid"));
   
        petlistTable = transform.FindChild("ViewPet/Panel/Grid").GetComponent<UITable>();

        Transform operationTypebuttons = transform.FindChild("NGUIPixelFix/OperationTypeButtons");
        // The bottom Button opens the pet sort panel through SortClick.
        Transform Batton = transform.FindChild("NGUIPixelFix/bottom/Button");
        UIEventListener.Get(Batton.gameObject).onClick += (GameObject) =>
        {
            SortClick(GameObject); 
        };

        operationType = new OperationType(operationTypebuttons);
        title = transform.FindChild("NGUIPixelFix/moneyOBj"); 
        Bottom = transform.FindChild("NGUIPixelFix/bottom");



        // Both info buttons share ChatInfo, which tells them apart by the names BtnPetInfo and
        // BtnEquipInfo.
        UIEventListener.Get(petInfoBtn.gameObject).onClick += (GameObject) =>
        {
            ChatInfo(GameObject);
        };
        UIEventListener.Get(equipInfoBtn.gameObject).onClick += (GameObject) =>
        {
            ChatInfo(GameObject);
        };
        show();
    }

    /// <summary>
    /// Rebuilds the pet list: it clears the table and creates one CommonPetItem per DTO. Each entry
    /// stores the pet id in SelectPetOKButton.m_Index and joins UIToggle group 1, so NGUI keeps at
    /// most one entry checked. The entry of the current pet starts checked and gets the choice
    /// effect.
    /// </summary>
    private void CreatePetList(List<PetBaseInfoDto> petList)
    {
        if (petlistTable == null)
        {
            Debug.LogError("equipment data is null");
            return;
        }
        Transform parent = petlistTable.transform;
        GameObject originalEquipmentItem = gameGlobal.g_IconData.CommonPetItem as GameObject;
        // Clearing first keeps a re-sorted list from piling up on top of the old entries.
        CommonFunction.DestorChildren(parent);
        for (int i = 0; i < petList.Count; i++)
        {
            PetBaseInfoDto data = petList[i];
            GameObject go = GameObject.Instantiate(originalEquipmentItem) as GameObject;
   
            if (go.transform.GetComponent<SelectPetOKButton>() == null)
            {
                go.AddComponent<SelectPetOKButton>();
            }
            // The drag camera is found as a "Camera" child two levels above the table.
            go.GetComponent<UIDragCamera>().draggableCamera =  petlistTable.transform.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
            
       
            if (go.GetComponent<UIToggle>() == null)
            {
                go.AddComponent<UIToggle>();
            }      
            go.GetComponent<UIToggle>().group = 1;
            go.transform.GetComponent<SelectPetOKButton>().m_Index = data.id;
            go.GetComponent<UIDragCamera>().enabled = true;
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(0, 0, -3);
            go.transform.localScale = Vector3.one;

            go.transform.GetComponent<SelectPetOKButton>().m_Index = data.id;
            go.GetComponent<UIToggle>().group = 1;
            go.GetComponent<UIToggle>().startsChecked = false;
            go.SetActive(true);

            AppUtility.Singleton<GameDataCenter>.GetInstance().SetPetIconAttr(go.transform, data, true);

            go.transform.FindChild("Out/quality").gameObject.SetActive(false);
            go.transform.FindChild("Out/zhiye").gameObject.SetActive(false);
            go.transform.FindChild("Out/Evolv").gameObject.SetActive(false);
            // Short lists don't scroll. For example, with 5 pets every entry's UIDragCamera is
            // disabled, while with 7 it stays enabled from the earlier step.
            if (petList.Count <= 6) go.GetComponent<UIDragCamera>().enabled = false;


            // Matches by id, so the current pet is highlighted even when the list comes back
            // re-sorted from SortCallback.
            if (currentPetDto != null && data.id == currentPetDto.id)
            {
                go.GetComponent<UIToggle>().startsChecked = true;
                gameGlobal.g_ChoiceEffect.shows(go.transform, new Vector3(1, 1, 1));
            }
        }
        // Asks the UITable to lay out the new children.
        petlistTable.GetComponent<UITable>().repositionNow = true;
        originalEquipmentItem = null;
    }
    /// <summary>
    /// Proxies GameDataCenter.curSelectPet, so a write here changes the selection for every screen
    /// that reads that singleton.
    /// </summary>
    PetDto currentPetDto
    {
        get
        {
            return AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        }
        set
        {
            AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet = value;
        }
    }
    EquipMentUIData equipUiData;
    /// <summary>
    /// Forwards to the grid's selectIndex; OnReceiveUpdateOneItem and OnReceiveUpdateOneID read it
    /// through gameGlobal.g_StrengthenEQP.
    /// </summary>
    public int selectGridIndex
    {
        get
        {
            return euqipmentGrid.selectIndex;
        }
        set
        {
            euqipmentGrid.selectIndex = value;
        }
    }

    /// <summary>
    /// Fills the screen each time it opens: guide check, page marker, pet list, default slot,
    /// currencies, then the Strengthen tab and the first slot's highlight.
    /// </summary>
    public override void show()
    {

        MinLevelMoudleData data = (MinLevelMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(2, CsvType.CSV_TYPE_MINLEVEL);
        // Guide step 1100 advances only when the player's level equals the level in entry 2 of the
        // min-level CSV data.
        if (NewPlayerGuide.curGuide == 1100 && data.level == AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv)
        {
            GuideOneMessage message = new GuideOneMessage();
            AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(message);
        }

        if (gameGlobal.g_AchieveTips != null)
        {
            gameGlobal.g_AchieveTips.hide();
        }

        // Set before the pet list is built, so other code reading petShowPage sees the equipment
        // page from here on.
        AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.EquipPage;
        base.show();


        CreatePetList(AppUtility.Singleton<GameDataCenter>.GetInstance().PetBassList);


        if (currentPetDto != null)
        {
            int index = 0;
            // Picks the first slot with status 1. For statuses [0,1,1,0] the loop stops at index 1
            // and selects it.
            if (currentPetDto.equipmentDtoList.Count != 0)
            {
                for (; index < currentPetDto.equipmentDtoList.Count; index++)
                {
                    if (currentPetDto.equipmentDtoList[index].status == 1)
                    {
                        euqipmentGrid.selectIndex = index;
                        break;
                    }
                }

                // When no slot has status 1, index ends equal to Count (for example 2 for [0,0]).
                // selectIndex becomes -1 unless it already equalled that count.
                if (index == currentPetDto.equipmentDtoList.Count && euqipmentGrid.selectIndex != index)
                {
                    euqipmentGrid.selectIndex = -1;
                }
            }
            else
            {
                euqipmentGrid.selectIndex = -1;
            }
            // Redraws every slot from the current pet's equipment list.
            euqipmentGrid.Update();
        }
        else
        {
            Debug.LogError("select pet is null");
        }
        InitMoney();

        operationType.equipmentStrengthen.show();

        // Forces the Strengthen tab's background depth and sprite so that tab looks active.
        transform.FindChild("NGUIPixelFix/OperationTypeButtons/Strengthen/Background").GetComponent<UISprite>().depth = 5;
        transform.FindChild("NGUIPixelFix/OperationTypeButtons/Strengthen/Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";



        // Lights the Choice effect on EquipmentItem1 whatever slot selectIndex names.
        Transform eqi = transform.FindChild("NGUIPixelFix/parent/EuqipmentGrid");
        eqi.FindChild("EquipmentItem1/CommonObjectItem/Choice").gameObject.SetActive(true);
        eqi.FindChild("EquipmentItem1/CommonObjectItem/Choice/creature").GetComponent<Bass2D.Amin_2D_Ex>().sortOrder = 17;
        eqi.FindChild("EquipmentItem1/CommonObjectItem/Choice/creature").GetComponent<Bass2D.Amin_2D_Ex>().enabled =true;
        eqi.FindChild("EquipmentItem1/CommonObjectItem/Choice/creature").GetComponent<Animation>().Play("effect");
    }

    /// <summary>
    /// Copies playerData.gold into the money label and playerData.money into the Label label under
    /// moneyOBj.
    /// </summary>
    public void InitMoney()
    {
        UILabel gold = transform.FindChild("NGUIPixelFix/moneyOBj/money").GetComponent<UILabel>();
        gold.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.gold.ToString();
        UILabel money = transform.FindChild("NGUIPixelFix/moneyOBj/Label").GetComponent<UILabel>();
        money.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.money.ToString();
    }

    /// <summary>
    /// Applies a server update to the slot at m_equipStrDat.equipSelectIndex. The old DTO is read
    /// before it is overwritten so OperationType.Update can compare the old and new equipment.
    /// </summary>
    public void OnReceiveUpdateMessage(PetEquipmentDto petEquipmentDto)

    {
        PetEquipmentDto lastEquipment =
          currentPetDto.equipmentDtoList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex];
        currentPetDto.equipmentDtoList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex] = petEquipmentDto;
        euqipmentGrid.Update();
        operationType.Update(AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex, lastEquipment);
    }
    /// <summary>
    /// Replaces the first pack item with the same id, then refreshes the operation panels for the
    /// selected slot. If no id matches, nothing is replaced or refreshed.
    /// </summary>
    public void OnReceiveUpdateOneItem(ItemDto itemDto)
    {
         int itemCount = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count;
         for (int i = 0; i < itemCount; i++)
         {
             ItemDto item = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i];
             if (itemDto.id == item.id)
             {
                 AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i] = itemDto;
                 operationType.Update(gameGlobal.g_StrengthenEQP.selectGridIndex,null);
                 break;
             }
         }
    }

    /// <summary>
    /// Linear search of Table's children by SelectPetOKButton.m_Index, returning the first match or
    /// null. Every child must carry that component, or the lookup fails on null.
    /// </summary>
    public GameObject GetObjById(string id, Transform Table)
    {
        for (int i = 0; i < Table.GetChildCount(); i++)
        {
            if (id == Table.GetChild(i).GetComponent<SelectPetOKButton>().m_Index)
            {
                return Table.GetChild(i).gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// Plays the upgrade effect on the object above the selected slot's item, with the slot taken
    /// from m_equipStrDat.equipSelectIndex.
    /// </summary>
    public void UpgradeEffect(string id)
    {
        GameObject equipObj = euqipmentGrid.EquipmentItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex].parent.gameObject;
        if (equipObj != null)
        {
            UpgradeEffect1(equipObj);
        }
        else
        {
            Debug.Log("select pet is null");
        }
    }
    /// <summary>
    /// Starts the PowerUpshow animation with ButtonCallback handed in as its callback. It then puts
    /// an "upgrade-effect 1" instance at the origin of go, plays its creature "effect" clip and the
    /// strengthen sound.
    /// </summary>
    public void UpgradeEffect1(GameObject go)
    {
        GameObject po = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect 1");
        AppUtility.Singleton<LeveUp.PowerUpshow>.GetInstance().AnimationShow(ButtonCallback);
        Debug.Log(po.name);
        GameObject go1 = Instantiate(po) as GameObject;
        go1.transform.parent = go.transform; 
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localScale = new Vector3(1, 1, 1);
        go1.transform.FindChild("creature").gameObject.animation.Play("effect");
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_strengthen");
    }

    /// <summary>
    /// Notifies both the raisingDegree and the equipmentStrengthen panels.
    /// </summary>
    private void ButtonCallback()
    {
        operationType.raisingDegree.ButtonCallback();
        operationType.equipmentStrengthen.ButtonCallback();
    }

    /// <summary>
    /// Removes the first pack item whose id, as a string, equals itemDtoID. The break stops the
    /// loop right after Remove, so the shifted list is never indexed with the old count.
    /// </summary>
    public void OnReceiveUpdateOneID(string itemDtoID)
    {
        int itemCount = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count;
        for (int i = 0; i < itemCount; ++i)
        {
            ItemDto item = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i];
            if (itemDtoID == item.id.ToString())
            {
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Remove(item);
                operationType.Update(gameGlobal.g_StrengthenEQP.selectGridIndex, null);
                break;
            }
        }
    }
    /// <summary>
    /// Resets the selected slot to 0, then slides the title up to y 100 and the bottom down to y
    /// -130 over 0.2 s. The title tween's oncomplete calls Hide on this object, which finishes
    /// closing. If curObj is set, it also slides right to x 900 and this object fades from alpha 1
    /// to 0 over the same 0.2 s.
    /// </summary>
    public override void hide()
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex = 0;
        iTween.MoveTo(title.gameObject, iTween.Hash("y", 100f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "Hide"));
        iTween.MoveTo(Bottom.gameObject, iTween.Hash("y", -130f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear));
        if (curObj != null)
        {
            iTween.MoveTo(curObj.gameObject, iTween.Hash("x", 900f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear));
            TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.from = 1;
            tweenAlpha.to = 0;
            tweenAlpha.duration = 0.2f;
        }
    }

    /// <summary>
    /// Runs only at the end of the title tween: it unloads the panel bundle, then hides the base
    /// and clears the page marker.
    /// </summary>
    private void Hide()
    {
        BundleMgr.Instance.UnloadBundle("EquipmentStrengthenPanel", "EquipmentStrengthenPanel");
        base.hide();
        AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.Null;
    }

    /// <summary>
    /// ReturnButton goes to the main page or to level points, depending on BackPage. The other two
    /// buttons hide this screen and open the pet select panel or the pet detail panel, handing them
    /// this screen so they know where they came from.
    /// </summary>
    void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);

        if (go.name.Equals("ReturnButton"))
        {
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
            if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().BackPage == GameDataCenter.LevelBackPage.MainPageUI)
            {
                gameGlobal.GameMainShow();
            }
            else
            {
                gameGlobal.gLevelPoints();
            }
        }

        else if (go.name.Equals("ChoosePetButton"))
        {
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            hide();
            gameGlobal.g_petUI.selectPetUI.scrPanel = this;
            gameGlobal.g_petUI.ShowSelectPanel(true);
            PetUIComman.SelectPetFuc(true, this);
        }
        else if (go.name.Equals("ShowPetMessageButton"))
        {
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            hide();
            gameGlobal.g_petUI.petInfoUI.scrUI = this;
            gameGlobal.g_petUI.ShowPetDetail(true);
        }
    }
    /// <summary>
    /// Called after the pet changes. It redraws the grid, then records the new pet's equipment at
    /// index as the selection. index must be valid for that pet's list.
    /// </summary>
    public void UpdateInChangePet(int index)
    {
        euqipmentGrid.SetEquipGrid();
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectEquip = currentPetDto.equipmentDtoList[index];
        gameGlobal.g_StrengthenEQP.selectGridIndex = index;
    }

    /// <summary>
    /// Checks the slot's toggle, adding one if missing. It turns off the Choice effect on
    /// EquipmentItem1 to 4 and turns it on only for the chosen slot, playing its effect above the
    /// other sprites (sortOrder 17).
    /// </summary>
    public void SelectFirstEquipment(int index)
    {
        if (euqipmentGrid.EquipmentItemList[index].parent.GetComponent<UIToggle>() == null) euqipmentGrid.EquipmentItemList[index].parent.gameObject.AddComponent<UIToggle>();
        euqipmentGrid.EquipmentItemList[index].parent.GetComponent<UIToggle>().isChecked = true;
        GameObject obj = euqipmentGrid.EquipmentItemList[index].parent.gameObject; 
        Transform tr = obj.transform.parent;

        for (int i = 1; i <= 4; i++)
        {
            tr.FindChild("EquipmentItem" + i + "/CommonObjectItem/Choice").gameObject.SetActive(false); 
        }
        obj.transform.FindChild("CommonObjectItem/Choice").gameObject.SetActive(true);
        if (obj.transform.FindChild("CommonObjectItem/Choice").gameObject.activeSelf)
        {
            obj.transform.FindChild("CommonObjectItem/Choice/creature").GetComponent<Bass2D.Amin_2D_Ex>().sortOrder = 17;
            obj.transform.FindChild("CommonObjectItem/Choice/creature").GetComponent<Animation>().Play("effect");
        }
     
    }

    /// <summary>
    /// Opens the sort panel and registers SortCallback in GameDataCenter.m_callBackFun, so the
    /// sorted list comes back to CreatePetList.
    /// </summary>
    void SortClick(GameObject go)
    {

        gameGlobal.ClickEffect(go);

        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.InitSortPetPanel();
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_callBackFun = new SortPetPanelUI.CallBack(SortCallback);
    }

    private void SortCallback(List<PetBaseInfoDto> petList)
    {
        CreatePetList(petList);
    }

    /// <summary>
    /// Records this screen as the page to return to, shows pet info, and clears the flag that
    /// ChatInfo sets before sending PET_SHOW_PET.
    /// </summary>
    public void EnterPetInfo()
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().lastPageType = PetInfoUI2.LastPage.EquipStrenght;
        gameGlobal.ShowPetInfo();
        isEnterPetinfo = false;
    }

    /// <summary>
    /// BtnPetInfo needs a selected pet and sends PET_SHOW_PET with its id. BtnEquipInfo needs a
    /// selected equipment and opens the weapon tip panel. Without the selection, each shows a
    /// one-button tip and stops.
    /// </summary>
    void ChatInfo(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        if (go.name.Equals("BtnPetInfo"))
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet == null)
            {
                gameGlobal.g_tipOneButtom.Show("please select pet");
                return;
            }
            isEnterPetinfo = true;
            Dictionary<string, object> pMsg = new Dictionary<string, object>();
            pMsg["petId"] = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id;
            main.SendNetMessage(BuildingMessageRegister.PET_SHOW_PET, pMsg);
        }			     
        else if (go.name.Equals("BtnEquipInfo"))
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectEquip != null)
            {
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_WEAPON_PANEL, AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectEquip, gameGlobal.g_StrengthenEQP.petlistTable.gameObject);
                gameGlobal.g_tipPanelUI.show();
            }
            else
            {
                gameGlobal.g_tipOneButtom.Show("please select equipment");
                return;
            }
        }
    }

    /// <summary>
    /// Each frame, passes Time.deltaTime to the strengthen panel's update and then calls
    /// ExitToMainPage with this screen.
    /// </summary>
    public void Update()
    {
        operationType.equipmentStrengthen.update(Time.deltaTime);
        gameGlobal.ExitToMainPage(this);
    }
}


/// <summary>
/// Holds the four equipment slots, found under the names EquipmentItem1 to EquipmentItem4, and
/// turns clicks on them into slot indices.
/// </summary>
public class EuqipmentGrid : UIParent
{
    public EquipmentItem[] EquipmentItemList;
    /// <summary>
    /// Index of the selected slot; show sets -1 when there is no slot to select.
    /// </summary>
    public int selectIndex;

    private EquipmentItem LastChooosedItem;

    private PopUpEquipment popUpEquipment;
    /// <summary>
    /// For each of the four slots, adds a CommonObjectItem child with its BoxCollider disabled; the
    /// click handlers are attached to the slot object instead. The item panel is given depth 1.
    /// </summary>
    public EuqipmentGrid(Transform parent)
        : base(parent.gameObject)
    {
        EquipmentItemList = new EquipmentItem[4];

        for (int i = 0; i < 4; i++)
        {
            GameObject originalEquipmentItem = gameGlobal.g_IconData.CommonObjectItem;

            GameObject go = GameObject.Instantiate(originalEquipmentItem) as GameObject;
            go.name = "CommonObjectItem";
            go.transform.parent = parent.FindChild("EquipmentItem" + (i + 1));
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, 0, -1);
            go.GetComponent<BoxCollider>().enabled = false;
            EquipmentItemList[i] = new EquipmentItem(parent.FindChild("EquipmentItem" + (i + 1).ToString()));
            UIEventListener.Get(EquipmentItemList[i].parent.gameObject).onClick += (GameObject) => { OnClick(GameObject); };
            // petShowPage is read only here, at build time, so DoubleClick is wired only if the
            // pet info page was set when the grid was made.
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.PetInfo)
            {
                UIEventListener.Get(EquipmentItemList[i].parent.gameObject).onClick += (GameObject) => { DoubleClick(GameObject); };
            }
            if (go.GetComponent<UIPanel>() == null)
            {
                go.AddComponent<UIPanel>();
            }
            go.GetComponent<UIPanel>().depth = 1;

            originalEquipmentItem = null;
        }
    }

    /// <summary>
    /// Proxies the current pet's equipment list; it needs curSelectPet to be non-null.
    /// </summary>
    List<PetEquipmentDto> equipmentDtoList
    {
        get
        {
            return AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList;
        }
        set
        {
            AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList = value;
        }
    }


    public void SetEquipGrid()
    {

        Update();
    }
    /// <summary>
    /// Always records slot 0 as the selected equipment and index, even when it is locked (status
    /// 0). A locked slot then returns without highlighting or refreshing. The pet's list must not
    /// be empty.
    /// </summary>
    public void SelectFirstEquip()
    {
        int index = 0;
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectEquip = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[0];
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex = 0;
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index].status == 0)
        {
            Debug.Log("equip is lock");
            return;
        }

        if (EquipmentItemList[index].hasItem)
        {

            EquipmentItemList[index].OnSelect();
            selectIndex = index;

            gameGlobal.g_StrengthenEQP.operationType.Update(index, null);
        }
    }
    /// <summary>
    /// The slot number comes from the object name: "EquipmentItem" is 13 characters, so
    /// "EquipmentItem3" leaves "3", which becomes index 2. The selection is stored whether or not
    /// the slot has an item, but OperationType refreshes only when it does.
    /// </summary>
    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        int index = int.Parse(go.name.Remove(0, 13))-1;
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectEquip = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index];
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex = index;
        if (EquipmentItemList[index].hasItem)
        {           
            EquipmentItemList[index].OnSelect();
            selectIndex = index;
           
            gameGlobal.g_StrengthenEQP.operationType.Update(index, null);
        }

        // Turns off the Choice effect on all four siblings and turns it on for the clicked slot,
        // including an empty one.
        Transform tr = go.transform.parent;

        for (int i = 1; i <= 4; i++)
        {
            tr.FindChild("EquipmentItem" + i + "/CommonObjectItem/Choice").gameObject.SetActive(false); 
        }
          go.transform.FindChild("CommonObjectItem/Choice").gameObject.SetActive(true);
        if( go.transform.FindChild("CommonObjectItem/Choice").gameObject.activeSelf)
        {
            go.transform.FindChild("CommonObjectItem/Choice/creature").GetComponent<Bass2D.Amin_2D_Ex>().sortOrder = 17;
            go.transform.FindChild("CommonObjectItem/Choice/creature").GetComponent<Animation>().Play("effect");
        }
    }

    /// <summary>
    /// Uses the same name-to-index parsing as OnClick. Locked slots (status 0) are ignored; a
    /// filled slot becomes selected and opens the weapon tip panel for that equipment.
    /// </summary>
    private void DoubleClick(GameObject go)
    {
        int index = int.Parse(go.name.Remove(0, 13))-1;
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index].status==0)
        {
            Debug.Log("equip is lock");
            return;
        }

        if (EquipmentItemList[index].hasItem)
        {
            

            GameLogical.GameEnitity.PetDto pet = GameLogical.GameDataCenter.GetInstance().curSelectPet;
            GameLogical.GameEnitity.PetEquipmentDto equip = pet.equipmentDtoList[index];


            selectIndex = index;

            gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_WEAPON_PANEL, equip, gameGlobal.g_StrengthenEQP.petlistTable.gameObject);
            gameGlobal.g_tipPanelUI.show();
       
        }
    }
    /// <summary>
    /// Draws each slot from the current pet's list: status 0 shows the no-item effect, anything
    /// else is drawn with its DTO. Slots past the list's count keep their old look. A list longer
    /// than four would run past EquipmentItemList.
    /// </summary>
    public void Update()
    {
        {
            int index = 0;
            GameLogical.GameEnitity.PetDto pet = GameLogical.GameDataCenter.GetInstance().curSelectPet;
            List<PetEquipmentDto> equipList = pet.equipmentDtoList;
            if (equipList != null)
            {
                int count = equipList.Count;
                for (index = 0; index < count; index++)
                {
                    if (equipList[index].status == 0)
                    {
                        EquipmentItemList[index].SetNoItemEffect(equipList[index]);
                    }
                    else
                    {
                        EquipmentItemList[index].SetActive(equipList[index]);
                    }
                }
      
            }
        }
    }

    /// <summary>
    /// Hides the Button of all four slots.
    /// </summary>
    public void SetHideButton()
    {
        for (int i = 0; i < 4; ++i)
        {
            EquipmentItemList[i].Button.SetActive(false);
        }
    }
}


/// <summary>
/// Popup that shows one equipment's attack, hp and spell figures next to its icon details.
/// </summary>
public class PopUpEquipment : UIParent
{
    //装备属性提示
    public UILabel AttackLabel;
    public UILabel BloodLabel;
    public UILabel MagicLabel;
    public UILabel GoldLabel;
    public GameObject ShowButton;
    public GameObject Exit;

    public EquipItemDetail equipmentItem;

    /// <summary>
    /// Finds its labels and buttons by fixed child names; Exit hides the popup.
    /// </summary>
    public PopUpEquipment(Transform parent)
        : base(parent.gameObject)
    {
        AttackLabel = parent.FindChild("AttackLabel").GetComponent<UILabel>();
        BloodLabel = parent.FindChild("BloodLabel").GetComponent<UILabel>();
        MagicLabel = parent.FindChild("MagicLabel").GetComponent<UILabel>();
        GoldLabel = parent.FindChild("GoldLabel").GetComponent<UILabel>();
        ShowButton = parent.FindChild("ShowButton").gameObject;
        Exit = parent.FindChild("Exit").gameObject;
        equipmentItem = new EquipItemDetail(parent.transform.FindChild("EquipmentItem"));

        UIEventListener.Get(Exit).onClick += (GameObject) => { OnExit(GameObject); };

    }
    /// <summary>
    /// Read-only view of GameDataCenter's current pet.
    /// </summary>
    public GameLogical.GameEnitity.PetDto curentPetDro
    {
        get
        {
            return GameLogical.GameDataCenter.GetInstance().curSelectPet;
        }
    }

    /// <summary>
    /// Each label shows a fixed prefix (attack, life, mana), then the base stat, then the sum of
    /// the strong and rank bonuses. After setting the labels and the item details it makes the
    /// popup visible.
    /// </summary>
    public void Update(PetEquipmentDto petEquipmentDto)
    {
        AttackLabel.text = "攻击：    " + petEquipmentDto.attack.ToString() + (petEquipmentDto.strongAttack + petEquipmentDto.rankAttack).ToString();
        BloodLabel.text = "生命：    " + petEquipmentDto.hp.ToString() + (petEquipmentDto.strongHp + petEquipmentDto.rankHp).ToString();
        MagicLabel.text = "法力：    " + petEquipmentDto.spell.ToString() + (petEquipmentDto.strongSpell + petEquipmentDto.rankSpell).ToString();

        equipmentItem.Update(petEquipmentDto);


        SetActive(true);
    }

    /// <summary>
    /// Only hides the popup; no data is cleared, so the next Update overwrites the labels.
    /// </summary>
    private void OnExit(GameObject go)
    {
        SetActive(false);
    }
}
