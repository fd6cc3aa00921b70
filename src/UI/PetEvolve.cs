/*
 * Drives a pet evolution panel: it lists owned pets that can be used up to evolve the currently
 * selected pet, preselects as many as needed, shows the required materials and a preview of the
 * evolved result, and sends the evolve request. PetEvolve reads the current pet from the
 * GameDataCenter singleton on every refresh rather than holding it. show, UpdateChangePet and
 * UpdateEvolvePet rebuild the fodder list and the material slots, and call EvolveResult.Update for
 * the preview. selectPetList is shared state: CreatePetList fills it and clickEvolve reads it, so
 * it has to be cleared before a rebuild, which hide and reSet do.
 */
using UnityEngine;
using common;
using GameMessgeHandle;
using System;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;

public class PetEvolve : UIParent
{
    /// <summary>
    /// Root of the evolve view; every child lookup in this class is a path relative to it.
    /// </summary>
    Transform parent;
    Transform PetGrid;
    /// <summary>
    /// Preview of the evolved pet, built on the "Result" child.
    /// </summary>
    EvolveResult evolveData;
    Transform evolveBtn;

    UILabel selectNum;
    UILabel selectPetName;

    /// <summary>
    /// Pets chosen as evolve fodder, whose ids clickEvolve sends. CreatePetList only appends, up to
    /// curSelectPet.count, so a rebuild without clearing first keeps the old entries and preselects
    /// nothing new.
    /// </summary>
    public List<PetBaseInfoDto> selectPetList = new List<PetBaseInfoDto>();

    /// <summary>
    /// Candidate list from the last GetPetList call; it is what the grid was built from.
    /// </summary>
    public List<PetBaseInfoDto> evolvePetList = new List<PetBaseInfoDto>();

    /// <summary>
    /// Init runs from the constructor, so every child path it looks up must already exist under
    /// parent.
    /// </summary>
    public PetEvolve(Transform parent)
        : base(parent.gameObject)
    {
        this.parent = parent;
        Init();
    }

    /// <summary>
    /// Caches the grid, labels and button, and hooks clickEvolve to the button; because of the += a
    /// second call would register a second handler.
    /// </summary>
    public void Init()
    {
        PetGrid = parent.FindChild("ViewPet/PetSelectPanel/Grid");

        evolveData = new EvolveResult(parent.FindChild("Result"));

        selectNum = parent.FindChild("Current/selectNum").GetComponent<UILabel>();
        selectPetName = parent.FindChild("Current/petname").GetComponent<UILabel>();

        evolveBtn = parent.FindChild("Button");
        UIEventListener.Get(evolveBtn.gameObject).onClick += clickEvolve;
    }

    /// <summary>
    /// Sets the pet panel's strengthen mode to Evolve, then builds the grid, the preview, the
    /// material slots and the current-pet labels from the current pet.
    /// </summary>
    public override void show()
    {
        parentObj.SetActive(true);
        gameGlobal.g_petPanel.petStrengthType = PetPanel.PetStrengType.Evolve;
        evolvePetList = GetPetList();

        CreatePetList(evolvePetList);
        evolveData.Update();
        SetMaterial();
        UpdateSelectPet();
    }

