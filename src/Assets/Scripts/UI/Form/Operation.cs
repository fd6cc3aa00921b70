/*
 * Drives an equipment operation panel with three tabs: strengthen, raise quality ("RaiseDegree")
 * and inlay ("Inliad"), each a button paired with a sprite and a content panel. OperationType
 * builds all three panels, grays out tabs whose minimum-level record is above the player's level,
 * and starts on Strengthen. Tab clicks pass through OperationTypeButtonsOnClick, which re-checks
 * the level gate, sets strengthType, and swaps the active tab through OnLeave and then OnSelect.
 * OnSelect ends in Update, which uses strengthType to decide which panel receives the selected
 * equipment. RaisingDegree and its helper classes show current against next-quality stats and
 * material costs, and send the quality upgrade request.
 */
using System.Collections.Generic;
using MuscClip;
using UnityEngine;



/// <summary>
/// Holds the three tab buttons and their panels; currentChoosedBTN and strengthType together record
/// the active tab, and both change only after a tab click passes its level check.
/// </summary>
public class OperationType:UIParent
{

    public InlaidEquipment inlaidEquipment;
    public RaisingDegree raisingDegree;
    public EquipmentStrengthen equipmentStrengthen;
    /// <summary>
    /// OnLeave is called on this before a new tab is selected, so it must always hold one of the
    /// three buttons that FindByName recognises.
    /// </summary>
    public GameObject currentChoosedBTN;
    private UISprite InliadSprite;
    private UISprite RaiseDegreeSprite;
    private UISprite StrengthenSprite;
    private GameObject Strengthen;
    private GameObject RaiseDegree;
    private GameObject Inliad;
    /// <summary>
    /// The constructor leaves this at the enum's default value; it is set only when a tab click
    /// passes the level check.
    /// </summary>
    public EquipMentStrengthType strengthType;
 
    /// <summary>
    /// parent holds the three tab buttons; the content panels are looked up one level higher under
    /// "parent/...".
    /// </summary>
    public OperationType(Transform parent):base(parent.gameObject)
    {
        Inliad = parent.FindChild("Inliad").gameObject;
        RaiseDegree = parent.FindChild("RaiseDegree").gameObject;
        Strengthen = parent.FindChild("Strengthen").gameObject;
        InliadSprite = Inliad.transform.FindChild("Background").GetComponent<UISprite>();
        RaiseDegreeSprite = RaiseDegree.transform.FindChild("Background").GetComponent<UISprite>();
        StrengthenSprite = Strengthen.transform.FindChild("Background").GetComponent<UISprite>();
        // Reads the minimum-level record with key 12 for the raise tab; the gray tint is visual
        // only, so the click handler repeats the same check before allowing the tab.
        GameLogical.MinLevelMoudleData raiseDegreeMinLevelData = (GameLogical.MinLevelMoudleData)common.fileMgr.GetInstance().GetData(12, common.CsvType.CSV_TYPE_MINLEVEL);
        if (GameLogical.GameDataCenter.GetInstance().playerData.lv < raiseDegreeMinLevelData.level)
        {
            RaiseDegreeSprite.color = Color.gray;
        }
        GameLogical.MinLevelMoudleData inlaidMinLevelData = (GameLogical.MinLevelMoudleData)common.fileMgr.GetInstance().GetData(17, common.CsvType.CSV_TYPE_MINLEVEL);
        if (GameLogical.GameDataCenter.GetInstance().playerData.lv < inlaidMinLevelData.level)
        {
            InliadSprite.color = Color.gray;
        }	
        UIEventListener.Get(Inliad).onClick += OperationTypeButtonsOnClick;
        UIEventListener.Get(RaiseDegree).onClick += OperationTypeButtonsOnClick;
        UIEventListener.Get(Strengthen).onClick += OperationTypeButtonsOnClick;
        // Matches the panel states set below, where only the strengthen panel starts active.
        currentChoosedBTN = Strengthen;
        inlaidEquipment = new InlaidEquipment(parent.parent.FindChild("parent/InlaidEquipment"));
        raisingDegree = new RaisingDegree(parent.parent.FindChild("parent/RaisingDegree"));
        equipmentStrengthen = new EquipmentStrengthen(parent.parent.FindChild("parent/EquipmentStrengthen"));
        equipmentStrengthen.SetActive(true);
        inlaidEquipment.SetActive(false);
        raisingDegree.SetActive(false);
    }

