/*
 * Drives a pet skill-upgrade panel with four skill slots. Clicking a slot sets currentIndex,
 * rebuilds the grid of pets that can be consumed and pre-selects up to needPetNum of them. The
 * skill-up button then sends the pet id, the 1-based seat and the first selected pet id.
 * SkillUpResult fills the result area from the next skill row in the skill CSV and writes isMax
 * back through gameGlobal.g_petPanel.skillUpPanel; UpDateSelectSkill reads that flag. show,
 * UpdateChangePet and UpDateFormServer each refresh the panel by calling the same helpers in
 * different orders.
 */
using common;
using System;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameSkill;
using GameLogical.GameEnitity;
using MuscClip;
using UnityEngine;

public class PetSkillUp : UIParent
{
    public Transform parent;
    Transform PetGrid;
    /// <summary>
    /// Selected skill slot, 0 to 3, used as an index into curSelectPet.skillDtoList by the
    /// selection, the result panel and the upgrade request.
    /// </summary>
    public int currentIndex = 0;
    List<Transform> SkillGrid = new List<Transform>();
    UILabel selectNum;
    UILabel selectName;
    SkillUpResult skillResult;
    Transform skillUpBtn;
    /// <summary>
    /// Pets chosen to be consumed. CreatePetList fills it and SkillUpClick sends only its first
    /// entry.
    /// </summary>
    public List<PetBaseInfoDto> skillEatpetList = new List<PetBaseInfoDto>();
    /// <summary>
    /// Candidate pets from GetPetList, rebuilt each time a slot or pet changes.
    /// </summary>
    public List<PetBaseInfoDto> skillUpPetList = new List<PetBaseInfoDto>();
    /// <summary>
    /// Upper bound on how many candidates CreatePetList pre-selects into skillEatpetList.
    /// </summary>
    public int needPetNum = 1;
    /// <summary>
    /// Set by SkillUpResult.Update when the current skill is at the top level, and read by
    /// UpDateSelectSkill to drop the "X1" cost suffix.
    /// </summary>
    public bool isMax;


    public PetSkillUp(Transform parent) : base(parent.gameObject)
    {
        this.parent = parent;
        Init();
    }

    public void Init()
    {
        PetGrid = this.parent.FindChild("ViewPet/PetSelectPanel/Grid");
        selectNum = this.parent.FindChild("Current/selectNum").GetComponent<UILabel>();
        selectName = this.parent.FindChild("Current/petname").GetComponent<UILabel>();
        skillUpBtn = this.parent.FindChild("Button");
        UIEventListener.Get(skillUpBtn.gameObject).onClick += SkillUpClick;
        // Each of the four slots gets its own copy of the shared skill item prefab. The copy's
        // collider is turned off so clicks reach the slot, which carries the SkillSelect handler.
        // The copy is placed at z -1 and given a UIPanel of depth 1.
        for (int i = 0; i < 4; i++)
        {
            Transform item = this.parent.FindChild("SkillGrid/SkillItem" + i);
            GameObject t = gameGlobal.g_IconData.CommonSkillItem;
            GameObject t1 = UnityEngine.Object.Instantiate(t) as GameObject;
            t1.GetComponent<BoxCollider>().enabled = false;
            t1.name = "CommonSkillItem";
            t1.transform.parent = item;
            t1.transform.localPosition = new Vector3(0f, 0f, -1f);
            t1.transform.localScale = Vector3.one;
            UIEventListener.Get(item.gameObject).onClick += SkillSelect;
            SkillGrid.Add(item);
            if (t1.GetComponent<UIPanel>() == null)
                t1.AddComponent<UIPanel>();
            t1.GetComponent<UIPanel>().depth = 1;
        }
        // The result area is a child of the same parent, so SkillUpResult's parent.parent is this
        // panel and it finds the same Button that SkillUpClick is attached to.
        skillResult = new SkillUpResult(this.parent.FindChild("Result"));
    }

