/*
 * Shows the detail page for the pet held in GameDataCenter.curSelectPet. show() hides the loading
 * page, the current page and the page that opened it, then fills stars, quality sprite, four skill
 * slots, equipment grid, labels and attribute panel, and finally requests the pet's character
 * model asynchronously. The GameDataCenter singleton is the shared state: petShowPage records
 * which page is visible, and lastPageType decides where the return button goes. SkillGrid must be
 * filled by show() before UpdateSkillGrid indexes it. hide() and the exit check in Update tear
 * down both the page and the separately instantiated model.
 */
using Bass2D;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using GameLogical.GameSkill;
using MGResouce;
using MuscClip;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Page component; every pet value is read through petData when needed rather than kept in a field.
/// </summary>
public  class PetInfoUI2 : UIBass
{
    public GameObject lastPanel;
    public UIBass scrUI;
    public GameLogical.GameEnitity.PetBaseInfoDto SelectPanelindex;
    /// <summary>
    /// Wraps the "Normal" child; rebuilt on each show(), and its ReturnButton click goes to
    /// OnClick.
    /// </summary>
    public NormalTransformSTR normalTransformSTR;
    /// <summary>
    /// Wraps the "EuqipmentGrid" child; rebuilt on each show() before Update and SetHideButton are
    /// called on it.
    /// </summary>
    private PetEuqipmentGrid euqipmentGrid;
    private GameObject skillPrefabs;
    /// <summary>
    /// Wraps the "PetDetailLabels" child; refreshed from petData in show().
    /// </summary>
    private PetDetailLabels petDetailLabels;
    /// <summary>
    /// Compared with GameDataCenter.lastPageType in OnClick to choose which panel the return button
    /// reactivates.
    /// </summary>
    public enum LastPage
    {
        EquipStrenght = 0,
        PetStrength,
        /// <summary>
        /// 阵形
        /// </summary>
        PetFormation,
        PetSold,
    }

    /// <summary>
    /// Transforms of the four skill slots built in show(); UpdateSkillGrid reads entries 0 to 3 by
    /// index.
    /// </summary>
    List<Transform> SkillGrid = new List<Transform>();
    /// <summary>
    /// Deactivates the object first so it stays hidden until show() switches it on, and creates
    /// m_objList if needed because LoadChildObj adds to it.
    /// </summary>
    public override void LoadObject()
    {
        base.gameObject.SetActive(false);
        base.LoadObject();
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        show();
    }

    /// <summary>
    /// Counts LoadChildObj callbacks; it is never reset.
    /// </summary>
    int LoadNum = 0;
    /// <summary>
    /// Every callback stores its LoadUIData under its name, and only the third also calls show().
    /// Calls 1 and 2 just store, call 3 stores then shows, later calls just store again.
    /// Dictionary.Add throws if a name repeats.
    /// </summary>
    public void LoadChildObj(object ob)
    {
        LoadNum = LoadNum + 1;
        if (LoadNum == 3)
        {
            m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
            show();
        }
        else
        {
            m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
        }
    }
    /// <summary>
    /// Reads curSelectPet on each access, so every use sees whatever pet the data center holds at
    /// that moment.
    /// </summary>
    private GameLogical.GameEnitity.PetDto petData
    {
        get
        {
            return AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;
        }
    }

    /// <summary>
    /// Rebuilds the whole page from the current pet; each call creates new wrappers and new skill
    /// slots.
    /// </summary>
    public void show()
    {
        gameGlobal.g_LoadingPage.hide();
        gameGlobal.g_curPage.gameObject.SetActive(false);
        base.gameObject.SetActive(true);

        // Hides whichever source page petShowPage still names before it is overwritten below.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.Formation)
        {
            gameGlobal.g_FormationUI.gameObject.SetActive(false);
        }
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.SoldPet)
        {
            gameGlobal.g_sellPetPanel.gameObject.SetActive(false);
        }
        AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.PetInfo;
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(petData);
        // Cleared so SetPetImage will accept the model that LoadCreature loads for this showing.
        isSetPetImage = false;
        normalTransformSTR = new NormalTransformSTR(transform.FindChild("Normal"));
        UIEventListener.Get(normalTransformSTR.ReturnButton).onClick += OnClick;
        euqipmentGrid = new PetEuqipmentGrid(transform.FindChild("EuqipmentGrid"));
        petDetailLabels = new PetDetailLabels(transform.FindChild("PetDetailLabels"));
        Transform star = transform.FindChild("Normal/star");
        // Star i is active only when i <= starLv, e.g. starLv 3 turns on star1 to star3 and turns
        // off star4 and star5. A starLv above 5 shows all five, and 0 or less shows none.
        for (int i = 1; i <= 5; i++)
        {
            if (i <= petData.starLv)
            {
                star.FindChild("star" + i).gameObject.SetActive(true);
            }
            else
                star.FindChild("star" + i).gameObject.SetActive(false);
        }

