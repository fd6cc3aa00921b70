/*
 * Shows a grid of pets that can be fed to the currently selected pet, and previews the level,
 * experience and cost that feeding would give. PetUpgrade filters the player's pets, builds one
 * grid item per pet, and handles the select-all, "no upgrade" filter and sort buttons. Each grid
 * item carries a SelectUpgradePet that adds or removes its pet in the selection list of whichever
 * pet panel is active. For the upgrade panel that list is eatPetIndexList, reached through
 * gameGlobal.g_petPanel.upgradepanel. Every change to it is followed by UpgradeResult.Update,
 * which recomputes the preview. Sorting completes later, through a callback stored in
 * GameDataCenter.
 */
using UnityEngine;
using System.Collections.Generic;
using MuscClip;
using GameLogical;
using GameLogical.GameEnitity;
using common;
using GameLogical.Guide;


/// <summary>
/// Panel controller built around the upgrade panel's transform; the constructor runs Init, so the
/// grid, the result view and the button handlers exist before show is called.
/// </summary>
public class PetUpgrade : UIParent 
{
    public Transform parent;
    /// <summary>
    /// Pets currently chosen to be consumed. SelectUpgradePet adds to it and removes from it
    /// through the global upgrade panel. It is cleared on hide, on sort, on toggling the no-upgrade
    /// filter and in UpdateDateChangePet.
    /// </summary>
    public List<PetBaseInfoDto> eatPetIndexList;
    public PetBaseInfoDto gradeUpPetIndex;
    public UpgradeResult petUpgradeResult;
    public UITable grid;
    private Transform sortBtn;
    /// <summary>
    /// Set by the NoUpgrade toggle; when true, GetSelectPetList keeps only pets with zero
    /// experience at level 1 or below.
    /// </summary>
    private bool isSelectNoUpPet = false;
    /// <summary>
    /// The filtered list currently shown; grid item i was built from element i.
    /// </summary>
    public List<PetBaseInfoDto> upgradePetList = new List<PetBaseInfoDto>();

     
    
    public PetUpgrade(Transform parent)
        : base(parent.gameObject)
    {
        this.parent = parent;
        Init();
    }

    public void Init()
    {
        grid = parent.FindChild("ViewPet/SelectPetPanel/Grid").GetComponent<UITable>();
        eatPetIndexList = new List<PetBaseInfoDto>();
        petUpgradeResult = new UpgradeResult(parent);

        UIToggle allSelect = parent.FindChild("SelectBtn/AllSelect").GetComponent<UIToggle>();
        // All three controls share the click handler, which chooses its branch by GameObject name
        // ("AllSelect", "NoUpgrade", "Button"), so renaming these scene objects changes which
        // branch runs.
        UIEventListener.Get(allSelect.gameObject).onClick += click;

        UIToggle noSelect = parent.FindChild("SelectBtn/NoUpgrade").GetComponent<UIToggle>();
        UIEventListener.Get(noSelect.gameObject).onClick += click;

        sortBtn = parent.FindChild("SelectBtn/Button");
        UIEventListener.Get(sortBtn.gameObject).onClick += click;

    }
    /// <summary>
    /// Unchecks only the select-all toggle; the item toggles and eatPetIndexList are left as they
    /// are.
    /// </summary>
    public void AllSelectCancel()
    {
        UIToggle allSelect = parent.FindChild("SelectBtn/AllSelect").GetComponent<UIToggle>();
        allSelect.isChecked = false;
    }