    /// <summary>
    /// A pet qualifies when isFight is 0, it is not the current pet, and its petBaseId equals one
    /// of the '#'-separated ids in the current pet's changeRequestPetId. For example, "101#205"
    /// accepts pets with base id 101 or 205.
    /// </summary>
    public List<PetBaseInfoDto> GetPetList()
    {
        List<PetBaseInfoDto> curQueue = new List<PetBaseInfoDto>();

        for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count; i++)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i].isFight==0&& AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i].id != AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id)
            {
                string[] needIds = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.changeRequestPetId.Split(new char[] { '#' });

                // Every matching entry adds the pet, so an id listed twice in changeRequestPetId
                // adds the same pet twice.
                for (int j = 0; j < needIds.Length; j++)
                {
                    if (needIds[j] == AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i].petBaseId.ToString())
                    {
                        curQueue.Add(AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[i]);
                    }
                }
            }
        }
        return curQueue;
    }

    /// <summary>
    /// Clears the grid and adds one copy of the common pet item per candidate, with a toggle, a
    /// drag camera and a SelectUpgradePet component that holds the pet id.
    /// </summary>
    void CreatePetList(List<PetBaseInfoDto> petList)
    {
        PetDto curSelectPet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        GameObject petItem = gameGlobal.g_IconData.CommonPetItem;

        gameGlobal.g_petPanel.DestorChildren(PetGrid);
        for (int i = 0; i < petList.Count; i++)
        {
            PetBaseInfoDto petData = petList[i];
            GameObject PetObj = UnityEngine.Object.Instantiate(petItem) as GameObject;
            // The checkmark sprite is switched on and becomes the toggle's active sprite, so the
            // toggle state controls whether it shows.
            PetObj.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(true);
            if (PetObj.GetComponent<UIToggle>() == null)
            {
                PetObj.AddComponent<UIToggle>();
            }
            PetObj.GetComponent<UIToggle>().startsChecked = false;
            UISprite selectSprite = PetObj.transform.FindChild("Out/Sprite (gou)").GetComponent<UISprite>();
            PetObj.GetComponent<UIToggle>().activeSprite = selectSprite;

            if (PetObj.transform.GetComponent<SelectUpgradePet>() == null)
            {
                PetObj.AddComponent<SelectUpgradePet>();
            }

            // The items scroll the grid when dragged; the camera is found two levels above the
            // grid.
            PetObj.GetComponent<UIDragCamera>().draggableCamera = PetGrid.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
            PetObj.GetComponent<UIDragCamera>().enabled = true;

            PetObj.GetComponent<SelectUpgradePet>().m_Index = petData.id;
            PetObj.transform.parent = PetGrid;
            PetObj.transform.localPosition = new Vector3(0, 0, -3);
            PetObj.transform.localScale = new Vector3(0.125f, 0.125f, 1);

            // The object name is the item's position in petList.
            PetObj.name = i.ToString();
            PetObj.SetActive(true);

            PetObj.GetComponent<SelectUpgradePet>().m_Index = petData.id;

            AppUtility.Singleton<GameDataCenter>.GetInstance().SetPetIconAttr(PetObj.transform, petList[i],false);

            // These overlays are turned off after SetPetIconAttr has filled in the icon.
            PetObj.transform.FindChild("Out/quality").gameObject.SetActive(false);
            PetObj.transform.FindChild("Out/zhiye").gameObject.SetActive(false);
            PetObj.transform.FindChild("Out/Evolv").gameObject.SetActive(false);

            // Preselects the first candidates until curSelectPet.count are chosen. With a count of
            // 2 and four candidates, items 0 and 1 start checked and go into selectPetList, and
            // items 2 and 3 stay unchecked.
            if (selectPetList.Count < AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.count)
            {
                PetObj.GetComponent<UIToggle>().isChecked = true;
                selectPetList.Add(petList[i]);
            }
        }
        // Asks the table to lay out the newly added children on its next update.
        PetGrid.GetComponent<UITable>().repositionNow = true;

    }

    /// <summary>
    /// Hides the panel and drops the selection, so the next show starts preselecting from zero.
    /// </summary>
    public new void hide()
    {
        base.hide();
        selectPetList.Clear();
    }

    /// <summary>
    /// Shows the required level, plus the pet name coloured by quality with the needed fodder
    /// count. colorString is indexed by quality minus one, so quality 1 uses entry 0.
    /// </summary>
    public void UpdateSelectPet()
    {
        PetDto petData = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        selectNum.text = "Lv " + petData.requestLv;
        selectPetName.text = UICommon.colorString[petData.quality - 1] + petData.name + "[ffffff]X" + AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.count;
    }

    public void UpdateResult()
    {
        evolveData.Update();
    }

    /// <summary>
    /// Sends PET_CHANGE_PET with petId set to the current pet and eatPetIds set to the ids in
    /// selectPetList. The count is not checked here; the log only prints the needed count beside
    /// the selected count.
    /// </summary>
    void clickEvolve(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
        gameGlobal.ClickEffect(go);
        Debug.Log("need pet count: " + AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.count + "  already count: " + selectPetList.Count);
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["petId"] = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id;

        List<string> petList = new List<string>();
        foreach (PetBaseInfoDto item in selectPetList)
        {
            petList.Add(item.id);
        }

        dict.Add("eatPetIds", petList);
        Debug.Log(AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.count);

        main.SendNetMessage(BuildingMessageRegister.PET_CHANGE_PET, dict);
    }

    /// <summary>
    /// Shared refresh for both update methods. It clears the selection before the callers rebuild
    /// the grid, so preselection starts over.
    /// </summary>
    void reSet()
    {
        SetMaterial();
        selectPetList.Clear();
        evolveData.Update();
        UpdateSelectPet();
    }

    /// <summary>
    /// Rebuilds this panel after the current pet's data has changed.
    /// </summary>
    public void UpdateChangePet()
    {
        reSet();
        evolvePetList = GetPetList();
        CreatePetList(evolvePetList);
    }

    /// <summary>
    /// Same rebuild as UpdateChangePet, and it also refreshes the main pet panel's list from
    /// PetBassList.
    /// </summary>
    public void UpdateEvolvePet()
    {
        reSet();
        evolvePetList = GetPetList();
        CreatePetList(evolvePetList);
        gameGlobal.g_petPanel.CreatePetList(AppUtility.Singleton<GameDataCenter>.GetInstance().PetBassList);
    }

    /// <summary>
    /// A null consumeMaterial marks the final stage. The button then reads "Max" with a different
    /// background, its collider is turned off so it cannot be clicked, and both material slots go
    /// back to a placeholder with count 0.
    /// </summary>
    void SetMaterial()
    {
        PetDto curSelectPet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        List<int> materialType = new List<int>();
        if (curSelectPet.consumeMaterial == null)
        {
            evolveBtn.FindChild("Label").GetComponent<UILabel>().text = "Max";
            evolveBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
            evolveBtn.GetComponent<BoxCollider>().enabled = false;
            Transform material = parent.FindChild("Current/material1");

            material.FindChild("name").GetComponent<UILabel>().text = gameGlobal.GetStr(418);
            material.FindChild("Count").GetComponent<UILabel>().text = "0";

            material.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>().spriteName = "UI_dikuang_012";

            material = parent.FindChild("Current/material2");

            material.FindChild("name").GetComponent<UILabel>().text = gameGlobal.GetStr(418);
            material.FindChild("Count").GetComponent<UILabel>().text = "0";

            material.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>().spriteName = "UI_dikuang_012";


            return;
        }
        // When materials are needed, the button is turned back on, which undoes an earlier "Max"
        // state.
        evolveBtn.FindChild("Label").GetComponent<UILabel>().text = gameGlobal.GetStr(39);
        evolveBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
        evolveBtn.GetComponent<BoxCollider>().enabled = true;

        // Parses the '#'-separated material ids. Entries that fail int.Parse are dropped silently,
        // so "3001#x#3002" gives [3001, 3002].
        string[] IdStr = curSelectPet.consumeMaterial.Split(new char[] { '#' });
        for (int i = 0; i < IdStr.Length; i++)
        {
            try
            {
                int itemId = int.Parse(IdStr[i]);
                materialType.Add(itemId);
            }
            catch
            {

            }

        }
        // With no parsable ids the method returns and leaves both slots showing whatever they last
        // displayed.
        if (materialType.Count == 0)
            return;

        List<int> materialNum = new List<int>();
        // The needed counts are parsed the same way from materialCount and matched to the ids by
        // position, so "5#2" pairs 5 with the first id and 2 with the second.
        IdStr = curSelectPet.materialCount.Split(new char[] { '#' });
        for (int i = 0; i < IdStr.Length; i++)
        {
            try
            {
                int itemCount = int.Parse(IdStr[i]);
                materialNum.Add(itemCount);
            }
            catch
            {

            }
        }
        Debug.Log("petID: " + curSelectPet.betConfigId);

        // Slot 1 shows the first material's icon, name and quality frame. The count turns green
        // when the owned amount meets the need and red otherwise; owning 3 of 5 gives
        // "[ff0000]3[ffffff]/5".
        if (materialType.Count >= 1)
        {
            Transform material = parent.FindChild("Current/material1");

            UILabel materialName = material.FindChild("name").GetComponent<UILabel>();
            UILabel materialCount = material.FindChild("Count").GetComponent<UILabel>();
            UISprite iconItem = material.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>();

            ItemMoudleData item = (ItemMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(materialType[0], CsvType.CSV_TYPE_ITEM);
            ResourceMoudleData resuceItem = AppUtility.Singleton<fileMgr>.GetInstance().GetData(item.imageID, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
            UIAtlas iconAtlas;
            string iconName;
            gameGlobal.g_IconData.GetData(IconType.Item, materialType[0], out iconAtlas, out iconName);
            iconItem.spriteName = iconName;
            iconItem.atlas = iconAtlas;

            materialName.text = item.name;

            int MaterialRealCount = AppUtility.Singleton<GameDataCenter>.GetInstance().GetItemNum(materialType[0]);
            UISprite frame = material.FindChild("CommonObjectItem/Frame").GetComponent<UISprite>();
            CommonFunction.SetFrame(frame, item.quality);
            if (MaterialRealCount >= materialNum[0])
            {
                materialCount.text = "[00ff00]" + MaterialRealCount + "[ffffff]/" + materialNum[0];
            }
            else
            {
                materialCount.text = "[ff0000]" + MaterialRealCount + "[ffffff]/" + materialNum[0];
            }

            Debug.Log("material ID; " + materialType[0]);

        }

        // Slot 2 is filled only when exactly two ids were parsed. Any other count resets it to the
        // placeholder, so with three ids the third is never shown.
        if (materialType.Count == 2)
        {
            Transform material = parent.FindChild("Current/material2");

            UILabel UImaterialName = material.FindChild("name").GetComponent<UILabel>();
            UILabel UImaterialCount = material.FindChild("Count").GetComponent<UILabel>();
            UISprite UImaterialIconItem = material.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>();

            ItemMoudleData materialitem = (ItemMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(materialType[1], CsvType.CSV_TYPE_ITEM);
            UIAtlas iconAtlas;
            string iconName;
            gameGlobal.g_IconData.GetData(IconType.Item, materialType[0], out iconAtlas, out iconName);
            ResourceMoudleData materialresuceItem = AppUtility.Singleton<fileMgr>.GetInstance().GetData(materialitem.imageID, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
            // The sprite name for this slot comes from the resource table's headName rather than
            // from the icon lookup.
            UImaterialIconItem.spriteName = materialresuceItem.headName;
            UImaterialIconItem.atlas = iconAtlas;

            UImaterialName.text = materialitem.name;

            UISprite frame = material.FindChild("CommonObjectItem/Frame").GetComponent<UISprite>();
            CommonFunction.SetFrame(frame, materialitem.quality);
            int MaterialRealCount = AppUtility.Singleton<GameDataCenter>.GetInstance().GetItemNum(materialType[1]);
            if (MaterialRealCount >= materialNum[1])
            {
                UImaterialCount.text = "[00ff00]" + MaterialRealCount + "[ffffff]/" + materialNum[1];
            }
            else
            {
                UImaterialCount.text = "[ff0000]" + MaterialRealCount + "[ffffff]/" + materialNum[1];
            }

            Debug.Log("material ID; " + materialType[1]);
        }
        else
        {
            Transform material = parent.FindChild("Current/material2");
            material.FindChild("name").GetComponent<UILabel>().text = gameGlobal.GetStr(418);
            material.FindChild("Count").GetComponent<UILabel>().text = "0";
            material.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>().spriteName = "UI_dikuang_012";
        }

    }
}

/// <summary>
/// Preview panel showing the pet's name, its next evolve stage, the gold cost and up to three
/// attribute gains.
/// </summary>
public class EvolveResult
{
    Transform parent;

    UILabel name;
    UILabel quality;
    UILabel money;

    List<Transform> attrAddList = new List<Transform>();

    public EvolveResult(Transform parent)
    {
        this.parent = parent;
        Init();
    }

    void Init()
    {
        name = parent.FindChild("petname").GetComponent<UILabel>();
        quality = parent.FindChild("quality").GetComponent<UILabel>();
        money = parent.FindChild("MoneyObj/Money").GetComponent<UILabel>();

        // Caches the rows AttrAdd0 to AttrAdd2; Update never fills more than these three.
        for (int i = 0; i < 3; i++)
        {
            Transform tmp = parent.FindChild("AttrAdd" + i);
            attrAddList.Add(tmp);
        }
    }

    /// <summary>
    /// Reads the current pet on each call. The cost shows nextEvolveGold, or 0 at the final stage.
    /// </summary>
    public void Update()
    {
        PetDto petData = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        money.text = petData.nextEvolveGold.ToString();
        if (petData.consumeMaterial == null)
            money.text = "0";
        DictionaryData dic = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(52, CsvType.CSV_TYPE_DICTIONARY);

        name.text = UICommon.colorString[petData.quality - 1] + petData.name;
        // Shows the next stage: with refineryCount 2 the label shows 3, followed by dictionary
        // entry 52's text. At the final stage this text is replaced by string 421 in
        // colorString[2].
        int evolveLv = petData.refineryCount + 1;
        quality.text = UICommon.colorString[petData.quality - 1] + gameGlobal.GetStr(97) + evolveLv + dic.str + gameGlobal.GetStr(98);
        if (petData.consumeMaterial == null)
        {
            quality.text = UICommon.colorString[2] + gameGlobal.GetStr(421);
        }
        int tmpIndex = 0;
        // Turns every row back on before filling them, so rows hidden by an earlier call can be
        // reused.
        for (int i = 0; i < attrAddList.Count; i++)
            attrAddList[i].gameObject.SetActive(true);
        // Attack, HP and the unlocked skill each take the next free row in that order. With only
        // HP and a skill, HP goes to row 0, the skill to row 1, and row 2 is hidden.
        if (petData.changeAttack > 0)
        {
            if (tmpIndex >= 3)
                return;
            UILabel label = attrAddList[tmpIndex].FindChild("attr").gameObject.GetComponent<UILabel>();

            label.text = gameGlobal.GetStr(65) + "+" + petData.changeAttack;
            tmpIndex++;
        }

        if (petData.changeHp > 0)
        {
            if (tmpIndex >= 3)
                return;
            UILabel label = attrAddList[tmpIndex].FindChild("attr").gameObject.GetComponent<UILabel>();

            label.text = gameGlobal.GetStr(212) + "+" + petData.changeHp;
            tmpIndex++;
        }

        if (petData.openSkill == 1)
        {
            if (tmpIndex >= 3)
                return;
            UILabel label = attrAddList[tmpIndex].FindChild("attr").gameObject.GetComponent<UILabel>();
            DictionaryData timeData = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(50, CsvType.CSV_TYPE_DICTIONARY);
            label.text = timeData.str;

            tmpIndex++;
        }

        // Hides the rows that were not filled.
        for (; tmpIndex < 3; tmpIndex++)
        {
            attrAddList[tmpIndex].gameObject.SetActive(false);
        }
    }
}