    public override void show()
    {
        base.show();
        gameGlobal.g_petPanel.petStrengthType = PetPanel.PetStrengType.Skill;
        skillUpPetList = GetPetList();
        CreatePetList(skillUpPetList);
        // skillResult.Update runs before UpDateSelectSkill here, so isMax is current when the
        // selection label is built.
        skillResult.Update(currentIndex);

        SetSkillGrid();
        UpDateSelectSkill();
        UpdateSkillGrid();
        SelectSkillEffect();
    }

    /// <summary>
    /// Finds the slot index by matching the clicked object's name against SkillItem0..3. A slot
    /// with no skill or with isOpen 0 is unticked and the method returns, leaving currentIndex
    /// unchanged.
    /// </summary>
    void SkillSelect(GameObject go)
    {
        for (int i = 0; i < 4; i++)
        {
            if (go.name == "SkillItem" + i)
            {
                if (i >= AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.skillDtoList.Count)
                {
                    Debug.Log("this grid no open or no skill");
                    go.GetComponent<UIToggle>().isChecked = false;
                    return;

                }
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.skillDtoList[i].isOpen == 0)
                {
                    Debug.Log("this grid no open or no skill");
                    go.GetComponent<UIToggle>().isChecked = false;
                    return;
                }

                currentIndex = i;              
                skillUpPetList = GetPetList();
                // Cleared before CreatePetList so that the rebuild pre-selects fresh pets for the
                // new slot instead of keeping the old choice.
                skillEatpetList.Clear();
                CreatePetList(skillUpPetList);
                UpDateSelectSkill();

                go.transform.FindChild("CommonSkillItem/Choice").gameObject.SetActive(true);
                go.transform.FindChild("CommonSkillItem/Choice/creature").GetComponent<Animation>().Play("effect");
            }
        }

