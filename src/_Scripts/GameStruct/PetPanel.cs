/*
 * Drives a pet-strengthening screen built with NGUI. PetPanel finds its child transforms and wraps
 * four sub-panels (upgrade, train, evolve, skill), a currency header (PetBaseUI) and a row of tab
 * toggles (PetOperateSelect). It rebuilds a draggable grid of pet icons from GameDataCenter's pet
 * list. A tab click goes from PetOperateSelect through gameGlobal.g_petPanel into SelectPet, which
 * resets the tab look, rebuilds the grid and shows one sub-panel; evolve and skill are gated by
 * minimum player levels from the MINLEVEL CSV table. Closing slides the header, bottom bar and
 * current sub-panel out with iTween, and tween completion calls Hide for the real teardown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;
using MGResouce;

public class PetPanel : UIBass
{
    /// <summary>
    /// Only Upgrade is ever assigned to petStrengthType, in show.
    /// </summary>
    public enum PetStrengType
    {
        Upgrade, Train, Evolve, Skill
    }

    public PetStrengType petStrengthType;

    public Transform UpgradeObj;

    public Transform TrainObj;

    public Transform EvolveObj;

    public Transform SkillObj;


    /// <summary>
    /// Bound to PetInfo in Init.
    /// </summary>
    private Transform petinfoBtn;


    /// <summary>
    /// Root of the sub-panel now on screen. It is set by EnterUpPanel and SelectPet, slid off to x
    /// 900 in hide, and put back at zero in show.
    /// </summary>
    Transform curObj;

    public PetUpgrade upgradepanel;

    public PetTrain trainPanel;

    public PetEvolve evolvePanel;

    public PetSkillUp skillUpPanel;

    public Transform Bottom;

	public PetBaseUI petbaseDate;

	Transform PetGrid;

	public GameObject selectPetObj;

	Transform title;

    /// <summary>
    /// Built in Init. Hide calls Reset on it so the next opening starts on the upgrade tab.
    /// </summary>
    PetOperateSelect typeBtn;

    /// <summary>
    /// Counts LoadChildObj calls. Only the call that brings it to exactly 3 runs Init.
    /// </summary>
    int LoadNum = 0;


    public override void LoadObject()
    {
        // The panel is deactivated before base loading. Init, run next, ends by calling show.
        this.gameObject.SetActive(false);
        base.LoadObject();
        if (m_objList == null)
        {
            // Makes sure the dictionary exists, because LoadChildObj adds to it without a null
            // check.
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        Init();
    }


    public void LoadChildObj(System.Object ob)
    {
        // Every call stores the loaded object under its name. Dictionary.Add throws if two loads
        // share a name. Calls after the third store objects but never run Init again.
        LoadNum++;

        if (LoadNum == 3)
        {
            m_objList.Add(((LoadUIData)ob).name, (((LoadUIData)ob).ob as GameObject));

            Init();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, (((LoadUIData)ob).ob as GameObject));

        }

    }

    /// <summary>
    /// Resolves every child by a fixed path under the prefab. FindChild returns null for a path
    /// that does not match the hierarchy, so the following GetComponent or gameObject access would
    /// throw.
    /// </summary>
    public void Init()
    {

        title = transform.FindChild("NGUIPixelFix/moneyOBj");

        UpgradeObj = transform.FindChild("NGUIPixelFix/UpGrade");

        TrainObj = transform.FindChild("NGUIPixelFix/Train");

        EvolveObj = transform.FindChild("NGUIPixelFix/Evolve");

        SkillObj = transform.FindChild("NGUIPixelFix/Skill");

        PetGrid = transform.FindChild("ViewPet/Panel/Grid");

		petinfoBtn = transform.FindChild("NGUIPixelFix/bottom/BtnPetInfo");


        Bottom = transform.FindChild("NGUIPixelFix/bottom");

        Transform orderBtn = transform.FindChild("NGUIPixelFix/bottom/Button");

        UIEventListener.Get(orderBtn.gameObject).onClick += Sort;

        UIEventListener.Get(petinfoBtn.gameObject).onClick += PetInfo;

        // The tab toggles register their own click handlers, which all lead to SelectPet.
        typeBtn = new PetOperateSelect(transform.FindChild("NGUIPixelFix/OperationTypeButtons"));

		petbaseDate = new PetBaseUI(this.transform);

		// Each sub-panel wraps the same transform stored in the matching field above, which
		// UpdatePetDate and UpdateChangePet test for activity.
		trainPanel = new PetTrain(transform.FindChild("NGUIPixelFix/Train"));
		
		upgradepanel = new PetUpgrade(transform.FindChild("NGUIPixelFix/UpGrade"));
		
		evolvePanel = new PetEvolve(transform.FindChild("NGUIPixelFix/Evolve"));
		
		skillUpPanel = new PetSkillUp(transform.FindChild("NGUIPixelFix/Skill"));

        // Init finishes by showing the panel, so every sub-panel must already exist here.
        show();
    }

    public void CreatePetList(List<PetBaseInfoDto> petList)
    {
        // Before Init has run PetGrid is null and nothing is built.
        if (PetGrid == null)
        {
            return;
        }
        GameObject iconItm = gameGlobal.g_IconData.CommonPetItem as GameObject;
        // Old items are detached and destroyed first. The grid then stays inactive until the loop
        // ends, and is reactivated and repositioned once.
        DestorChildren(PetGrid);
        PetGrid.gameObject.SetActive(false);


        for (int i = 0; i < petList.Count; i++)
        {
            PetBaseInfoDto pet = petList[i];

            GameObject itemObj = Instantiate(iconItm) as GameObject;

            // The shared prefab may lack these components, so they are added on demand.
            if (itemObj.transform.GetComponent<SelectPetOKButton>() == null)
            {
                itemObj.AddComponent<SelectPetOKButton>();
            }
			// The scroll camera sits two levels above the grid, under the name "Camera".
			itemObj.GetComponent<UIDragCamera>().draggableCamera = PetGrid.parent.parent.FindChild("Camera").GetComponent<UIDraggableCamera>();
			itemObj.GetComponent<UIDragCamera>().enabled = true;
            if (itemObj.GetComponent<UIToggle>()==null)
            {
                itemObj.AddComponent<UIToggle>();
            }
            // UIToggles in the same nonzero group are mutually exclusive in NGUI, so at most one
            // pet item is checked.
            itemObj.GetComponent<UIToggle>().group = 1;
            
            // m_Index holds the pet id. GetObjById later finds an item by comparing against it.
            itemObj.transform.GetComponent<SelectPetOKButton>().m_Index = pet.id;
            itemObj.transform.parent =PetGrid;
            itemObj.transform.localPosition = new Vector3(0, 0, -3);
            itemObj.transform.localScale = Vector3.one;
            itemObj.GetComponent<UIToggle>().group = 1;
            itemObj.GetComponent<UIToggle>().startsChecked = false;
            // Items are named by list position, e.g. the third pet becomes "2".
            itemObj.name = i.ToString();

            itemObj.SetActive(true);

            AppUtility.Singleton<GameDataCenter>.GetInstance().SetPetIconAttr(itemObj.transform, pet, true);

            // These three markers are hidden after GameDataCenter fills the icon.
            itemObj.transform.FindChild("Out/quality").gameObject.SetActive(false);
            itemObj.transform.FindChild("Out/zhiye").gameObject.SetActive(false);
            itemObj.transform.FindChild("Out/Evolv").gameObject.SetActive(false);

			itemObj.name = i.ToString();

			// Short lists do not scroll. With 4 pets every item's drag is turned off, while with 7
			// pets drag stays on.
			if(petList.Count <= 6)
			{
				itemObj.GetComponent<UIDragCamera>().enabled = false;
			}

            // The pet already chosen in GameDataCenter starts checked and gets the selection
            // effect, so the highlight survives each rebuild.
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet != null && pet.id == AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id)
            {
                itemObj.GetComponent<UIToggle>().startsChecked = true;
                gameGlobal.g_ChoiceEffect.shows(itemObj.transform, Vector3.one);
            }
        }
        

        PetGrid.gameObject.SetActive(true);

        PetGrid.GetComponent<UITable>().repositionNow = true;

		Transform cameraTrans = PetGrid.transform.parent.parent.FindChild("Camera");
		if(cameraTrans != null)
		{
			// Puts the scroll camera back at a fixed spot and aims its spring at the camera's
			// start position, so a rebuilt list is shown from its beginning.
			cameraTrans.transform.localPosition = new Vector3(61374.57f, 13261.88f, -6.94f);
			SpringPosition spring = cameraTrans.gameObject.GetComponent<SpringPosition>();
			if(spring != null)
			{
				spring.target = cameraTrans.GetComponent<UIDraggableCamera>().startPos;
				spring.worldSpace = false;
			}
		}

    }

    void PetInfo(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);

        // Pet info needs a selected pet. Otherwise a one-button tip is shown and nothing opens.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet == null)
        {
            gameGlobal.g_tipOneButtom.Show("please select pet");
            return;
        }

        // Records this screen as the page the pet info view came from.
        AppUtility.Singleton<GameDataCenter>.GetInstance().lastPageType = PetInfoUI2.LastPage.PetStrength;
        
        gameGlobal.ShowPetInfo();
    }

    /// <summary>
    /// Shows only the upgrade sub-panel and marks its tab active. Depth 7 with sprite
    /// UI_biaoqian_002 is the active-tab look; SelectPet resets tabs to depth 1 with
    /// UI_biaoqian_001.
    /// </summary>
    void EnterUpPanel()
    {
        upgradepanel.show();
        trainPanel.hide();
        evolvePanel.hide();
        skillUpPanel.hide();
        curObj = UpgradeObj;
        transform.FindChild("NGUIPixelFix/OperationTypeButtons/UPgrade").GetComponent<UIToggle>().value = true;
        transform.FindChild("NGUIPixelFix/OperationTypeButtons/UPgrade/Background").GetComponent<UISprite>().depth = 7;
        transform.FindChild("NGUIPixelFix/OperationTypeButtons/UPgrade/Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
    }
	/// <summary>
    /// 宠物选择
    /// </summary>
    /// <param name="go"></param>
    public void SelectPet(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.TagSound);
        gameGlobal.ClickEffect(go);



        // Sets the Evolve, UPgrade and Skill tab backgrounds, siblings of the clicked tab, back to
        // the inactive look before the chosen one is raised.
        go.transform.parent.FindChild("Evolve/Background").GetComponent<UISprite>().depth = 1;
        go.transform.parent.FindChild("UPgrade/Background").GetComponent<UISprite>().depth = 1;
        go.transform.parent.FindChild("Skill/Background").GetComponent<UISprite>().depth = 1;

        go.transform.parent.FindChild("Evolve/Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
        go.transform.parent.FindChild("UPgrade/Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
        go.transform.parent.FindChild("Skill/Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";

        // Each tab switch rebuilds the pet grid from the stored list, which drops any order set by
        // the sort panel.
        CreatePetList(AppUtility.Singleton<GameDataCenter>.GetInstance().PetBassList);

        // Branches on the clicked toggle's GameObject name, which must match these literal names.
        if (go.name.Equals("UPgrade"))
        {
			EnterUpPanel();
        }
        else if (go.name.Equals("Train"))
        {
            upgradepanel.hide();
            trainPanel.show();
            evolvePanel.hide();
            skillUpPanel.hide();
            curObj = TrainObj;
            go.transform.FindChild("Background").GetComponent<UISprite>().depth = 7;
            go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
        }
        else if (go.name.Equals("Evolve"))
        {
            // The evolve tab's unlock level comes from the MINLEVEL table entry requested with 16.
            // If that level is 20 and the player is 15, the toggle is unchecked, the tip shows
            // "20" followed by string 152, and the method returns.
            MinLevelMoudleData  minLvData = ((MinLevelMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(16, common.CsvType.CSV_TYPE_MINLEVEL));

            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv < minLvData.level)
            {
                go.GetComponent<UIToggle>().value = false;
                // Puts the check back on whichever of upgrade or skill is visible. If train is
                // visible, no toggle is re-checked here.
                if (upgradepanel.parent.gameObject.activeSelf)
                {
                    transform.FindChild("NGUIPixelFix/OperationTypeButtons/UPgrade").GetComponent<UIToggle>().value = true;
                }
                else if (skillUpPanel.parent.gameObject.activeSelf)
                {
                    transform.FindChild("NGUIPixelFix/OperationTypeButtons/Skill").GetComponent<UIToggle>().value = true;
                }
                gameGlobal.g_tipOneButtom.Show(minLvData.level.ToString() + gameGlobal.GetStr(152));
                return;
            }
            upgradepanel.hide();
            trainPanel.hide();
            evolvePanel.show();
            skillUpPanel.hide();
            curObj = EvolveObj;
            go.transform.FindChild("Background").GetComponent<UISprite>().depth = 7;
            go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
        }
		else if (go.name.Equals("Skill"))
		{
		    // Same gate as evolve, with entry 32. On refusal the check always returns to the
		    // upgrade tab.
		    MinLevelMoudleData minLvData = ((MinLevelMoudleData) AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(32, common.CsvType.CSV_TYPE_MINLEVEL));

            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv < minLvData.level)
            {
                go.GetComponent<UIToggle>().value = false;
                transform.FindChild("NGUIPixelFix/OperationTypeButtons/UPgrade").GetComponent<UIToggle>().value = true;
                gameGlobal.g_tipOneButtom.Show(minLvData.level.ToString() + gameGlobal.GetStr(152));
                return;
            }
			upgradepanel.hide();
			trainPanel.hide();
			evolvePanel.hide();
			skillUpPanel.show();
			curObj = SkillObj;
			go.transform.FindChild("Background").GetComponent<UISprite>().depth = 7;
			go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
		}

        // Reached only when no gate returned early, so SetPageClick gets the name of the tab
        // actually entered.
        CommonFunction.SetPageClick(go.name,transform.FindChild("NGUIPixelFix/OperationTypeButtons/Evolve").gameObject, transform.FindChild("NGUIPixelFix/OperationTypeButtons/UPgrade").gameObject, transform.FindChild("NGUIPixelFix/OperationTypeButtons/Skill").gameObject);

    }

    /// <summary>
    /// Linear scan of the direct children, returning the first whose SelectPetOKButton id equals
    /// the given id, or null. Every child must carry that component.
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

    public void UpgradeEffect(GameObject go)
    {
        // The effect prefab is fetched by name, and a new copy is parented under the item at local
        // zero on each call. It is not removed here.
        GameObject effectObj = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect 1");
        Debug.Log(effectObj.name);
        GameObject obj = Instantiate(effectObj) as GameObject;
        obj.transform.parent = go.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Plays the "effect" clip on the copy's creature child, then the strengthen sound.
        obj.transform.FindChild("creature").gameObject.animation.Play("effect");
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("UI_strengthen");
    }

    public void UpgradeEffect(string id)
    {
        // Looks up the grid item for a pet id and plays the effect on it. If the pet has no item
        // in the grid, it only logs.
        GameObject go = GetObjById(id, PetGrid);
        if (go != null)
        {
            UpgradeEffect(go);
        }
        else
        {
            Debug.Log("select pet is null");
        }
    }

    /// <summary>
    /// 界面激活
    /// </summary>
    public override void show()
    {
        // Steps run in order: base show, tips hidden, grid rebuilt, money refreshed, guide
        // notified, then upgrade forced as the opening tab.
        base.show();

        if (gameGlobal.g_AchieveTips != null)
        {
            gameGlobal.g_AchieveTips.hide();
        }


        petStrengthType = PetStrengType.Upgrade;

        CreatePetList(AppUtility.Singleton<GameDataCenter>.GetInstance().PetBassList);
        
        petbaseDate.UpdateMoney();

        if (NewPlayerGuide.isGuide)
        {
            
            GameLogical.Guide.GuideCheckMessage guidMessage = new GameLogical.Guide.GuideCheckMessage();
            AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guidMessage);
        }

        curObj = UpgradeObj;
        // hide slid this panel to x 900, so it is returned to zero before being shown again.
        curObj.localPosition = Vector3.zero;
        EnterUpPanel();
        CommonFunction.SetPageClick("UPgrade", transform.FindChild("NGUIPixelFix/OperationTypeButtons/Evolve").gameObject, transform.FindChild("NGUIPixelFix/OperationTypeButtons/UPgrade").gameObject, transform.FindChild("NGUIPixelFix/OperationTypeButtons/Skill").gameObject);

		// Refreshes whichever sub-panels are now active, which after EnterUpPanel is the upgrade
		// one.
		UpdateChangePet();
    }
    
    public override void hide()
    {
		// Clears the upgrade panel's eat-pet index list before the slide-out starts.
		upgradepanel.eatPetIndexList.Clear();
		// The title rises to y 100 and the bottom bar drops to y -130 over 0.2 s. Each of these
		// two tweens names Hide as its completion message, so Hide runs when each one finishes.
		iTween.MoveTo(title.gameObject, iTween.Hash("y", 100f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Hide"));
		iTween.MoveTo(Bottom.gameObject, iTween.Hash("y", -130f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Hide"));
		if (curObj != null)
		{
			// The current sub-panel slides right to x 900 with no completion callback.
			iTween.MoveTo(curObj.gameObject, iTween.Hash("x", 900f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear));
		}
    }

    /// <summary>
    /// Must stay public and keep this exact name, because iTween calls it by the string "Hide"
    /// through the completion message. It unloads the bundle, clears upgrade selections, resets the
    /// tabs and then runs the base hide.
    /// </summary>
    public void Hide()
    {
        
		BundleMgr.Instance.UnloadBundle("PetStrengthUI", "PetStrengthUI");
		upgradepanel.AllSelectCancel();
        typeBtn.Reset();

        base.hide();
    }

    /// <summary>
    /// Refreshes every sub-panel that is active, then rebuilds the pet grid from GameDataCenter's
    /// stored list. UpdateChangePet does the same without the rebuild.
    /// </summary>
    public void UpdatePetDate()
    {
        if (NGUITools.GetActive(TrainObj.gameObject))
        {
            trainPanel.Update();
        }
        if (NGUITools.GetActive(UpgradeObj.gameObject))
        {
            upgradepanel.UpdateDateChangePet();
        }
        if (NGUITools.GetActive(EvolveObj.gameObject))
        {
            evolvePanel.UpdateChangePet();
        }
        if (NGUITools.GetActive(SkillObj.gameObject))
        {
            skillUpPanel.UpdateChangePet();
        }

        CreatePetList(AppUtility.Singleton<GameDataCenter>.GetInstance().PetBassList);

    }

    public void UpdateChangePet()
    {
        if (NGUITools.GetActive(TrainObj.gameObject))
        {
            trainPanel.Update();
        }
        if (NGUITools.GetActive(UpgradeObj.gameObject))
        {
            upgradepanel.UpdateDateChangePet();
        }
        if (NGUITools.GetActive(EvolveObj.gameObject))
        {
            evolvePanel.UpdateChangePet();
        }
        if (NGUITools.GetActive(SkillObj.gameObject))
        {
            skillUpPanel.UpdateChangePet();
        }
    }

    void Sort(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);

        Transform centerGo=null;

		// centerGo is only assigned when the upgrade sub-panel is active in the hierarchy.
		if(UpgradeObj.gameObject.activeInHierarchy)
		{
			centerGo = upgradepanel.grid.transform;
		}

        // Opens the shared sort panel and registers SortCallback in GameDataCenter. The sorted
        // list is delivered there rather than returned here.
        gameGlobal.InitSortPetPanel();
		
		AppUtility.Singleton<GameDataCenter>.GetInstance().m_callBackFun = SortCallback;
    }

    /// <summary>
    /// Unity calls this every frame, and gameGlobal.ExitToMainPage receives this panel each time.
    /// The sub-panel Update calls elsewhere are ordinary methods called explicitly.
    /// </summary>
    public void Update()
    {
        gameGlobal.ExitToMainPage(this);
    }
    /// <summary>
    /// Shows the upgrade grid again if the upgrade sub-panel is visible, then rebuilds the pet grid
    /// from the sorted list instead of the stored one.
    /// </summary>
    void SortCallback(List<PetBaseInfoDto> petList)
    {
		if (UpgradeObj.gameObject.activeInHierarchy)
		{
			upgradepanel.grid.gameObject.SetActive(true);
		}
        CreatePetList(petList);
    }

    /// <summary>
    /// Fills one icon item from a pet record. CreatePetList uses GameDataCenter's SetPetIconAttr
    /// instead of this one.
    /// </summary>
    public void SetPetIconAttr(Transform petItem, PetBaseInfoDto petBase, bool isFight)
    {
        UILabel lv = petItem.transform.FindChild("Out/lv").GetComponent<UILabel>();
        // A pet at level 12 shows "Lv12".
        lv.text = "Lv" + petBase.lv;

        UISprite professionSprite = petItem.transform.FindChild("Out/zhiye").GetComponent<UISprite>();
        // Profession ids 11 to 14 pick a sprite. Any other id leaves the sprite as it was.
        switch (petBase.professionId)
        {
            case 11: professionSprite.spriteName = "cike";
                break;
            case 12:
                professionSprite.spriteName = "zhanshi";
                break;
            case 13:
                professionSprite.spriteName = "fashi";
                break;
            case 14:
                professionSprite.spriteName = "deluyi";
                break;
            default:
                break;
        }

        UISprite Qsp = petItem.transform.FindChild("Out/quality").GetComponent<UISprite>();
        // Quality 3 gives sprite "quality003".
        Qsp.spriteName = "quality00" + petBase.quality;


        UISprite qualityFrame = petItem.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
        SetQualityFrame(qualityFrame, petBase.quality);

        UISprite icon = petItem.transform.FindChild("Mid/petIcon").GetComponent<UISprite>();
        string spritename;
        UIAtlas Atlas;

        gameGlobal.g_IconData.GetData(IconType.Pet, petBase.petBaseId, out Atlas, out spritename);

        icon.atlas = Atlas;
        icon.spriteName = spritename;

        // The fight marker appears only when isFight is true and the record's isFight equals 1.
        // Every other case hides it.
        if (isFight)
        {
            if (petBase.isFight == 1)
            {
                petItem.transform.FindChild("Out/fight").gameObject.SetActive(true);
            }
            else
            {
                petItem.transform.FindChild("Out/fight").gameObject.SetActive(false);
            }
        }
        else
        {
            petItem.transform.FindChild("Out/fight").gameObject.SetActive(false);
        }

        // Stars 1 to 5 are shown up to starLv. With starLv 3, star1 to star3 show and star4 and
        // star5 hide. starLv 0 hides all five, and any starLv above 5 shows all five.
        for (int starIndex = 1; starIndex <= 5; starIndex++)
        {
            if (starIndex <= petBase.starLv)
            {
                petItem.transform.FindChild("Out/Star/star" + starIndex).gameObject.SetActive(true);
            }
            else
            {
                petItem.transform.FindChild("Out/Star/star" + starIndex).gameObject.SetActive(false);
            }
        }
        
    }
    public void SetQualityFrame(UISprite frame, int quality)
    {

        // Qualities 1 to 5 map to frame sprites. Any other value leaves the frame unchanged.
        switch (quality)
        {
            case 1: //白色
                frame.spriteName = "WriteFram";
                break;
            case 2://绿色
                frame.spriteName = "GreemFrame";
                break;
            case 3://蓝色
                frame.spriteName = "BlueFrame";
                break;
            case 4://紫色
                frame.spriteName = "PurpleFrame";
                break;
            case 5://橙色
                frame.spriteName = "OrangeFrame";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Removes every child except those whose name equals leaveObj's name. leaveObj must not be
    /// null, since its name is read on each pass.
    /// </summary>
    public void  DestorChildren(Transform parent,Transform leaveObj) 
    {
        int childCount = parent.GetChildCount();

		// Walks backwards because detaching a child shifts the ones after it, while lower indices
		// stay valid.
		for (int i = childCount - 1; i >= 0; i--)
        {
            if (parent.GetChild(i).name != leaveObj.name)
            {
                Transform obj = parent.GetChild(i);
                // Detaching first takes the child out of the parent at once. Unity's Destroy only
                // takes effect later in the frame, so an undetached child would still be counted
                // and laid out by the grid.
                parent.GetChild(i).parent = null;
                obj.gameObject.SetActive(false);
                Destroy(obj.gameObject);
            }
        }
    }

    /// <summary>
    /// Same backward detach, deactivate and destroy as above, with no child kept.
    /// </summary>
    public void DestorChildren(Transform parent)
    {
        int childCount = parent.GetChildCount();

        for (int i = childCount - 1; i >= 0; i--)
        {
            Transform obj = parent.GetChild(i);
            parent.GetChild(i).parent = null;
            obj.gameObject.SetActive(false);
            Destroy(obj.gameObject);
        }
    }

    
}



/// <summary>
/// Top bar of the panel: two currency labels and a return button whose click leaves the screen.
/// </summary>
public class PetBaseUI
{
    //金币
    public UILabel money;

    //待比
    public UILabel daibi;

    UIButton closeBtn;


	public PetBaseUI(Transform parent)
	{
		Init(parent);
	}
	public void Init(Transform parent)
	{
	    money = parent.FindChild("NGUIPixelFix/moneyOBj/money").GetComponent<UILabel>();
		
        daibi = parent.FindChild("NGUIPixelFix/moneyOBj/daibi").GetComponent<UILabel>();

		closeBtn = parent.FindChild("NGUIPixelFix/moneyOBj/ReturnButton").GetComponent<UIButton>();

        UIEventListener.Get(closeBtn.gameObject).onClick +=Exit;
	}
    
    public void UpdateMoney()
    {
        // The money label shows playerData.gold and the daibi label shows playerData.money.
        money.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.gold.ToString();
        daibi.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.money.ToString();
    }

    void Exit(GameObject go)
    {
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
		gameGlobal.ClickEffect(go);
        // If GameDataCenter's back page is the main page, it returns there. Otherwise it goes
        // through gLevelPoints.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().BackPage == GameDataCenter.BackToPage.MainPage)
        {
            gameGlobal.GameMainShow();
            return;
        }
		gameGlobal.gLevelPoints();
    }
}




//上阵操作选择按钮
public class PetOperateSelect
{
    public UIToggle upgradeBtn;

    public UIToggle train;

    public UIToggle evolve;

    public UIToggle skill;

    public PetOperateSelect(Transform parent)
    {
        Init(parent);
    }
    /// <summary>
    /// The four tab toggles are found by the same child names that SelectPet branches on.
    /// </summary>
    public void Init(Transform parent)
    {
        upgradeBtn = parent.FindChild("UPgrade").GetComponent<UIToggle>();
        
        train = parent.FindChild("Train").GetComponent<UIToggle>();

        evolve = parent.FindChild("Evolve").GetComponent<UIToggle>();

        skill = parent.FindChild("Skill").GetComponent<UIToggle>();


        // Greys the evolve and skill tabs if the player's level is below their MINLEVEL entries 16
        // and 32. The tint is set only here at construction, while SelectPet checks the levels
        // again on every click.
        MinLevelMoudleData minLvData = ((MinLevelMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(16, common.CsvType.CSV_TYPE_MINLEVEL));

        if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv < minLvData.level)
        {
            evolve.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
        }

        MinLevelMoudleData minLvData2 = ((MinLevelMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(32, common.CsvType.CSV_TYPE_MINLEVEL));

        if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv < minLvData2.level)
        {
            skill.transform.FindChild("Background").GetComponent<UISprite>().color = Color.gray;
        }

        // All four tabs share one handler, which tells them apart by GameObject name.
        UIEventListener.Get(upgradeBtn.gameObject).onClick += OperateSelect;
        UIEventListener.Get(train.gameObject).onClick += OperateSelect;
        UIEventListener.Get(evolve.gameObject).onClick += OperateSelect;
        UIEventListener.Get(skill.gameObject).onClick += OperateSelect;
    }
    /// <summary>
    /// Restores the default state with upgrade checked and the other three unchecked. Hide calls
    /// this so the next opening starts on upgrade.
    /// </summary>
    public void Reset()
    {
        upgradeBtn.isChecked = true;
        train.isChecked = false;
        evolve.isChecked = false;
        skill.isChecked = false;
    }

    void OperateSelect(GameObject go)
    {
        // Forwards the clicked tab to the global pet panel's SelectPet, which does all the
        // switching.
        gameGlobal.g_petPanel.SelectPet(go);
    }
}