    /// <summary>
    /// Instantiates one grid item for petlist[i]. It adds a UIToggle and a SelectUpgradePet if the
    /// template lacks them, binds the checkmark sprite as the toggle's active sprite and starts the
    /// item unchecked.
    /// </summary>
    void CreateSelectPet(UITable grid, GameObject item, int i, bool isdouble,List<PetBaseInfoDto> petlist)
    {
        PetBaseInfoDto petMessage = petlist[i];
      
            GameObject go = GameObject.Instantiate(item) as GameObject;
            if (petlist.Count <= 8)
            {
                go.GetComponent<UIDragCamera>().enabled = false;
            }
         

                     UISprite sprit= go.transform.FindChild("Out/Sprite (gou)").GetComponent<UISprite>();
				sprit.gameObject.SetActive(true);
                  // The drag camera is the sibling named "Camera" two levels above the grid, the
                  // same one GetPetListView resets.
                  go.GetComponent<UIDragCamera>().draggableCamera = grid.transform.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
                     if (go.GetComponent<UIToggle>() == null)
                {
                     UIToggle ui = go.AddComponent<UIToggle>();
                }
                if (go.transform.GetComponent<SelectUpgradePet>() == null)
                {
                    SelectUpgradePet sel_adv = go.AddComponent<SelectUpgradePet>();
                }
                go.GetComponent<UIToggle>().activeSprite =sprit;
                go.GetComponent<UIToggle>().isChecked = false;
                go.GetComponent<UIDragCamera>().enabled = true;
                // m_Index holds the pet's id, which SelectUpgradePet passes to GetMyPetByID; the
                // list position is kept only in the object name.
                go.transform.GetComponent<SelectUpgradePet>().m_Index = petMessage.id;
                go.transform.parent = grid.transform;
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(0.125f, 0.125f, 1);
                go.name = (i).ToString();
                GameDataCenter.GetInstance().SetPetIconAttr(go.transform, petlist[i],false);
                go.SetActive(true);
      
        

    }
    /// <summary>
    /// Destroys the current grid children, creates one item per pet in list order, and asks the
    /// UITable to lay them out again. It then returns the drag camera and the grid to their start
    /// positions. eatPetIndexList is not touched here, and every rebuilt item starts unchecked.
    /// </summary>
    public void GetPetListView(List<PetBaseInfoDto> petlist)
    {
        GameObject Pet = gameGlobal.g_IconData.CommonPetItem;
        gameGlobal.g_petPanel.DestorChildren(grid.transform);

        for (int i = 0; i < petlist.Count; i++)
        {

            CreateSelectPet(grid, Pet, i, true, petlist);
        }
        Transform pan = grid.transform.parent.parent.FindChild("Camera");

        grid.repositionNow = true;



        if (pan != null)
        {
            pan.transform.localPosition = new Vector3(61175f, 13254.63f, -6.94f);
            SpringPosition p = pan.gameObject.GetComponent<SpringPosition>();
            if (p != null)
            {

                // The spring animates the camera from the fixed position set above back to the
                // draggable camera's startPos, in local space.
                pan.gameObject.GetComponent<SpringPosition>().target =pan.GetComponent<UIDraggableCamera>().startPos;
                pan.gameObject.GetComponent<SpringPosition>().worldSpace = false;

                Debug.Log("vector:  " + pan.gameObject.GetComponent<SpringPosition>().target);

            }
        }


        grid.transform.localPosition = Vector3.zero;



    }

    /// <summary>
    /// Builds the selectable list. It leaves out the currently selected pet (matched by id) and any
    /// pet whose isFight is 1. With the filter on, a pet at level 1 with curExp 0 is kept, while
    /// one at level 1 with curExp 5 is dropped. A pet with petBaseId 0 is logged but still kept.
    /// </summary>
    private List<PetBaseInfoDto> GetSelectPetList(List<PetBaseInfoDto> allMyPetList)
    {
        List<PetBaseInfoDto> list = new List<PetBaseInfoDto>();


        for (int i = 0; i < allMyPetList.Count; i++)
        {
            PetBaseInfoDto dto = allMyPetList[i];
            if (dto.id != GameDataCenter.GetInstance().curSelectPet.id && dto.isFight != 1)
            {
                if (isSelectNoUpPet)
                {
                    if (dto.curExp == 0 && dto.lv <= 1)
                    {
                        list.Add(dto);
                    }
                }
                else
                {
                    list.Add(dto);
                }
                if (dto.petBaseId == 0)
                {
                    common.debug.GetInstance().Error("petBaseID is 0");
                }
            }
        }
        return list;
    }

