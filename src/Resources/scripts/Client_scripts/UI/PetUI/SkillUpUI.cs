/*
 * Drives the pet screens that upgrade a skill by feeding pets and that evolve a pet by eating
 * others. SkillUpUI shows the chosen pet, its four skill slots and the chosen food pets, then
 * sends the upgrade request for the highlighted slot. PetSkillItem wraps one skill slot.
 * UpgradePetUI fills a bag table and an eat table and tracks which pet is evolved and which are
 * eaten. The small MonoBehaviour buttons pass their stored index to gameGlobal.g_petBuildingUI on
 * click, and eatPetButton turns that UI's state into the eat request. Slot objects are named by
 * their index, and that name is parsed back to find the skill.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.GameSkill;
using GameLogical.GameEnitity;
using GameLogical;
using common;
using GameMessgeHandle;

/// <summary>
/// Screen for upgrading one skill of the current pet by spending the pets the player chose through
/// the pet selection flow.
/// </summary>
public class SkillUpUI : UIBass,SelectPetInterface
{
    /// <summary>
    /// Pet shown on this screen; skill slots are built only while it is non-null.
    /// </summary>
    PetBaseInfoDto selectIndex;

    /// <summary>
    /// Pets chosen to be spent on the upgrade; their ids become eatPetIds in the request.
    /// </summary>
    List<PetBaseInfoDto> selectIndexList;

    GameObject bagPetTable;
    Transform SkillsTabel;
    Transform SkillsUpNeededPetTabel;

    NormalTransformSTR normalTransformSTR;

    GameObject petPrefabs;
    GameObject skillPrefabs;

    /// <summary>
    /// Highlighted slot, or null when no slot qualifies; the OK button does nothing while it is
    /// null.
    /// </summary>
    PetSkillItem currentSelectSkill;

    ShowSkillDetailPanel showSkillDetailPanel;
    UILabel PetNum;
    UILabel PetQuality;

    public PetBaseInfoDto selectedPet
    {
        get
        {
            return selectIndex;
        }
        set
        {
            selectIndex = value;
        }
    }

    public List<PetBaseInfoDto> selectedPets
    {
        get
        {
            return selectIndexList;
        }
        set
        {
            selectIndexList = value;
        }
    }

    // 当前被选中技能的Index
    public int currentIndex
    {
        get
        {
            if (currentSelectSkill != null)
            {
                return int.Parse(currentSelectSkill.parent.name);
            }
            else
            {
                return -1;
            }
        }
    }
    /// <summary>
    /// Config row for the selected skill, looked up by the skillConfigId of the current pet's skill
    /// at currentIndex, so a slot must be selected first.
    /// </summary>
    public SkillMoudleData currentSkillMoudleData
    {
        get
        {
            csvReader skillCsv = fileMgr.GetInstance().skillCsvData;
            List<PetSkillDto> petSkillDtoList = GameDataCenter.GetInstance().curSelectPet.skillDtoList;
            SkillMoudleData data = (SkillMoudleData)skillCsv.dataDic[petSkillDtoList[currentIndex].skillConfigId];
            return data;
        }
    }
    /// <summary>
    /// The first call finds the child objects and hooks the click handlers; the null check on
    /// normalTransformSTR keeps later calls from adding the same handlers again with +=.
    /// </summary>
    public override void show()
    {
        if (normalTransformSTR == null)
        {
            selectedPets = new List<PetBaseInfoDto>();
            normalTransformSTR = new NormalTransformSTR(transform.FindChild("NGUIPixelFix/Normal"));
            UIEventListener.Get(normalTransformSTR.ReturnButton).onClick += OnClick;
            UIEventListener.Get(normalTransformSTR.ShowPetMessageButton).onClick += OnClick;
            UIEventListener.Get(normalTransformSTR.ChoosePetButton).onClick += OnClick;
            SkillsTabel = transform.FindChild("Skills/Tabel");
            SkillsUpNeededPetTabel = transform.FindChild("SkillsUpNeededPet/Tabel");
            UIEventListener.Get(transform.FindChild("NGUIPixelFix/OKButton").gameObject).onClick += OnClick;
            UIEventListener.Get(transform.FindChild("NGUIPixelFix/ChoosePet").gameObject).onClick += OnClick;

            skillPrefabs = gameGlobal.g_rescoureMgr.GetGameObjectResource("PetSkillsItem");
            petPrefabs = gameGlobal.g_rescoureMgr.GetGameObjectResource("SelectPetItem");
            showSkillDetailPanel = new ShowSkillDetailPanel(transform.FindChild("NGUIPixelFix/ShowSkillDetailPanel"));
            PetNum = transform.FindChild("NGUIPixelFix/PetNum").GetComponent<UILabel>();
            PetQuality = transform.FindChild("NGUIPixelFix/PetQuality").GetComponent<UILabel>();
            showSkillDetailPanel.SetActive(false);
        }

        // Old slot and food items are removed before rebuilding, otherwise each show would stack
        // new items over the previous ones.
        PetUIComman.Clear(SkillsTabel);
        PetUIComman.Clear(SkillsUpNeededPetTabel);

        PetUIComman.ShowSelectedPetDetail(normalTransformSTR, (SelectPetInterface)this);

        PetUIComman.ShowSelectPet(transform.FindChild("NGUIPixelFix/Normal/ShowPetPanel"), selectedPet);

        // curSelectPet is refreshed from the selected pet's id before the skills are drawn,
        // because ShowPetSkills and every skill lookup read curSelectPet, not selectedPet; an id
        // that is not found keeps the previous curSelectPet.
        if (selectedPet != null)
        {
            var selectPet = PetUIComman.FindPetDto(selectedPet.id);
            if (selectPet != null)
            {
                GameDataCenter.GetInstance().curSelectPet = selectPet;
            }
        }

        ShowPetSkills(SkillsTabel, skillPrefabs);

        ShowSkillUpNeededPet(SkillsUpNeededPetTabel, petPrefabs);

        gameObject.SetActive(true);
    }
    /// <summary>
    /// One handler serves all buttons and tells them apart by GameObject name.
    /// </summary>
    void OnClick(GameObject go)
    {
        if (go.name.Equals("ChoosePetButton"))
        {
            // Sets the grade-up screen's isSelectGradePet flag and opens the selection list with
            // true, which differs from the ChoosePet branch's false.
            gameGlobal.g_petUI.petGradeUpUI.isSelectGradePet = true;
            gameGlobal.g_petUI.skillUpUI.hide();
            PetUIComman.SelectPetFuc(true, gameGlobal.g_petUI.skillUpUI);
        }
        else if (go.name.Equals("ReturnButton"))
        {
            gameGlobal.g_petUI.mainPetPanelUI.show();
            gameGlobal.g_petUI.skillUpUI.hide();
        }
        else if (go.name.Equals("ShowPetMessageButton"))
        {
            // Records this panel in petInfoUI.scrUI before the info panel is shown.
            gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.skillUpUI;
            gameGlobal.g_petUI.skillUpUI.hide();
            gameGlobal.g_petUI.petInfoUI.show();
        }
        else if (go.name.Equals("OKButton"))
        {
            // With no highlighted slot there is no seat to send, so nothing is sent.
            if (this.currentSelectSkill == null)
            {
                return;
            }
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("petId", GameDataCenter.GetInstance().curSelectPet.id );
            // Background is a direct child of the slot object, so its parent's name is the slot
            // index, the same value currentIndex gives.
            int j = int.Parse(this.currentSelectSkill.Background.transform.parent.name);
            // The request carries the skill's seat from the DTO, not the slot index.
            dic.Add("seat", GameDataCenter.GetInstance().curSelectPet.skillDtoList[j].seat);
            List<string> idList = new List<string>();
            foreach (PetBaseInfoDto dto in selectedPets)
            {
                idList.Add(dto.id);
            }
            dic.Add("eatPetIds", idList);

            main.SendNetMessage(BuildingMessageRegister.UPGRADE_PET_SKILL, dic);
        }
        else if (go.name.Equals("ChoosePet"))
        {
            // The food pet list only opens after a skill slot is selected.
            if (currentIndex != -1)
            {
                gameGlobal.g_petUI.skillUpUI.hide();
                PetUIComman.SelectPetFuc(false, gameGlobal.g_petUI.skillUpUI);
            }
        }
    }
    //升级需要的宠物项目
    void ShowSkillUpNeededPet(Transform parent, GameObject prefabs)
    {
        int count = selectedPets.Count;
        GameObject go;
        int j = 0;
        int length = 150;
        for (int i = 0; i < count; i++)
        {
            go = PetUIComman.ShowPet(selectedPets[i], prefabs, parent.gameObject);
            go.transform.localPosition = new Vector3(length * j++ - 100, 0, -10);
            Destroy(go.GetComponent<SelectPetButton>());
            go.transform.FindChild("CheckButton").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Rebuilds both tables without re-running the rest of show, which refreshes skill slots and
    /// food pets in place.
    /// </summary>
    public void RefleshSkillUI()
    {
        PetUIComman.Clear(SkillsTabel);
        PetUIComman.Clear(SkillsUpNeededPetTabel);
        ShowPetSkills(SkillsTabel, skillPrefabs);
        ShowSkillUpNeededPet(SkillsUpNeededPetTabel, petPrefabs);
    }
    /// <summary>
    /// Always builds four slots 150 units apart from x = -225 (-225, -75, 75, 225). Slots past the
    /// pet's skill list are shown closed. It clears the selection first, so a rebuild with no
    /// eligible skill leaves nothing selected.
    /// </summary>
    void ShowPetSkills(Transform parent, GameObject prefabs)
    {
        int j = 0;
        int length = 150;
        currentSelectSkill = null;
        if (selectIndex != null)
        {
            PetDto curPet = GameDataCenter.GetInstance().curSelectPet;
            List<PetSkillDto> petSkillDtoList = curPet.skillDtoList;
            int childCount = petSkillDtoList.Count;
            // The count from the list is replaced by four, so the slot count is fixed whatever the
            // list length.
            childCount = 4;
            csvReader skillCsv = fileMgr.GetInstance().skillCsvData;
            csvReader recourceCsv = fileMgr.GetInstance().resouceCsvData;
            SkillMoudleData data;
            ResourceMoudleData resourceData;

            // Index of the next slot to try for automatic selection; it moves on only while slots
            // are skipped.
            int isOpen = 0;
            for (int i = 0; i < childCount; i++)
            {
                GameObject skillObj = NGUITools.AddChild(parent.gameObject, prefabs);
                skillObj.name = i.ToString();
                skillObj.transform.localPosition = new Vector3(length * j++ - 225, 0, -10);
                PetSkillItem item = new PetSkillItem(skillObj.transform);
                if (petSkillDtoList.Count > i)
                {
                    data = (SkillMoudleData)skillCsv.dataDic[petSkillDtoList[i].skillConfigId];

                    item.SkillName.text = data.name;
                    item.SkillLevel.text = "lv." + data.level.ToString();
                    item.Background.spriteName = "物品格";
                    resourceData = (ResourceMoudleData)recourceCsv.dataDic[data.imageID];
                    GameObject atlasObj = gameGlobal.g_rescoureMgr.GetGameObjectResource(resourceData.path);
                    item.Icon.atlas = atlasObj.GetComponent<UIAtlas>();
                    item.Icon.spriteName = resourceData.name;
                    item.SetSkillsOpen(petSkillDtoList[i].isOpen == 1);

                    int _seat = petSkillDtoList[i].seat;
                    // Picks the first slot, in order, whose skill is open and below level 5.
                    // Example: slot 0 at level 5 fails, so isOpen becomes 1; slot 1, open at level
                    // 2, is selected; isOpen then stays 1 and no later slot matches.
                    if (i == isOpen)
                    {
                        if (IsSkillUpdateable(i) && petSkillDtoList[i].isOpen == 1)
                        {
                            item.OnChoose();
                            currentSelectSkill = item;
                            // Called here to fill the quality and count labels for the chosen
                            // slot. It also resets and re-highlights the slot through a new
                            // PetSkillItem.
                            OnChooseSkill(item.parent.gameObject);
                        }
                        else
                        {
                            isOpen++;
                        }
                    }
                }
                else
                {
                    item.SetSkillsOpen(false);
                }
                // Both handlers are attached to every slot, closed ones too; OnChooseSkill rejects
                // slots without an open, upgradeable skill, and SetSkillsOpen hides the info
                // button on closed slots.
                UIEventListener.Get(item.Button).onClick += OnShowPetSkill;
                //选中宠物技能
                UIEventListener.Get(skillObj).onClick += OnChooseSkill;
            }
        }
    }

    /// <summary>
    /// Moves the highlight to a clicked slot only if it holds a skill that is open and below level
    /// 5; other clicks leave the selection as it was.
    /// </summary>
    void OnChooseSkill(GameObject go)
    {
        int i = int.Parse(go.name);
        if (i < GameDataCenter.GetInstance().curSelectPet.skillDtoList.Count && IsSkillUpdateable(i) && GameDataCenter.GetInstance().curSelectPet.skillDtoList[i].isOpen == 1)
        {
            if (currentSelectSkill != null)
            {
                currentSelectSkill.OnLeave();
            }

            PetSkillItem item = new PetSkillItem(go.transform);
            item.OnChoose();
            currentSelectSkill = item;


            // Both labels come from the slot index. For slot 0 the quality uses colorString[1] and
            // QualityEnum value 2. The count is the skill's level plus one, so a level 2 skill
            // asks for 3 pets; currentSkillMoudleData reads the slot just stored in
            // currentSelectSkill.
            PetQuality.text = "宠物品质：" + UICommon.colorString[i+1] + ((QualityEnum)(i + 2)).ToString();
            PetNum.text = "宠物数量：" + (currentSkillMoudleData.level + 1).ToString();
        }
    }
    /// <summary>
    /// True only while the skill's configured level is under 5. Level 4 gives true and level 5
    /// gives false. The index must be within the pet's skill list.
    /// </summary>
    bool IsSkillUpdateable(int index)
    {
        csvReader skillCsv = fileMgr.GetInstance().skillCsvData;
        List<PetSkillDto> petSkillDtoList = GameDataCenter.GetInstance().curSelectPet.skillDtoList;
        SkillMoudleData data = (SkillMoudleData)skillCsv.dataDic[petSkillDtoList[index].skillConfigId];
        if (data.level < 5)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Fills the detail panel for the slot whose info button was clicked; the button's parent name
    /// is the slot index.
    /// </summary>
    void OnShowPetSkill(GameObject go)
    {
        int i = int.Parse(go.transform.parent.name);
        csvReader skillCsv = fileMgr.GetInstance().skillCsvData;
        List<PetSkillDto> petSkillDtoList = GameDataCenter.GetInstance().curSelectPet.skillDtoList;
        SkillMoudleData data = (SkillMoudleData)skillCsv.dataDic[petSkillDtoList[i].skillConfigId];

        showSkillDetailPanel.CD.text = "冷却时间：" + data.coolDown.ToString();
        showSkillDetailPanel.Element.text = "元素：" + (Element)data.element;
        showSkillDetailPanel.SkillLevel.text = "lv." + data.level;
        showSkillDetailPanel.SkillName.text = data.name;
        showSkillDetailPanel.Detail.text = "描述:" + data.describe;
        showSkillDetailPanel.SetActive(true);
    }
}

/// <summary>
/// Holds the child widgets of one skill slot, found by name under the given transform. Creating two
/// wrappers for the same slot changes the same widgets.
/// </summary>
public class PetSkillItem
{
    public Transform parent;

    public readonly GameObject Button;
    public readonly GameObject ButtonSkillReset;
    public readonly UILabel SkillLevel;
    public readonly UILabel SkillName;
    public readonly UISprite Background;
    public readonly UISprite Icon;
    public PetSkillItem(Transform parent)
    {
        this.parent = parent;
        Button = parent.FindChild("Button").gameObject;
        SkillLevel = parent.FindChild("SkillLevel").GetComponent<UILabel>();
        SkillName = parent.FindChild("SkillName").GetComponent<UILabel>();
        Background = parent.FindChild("Background").GetComponent<UISprite>();
        Icon = parent.FindChild("Icon").GetComponent<UISprite>();
    }

    /// <summary>
    /// A red background marks the selected slot; OnLeave restores white.
    /// </summary>
    public void OnChoose()
    {
        Background.color = Color.red;
    }

    public void OnLeave()
    {
        Background.color = Color.white;
    }
    /// <summary>
    /// Open slots show the info button, a white icon and the level label; closed slots hide the
    /// button and level and gray the icon.
    /// </summary>
    public void SetSkillsOpen(bool isOpen)
    {
        Button.SetActive(isOpen);
        if (isOpen)
        {
            Icon.color = Color.white;
            SkillLevel.gameObject.SetActive(true);
        }
        else
        {
            Icon.color = Color.gray;
            SkillLevel.gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Evolution screen. The player picks one pet to evolve from the bag table and toggles pets into
/// the eat table; the indices kept here are read back through g_petBuildingUI when the eat request
/// is built.
/// </summary>
public class UpgradePetUI : UIBass
{
    //当前选择显示的一侧
    public int seletShowIndex;

    //显示背包宠物的表格
    public UITable bagPetTable;

    //显示吃兽表格
    public UITable eatPetTable;

    //进化宠物的索引
    public int upgradePetIndex;

    //吃掉宠物索引
    public List<int> eatPetIndexList;

    /// <summary>
    /// Each call resets the eat list and the evolve index to -1, rebuilds one bag element per entry
    /// in petList and marks the table for repositioning. It then preselects the pet g_petBuildingUI
    /// reports, if that is not -1.
    /// </summary>
    public override void show()
    {
        eatPetIndexList = new List<int>();
        upgradePetIndex = -1;
        // Unity destroys objects at the end of the frame, so the child count stays fixed while
        // this loop walks the children by index.
        for (int iter = 0; iter < bagPetTable.transform.GetChildCount(); iter++)
        {
            Destroy((bagPetTable.transform.GetChild(iter)).gameObject);
        }
        for (int i = 0; i < AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petList.Count; i++)
        {
            GameObject pop = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgradePetElement");
            AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(pop);
            GameObject copy = Instantiate(pop) as GameObject;
            copy.transform.parent = bagPetTable.transform;
            // Bag elements are scaled to 0.03 of the prefab's unit scale; eat elements use 0.02.
            copy.transform.localScale = Vector3.one * 3f / 100f;
            copy.transform.localPosition = Vector3.zero;
            upgradBagPetButton seleButton = copy.GetComponent("upgradBagPetButton") as upgradBagPetButton;
            seleButton.index = i;
            seleButton.AddShowPet();
        }
        UITable useBagTable = bagPetTable.GetComponent("UITable") as UITable;
        useBagTable.repositionNow = true;

        int selectIndex = gameGlobal.g_petBuildingUI.GetSelectBagPet();
        if (selectIndex != -1)
        {
            SelectUpgradePet(selectIndex);
        }
        this.gameObject.SetActive(true);
    }

    //选择吃宠物或者进化宠物
    public void SelectSide(int side)
    {
        if (side == 0)
        {
            seletShowIndex = side;
            UISprite upgradeSide = transform.FindChild("AnchorLeft/upgradePetButton/Background").GetComponent("UISprite") as UISprite;
            upgradeSide.color = new Color(12f, 225f, 0f, 255f);
            UISprite eatSide = transform.FindChild("AnchorRight/eatPetButton/Background").GetComponent("UISprite") as UISprite;
            eatSide.color = new Color(255f, 225f, 255f, 255f);
        }
        else if (side == 1)
        {
            seletShowIndex = side;
            UISprite upgradeSide = transform.FindChild("AnchorRight/eatPetButton/Background").GetComponent("UISprite") as UISprite;
            upgradeSide.color = new Color(12f, 225f, 0f, 255f);
            UISprite eatSide = transform.FindChild("AnchorLeft/upgradePetButton/Background").GetComponent("UISprite") as UISprite;
            eatSide.color = new Color(255f, 225f, 255f, 255f);
        }

    }

    //选择进化宠物  
    public void SelectUpgradePet(int index)
    {
        if (upgradePetIndex == index)
        {
            return;
        }
        PetBaseInfoDto info = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petBassList[index];
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(info);
        if (!AppUtility.Singleton<common.fileMgr>.GetInstance().monsterCsvData.dataDic.ContainsKey(info.imageId))
        {
            AppUtility.Singleton<common.debug>.GetInstance().Error("Can not find resouce:" + info.imageId);
            return;
        }
        MonsterMoudleData moudleData = AppUtility.Singleton<common.fileMgr>.GetInstance().monsterCsvData.dataDic[info.imageId] as MonsterMoudleData;
        if (!AppUtility.Singleton<common.fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(moudleData.resourceID))
        {
            AppUtility.Singleton<common.debug>.GetInstance().Error("Can not find resouce:" + moudleData.resourceID);
            return;
        }
        ResourceMoudleData resourceData = AppUtility.Singleton<common.fileMgr>.GetInstance().resouceCsvData.dataDic[moudleData.resourceID] as ResourceMoudleData;
        GameObject res = gameGlobal.g_rescoureMgr.GetGameObjectResource(resourceData.path);
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(res);
        GameObject petRes = res.transform.FindChild(gameGlobal.CREATURE).gameObject;
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(petRes);
        // Only the first existing child is destroyed, so one model replaces the previous one.
        if (transform.FindChild("AnchorLeft/showSelectPet").childCount != 0)
        {
            Destroy(transform.FindChild("AnchorLeft/showSelectPet").GetChild(0).gameObject);
        }
        GameObject showRes = Instantiate(petRes) as GameObject;
        // Setting transform.parent keeps the world transform and so changes localScale; the
        // prefab's local scale is saved and put back after reparenting.
        Vector3 oldScale = new Vector3();
        oldScale = showRes.transform.localScale;
        showRes.transform.parent = transform.FindChild("AnchorLeft/showSelectPet");
        showRes.transform.localScale = oldScale;
        showRes.transform.localPosition = Vector3.zero;
        // The collider is turned off so the shown model does not take clicks.
        showRes.collider.enabled = false;
        // Set last, so the index only changes once a model has been placed.
        upgradePetIndex = index;
    }

    //选择吃饭宠物
    public void SelectEatPet(int index)
    {
        if (eatPetIndexList.Contains(index))
        {
            RemoveEatPet(index);
        }
        else
        {
            AddEatPet(index);
        }
    }
    /// <summary>
    /// Finds the first eat element with the same index, destroys it and drops the index from the
    /// list; with no match nothing changes.
    /// </summary>
    void RemoveEatPet(int index)
    {
        for (int i = 0; i < eatPetTable.transform.GetChildCount(); i++)
        {
            eatBagPetButton seleButton = eatPetTable.transform.GetChild(i).GetComponent("eatBagPetButton") as eatBagPetButton;
            if ( seleButton.index == index)
            {
                Destroy( seleButton.gameObject);
                eatPetTable.repositionNow = true;
                eatPetIndexList.Remove(index);
                break;
            }
        }
    }
    void AddEatPet(int index)
    {
        // Indices at or beyond the petList count are ignored, so the eat list only holds indices
        // that were in range when added.
        if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petList.Count <= index)
        {
            return;
        }
        GameObject pop = gameGlobal.g_rescoureMgr.GetGameObjectResource("eatPetElement");
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(pop);
        GameObject copy = Instantiate(pop) as GameObject;
        copy.transform.parent = eatPetTable.transform;
        copy.transform.localScale = Vector3.one * 2f / 100f;
        copy.transform.localPosition = Vector3.zero;
        eatBagPetButton seleButton = copy.GetComponent("eatBagPetButton") as eatBagPetButton;
        seleButton.index = index;
        seleButton.AddShowPet();
        eatPetTable.repositionNow = true;
        eatPetIndexList.Add(index);
    }

    //进化成功
    public void UpgradeSucess()
    {
        eatPetIndexList.Clear();
        for (int i = 0; i < eatPetTable.transform.GetChildCount(); i++)
        {
            Destroy(eatPetTable.transform.GetChild(i).gameObject);
        }


        for (int iter = 0; iter < bagPetTable.transform.GetChildCount(); iter++)
        {
            Destroy((bagPetTable.transform.GetChild(iter)).gameObject);
        }
        for (int i = 0; i < AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petList.Count; i++)
        {
            GameObject pop = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgradePetElement");
            AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(pop);
            GameObject copy = Instantiate(pop) as GameObject;
            copy.transform.parent = bagPetTable.transform;
            copy.transform.localScale = Vector3.one * 3f / 100f;
            copy.transform.localPosition = Vector3.zero;
            upgradBagPetButton seleButton = copy.GetComponent("upgradBagPetButton") as upgradBagPetButton;
            seleButton.index = i;
            seleButton.AddShowPet();
        }
        UITable useBagTable = bagPetTable.GetComponent("UITable") as UITable;
        useBagTable.repositionNow = true;

    }
}

//显示宠物的按钮
public class bagPetButton : MonoBehaviour
{
    public int index;
    public void AddShowPet()
    {

    }
    /// <summary>
    /// Clicks are forwarded with the stored index to g_petBuildingUI.GetPetInfo.
    /// </summary>
    void OnClick()
    {
        gameGlobal.g_petBuildingUI.GetPetInfo(index);
    }
}

//吃饭的宠物按钮
public class eatBagPetButton : MonoBehaviour
{
    public int index;
    public void AddShowPet()
    {
    }
    /// <summary>
    /// The stored index is forwarded to g_petBuildingUI.SelectUpgradePet.
    /// </summary>
    void OnClick()
    {
        gameGlobal.g_petBuildingUI.SelectUpgradePet(index);
    }
}
//宠物吃饭的按钮
public class eatPetButton : MonoBehaviour
{
    /// <summary>
    /// Builds the eat request from g_petBuildingUI's evolve index and eat list, turning each
    /// petList index into a pet id. The evolve index must be a valid petList index.
    /// </summary>
    void OnClick()
    {
        PetEatDto eatPetInfo = new PetEatDto();
        int eatIndex = gameGlobal.g_petBuildingUI.GetUpgradePetIndex();
        List<int> eatPetList = gameGlobal.g_petBuildingUI.GetEatPetList();
        eatPetInfo.petId = GameDataCenter.GetInstance().petList[eatIndex].id;
        for (int i = 0; i < eatPetList.Count; i++)
        {
            eatPetInfo.eatPetIds.Add(GameDataCenter.GetInstance().petList[eatPetList[i]].id);
        }
        main.SendNetMessage(BuildingMessageRegister.PET_EAT_PET,eatPetInfo.structToDic());
    }
}

public class showPanelButton : MonoBehaviour
{
    public int index;
    /// <summary>
    /// The stored index is forwarded to g_petBuildingUI.GetShowPanelData.
    /// </summary>
    void OnClick()
    {
        gameGlobal.g_petBuildingUI.GetShowPanelData(index);
    }
}

//显示宠物模型
public class showPetButton : MonoBehaviour
{
    public int index;
    /// <summary>
    /// Places the model of recruitPetList[index] under this button at z = -1, using the same lookup
    /// chain and scale handling as SelectUpgradePet; a missing config row logs an error and adds
    /// nothing.
    /// </summary>
    public void AddShowPet()
    {
        PetBaseInfoDto showPet = GameDataCenter.GetInstance().recruitPetList[index];
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(showPet);
        if (!AppUtility.Singleton<common.fileMgr>.GetInstance().monsterCsvData.dataDic.ContainsKey(showPet.imageId))
        {
            AppUtility.Singleton<common.debug>.GetInstance().Error("Can not find resouce:" + showPet.imageId);
            return;
        }
        MonsterMoudleData moudleData = AppUtility.Singleton<common.fileMgr>.GetInstance().monsterCsvData.dataDic[showPet.imageId] as MonsterMoudleData;
        if (!AppUtility.Singleton<common.fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(moudleData.resourceID))
        {
            AppUtility.Singleton<common.debug>.GetInstance().Error("Can not find resouce:" + moudleData.resourceID);
            return;
        }
        ResourceMoudleData resourceData = AppUtility.Singleton<common.fileMgr>.GetInstance().resouceCsvData.dataDic[moudleData.resourceID] as ResourceMoudleData;
        GameObject res = gameGlobal.g_rescoureMgr.GetGameObjectResource(resourceData.path);
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(res);
        GameObject petRes = res.transform.FindChild(gameGlobal.CREATURE).gameObject;
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(petRes);
        GameObject showRes = Instantiate(petRes) as GameObject;
        Vector3 oldScale = new Vector3();
        oldScale = showRes.transform.localScale;
        showRes.transform.parent = transform;
        showRes.transform.localScale = oldScale;
        showRes.transform.localPosition = new Vector3(0f, 0f, -1f);
        showRes.collider.enabled = false;
    }
    void OnClick()
    {
    }
}
public class upgradBagPetButton : MonoBehaviour
{
    public int index;
    public void AddShowPet()
    {

    }
    void OnClick()
    {
        // The stored index is forwarded to g_petBuildingUI.SelectUpgradePet.
        gameGlobal.g_petBuildingUI.SelectUpgradePet(index);
    }
}
public class upgradePetSelectSideButton : MonoBehaviour
{
    public int index;
    /// <summary>
    /// Button index 1 selects side 0 and index 2 selects side 1; other values do nothing.
    /// </summary>
    void OnClick()
    {
        if (index == 1)
        {
            gameGlobal.g_petBuildingUI.SelectUpgradeSide(0);
        }
        else if (index == 2)
        {
            gameGlobal.g_petBuildingUI.SelectUpgradeSide(1);
        }
    }
}