    /// <summary>
    /// For a locked tab, the clicked toggle is switched back off, the previously visible tab's
    /// toggle is switched back on, a tip shows the required level followed by the text from
    /// GetStr(152), and the method returns without touching strengthType or currentChoosedBTN.
    /// </summary>
    private void OperationTypeButtonsOnClick(GameObject go)
    {
        //播放声音
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("Strengthen"))
        {
            strengthType = EquipMentStrengthType.STRENGTH;
        }
        else if (go.name.Equals("RaiseDegree"))
        {
            GameLogical.MinLevelMoudleData raiseDegreeMinLevelData = (GameLogical.MinLevelMoudleData)common.fileMgr.GetInstance().GetData(12, common.CsvType.CSV_TYPE_MINLEVEL);
            if (GameLogical.GameDataCenter.GetInstance().playerData.lv < raiseDegreeMinLevelData.level)
            {
                go.GetComponent<UIToggle>().value = false;
                // Only the Strengthen toggle is restored here, and only when the strengthen panel
                // is the one showing.
                if (equipmentStrengthen.parentObj.gameObject.activeSelf)
                {
                    Strengthen.GetComponent<UIToggle>().value = true;
                }
                gameGlobal.g_tipOneButtom.Show(raiseDegreeMinLevelData.level + gameGlobal.GetStr(152));
                return;
            }
            strengthType = EquipMentStrengthType.RAISINGUP;
        }
        else if (go.name.Equals("Inliad"))
        {

            GameLogical.MinLevelMoudleData inlaidMinLevelData = (GameLogical.MinLevelMoudleData)common.fileMgr.GetInstance().GetData(17, common.CsvType.CSV_TYPE_MINLEVEL);
            if (GameLogical.GameDataCenter.GetInstance().playerData.lv < inlaidMinLevelData.level)
            {
                go.GetComponent<UIToggle>().value = false;
                // Checks the raise panel first, then the strengthen panel, so the toggle of
                // whichever panel is showing gets re-checked.
                if (raisingDegree.mytransform.gameObject.activeSelf)
                {
                    RaiseDegree.GetComponent<UIToggle>().value = true;
                }
                else if (equipmentStrengthen.parentObj.gameObject.activeSelf)
                {
                    Strengthen.GetComponent<UIToggle>().value = true;
                }
                gameGlobal.g_tipOneButtom.Show(inlaidMinLevelData.level + gameGlobal.GetStr(152));
                return;
            }
            strengthType = EquipMentStrengthType.INLAID;
        }
        // Re-clicking the active tab skips OnLeave and OnSelect, so the panel is not refreshed,
        // but SetPageClick still runs.
        if (go != currentChoosedBTN)
        {
            OnLeave(currentChoosedBTN);
            OnSelect(go);
            currentChoosedBTN = go;
        }
        CommonFunction.SetPageClick(go.name,Strengthen,Inliad,RaiseDegree);
    }

    /// <summary>
    /// Runs the normal click path for Strengthen, then forces the toggle states. A UIToggle is
    /// added wherever one is missing, so the isChecked assignments always find a component.
    /// </summary>
    public void SelectStrength()
    {
        OperationTypeButtonsOnClick(Strengthen);
        if (Strengthen.GetComponent<UIToggle>() == null)
        {
            Strengthen.AddComponent<UIToggle>();
        }
        Strengthen.GetComponent<UIToggle>().isChecked = true;
        if (RaiseDegree.GetComponent<UIToggle>() == null)
        {
            RaiseDegree.AddComponent<UIToggle>();
        }
        RaiseDegree.GetComponent<UIToggle>().isChecked = false;
        if (Inliad.GetComponent<UIToggle>() == null)
        {
            Inliad.AddComponent<UIToggle>();
        }
        Inliad.GetComponent<UIToggle>().isChecked = false;
    }
    /// <summary>
    /// Shows the tab's panel, and moves the tab background to depth 7 with the chosen sprite;
    /// OnLeave later sets these back to 0 and "UI_biaoqian_001". It ends by refreshing the new
    /// panel through Update, using the grid index currently selected.
    /// </summary>
    public void OnSelect(GameObject go)
    {
        UIParent referencePanel;
        UISprite sprite = FindByName(go.name,out referencePanel);
        sprite.spriteName = sprite.spriteName + "Choosed";
        referencePanel.show();
        go.transform.FindChild("Background").GetComponent<UISprite>().depth = 7;
        go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
        // Passing null for oldEquip means the strengthen panel gets no previous equipment to
        // compare against.
        Update(gameGlobal.g_StrengthenEQP.selectGridIndex,null);
    }
    public void OnLeave(GameObject go)
    {
        UIParent referencePanel;
        UISprite sprite = FindByName(go.name,out referencePanel);
        sprite.spriteName = go.name;
        referencePanel.hide();
        go.transform.FindChild("Background").GetComponent<UISprite>().depth = 0;
        go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
    }
    /// <summary>
    /// Maps a button name to its background sprite and content panel; any other name logs an error
    /// and returns null with a null panel.
    /// </summary>
    private UISprite FindByName(string name,out UIParent referencePanel)
    {
        if (name == "Inliad")
        {
            referencePanel = inlaidEquipment;
            return InliadSprite;
        }
        if (name == "RaiseDegree")
        {
            referencePanel = raisingDegree;
            return RaiseDegreeSprite;
        }
        if (name == "Strengthen")
        {
            referencePanel = equipmentStrengthen;
            return StrengthenSprite;
        }
        referencePanel = null;
        Debug.LogError("can't find it");
        return null;
    }

    /// <summary>
    /// 更改网格的select
    /// </summary>
    /// <param name="index"></param>
    /// <param name="oldEquip">强化的旧装备</param>
    public void Update(int index,GameLogical.GameEnitity.PetEquipmentDto oldEquip)
    {
        // The index is stored before any early return, so the data center keeps the selection even
        // when the pet-info path or the -1 check skips the panel refresh.
        GameLogical.GameDataCenter.GetInstance().m_equipStrDat.equipSelectIndex = index;
        GameLogical.GameEnitity.PetDto pet = GameLogical.GameDataCenter.GetInstance().curSelectPet;
        // While isEnterPetinfo is set, control passes to EnterPetInfo and no panel is refreshed.
        if (gameGlobal.g_StrengthenEQP.isEnterPetinfo)
        {
            gameGlobal.g_StrengthenEQP.EnterPetInfo();
            return;
        }
        // An index of -1 or no current pet leaves every panel unchanged. Example: strengthType
        // RAISINGUP with index 2 sends equipmentDtoList[2] to raisingDegree.Update.
        if (pet != null && index != -1)
        {
            GameLogical.GameEnitity.PetEquipmentDto equipment = pet.equipmentDtoList[index];
            if (strengthType == EquipMentStrengthType.RAISINGUP)
            {
                raisingDegree.Update(equipment);
                // The guide receives a message only when it is at this exact step; the same
                // pattern applies to the inlay branch below.
                if (NewPlayerGuide.curGuide == 1602)
                {
                    GameLogical.Guide.GuideOneMessage guideMessage = new GameLogical.Guide.GuideOneMessage();
                    NewPlayerGuide.GetInstance().OnMessage(guideMessage);
                }
            }
            else if (strengthType == EquipMentStrengthType.INLAID)
            {
                inlaidEquipment.Update(equipment);
                if (NewPlayerGuide.curGuide == 2102)
                {
                    GameLogical.Guide.GuideOneMessage guideMessage = new GameLogical.Guide.GuideOneMessage();
                    NewPlayerGuide.GetInstance().OnMessage(guideMessage);
                }
            }
            else if (strengthType == EquipMentStrengthType.STRENGTH)
            {
                equipmentStrengthen.Update(equipment,oldEquip);
            }
            // Runs after the panel refresh for every tab type, passing the same grid index.
            gameGlobal.g_StrengthenEQP.UpdateInChangePet(index);
            gameGlobal.g_StrengthenEQP.SelectFirstEquipment(index);
        }
    }
}       