    void drag()
    {
    }
    /// <summary>
    /// Builds a single "SelectPetItem" under the given parent, apart from the grid, and fills its
    /// button, stars, name and level.
    /// </summary>
    public void ShowPet(PetBaseInfoDto petBaseInfoDto, GameObject parent)
    {

        GameObject petPrefab = gameGlobal.g_rescoureMgr.GetGameObjectResource("SelectPetItem");
        common.debug.GetInstance().CheckNotNull(petPrefab);
        GameObject go = GameObject.Instantiate(petPrefab) as GameObject;
        go.transform.parent = parent.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        SelectPetButton sp = go.GetComponent("SelectPetButton") as SelectPetButton;
        sp.index = petBaseInfoDto;
        sp.AddShowPet();

        PetUIComman.SetStar(go.transform.FindChild("star"), petBaseInfoDto.starLv);

        // colorString is indexed by quality minus one, so quality must be at least 1.
        go.transform.FindChild("NameText").GetComponent<UILabel>().text = UICommon.colorString[petBaseInfoDto.quality - 1] + petBaseInfoDto.name;
        go.transform.FindChild("NumText").GetComponent<UILabel>().text = petBaseInfoDto.lv.ToString();

    }
    /// <summary>
    /// Marks the pet panel as being in upgrade mode, rebuilds the filtered list and grid, then
    /// Update clears the select-all toggle and refreshes the preview from the current selection.
    /// </summary>
    public override void show()
    {
        base.show();
        gameGlobal.g_petPanel.petStrengthType = PetPanel.PetStrengType.Upgrade;
        upgradePetList=GetSelectPetList(GameDataCenter.GetInstance().PetSortList());
        GetPetListView(upgradePetList);
        Update();
    }



    /// <summary>
    /// Clearing the selection here means the panel starts with nothing chosen the next time it is
    /// shown.
    /// </summary>
    public override void hide()
    {
       
        AllSelectCancel();
        eatPetIndexList.Clear();
        base.hide();
        eatPetIndexList.Clear();
    }

    /// <summary>
    /// Plays the click sound and effect for every button before choosing a branch.
    /// </summary>
    void click(GameObject go)
    {
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect(go);
		// If the select-all toggle is checked, each unchecked item is checked and its pet added,
		// one at a time. If it is unchecked, each checked item is unchecked and its pet removed.
		if (go.name == "AllSelect")
        {
            UIToggle toggle = go.GetComponent<UIToggle>();

            Transform grid = parent.FindChild("ViewPet/SelectPetPanel/Grid");
            for (int i = 0; i < grid.childCount; i++)
            {
                Transform SelectButton = grid.GetChild(i);
                // CreateSelectPet renames items to their index, so only a child still named like
                // the template is skipped.
                if (SelectButton.name == "CommonPetItem")
                {
                    continue;
                }



                UIToggle select = SelectButton.GetComponent<UIToggle>();
                if (toggle.isChecked)
                {
                    if (select.isChecked == false)
                    {
                        PetBaseInfoDto petMessage = GameDataCenter.GetInstance().GetMyPetByID(SelectButton.GetComponent<SelectUpgradePet>().m_Index);
                        bool isPetMax = true;
                        // Reads the preview level label as the level cap check. With player level
                        // 20 the cap is 25. Once the preview shows 25, this item stays unchecked
                        // and the method returns, leaving the rest of the grid unchecked.
                        if (int.Parse(gameGlobal.g_petPanel.upgradepanel.petUpgradeResult.level.text) >= GameDataCenter.GetInstance().playerData.lv + 5)
                        {

                            isPetMax = false;
                        }
                        if (!isPetMax)
                        {
                            select.isChecked = false;
                            gameGlobal.g_petPanel.upgradepanel.petUpgradeResult.Update(gameGlobal.g_petPanel.upgradepanel.eatPetIndexList);
                            return;
                        }
                        eatPetIndexList.Add(petMessage);
                        
                        // Refreshing after each add means the next item's cap check sees the level
                        // with this pet already included.
                        gameGlobal.g_petPanel.upgradepanel.petUpgradeResult.Update(gameGlobal.g_petPanel.upgradepanel.eatPetIndexList);
                        select.isChecked = true;
                    }
                }
                else
                {
                    if (select.isChecked)
                    {
                        select.isChecked = false;
                        PetBaseInfoDto petMessage = GameDataCenter.GetInstance().GetMyPetByID(SelectButton.GetComponent<SelectUpgradePet>().m_Index);
                        eatPetIndexList.Remove(petMessage);
                    }
                }
            }
            petUpgradeResult.Update(eatPetIndexList);
        }
        else if (go.name == "NoUpgrade")
        {
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle.isChecked)
            {
                isSelectNoUpPet = true;
            }
            else
            {
                isSelectNoUpPet = false;
            }
            eatPetIndexList.Clear();
            upgradePetList = GetSelectPetList(GameDataCenter.GetInstance().PetSortList());
            GetPetListView(upgradePetList);
            Update();
        }
        else if (go.name.Equals("Button"))
        {
            Sort();
        }
    }
    /// <summary>
    /// Opens the shared sort panel and stores SortCallback in GameDataCenter; the sorted list
    /// arrives later through that callback, not during this call.
    /// </summary>
    void Sort()
    {
        Transform grid = this.grid.transform;
        gameGlobal.InitSortPetPanel();
        GameDataCenter.GetInstance().m_callBackFun = SortCallback;


    }
    /// <summary>
    /// Filters the sorted list, then groups it by star level 0 through 5 while keeping the incoming
    /// order within each group. Stars [2,0,2,1] become [0,1,2,2], and a pet with a star level
    /// outside 0–5 is not kept. The grid is then rebuilt and the selection cleared.
    /// </summary>
    void SortCallback(List<PetBaseInfoDto> petList)
    {
        this.upgradePetList = GetSelectPetList(petList);
        List<PetBaseInfoDto> newList =new List<PetBaseInfoDto>();
        for (int i = 0; i <= 5; i++)
        {
            for (int j = 0; j < upgradePetList.Count; j++)
            {
                if (upgradePetList[j].starLv == i)
                {
                    newList.Add(upgradePetList[j]);
                }
            }
        }
        upgradePetList = newList;
        GetPetListView(upgradePetList);

        eatPetIndexList.Clear();
        AllSelectCancel();
        petUpgradeResult.Update(eatPetIndexList);
        newList.Clear();

    }
    /// <summary>
    /// Unchecks select-all and recomputes the preview from the current selection.
    /// </summary>
    public void Update()
    {
       

        AllSelectCancel();
        petUpgradeResult.Update(eatPetIndexList);
    }

    /// <summary>
    /// Rebuilds the list and grid while keeping eatPetIndexList; UpdateDateChangePet clears the
    /// selection first and then does the same rebuild.
    /// </summary>
    public void UpdateDateAndPetList()
    {
        upgradePetList =GetSelectPetList(GameDataCenter.GetInstance().PetSortList());
        GetPetListView(upgradePetList);
        AllSelectCancel();

        petUpgradeResult.Update(eatPetIndexList);
    }
    public void UpdateDateChangePet()
    {
        eatPetIndexList.Clear();
        UpdateDateAndPetList();

    }
}