        UISprite PetAttrTabTile = transform.FindChild("Attr/Panel/Sprite (UI_zhaomu_004)").GetComponent<UISprite>();

        // Qualities 1 to 5 each pick a sprite; any other value leaves the sprite as it was.
        switch (petData.quality)
        {
            case 1:
                PetAttrTabTile.spriteName = "bai";
                break;
            case 2:
                PetAttrTabTile.spriteName = "lv";
                break;
            case 3:
                PetAttrTabTile.spriteName = "lan";
                break;
            case 4:
                PetAttrTabTile.spriteName = "zi";
                break;
            case 5:
                PetAttrTabTile.spriteName = "cheng";
                break;
        }
        // Empties the table so slots from an earlier show() are gone before four new ones are
        // instantiated.
        PetUIComman.Clear(transform.FindChild("Right/Table"));
        if (petData != null)
        {
            int num = 0;
            float distance = 123f;
            SkillGrid.Clear();
            Transform table = transform.FindChild("Right/Table");
            // Always four slots, placed at x = 123 * num + 57, that is 57, 180, 303 and 426, at y
            // -98.7.
            for (int i = 0; i < 4; i++)
            {
                
                GameObject ini = gameGlobal.g_IconData.CommonSkillItem;
                GameObject obj = UnityEngine.Object.Instantiate(ini) as GameObject;

                // The name is the slot index as text; DoubleClick parses it back to pick the
                // skill.
                obj.name = i.ToString();


                // Parenting comes before setting position and scale, so both values are relative
                // to the table.
                obj.transform.parent = table;
                obj.transform.localPosition = new Vector3(distance * num++ + 57, -98.7f, -10);
                obj.transform.localScale = Vector3.one;
                SkillGrid.Add(obj.transform);
                // Makes sure each slot has its own UIPanel at depth 1.
                if (obj.GetComponent<UIPanel>() == null)
                {
                    obj.AddComponent<UIPanel>();
                }
                obj.GetComponent<UIPanel>().depth = 1;
                // Removes UIButtonScale so the slot does not scale on press.
                if (obj.GetComponent<UIButtonScale>() != null)
                {
                    UnityEngine.Object.Destroy(obj.GetComponent<UIButtonScale>());
                }
            }
            euqipmentGrid.Update();
            euqipmentGrid.SetHideButton();
            petDetailLabels.Update(petData);
            SetAttr();
        }
        // Relies on the four SkillGrid entries just created, because it indexes slots 0 to 3.
        UpdateSkillGrid();
        // Builds the attribute wrapper over the "Attr" subtree.
        PetAttribute PetInfoAttPanel = new PetAttribute(transform.FindChild("Attr"));
        // Starts the asynchronous model load; SetPetImage finishes it.
        LoadCreature();
    }

    /// <summary>
    /// Uses the clicked slot's name as the index into skillDtoList, e.g. slot "2" shows
    /// skillDtoList[2], and opens the tip panel's skill view for that skill's config id.
    /// </summary>
    private void DoubleClick(GameObject go)
    {
        int index = int.Parse(go.name);
        GameLogical.GameEnitity.PetDto petInfo = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;
        PetSkillDto skillInfo = petInfo.skillDtoList[index];
         gameGlobal.g_tipPanelUI.m_petSkillPanel.SetData(skillInfo.skillConfigId, false);
        gameGlobal.g_tipPanelUI.m_petSkillPanel.m_panelTran.gameObject.SetActive(true);
        gameGlobal.g_tipPanelUI.show();
    }
    /// <summary>
    /// Set after the first model is placed, so later SetPetImage calls return without creating
    /// another copy; show() resets it.
    /// </summary>
    bool isSetPetImage;
    /// <summary>
    /// Instantiated pet model; destroyed in hide() and on exit to the main page.
    /// </summary>
    GameObject createSceneOb;

    /// <summary>
    /// Looks up the pet's imageId in the resource table and asks BundleMgr to load that package
    /// path and asset path, with SetPetImage as the callback.
    /// </summary>
    public void LoadCreature()
    {
        GameLogical.ResourceMoudleData csv = AppUtility.Singleton<common.fileMgr>.GetInstance().resouceCsvData.dataDic[petData.imageId] as GameLogical.ResourceMoudleData;
            LoadCreatureData data = new LoadCreatureData();
            data.packName = csv.packagePath;
            data.name = csv.path;
            data.fun = SetPetImage;
            BundleMgr.Instance.LoadCharcter(data);
    }

    /// <summary>
    /// Callback for the loaded model: instantiates it at 0.15 scale and a fixed local position,
    /// hides the shadow child, disables the creature's collider so it takes no clicks, loops the
    /// "stand" animation and sets sortOrder 5.
    /// </summary>
    public void SetPetImage(UnityEngine.Object ob,LoadCreatureData data1)
    {

        if (isSetPetImage)
        {
            return;
        }
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(ob);
        createSceneOb = UnityEngine.Object.Instantiate(ob) as GameObject;

        createSceneOb.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        createSceneOb.transform.localPosition = new Vector3(20, 31.5f, -1.27f);
        createSceneOb.transform.FindChild(gameGlobal.CREATURE_SHADOW).gameObject.SetActive(false);
        Transform PetTrans = createSceneOb.transform.FindChild(gameGlobal.CREATURE);
        PetTrans.animation.wrapMode = WrapMode.Loop;
        PetTrans.GetComponent<BoxCollider>().enabled = false;
        PetTrans.animation.Play("stand");
        PetTrans.GetComponent<Amin_2D_Ex>().sortOrder = 5;
        isSetPetImage = true;
    }
    /// <summary>
    /// 设置属性面板
    /// </summary>
    public void SetAttr()
    {
        PetMoudleData csv = (PetMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(petData.betConfigId, common.CsvType.CSV_TYPE_PET);
        // Profession ids 11 and 12 share one type label and 13 and 14 share another; any other id
        // leaves the label text unchanged.
        if(petData.professionId ==11 ||petData.professionId == 12)
        {
            transform.FindChild("Attr/AttPanel/type").GetComponent<UILabel>().text = gameGlobal.GetStr(165);
        }
        if(petData.professionId ==13 ||petData.professionId == 14)
        {
            transform.FindChild("Attr/AttPanel/type").GetComponent<UILabel>().text =gameGlobal.GetStr(166) ;
        }
        
         transform.FindChild("Attr/AttPanel/reserve").GetComponent<UILabel>().text = petData.addHpSeconds.ToString();
         transform.FindChild("Attr/AttPanel/monst").GetComponent<UILabel>().text = csv.attackLockCount.ToString();
         transform.FindChild("Attr/AttPanel/chengzhang").GetComponent<UILabel>().text = petData.growFactor.ToString();
         // Sprite names are built by string concatenation, e.g. camp 2 gives "UI_zhenying_002" and
         // quality 3 gives "quality1003".
         transform.FindChild("Attr/Panel/petType").GetComponent<UISprite>().spriteName = "UI_zhenying_00" + csv.camp;
       transform.FindChild("Attr/Panel/blink").GetComponent<UISprite>().spriteName = "quality100" + petData.quality;
    }

    /// <summary>
    /// Unloads the page's bundle and destroys both the model and this page's own object, so the
    /// component must not be used afterwards.
    /// </summary>
    public override void hide()
    {
        BundleMgr.Instance.UnloadBundle("PetInfoPanel", "PetInfoPanel");
        UnityEngine.Object.Destroy(createSceneOb);
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Every click gets the click effect, but only an object named "ReturnButton" does anything
    /// more.
    /// </summary>
    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("ReturnButton"))
        {

            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().
                MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);

            // Reactivates the page named by lastPageType. The equip and pet-strength branches also
            // update petShowPage, while the formation branch does not.
            if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().
                lastPageType == PetInfoUI2.LastPage.EquipStrenght)
            {
                gameGlobal.g_StrengthenEQP.gameObject.SetActive(true);
                AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().
                    petShowPage = GameLogical.GameDataCenter.ShowPageType.EquipPage;
            }
            else
                if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().
                    lastPageType == PetInfoUI2.LastPage.PetStrength)
                {
                    gameGlobal.g_petPanel.gameObject.SetActive(true);
                    AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().
                        petShowPage = GameLogical.GameDataCenter.ShowPageType.PetPage;
                }
                else
                    if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().
                        lastPageType == PetInfoUI2.LastPage.PetSold)
                    {
                        
                        gameGlobal.g_sellPetPanel.gameObject.SetActive(true);
                        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().
                             petShowPage = GameLogical.GameDataCenter.ShowPageType.SoldPet;
                        hide();
                        return;
                    }
                    else
                         if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().
                        lastPageType == PetInfoUI2.LastPage.PetFormation)
                         {
                             // The formation UI is reactivated only if it exists, and its choice
                             // effect is cleared.
                             if(gameGlobal.g_FormationUI != null)
                             {
                                 gameGlobal.g_FormationUI.gameObject.SetActive(true);
                                 gameGlobal.g_FormationUI.ClearChioceEffect();
                             }
                         }



            hide();
        }
    }
     
    /// <summary>
    /// Only sends a PET_SHOW_PET network message carrying the pet id; it does not change this page
    /// itself.
    /// </summary>
    public void ShowPetInfo(PetBaseInfoDto index)
    {
        PetBaseInfoDto petBase = index;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["petId"] = petBase.id;
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET, data);
    }
    private void InitSkill()
    {

    }

    private void InitEquipment()
    {

    }

    /// <summary>
    /// 展示宠物技能
    /// </summary>
    /// <param name="parent">父级控件</param>
    /// <param name="prefabs">预制的单个技能</param>
    private void ShowPetSkills(Transform parent, GameObject prefabs)
    {
        int num = 0;
        float distance = 123f;

        var petInfo = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        List<PetSkillDto> skills = petInfo.skillDtoList;
        int total = skills.Count;
        var cachedSkillCsv = AppUtility.Singleton<fileMgr>.GetInstance().skillCsvData;
        var cachedResourceCsv = AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData;
        for (int i = 0; i < total; i++)
        {
            var child = NGUITools.AddChild(parent.gameObject, prefabs);

            child.name = i.ToString();
            child.transform.localPosition = new Vector3(distance * num++ +57, -98.7f, -10);

            UIEventListener.Get(child.gameObject).onClick += DoubleClick;
            PetSkillItem item = new PetSkillItem(child.transform);

            SkillMoudleData skillCsv = cachedSkillCsv.dataDic[skills[i].skillConfigId] as SkillMoudleData;


            item.SkillName.gameObject.SetActive(false);
            item.SkillLevel.text = "Lv" + skillCsv.level;
            item.SkillLevel.transform.localPosition = new Vector3(20,item.SkillLevel.transform.localPosition.y, item.SkillLevel.transform.localPosition.z);

            ResourceMoudleData resourceCsv = cachedResourceCsv.dataDic[skillCsv.imageID] as ResourceMoudleData;

            GameObject temp = gameGlobal.g_rescoureMgr.GetGameObjectResource(resourceCsv.headPath);
            UIAtlas atlas;
            string spriteName;
            temp = gameGlobal.g_IconData.GetData(IconType.Skill,skillCsv.id,out atlas,out spriteName);
            item.Icon.atlas = atlas ;
            item.Icon.spriteName =spriteName ;
            if (skills[i].isOpen == 1)
            {
                item.SetSkillsOpen(true);
            }
            else
            {
                item.SetSkillsOpen(false);
                // For a locked skill at index i, the text is skillRequests[i - 1] followed by the
                // text of the dictionary entry fetched here, e.g. i = 2 reads skillRequests[1].
                if (petInfo.skillRequests.Count > (i - 1))
                {
                    bool ub = false;
                    DictionaryData lv = AppUtility.Singleton<common.fileMgr>.GetInstance().
                        GetData(78, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;

                    UILabel OpenLv = item.parent.FindChild("openLv").GetComponent<UILabel>();
                    OpenLv.gameObject.SetActive(true);
                    OpenLv.text = "" + petData.skillRequests[(i - 1)] + lv.str + "";
                }
                else
                {
                    item.parent.FindChild("openLv").gameObject.SetActive(false);
                }
            }
            // Applies the open state again from isOpen, after the branch above has already set it.
            item.SetSkillsOpen(skills[i].isOpen == 1 ? true : false);
            item.Button.SetActive(false);
        }
    }




    /// <summary>
    /// Runs every frame; when ExitToMainPage reports an exit, it destroys the model and the current
    /// page object, if there is one.
    /// </summary>
    public void Update()
    {
        if (gameGlobal.ExitToMainPage(this))
        {
            UnityEngine.Object.Destroy(createSceneOb);
            if(gameGlobal.g_curPage != null)
            {
                UnityEngine.Object.Destroy(gameGlobal.g_curPage.gameObject);
            }
        }

    }
    /// <summary>
    /// Shows one slot per skill up to four and hides the rest. Open slots get a white icon, a level
    /// label and a click handler, and they advance openIndex. Locked slots are greyed and have
    /// Choice hidden.
    /// </summary>
    public void UpdateSkillGrid()
    {
        PetDto data = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;
        int openIndex = 0;
        bool setOpenLv = false;
        for (int i = 0; i < 4; i++)
        {
            if (i < data.skillDtoList.Count)
            {
                SkillGrid[i].gameObject.SetActive(true);
                PetSkillDto skl = data.skillDtoList[i];
                UISprite icon = SkillGrid[i].FindChild("Icon").GetComponent<UISprite>();
                UIAtlas atlas;
                string spriteName;
                gameGlobal.g_IconData.GetData(IconType.Skill, skl.skillConfigId, out atlas, out spriteName);
                icon.gameObject.SetActive(true);
                icon.atlas = atlas;
                icon.spriteName = spriteName;
                if (data.skillDtoList[i].isOpen == 0)
                {

                    SkillGrid[i].transform.FindChild("Choice").gameObject.SetActive(false);
                    SkillGrid[i].FindChild("Icon").GetComponent<UISprite>().color = Color.gray;
                    icon.color = Color.grey;
                    // setOpenLv turns on at the locked slot right after the last open one and
                    // stays on for the later slots in the loop. Example: open, open, locked,
                    // locked gives openIndex 1, so slots 2 and 3 get text from skillRequests[1]
                    // and skillRequests[2]. Because openIndex starts at 0, slot 1 also triggers it
                    // when slot 0 is locked. Locked slots before the trigger get no click handler.
                    if (i - 1 == openIndex)
                    {
                        setOpenLv = true;
                    }
                    if (setOpenLv)
                    {

                        if (data.skillRequests.Count > (i - 1))
                        {
                            setOpenLv = true;
                            DictionaryData lv = AppUtility.Singleton<common.fileMgr>.GetInstance().
                                GetData(78, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                            UILabel OpenLv = SkillGrid[i].FindChild("openLv").GetComponent<UILabel>();
                            // The requirement text is filled in, but the label itself is switched
                            // off here.
                            OpenLv.gameObject.SetActive(false);
                            OpenLv.text = "" + data.skillRequests[(i - 1)] + lv.str + "";
                            UIEventListener.Get(SkillGrid[i].gameObject).onClick += DoubleClick;
                        }
                        else
                        {
                            SkillGrid[i].FindChild("openLv").gameObject.SetActive(false);
                            UIEventListener.Get(SkillGrid[i].gameObject).onClick += DoubleClick;
                        }

                    }
                }
                else
                {
                    UIEventListener.Get(SkillGrid[i].gameObject).onClick += DoubleClick;
                    SkillGrid[i].FindChild("Icon").GetComponent<UISprite>().color = Color.white;
                    SkillGrid[i].FindChild("openLv").gameObject.SetActive(false);
                    DictionaryData lv = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(78, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                    UILabel Level = SkillGrid[i].FindChild("SkillLevel").GetComponent<UILabel>();
                    Level.gameObject.SetActive(true);
                    SkillMoudleData dat = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(
                        data.skillDtoList[i].skillConfigId,
                        common.CsvType.CSV_TYPE_SKILL) as SkillMoudleData;
                    Level.text = "Lv" + dat.level;
                    icon.color = Color.white;
                    // Remembers the last open slot; the locked-slot test at i - 1 == openIndex
                    // compares against it.
                    openIndex = i;
                }
            }
            else
            {
                SkillGrid[i].gameObject.SetActive(false);
            }
        }
    }
}