/// <summary>
/// The base class receives the panel's parent, while mytransform keeps the panel itself; show and
/// hide switch both.
/// </summary>
public class RaisingDegree:UIParent
{
    private EquipItemDetail equipItemDetail;
    private RaisingDegreeItem beforeRasingDegreeItem;
    private RaisingDegreeItem afterRasingDegreeItem;
    private NeededMaterials neededMaterials;
    public RaisingResult raisingResult;
    public Transform mytransform;
    public RaisingDegree(Transform parent):base(parent.parent.gameObject) 
    {
        mytransform = parent;
        beforeRasingDegreeItem = new RaisingDegreeItem(parent.FindChild("RaisingDegreeItem1"));
        afterRasingDegreeItem = new RaisingDegreeItem(parent.FindChild("RaisingDegreeItem2"));
        UIEventListener.Get(parent.FindChild("RaisingButton").gameObject).onClick += OnClick;
        raisingResult = new RaisingResult(parent.FindChild("RaisingDegreeItem3"));
    }

    public override void show()
    {
        base.show();
        mytransform.gameObject.SetActive(true);
    }
    public override void hide()
    {
        base.hide();
        mytransform.gameObject.SetActive(false);
    }
    /// <summary>
    /// Fills the current-quality column, then the next-quality column, then the material and gold
    /// cost from the same equipment.
    /// </summary>
    public void Update(GameLogical.GameEnitity.PetEquipmentDto petEquipmentDto)
    {
        beforeRasingDegreeItem.Update(petEquipmentDto, true);
        afterRasingDegreeItem.Update(petEquipmentDto, false);
        raisingResult.Update(petEquipmentDto);
    }