        // Hides the Choice marker on all four sibling slots, then shows it again on the clicked
        // slot, so only one highlight stays visible.
        for (int i = 0; i < 4; i++)
        {
            go.transform.parent.FindChild("SkillItem" + i + "/CommonSkillItem/Choice").gameObject.SetActive(false);
        }
        go.transform.FindChild("CommonSkillItem/Choice").gameObject.SetActive(true);
        if (go.transform.FindChild("CommonSkillItem/Choice").gameObject.activeSelf)
        {
            go.transform.FindChild("CommonSkillItem/Choice/creature").GetComponent<Bass2D.Amin_2D_Ex>().sortOrder = 17;
            go.transform.FindChild("CommonSkillItem/Choice/creature").GetComponent<Animation>().Play("effect");
        }
    }

    void SelectSkillEffect()
    {
        GameObject skillgrid = parent.FindChild("SkillGrid").gameObject;
        skillgrid.transform.FindChild("SkillItem" + currentIndex + "/CommonSkillItem/Choice").gameObject.SetActive(true);
        skillgrid.transform.FindChild("SkillItem" + currentIndex + "/CommonSkillItem/Choice/creature").GetComponent<Bass2D.Amin_2D_Ex>().sortOrder = 17;
        skillgrid.transform.FindChild("SkillItem" + currentIndex + "/CommonSkillItem/Choice/creature").GetComponent<Animation>().Play("effect");     
    }

    /// <summary>
    /// Looks up the skill row for the slot at currentIndex in the skill CSV dictionary by its
    /// skillConfigId. Returns null when the pet has no skills, and UpDateSelectSkill uses that null
    /// to skip its work.
    /// </summary>
    public SkillMoudleData currentSkillMoudleData
    {
        get
        {

            csvReader skillreader = AppUtility.Singleton<fileMgr>.GetInstance().skillCsvData;
            List<PetSkillDto> skillDtoList = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.skillDtoList;
            if (skillDtoList.Count != 0)
            {
                SkillMoudleData skillmoudledata = (SkillMoudleData)skillreader.dataDic[skillDtoList[currentIndex].skillConfigId];
                return skillmoudledata;
            }
            else
                return null;
        }
    }

    /// <summary>
    /// A pet qualifies when it has the same starLv as the selected pet, isFight is not 1 and it is
    /// not the selected pet itself.
    /// </summary>
    public List<PetBaseInfoDto> GetPetList()
    {
        List<PetBaseInfoDto> petList = new List<PetBaseInfoDto>();

        PetDto petselect = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;

        for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count; i++)
        {
            if (petselect.starLv == AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i].starLv 
                && AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i].isFight != 1
                && AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i].id != AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id)
            {
                petList.Add(AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i]);
            }
        }
        return petList;
    }

    /// <summary>
    /// Clears PetGrid and creates one toggleable icon per candidate, named by list position and
    /// tagged with the pet id through SelectUpgradePet.m_Index. Candidates are ticked in list order
    /// until skillEatpetList holds needPetNum entries. With needPetNum 1 and an empty list, only
    /// the first pet is ticked.
    /// </summary>
    void CreatePetList(List<PetBaseInfoDto> petList)
    {
        PetDto petselect = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        GameObject baseitem = gameGlobal.g_IconData.CommonPetItem;

        gameGlobal.g_petPanel.DestorChildren(PetGrid);
        for (int i = 0; i < petList.Count; i++)
        {
            PetBaseInfoDto dto = petList[i];

            GameObject item = UnityEngine.Object.Instantiate(baseitem) as GameObject;
            item.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(true);
            if (item.GetComponent<UIToggle>() == null)
            {
                item.AddComponent<UIToggle>();
            }
            item.GetComponent<UIToggle>().startsChecked = false;
            item.GetComponent<UIToggle>().activeSprite = item.transform.FindChild("Out/Sprite (gou)").GetComponent<UISprite>();
            if (item.transform.GetComponent<SelectUpgradePet>() == null)
            {
                item.AddComponent<SelectUpgradePet>();
            }
            // Each item's drag is tied to the Camera found two levels above PetGrid, so that
            // dragging an icon scrolls the list.
            item.GetComponent<UIDragCamera>().draggableCamera = PetGrid.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
            item.GetComponent<UIDragCamera>().enabled = true;
            item.GetComponent<SelectUpgradePet>().m_Index = dto.id;
            item.transform.parent = PetGrid;
            item.transform.localPosition = new Vector3(0, 0, -3);
            item.transform.localScale = new Vector3(0.125f, 0.125f, 1);
            item.name = i.ToString();
            AppUtility.Singleton<GameDataCenter>.GetInstance().SetPetIconAttr(item.transform, petList[i], false);
            item.transform.FindChild("Out/quality").gameObject.SetActive(false);
            item.transform.FindChild("Out/zhiye").gameObject.SetActive(false);
            item.transform.FindChild("Out/Evolv").gameObject.SetActive(false);
            item.SetActive(true);

            if (skillEatpetList.Count < needPetNum)
            {
                item.GetComponent<UIToggle>().isChecked = true;
                skillEatpetList.Add(petList[i]);
            }
        }
        // Requests a UITable layout pass so the newly added items are arranged.
        PetGrid.GetComponent<UITable>().repositionNow = true;
    }

    public override void hide()
    {
        base.hide();
        skillEatpetList.Clear();
        reSet();
    }

    /// <summary>
    /// Clears the consumed selection and ticks the toggle on slot 0.
    /// </summary>
    void reSet()
    {
        SetSkillGrid();
        skillEatpetList.Clear();
        SkillGrid[0].gameObject.GetComponent<UIToggle>().isChecked = true;
    }

    void SetSkillGrid()
    {
    }

    /// <summary>
    /// Reads a DICTIONARY CSV entry by id and returns its str field.
    /// </summary>
    public String GetChineseStr(int index)
    {
        DictionaryData d = AppUtility.Singleton<fileMgr>.GetInstance().GetData(index, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
        return d.str;
    }

    /// <summary>
    /// Sends UPGRADE_PET_SKILL only when at least one pet is selected; otherwise shows message
    /// 2001. seat is currentIndex + 1, so slot 0 is sent as seat 1.
    /// </summary>
    void SkillUpClick(GameObject go)
    {
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
        gameGlobal.ClickEffect(go);
        Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
        data.Add("petId", AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id);
        data.Add("seat", currentIndex + 1);

        List<string> ids = new List<string>();
        foreach (PetBaseInfoDto pet in skillEatpetList)
        {
            ids.Add(pet.id);
        }
        if (skillEatpetList.Count > 0)
        {
            data.Add("eatPetId", skillEatpetList[0].id);
            main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.UPGRADE_PET_SKILL, data);
        }
        else
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(2001));
        }
    }

    /// <summary>
    /// Shows one slot per entry in skillDtoList, up to four, and hides the rest. A locked skill
    /// (isOpen 0) gets a grey icon, a disabled toggle and its unlock label. An open skill gets a
    /// white icon, an enabled toggle and its level from the skill CSV.
    /// </summary>
    public void UpdateSkillGrid()
    {
        PetDto pet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        int t0 = 0;
        bool isOpen = false;
        for (int i = 0; i < 4; i++)
        {
            if (i < pet.skillDtoList.Count)
            {
                PetSkillDto skill = pet.skillDtoList[i];
                SkillGrid[i].gameObject.SetActive(true);

                UISprite SkillSprite = SkillGrid[i].FindChild("CommonSkillItem/Icon").GetComponent<UISprite>();
                UIAtlas atlas;
                string springName;
                gameGlobal.g_IconData.GetData(IconType.Skill, skill.skillConfigId, out atlas, out springName);
                SkillSprite.gameObject.SetActive(true);
                SkillSprite.atlas = atlas;
                SkillSprite.spriteName = springName;

                if (pet.skillDtoList[i].isOpen == 0)//开启状态 0未开启 1开启
                {
                    SkillGrid[i].gameObject.GetComponent<UIToggle>().enabled = false;
                    SkillGrid[i].transform.FindChild("CommonSkillItem/Choice").gameObject.SetActive(false);
                    SkillGrid[i].FindChild("CommonSkillItem/Icon").GetComponent<UISprite>().color = Color.gray;
                    SkillGrid[i].FindChild("stop").gameObject.SetActive(false);
                    SkillSprite.color = Color.grey;

                    isOpen = true;
                    DictionaryData openDate = AppUtility.Singleton<fileMgr>.GetInstance().GetData(78, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                    UILabel openLv = SkillGrid[i].FindChild("CommonSkillItem/openLv").GetComponent<UILabel>();
                    openLv.gameObject.SetActive(true);
                    // The unlock label reads skillRequests at i - 2, so slot 2 uses entry 0 and
                    // slot 3 uses entry 1. The value is followed by dictionary text 78.
                    if (i - 2 < pet.skillRequests.Count)
                        openLv.text = pet.skillRequests[i - 2] + openDate.str;
                    else
                        Debug.LogError("pet.skillRequests is error");
                }
                else
                {
                    SkillGrid[i].FindChild("CommonSkillItem/Icon").GetComponent<UISprite>().color = Color.white;
                    SkillGrid[i].gameObject.GetComponent<UIToggle>().enabled = true;
                    SkillGrid[i].FindChild("stop").gameObject.SetActive(false);
                    SkillGrid[i].FindChild("CommonSkillItem/openLv").gameObject.SetActive(false);
                    UILabel level = SkillGrid[i].FindChild("CommonSkillItem/SkillLevel").GetComponent<UILabel>();
                    level.gameObject.SetActive(true);
                    SkillMoudleData dt = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(pet.skillDtoList[i].skillConfigId, CsvType.CSV_TYPE_SKILL);
                    level.text = "Lv." + dt.level;
                    SkillSprite.color = Color.white;
                    t0 = i;
                }
            }
            else
            {
                SkillGrid[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the consumed selection, redraws the selected skill and the slots, rebuilds the
    /// candidates and also refreshes the owning panel's main pet list.
    /// </summary>
    public void UpDateFormServer()
    {
        skillEatpetList.Clear();
        UpDateSelectSkill();
        UpdateSkillGrid();
        skillUpPetList = GetPetList();
        CreatePetList(skillUpPetList);
        gameGlobal.g_petPanel.CreatePetList(AppUtility.Singleton<GameDataCenter>.GetInstance().PetBassList);
    }

    /// <summary>
    /// isMax here still holds the value from the last SkillUpResult.Update, because the refresh at
    /// the end of this method runs after the label is set. The colour prefix is indexed by starLv -
    /// 1, so a 3-star pet uses colorString[2].
    /// </summary>
    public void UpDateSelectSkill()
    {
        if (currentSkillMoudleData == null)
            return;

        PetDto curpet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        selectNum.text = "Lv " + curpet.skillDtoList[currentIndex].skillLvLimit;
        if (!isMax)
        {
            selectName.text = UICommon.colorString[curpet.starLv - 1] + curpet.starLv + gameGlobal.GetStr(322) + "[ffffff]X1";
        }
        else
        {
            selectName.text = UICommon.colorString[curpet.starLv - 1] + curpet.starLv + gameGlobal.GetStr(322);
        }
        skillResult.Update(currentIndex);
    }

    /// <summary>
    /// Returns to slot 0 for a newly chosen pet. It then replays a click on SkillItem0 through
    /// SkillSelect, which clears and re-picks the pets to consume and moves the highlight to that
    /// slot.
    /// </summary>
    public void UpdateChangePet()
    {

        reSet();
        currentIndex = 0;
        skillResult.Update(currentIndex);
        UpDateSelectSkill();
        skillUpPetList = GetPetList();
        CreatePetList(skillUpPetList);
        UpdateSkillGrid();
        GameObject selectpet = parent.FindChild("SkillGrid/SkillItem" + currentIndex).gameObject;
        SkillSelect(selectpet);
    }
}

/// <summary>
/// Fills the result area of the skill panel with the skill the selected slot would reach, or marks
/// it as maxed.
/// </summary>
public class SkillUpResult
{
    Transform parent;
    UILabel skillName;
    UILabel skillLv;
    UISprite element;
    UILabel magicneed;
    UILabel cooltime;
    UILabel skillDescribe;
    UILabel money;
    UISprite Max;
    GameObject SkillUpBtn;

    public SkillUpResult(Transform parent)
    {
        this.parent = parent;
        Init();
    }

    public void Init()
    {
        skillName = parent.FindChild("skillName").GetComponent<UILabel>();
        skillLv = parent.FindChild("skillLv").GetComponent<UILabel>();
        element = parent.FindChild("element").GetComponent<UISprite>();
        magicneed = parent.FindChild("magicneed").GetComponent<UILabel>();
        cooltime = parent.FindChild("cooltime").GetComponent<UILabel>();
        skillDescribe = parent.FindChild("skillDes").GetComponent<UILabel>();
        money = parent.FindChild("MoneyObj/Money").GetComponent<UILabel>();
        Max = parent.FindChild("Max").GetComponent<UISprite>();
        // Button is the parent panel's skill-up button, so this class can disable it and relabel
        // it for the maxed state.
        SkillUpBtn = parent.parent.FindChild("Button").gameObject;
    }

    /// <summary>
    /// Skill ids carry the level in their last digit. If that digit is below 5, the next level is
    /// id + 1, so 2013 shows 2014. Otherwise the current row is shown. Only a last digit of exactly
    /// 5 takes the maxed branch.
    /// </summary>
    public void Update(int index)
    {
        PetDto currentPet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        if (currentPet.skillDtoList.Count == 0)
        {
            return;
        }
        int currentSkillId = currentPet.skillDtoList[index].skillConfigId;
        SkillMoudleData nextdata;
        if (currentSkillId % 10 < 5)
        {
            nextdata = GetSkill(currentSkillId + 1);
        }
        else
        {
            nextdata = GetSkill(currentSkillId);
        }
        money.text = currentPet.skillDtoList[index].nextSkillGold.ToString();
        // Maxed branch: cost becomes 0, the button collider is disabled and the button shows "Max"
        // on another background. It also sets isMax on the owning panel.
        if (currentSkillId % 10 == 5)
        {
            Debug.Log("Skill Lv is full");

            gameGlobal.g_petPanel.skillUpPanel.isMax = true;
            // An element of -1 hides the element sprite. Values 1 to 6 each pick a sprite, and any
            // other value leaves the previous sprite unchanged.
            if (nextdata.element == -1)
            {
                element.gameObject.SetActive(false);
            }
            else
            {
                switch (nextdata.element)
                {
                    case 1:
                        element.spriteName = "UI_zhuzi_002";
                        break;
                    case 2:
                        element.spriteName = "UI_zhuzi_003";
                        break;
                    case 3:
                        element.spriteName = "UI_zhuzi_001";
                        break;
                    case 4:
                        element.spriteName = "UI_zhuzi_006";
                        break;
                    case 5:
                        element.spriteName = "UI_zhuzi_005";
                        break;
                    case 6:
                        element.spriteName = "UI_zhuzi_004";
                        break;
                }
            }

            money.text = "0";
            skillName.text = nextdata.name;
            skillLv.text = gameGlobal.GetStr(1036);
            Max.gameObject.SetActive(false);
            SkillUpBtn.GetComponent<BoxCollider>().enabled = false;
            // coolDown is divided by 1000 and shown with an "s" suffix, so 3000 shows "3s".
            cooltime.text = (nextdata.coolDown / 1000).ToString() + "s";
            skillDescribe.text = nextdata.describe;
            SkillUpBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "Max";
            SkillUpBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
        }
        else
        {
            // Non-maxed branch: clears isMax, re-enables the button and restores its text and
            // background, since an earlier maxed slot may have changed them.
            gameGlobal.g_petPanel.skillUpPanel.isMax = false;
            SkillUpBtn.GetComponent<BoxCollider>().enabled = true;
            SkillUpBtn.transform.FindChild("Label").GetComponent<UILabel>().text = gameGlobal.GetStr(39);
            SkillUpBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
            Max.gameObject.SetActive(false);
            if (nextdata.element == -1)
            {
                element.gameObject.SetActive(false);
            }
            else
            {
                switch (nextdata.element)
                {
                    case 1:
                        element.spriteName = "UI_zhuzi_002";
                        break;
                    case 2:
                        element.spriteName = "UI_zhuzi_003";
                        break;
                    case 3:
                        element.spriteName = "UI_zhuzi_001";
                        break;
                    case 4:
                        element.spriteName = "UI_zhuzi_006";
                        break;
                    case 5:
                        element.spriteName = "UI_zhuzi_005";
                        break;
                    case 6:
                        element.spriteName = "UI_zhuzi_004";
                        break;
                }
            }
            skillName.text = nextdata.name;
            skillLv.text = "Lv" + nextdata.level;
            cooltime.text = (nextdata.coolDown / 1000) + "s";
            skillDescribe.text = nextdata.describe;
        }
    }

    /// <summary>
    /// Fetches a skill CSV row by skill id.
    /// </summary>
    public SkillMoudleData GetSkill(int index)
    {
        SkillMoudleData skill = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(index, CsvType.CSV_TYPE_SKILL);
        return skill;
    }
}