/// <summary>
/// Preview view for the upgrade panel: it finds its labels, bar and button under the panel root and
/// fills them from the current selection.
/// </summary>
public class UpgradeResult
{

    /// <summary>
    /// Public because the click handlers parse this label's text as the previewed level for the
    /// level cap check.
    /// </summary>
    public UILabel level;
    UILabel exp;
    UILabel money;
    UISprite expBar;
    UILabel expAdd;
    UIButton eatBtn;
    UILabel alreadySelectNum;
    Transform upgradeBtn;
    Transform Max;

    public UpgradeResult(Transform parent)
    {
        Init(parent);
    }

    public void Init(Transform parent)
    {
        Max = parent.FindChild("Max");
        upgradeBtn = parent.FindChild("Result/NoChange/Button");
        level = parent.FindChild("Result/Attri/level").GetComponent<UILabel>();
        exp = parent.FindChild("Result/Attri/Exp").GetComponent<UILabel>();
        money = parent.FindChild("Result/Attri/MoneyObj/Money").GetComponent<UILabel>();
        expBar = parent.FindChild("Result/Attri/expNow").GetComponent<UISprite>();
        expAdd = parent.FindChild("Result/Attri/ExpAdd").GetComponent<UILabel>();
       
        alreadySelectNum = parent.FindChild("Operate/SelectNum/Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Returns false when the target is already at, or would reach, player level + 5, and true
    /// otherwise. Each fed pet gives the experience it has gained in total, which is the sum of
    /// expNeed for levels 1 to lv-1 plus its curExp. Table rows are looked up with the key lv*10+2,
    /// so level 3 uses key 32.
    /// </summary>
    public bool Update(List<PetBaseInfoDto> petlist)
    {
        PetDto pet = GameDataCenter.GetInstance().curSelectPet;
        level.text = pet.lv.ToString();
        if (pet.lv >= GameDataCenter.GetInstance().playerData.lv + 5)
        {
            MaxLevel();
            return false;
        }

      	upgradeBtn.FindChild("Label").GetComponent<UILabel>().text = gameGlobal.GetStr(39);
		upgradeBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
		upgradeBtn.GetComponent<BoxCollider>().enabled = true;
         Max.gameObject.SetActive(false);
         int gainAllExp = 0;
        for (int i = 0; i < petlist.Count; i++)
        {
            int curPetExp = 0;
            for (int lv = 1; lv < petlist[i].lv; lv++)
            {
                ExpUpGradeMoudleData expUpGradeMoudleData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(lv * 10 + 2, CsvType.CSV_TYPE_EXPUPGRADE) as ExpUpGradeMoudleData;
                curPetExp += expUpGradeMoudleData.expNeed;
            }

            curPetExp += petlist[i].curExp;


            // Feed value is starLv²*700/2 in integer math plus 0.8 of the pet's total experience.
            // A 2-star pet at level 1 with 100 experience gives 1400 + 80 = 1480.
            gainAllExp += (int)(petlist[i].starLv * petlist[i].starLv * 700 / 2 + curPetExp * 0.8f);
        }
        exp.text = gainAllExp.ToString();
        // Cost is 1.1 times the gained experience, truncated, so 1480 costs 1628. Neither figure
        // includes the target's own curExp, which is added next only for the level walk.
        money.text = ((int)(gainAllExp * 1.1f)).ToString();
        gainAllExp += pet.curExp;
         int maxExp = 0;
        int expNow = 0;
        int lvPre = 0;
         lvPre = pet.lv;
         // Walks up from the current level, subtracting each level's expNeed while the pool covers
         // it. The first level it cannot cover is the predicted level, and the remainder is the
         // bar's progress. At level 5 with a pool of 1500, and needs of 1000 then 1200, the walk
         // ends at level 6 with 500/1200. If the pool covers every level up to 99, the loop ends
         // with lvPre at 100 and maxExp still 0, and the error below is logged.
         for (; lvPre < 100; lvPre++)
         {
             ExpUpGradeMoudleData expUpGradeMoudleData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(lvPre * 10 + 2, CsvType.CSV_TYPE_EXPUPGRADE) as ExpUpGradeMoudleData;
             if (gainAllExp < expUpGradeMoudleData.expNeed)
             {
                 ExpUpGradeMoudleData data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(lvPre * 10 + 2, CsvType.CSV_TYPE_EXPUPGRADE) as ExpUpGradeMoudleData;
                 maxExp = data.expNeed;
                 expNow = gainAllExp;
                 break;
             }
             gainAllExp -= expUpGradeMoudleData.expNeed;
         }
         

         if (maxExp == 0)
         {
             Debug.LogError("maxExp is 0");
         }
        // The bar is 130 wide at full. 500/1200 plus 0.001 gives about 0.4177, which makes a width
        // of 54.
        float expbarNow = ((float)expNow / maxExp) + 0.001f;
        expBar.width =  (int)(expbarNow * 130);
        alreadySelectNum.text = petlist.Count.ToString();
         level.text = lvPre.ToString();
       

        // The level shown is clamped to the cap, but the experience and cost labels still count
        // all of the selected pets.
        if (lvPre >= GameDataCenter.GetInstance().playerData.lv + 5)
        {
            level.text = (GameDataCenter.GetInstance().playerData.lv + 5).ToString();
 
             return false;

        }
        return true;

    }

    /// <summary>
    /// At the cap, experience and cost show 0, the button reads "Max" with its collider off so it
    /// cannot be pressed, and the bar shows curExp over the current level's need.
    /// </summary>
    void MaxLevel()
    {
        PetDto pet = GameDataCenter.GetInstance().curSelectPet;

        exp.text = 0.ToString();
        money.text = 0.ToString();
		 upgradeBtn.FindChild("Label").GetComponent<UILabel>().text = "Max";
		upgradeBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
        Max.gameObject.SetActive(true);
        upgradeBtn.GetComponent<BoxCollider>().enabled = false;
        ExpUpGradeMoudleData expUpGradeMoudleData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(pet.lv * 10 + 2, CsvType.CSV_TYPE_EXPUPGRADE) as ExpUpGradeMoudleData;
        int maxExp = expUpGradeMoudleData.expNeed;


        float expbar = ((float)pet.curExp / maxExp) +(float)0.001;
        expBar.width = (int)(expbar * 130);
    }

}


/// <summary>
/// Component on each grid item that is shared by the upgrade, evolve and skill panels. On click it
/// reads its own toggle state and updates the selection list of whichever of those panel objects is
/// active.
/// </summary>
public class SelectUpgradePet : MonoBehaviour
{
    public string m_Index;
    void OnClick()
    {
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips("UI034");
        // While the new player guide runs, every item click is reported to it before the selection
        // logic.
        if (NewPlayerGuide.isGuide)
        {
            GuideCheckMessage click = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(click);

        }


        PetBaseInfoDto petMessage = GameDataCenter.GetInstance().GetMyPetByID(m_Index);
        UIToggle temp = gameObject.GetComponent<UIToggle>();

        // For the upgrade panel, a preview already at the cap undoes the check and shows tip 154.
        // Otherwise the pet is added and the method returns before the evolve and skill refresh at
        // the end. The evolve panel accepts pets while its list is shorter than
        // curSelectPet.count. The skill panel accepts them while its list is shorter than
        // needPetNum, so with needPetNum 2 and two already chosen, a third click is unchecked
        // again.
        if (temp.isChecked)
        {
            if (NGUITools.GetActive(gameGlobal.g_petPanel.UpgradeObj.gameObject))
            {
                bool isPetMax = true;
                if (int.Parse( gameGlobal.g_petPanel.upgradepanel.petUpgradeResult.level.text) >= GameDataCenter.GetInstance().playerData.lv + 5)
                {

                    isPetMax = false;
                }
                if (!isPetMax)
                {
                    gameObject.GetComponent<UIToggle>().isChecked = false;
                    gameGlobal.g_petPanel.upgradepanel.petUpgradeResult.Update(gameGlobal.g_petPanel.upgradepanel.eatPetIndexList);
                 

                    gameGlobal.g_tipOneButtom.ShowById(154); 
                }
                else
                {
                    gameGlobal.g_petPanel.upgradepanel.eatPetIndexList.Add(petMessage);
                    gameGlobal.g_petPanel.upgradepanel.petUpgradeResult.Update(gameGlobal.g_petPanel.upgradepanel.eatPetIndexList);
                    return;
                }
            }
            else if (NGUITools.GetActive(gameGlobal.g_petPanel.EvolveObj.gameObject))
            {
                if (gameGlobal.g_petPanel.evolvePanel.selectPetList.Count < GameDataCenter.GetInstance().curSelectPet.count)
                {
                    gameGlobal.g_petPanel.evolvePanel.selectPetList.Add(petMessage);
                }
                else
                {
                    Debug.Log("alresdy no need pet");
                    temp.isChecked = false;
                }
            }
            else if (NGUITools.GetActive(gameGlobal.g_petPanel.SkillObj.gameObject))
            {
                if (gameGlobal.g_petPanel.skillUpPanel.skillEatpetList.Count < gameGlobal.g_petPanel.skillUpPanel.needPetNum)
                {
                    gameGlobal.g_petPanel.skillUpPanel.skillEatpetList.Add(petMessage);
                }
                else
                {
                    Debug.Log("alresdy no need pet");
                    temp.isChecked = false;
                }
            }

        }
        else
        {
            if (NGUITools.GetActive(gameGlobal.g_petPanel.UpgradeObj.gameObject))
            {
                gameGlobal.g_petPanel.upgradepanel.eatPetIndexList.Remove(petMessage);
                gameGlobal.g_petPanel.upgradepanel.petUpgradeResult.Update(gameGlobal.g_petPanel.upgradepanel.eatPetIndexList);
            }
            if (NGUITools.GetActive(gameGlobal.g_petPanel.EvolveObj.gameObject))
            {
                gameGlobal.g_petPanel.evolvePanel.selectPetList.Remove(petMessage);
            }

            if (NGUITools.GetActive(gameGlobal.g_petPanel.SkillObj.gameObject))
            {
                gameGlobal.g_petPanel.skillUpPanel.skillEatpetList.Remove(petMessage);
            }
        }
        // The evolve and skill panels refresh their own displays after every click, including one
        // whose check was undone.
        if (NGUITools.GetActive(gameGlobal.g_petPanel.EvolveObj.gameObject))
        {
            gameGlobal.g_petPanel.evolvePanel.UpdateSelectPet();
        }
        if (NGUITools.GetActive(gameGlobal.g_petPanel.SkillObj.gameObject))
        {
            gameGlobal.g_petPanel.skillUpPanel.UpDateSelectSkill();
        }
    
    }
}