    public void Clear()
    {
        
    }
    /// <summary>
    /// Builds the upgrade request from the pet id in m_equipStrDat.selectedPet and the id of the
    /// equipment at selectGridIndex in curSelectPet.
    /// </summary>
    private void OnClick(GameObject go)
    {
        //播放声音
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BlueSound);
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("RaisingButton"))
        {
            Dictionary<string, System.Object> dictories = new Dictionary<string, System.Object>();
            dictories.Add("petId", GameLogical.GameDataCenter.GetInstance().m_equipStrDat.selectedPet.id);
            string equipmentId = GameLogical.GameDataCenter.GetInstance().curSelectPet.equipmentDtoList[gameGlobal.g_StrengthenEQP.selectGridIndex].id;
            dictories.Add("equipmentId", equipmentId);
            main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_UPGRADEEQUIPMENT_QUALITY,dictories);
            // Disabling the collider blocks repeat clicks; the InvokeAction is given
            // ButtonCallback with a time of 2, and that callback re-enables the collider.
            go.GetComponent<BoxCollider>().enabled = false;
            go.AddComponent<InvokeAction>().SetTime(2, ButtonCallback);
        }
    }

    /// <summary>
    /// Re-enables the raise button and removes the InvokeAction, so the next click adds a fresh one
    /// instead of stacking them.
    /// </summary>
    public void ButtonCallback()
    {
        mytransform.FindChild("RaisingButton").gameObject.GetComponent<BoxCollider>().enabled = true;
        if (mytransform.FindChild("RaisingButton").gameObject.GetComponent<InvokeAction>()!=null)
        {
            Object.Destroy(mytransform.FindChild("RaisingButton").gameObject.GetComponent<InvokeAction>());
        }
    }
}
     
/// <summary>
/// One column of the raise comparison, filled either with current values or with next-quality
/// values.
/// </summary>
public class RaisingDegreeItem
{
    private UILabel skill;
    private UILabel BloodLabel;
    private UILabel HoleLabel;
    private UILabel shanbi;
    public RaisingDegreeItem(Transform parent)
    {
        skill = parent.FindChild("skill").GetComponent<UILabel>();
        BloodLabel = parent.FindChild("BloodLabel").GetComponent<UILabel>();
        // Per the existing note, the equipment sends current totals; this raises the label's line
        // limit to 150.
        BloodLabel.maxLineCount = 150;//多加几行   装备返回当前总值。
        HoleLabel = parent.FindChild("HoleLabel").GetComponent<UILabel>();
        shanbi = parent.FindChild("shanbi").GetComponent<UILabel>();
    }

    public void Update(GameLogical.GameEnitity.PetEquipmentDto petEquipmentDto,bool isBefore)
    {
        if (isBefore)
        {
            // quality is used as a 1-based index into colorString, so quality 3 colors the current
            // name with colorString[2], and the next-quality column uses colorString[3].
            skill.text = UICommon.colorString[petEquipmentDto.quality - 1] + petEquipmentDto.itemName;
            // Totals are rank plus strengthen values; for example, rankHp 100 and strongHp 40 show
            // "140". The label named shanbi shows the attack total.
            BloodLabel.text = (petEquipmentDto.rankHp + petEquipmentDto.strongHp).ToString();
            shanbi.text = (petEquipmentDto.rankAttack + petEquipmentDto.strongAttack).ToString();
            HoleLabel.text = "(孔数:" + petEquipmentDto.hole + ")";
        }
        else
        {
            // At quality 5 or above, the next column shows only "MAX" and blanks its other labels.
            if (petEquipmentDto.quality < 5)
            {
                skill.text = UICommon.colorString[petEquipmentDto.quality] + petEquipmentDto.newItemName;
                // Next-quality totals combine the next rank values with the current strengthen
                // values.
                BloodLabel.text = (petEquipmentDto.nextRankHp + petEquipmentDto.curStrongHp).ToString();
                shanbi.text = (petEquipmentDto.nextRankAttack + petEquipmentDto.curStrongAttack).ToString();
                HoleLabel.text = "(孔数:" + petEquipmentDto.nextHole + ")";
            }
            else
            {
                
                skill.text = string.Empty;
                BloodLabel.text = "MAX";
                shanbi.text = string.Empty;
                HoleLabel.text = string.Empty;
            }
        }
    }
}

/// <summary>
/// Shows the required strengthen level, the gold cost, and the upgrade material's icon, frame, name
/// and owned/needed count.
/// </summary>
public class RaisingResult
{
    private UILabel level;
    private UILabel cost;
    private UILabel materialNum;
    private UISprite materialImage;
    private UILabel money;
    private UISprite m_border;
    private Transform parent;

    public RaisingResult(Transform parent)
    {
        this.parent = parent;
        Init();
    }
    public void Init()
    {
        level = parent.FindChild("level").GetComponent<UILabel>();
        cost = parent.FindChild("cost").GetComponent<UILabel>();
        materialNum = parent.FindChild("materialNum").GetComponent<UILabel>();
        materialImage = parent.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>();
        money = parent.FindChild("money/CostLabel").GetComponent<UILabel>();
        m_border = parent.FindChild("CommonObjectItem/Frame").GetComponent<UISprite>();
        // Hides the item's own count and the material name label; Update still writes the name
        // into the hidden label.
        parent.FindChild("CommonObjectItem/Count").gameObject.SetActive(false);
        cost.gameObject.SetActive(false);
    }

    public void Update(GameLogical.GameEnitity.PetEquipmentDto equipDto)
    {
        // Sums every pack stack whose config id matches the upgrade material, so stacks of 3 and 4
        // count as 7.
        int count = 0;
        for (int i = 0; i < GameLogical.GameDataCenter.GetInstance().playerPackDto.itemDtoList.Count; i++)
        {
            if (GameLogical.GameDataCenter.GetInstance().playerPackDto.itemDtoList[i].itemconfigId==equipDto.upgradeQualityItemId)
            {
                count += GameLogical.GameDataCenter.GetInstance().playerPackDto.itemDtoList[i].count;
            }
        }

        level.text = " Lv" + equipDto.requestStrongLv;
        money.text = equipDto.rainingDegreeGold.ToString();
        Debug.Log("raising material id is " + equipDto.upgradeQualityItemId);
        // A material id of -1 means no material is needed: the icon is hidden and the count shows
        // "0/0".
        if (equipDto.upgradeQualityItemId == -1)
        {
            Debug.Log("equip raining is not need material");
            materialImage.gameObject.SetActive(false);
            materialNum.text = "0/0";
            cost.text = string.Empty;
        }
        else
        {
            GameLogical.ItemMoudleData upItem = (GameLogical.ItemMoudleData)common.fileMgr.GetInstance().GetData(equipDto.upgradeQualityItemId, common.CsvType.CSV_TYPE_ITEM);
            UIAtlas atlas;
            string ide;
            gameGlobal.g_IconData.GetData(IconType.Item, upItem.ID, out  atlas, out ide);
            materialImage.atlas = atlas;
            materialImage.spriteName = ide;
            materialImage.gameObject.SetActive(true);

            GameLogical.GameDataCenter.GetInstance().SetQualityFrame(m_border, upItem.quality);
            cost.text = upItem.name;
            // An owned count below the required count is shown in red, for example
            // "[ff0000]7[ffffff]/10" for 7 owned and 10 needed; otherwise colorString[1] is used.
            if (count < equipDto.upgradeQualityItemCount)
            {
                materialNum.text = "[ff0000]" + count + "[ffffff]/" + equipDto.upgradeQualityItemCount;
            }
            else
            {
                materialNum.text = UICommon.colorString[1] + count + "[ffffff]/" + equipDto.upgradeQualityItemCount;
            }
        }
        
    }

}

/// <summary>
/// Holds the icon sprite and number label found under the given transform.
/// </summary>
public class MaterialItem
{
    private UISprite Icon;
    private UILabel Num;
    public MaterialItem(Transform parent)
    {
        Icon = parent.FindChild("Icon").GetComponent<UISprite>();
        Num = parent.FindChild("Num").GetComponent<UILabel>();
    }


}

/// <summary>
/// Builds four MaterialItem slots from the children MaterialItem1 to MaterialItem4.
/// </summary>
public class NeededMaterials
{
    private MaterialItem MaterialItem1;
    private MaterialItem MaterialItem2;
    private MaterialItem MaterialItem3;
    private MaterialItem MaterialItem4;

    public NeededMaterials(Transform parent)
    {

        MaterialItem1 = new MaterialItem(parent.FindChild("MaterialItem1"));
        MaterialItem2 = new MaterialItem(parent.FindChild("MaterialItem2"));
        MaterialItem3 = new MaterialItem(parent.FindChild("MaterialItem3"));
        MaterialItem4 = new MaterialItem(parent.FindChild("MaterialItem4"));
    }
    
    
    public void Update(GameLogical.GameEnitity.PetEquipmentDto petEquipmentDto)
    {
    }
}     
   
/// <summary>
/// 返回对应的列表界面
/// </summary>
public class SelectGemGoBackButton : MonoBehaviour
{
    /// <summary>
    /// 获取主页UI的ScrollPanel
    /// </summary>
    SelectPetInterface sourcePanel {
        get {
            // Casts the selection UI's scroll panel to SelectPetInterface on each read.
            return (SelectPetInterface)(gameGlobal.g_petUI.selectPetUI.scrPanel);
        }
    }

    /// <summary>
    /// 返回时显示列表面板，并隐藏选择界面
    /// </summary>
    void OnClick() {
        gameGlobal.g_petUI.selectPetUI.scrPanel.show();
        gameGlobal.g_petUI.selectPetUI.hide();
    }
}     


/// <summary>
/// A MonoBehaviour whose Start and Update hooks contain no code.
/// </summary>
public class FightAreaMsgHandle:MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
