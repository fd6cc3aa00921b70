/*
 * Runs the PVP fight panel. LoadObject keeps the panel hidden and requests seven UI assets
 * asynchronously; each callback stores its asset by name, and Init runs once the set is complete,
 * finding the label widgets and cloning the aim marker. show fills both players' names, levels and
 * head icons, then builds one SkillItem per pet in the PVP fight pack and binds it by seat to the
 * live pet entity. Update ticks the skill items. While GameDataCenter holds a selected skill
 * index, it moves the marker with the mouse, tints the creatures in reach and fires the skill when
 * the button is released. hide destroys the marker, unloads both bundles and destroys the level.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;
using GameLogical.GameLevel;
using GameLogical.GameSkill;
using GameLogical.GameSkill.Skill;
using common;

public class PVPFightScenePanelUI : UIBass
{
    public UILabel m_myNameLabel;
    public UILabel m_otherNameLabel;
    public UILabel m_myLevelLabel;
    public UILabel m_otherLevelLabel;
    public UISprite m_myHeadIcon;
    public UISprite m_otherHeadIcon;
    protected List<SkillItem> mSkillItemList;
    public GameObject skillPoint = null;
    public FightScenePanelUI.SkillType skillType;
    public FightScenePanelUI.SkillRange skillRange;
    private List<CCreature> petSelectList = new List<CCreature>();
    public bool m_finishLoad = false;
    private int offsetX;
    private iTweenEvent broadEvent;
    public override void LoadObject()
    {
        // The panel stays inactive while its assets load; show is what activates it.
        gameObject.SetActive(false);
        // The dictionary must exist before any load callback arrives, because LoadChildObj adds
        // into it.
        if(m_objList == null)
        {
            m_objList = new System.Collections.Generic.Dictionary<string, Object>();
        }
        base.LoadObject();
        // Each request names a bundle (packName) and an asset (name). LoadChildObj stores the
        // result under that name, and Init and showSkill look the assets up by these same strings.
        MGResouce.LoadUIData loadData = new MGResouce.LoadUIData();
        loadData.packName = "skillPoint";
        loadData.LoadUICallBack = LoadChildObj;
        loadData.name = "skillPoint";
        MGResouce.BundleMgr.Instance.LoadUI(loadData);
            
        // Each request gets a fresh LoadUIData, because the object is handed to the loader and
        // comes back to the callback carrying its own name and loaded asset.
        loadData = new MGResouce.LoadUIData();
        loadData.packName = "FightSceneUI";
        loadData.LoadUICallBack = LoadChildObj;
        loadData.name = "BloodBar";
        MGResouce.BundleMgr.Instance.LoadUI(loadData);

        loadData = new MGResouce.LoadUIData();
        loadData.packName = "FightSceneUI";
        loadData.LoadUICallBack = LoadChildObj;
        loadData.name = "BloodYellowBar";
        MGResouce.BundleMgr.Instance.LoadUI(loadData);

        loadData = new MGResouce.LoadUIData();
        loadData.packName = "FightSceneUI";
        loadData.LoadUICallBack = LoadChildObj;
        loadData.name = "skillStarEffect";
        MGResouce.BundleMgr.Instance.LoadUI(loadData);

        loadData = new MGResouce.LoadUIData();
        loadData.packName = "FightSceneUI";
        loadData.LoadUICallBack = LoadChildObj;
        loadData.name = "selectSkillOk";
        MGResouce.BundleMgr.Instance.LoadUI(loadData);

        loadData = new MGResouce.LoadUIData();
        loadData.packName = "FightSceneUI";
        loadData.LoadUICallBack = LoadChildObj;
        loadData.name = "shanxianhou";
        MGResouce.BundleMgr.Instance.LoadUI(loadData);

        loadData = new MGResouce.LoadUIData();
        loadData.packName = "FightSceneUI";
        loadData.LoadUICallBack = LoadChildObj;
        loadData.name = "shanxianqian";
        MGResouce.BundleMgr.Instance.LoadUI(loadData);
    }

    public void LoadChildObj(object ob)
    {
        // Dictionary.Add throws on a repeated key, so each asset name may arrive only once. If the
        // loaded object is not a GameObject, the 'as' cast stores null under that name.
        m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
        // Init runs when the dictionary reaches seven entries, which matches the seven requests in
        // LoadObject; the order in which they finish does not matter.
        if(m_objList.Count == 7)
        {
            Init();
        }
    }

    public void Init()
    {
        // These paths must exist under the panel. If a path is missing, FindChild returns null and
        // the GetComponent call on it throws.
        m_myNameLabel = this.transform.FindChild("myself/nameLabel").GetComponent<UILabel>();
        m_otherNameLabel = this.transform.FindChild("other/nameLabel").GetComponent<UILabel>();
        m_myLevelLabel = this.transform.FindChild("myself/levelLabel").GetComponent<UILabel>();
        m_otherLevelLabel = this.transform.FindChild("other/levelLabel").GetComponent<UILabel>();
        m_myHeadIcon = this.transform.FindChild("myself/headIcon").GetComponent<UISprite>();
        m_otherHeadIcon = this.transform.FindChild("other/headIcon").GetComponent<UISprite>();

        GameObject obj = m_objList["skillPoint"] as GameObject;
        // The loaded asset is cloned so the scene owns its own marker, which hide later destroys.
        // The clone starts hidden, and Update shows it on a mouse press while a skill is selected.
        skillPoint = Instantiate(obj) as GameObject;
        skillPoint.gameObject.SetActive(false);

        // The item list is created here, so show and Update depend on Init having already run.
        mSkillItemList = new List<SkillItem>();
        m_finishLoad = true;
    }
    public override void show()
    {

        // When the fight is entered from the fight area, the panel does its own page switching: it
        // hides the loading page, records the last and current pages, and frees assets. Other
        // entry pages use the base show.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_resultData.m_enterPage == EnterPage.FightArea)
        {
            // If this is already the current page, return before everything below, including the
            // skill buttons.
            if ((this == gameGlobal.g_curPage))
            {
                return;
            }
            gameGlobal.g_LoadingPage.hide();
            gameGlobal.g_lastPage = gameGlobal.g_curPage;
            gameGlobal.g_curPage = this;
            gameObject.SetActive(true);
            if (gameGlobal.g_fightAreaPanel != null)
            {
                gameGlobal.g_fightAreaPanel.gameObject.SetActive(false);
            }
            // Releases bundle assets and unused Resources and forces a collection before the
            // battle starts. The HEITI font is then reloaded into gameGlobal.heiti.
            MGResouce.BundleMgr.Instance.DisposeAssets();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            GameObject obj = Resources.Load("object/HEITI") as GameObject;
            gameGlobal.heiti = obj.GetComponent<UIFont>();
        }
        else
        {
            base.show();
        }
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("BG_battle", null, true);
        m_otherNameLabel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().pvpPlayerInfo.name;
        m_otherLevelLabel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().pvpPlayerInfo.lv.ToString();
        m_myNameLabel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.name;
        m_myLevelLabel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv.ToString();
        GameLogical.ResourceMoudleData resourceMould = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData( AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl, CsvType.CSV_TYPE_RESOUCE) as GameLogical.ResourceMoudleData;
        UIAtlas atlas;
        string picName;
        // GetData fills the atlas and sprite name for a RoundHead id. The same out variables are
        // reused for the opponent's icon below.
        gameGlobal.g_IconData.GetData(IconType.RoundHead, AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl, out atlas, out picName);
        m_myHeadIcon.atlas = atlas;
        m_myHeadIcon.spriteName = picName;
        gameGlobal.g_IconData.GetData(IconType.RoundHead, AppUtility.Singleton<GameDataCenter>.GetInstance().pvpPlayerInfo.imageId, out atlas, out picName);
        m_otherHeadIcon.atlas = atlas;
        m_otherHeadIcon.spriteName = picName;
        showSkill();
    }
    void showSkill()
    {

        // Creates one button per pet in the player's PVP fight pack. The pet count is also
        // published as m_fightPetCount.
        List<GameLogical.GameEnitity.PetDto> petList = AppUtility.Singleton<GameDataCenter>.GetInstance().pvpMyFightPackData.petDtoList;
        Transform skillRootPoint = null;
        // All buttons are parented under controlPanel/0, whose UIGrid lays them out at the end.
        skillRootPoint = transform.FindChild("controlPanel/0");
            
        GameObject prefabSkill = null;
        GameObject usingSkill;
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_fightPetCount = petList.Count;

        for (int i = 0; i < petList.Count; ++i)
        {
            SkillItem skillItem = new SkillItem();
            UIAtlas atlas;
            string iconName;

            // For the Pet icon type, GetData returns the button prefab to clone, along with the
            // pet's atlas and icon name.
            prefabSkill = gameGlobal.g_IconData.GetData(IconType.Pet, petList[i].betConfigId, out atlas, out iconName);
            usingSkill = Instantiate(prefabSkill) as GameObject;
            // The button is named by the pet's seat, and seat is the key used below to bind the
            // item to the live pet entity.
            usingSkill.name = petList[i].seat.ToString();
            skillItem.seat = petList[i].seat;
            usingSkill.transform.parent = skillRootPoint;
            // Scale is reset after reparenting so that each button sits in the grid at unit scale.
            usingSkill.transform.localScale = Vector3.one;
            skillItem.root = usingSkill.transform;
            UISprite sprite = (UISprite)usingSkill.transform.FindChild("Mid/petIcon").GetComponent("UISprite");

            sprite.atlas = atlas;
            sprite.spriteName = iconName;
            skillItem.mHeadSprite = sprite;
            UISprite frame = usingSkill.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
            frame.gameObject.SetActive(true);
            // Quality values 1 to 5 choose the frame sprite; any other value keeps the prefab's
            // own frame sprite.
            switch (petList[i].quality)
            {
                case 1:
                    frame.spriteName = "WriteFram";
                    break;
                case 2:
                    frame.spriteName = "GreemFrame";
                    break;
                case 3:
                    frame.spriteName = "BlueFrame";
                    break;
                case 4:
                    frame.spriteName = "PurpleFrame";
                    break;
                case 5:
                    frame.spriteName = "OrangeFrame";
                    break;
                default:
                    break;
            }
            usingSkill.transform.FindChild("Out").gameObject.SetActive(false);
            // Two bars are cloned from the loaded assets onto each button, both scaled 1.2 and at
            // panel depth 1. BloodBar sits at y -62 and becomes mBloodBar; BloodYellowBar sits 11
            // units lower, at -73, and becomes mMpBar.
            GameObject blood = Instantiate(m_objList["BloodBar"]) as GameObject;
            blood.transform.parent = usingSkill.transform;
            blood.transform.localScale = Vector3.one * 1.2f;
            blood.transform.localPosition = new Vector3(0, -62, 0);
            blood.GetComponent<UIPanel>().depth = 1;
            skillItem.mBloodBar = blood.GetComponent<UISliderAnim>();

            blood = Instantiate(m_objList["BloodYellowBar"]) as GameObject;
            blood.transform.parent = usingSkill.transform;
            blood.transform.localScale = Vector3.one * 1.2f;
            blood.transform.localPosition = new Vector3(0, -73, 0);
            blood.GetComponent<UIPanel>().depth = 1;
            skillItem.mMpBar = blood.GetComponent<UISliderAnim>();

            // Uses the first skill of the pet record, so an empty skillDtoList throws here.
            skillItem.m_skillConfigId = petList[i].skillDtoList[0].skillConfigId;

            List<CCreature> list = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();

            // Looks for the spawned pet whose seat matches this button and creates the runtime
            // skill from that pet's first skill. If no seat matches, the item's skill id, pet id
            // and data are not set here.
            for (int j = 0; j < list.Count; ++j)
            {
                CPet pet = list[j] as CPet;
                if (pet.m_data.seat == skillItem.seat)
                {
                    int skillID = AppUtility.Singleton<SkillMgr>.GetInstance().CreateSkill(SkillType.SKILL_TYPE_PET, pet.m_data.skillList[0], pet.m_data.id);
                    skillItem.SkillID = skillID;
                    skillItem.PetID = pet.id;
                    skillItem.m_fightData = pet.m_data;
                    skillItem.m_effectData = pet.m_effectData;
                    break;
                }
            }
            skillItem.Init();
            // index is the item's position in mSkillItemList, and that position is what
            // m_curSelectSkillIndex refers to.
            skillItem.index = mSkillItemList.Count;
            mSkillItemList.Add(skillItem);
        }
        // Asks the grid to lay out the newly added buttons.
        skillRootPoint.GetComponent<UIGrid>().repositionNow = true;
    }

    public override void hide()
    {
        // The null check lets hide run even when Init never created the marker, and also on a
        // second call.
        if(skillPoint != null)
        {
            Destroy(skillPoint);
            skillPoint = null;
        }
        // Unloads the two bundles that LoadObject drew from, then hands off to the base hide and
        // destroys the level.
        MGResouce.BundleMgr.Instance.UnloadBundle("FightSceneUI", "FightSceneUI");
        MGResouce.BundleMgr.Instance.UnloadBundle("skillPoint", "skillPoint");
        base.hide();
        AppUtility.Singleton<GameLevelMgr>.GetInstance().DestroyLevel();
    }
    void Update()
    {
        // Each skill item advances by the frame time on every frame, whether or not a skill is
        // being aimed.
        for (int i = 0; i < mSkillItemList.Count; ++i)
        {
            mSkillItemList[i].Update(Time.deltaTime);
        }
        // Aiming runs only while GameDataCenter holds a selected skill index; -1 means no skill is
        // selected.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex != -1)
        {
            // On the frame the left button goes down while the marker is hidden, the marker is
            // shown and set up from the selected skill. useObject 1 aims at monsters and 2 at
            // pets; any other value keeps the previous skillType. isRange chooses between an area
            // and a single target.
            if (!skillPoint.activeSelf &&
                Input.GetMouseButtonDown(0))
            {
                skillPoint.gameObject.SetActive(true);
                CSkillBass tempSkill = AppUtility.Singleton<SkillMgr>.GetInstance().GetSkill(mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].SkillID);
                GameLogical.SkillMoudleData tempSkillData = (GameLogical.SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(tempSkill.GetSkillData().moudleID, CsvType.CSV_TYPE_SKILL);
                UISprite spriteScale = (UISprite)skillPoint.transform.FindChild("skillPoint").GetComponent<UISprite>();
                // The marker is a square whose side equals the skill's range; for example, range
                // 150 gives a 150 by 150 marker.
                spriteScale.width = (int)tempSkill.GetSkillData().range ;
                spriteScale.height = (int)tempSkill.GetSkillData().range;

                if (tempSkillData.useObject == 1)
                {
                    skillType = FightScenePanelUI.SkillType.Monst;
                }
                else if (tempSkillData.useObject == 2)
                {
                    skillType = FightScenePanelUI.SkillType.Pet;
                }
                if (tempSkill.GetSkillData().isRange)
                {
                    skillRange = FightScenePanelUI.SkillRange.Range;
                }
                else
                {
                    skillRange = FightScenePanelUI.SkillRange.Singleton;
                }

            }
            // While the marker is visible, every frame first clears the previous frame's tints and
            // selection, then rebuilds them from the current pointer position.
            if (skillPoint.activeSelf)
            {
                for (int i = 0; i < petSelectList.Count; ++i)
                {
                    if (petSelectList[i] != null)
                    {
                        petSelectList[i].SetColor(new Color(1, 1, 1));
                    }
                }
                petSelectList.Clear();
                // scalFit maps screen pixels to the panel's local units and is computed once, as
                // 80 / Screen.height. On a screen 640 pixels high it is 0.125, so a mouse y of 320
                // gives a marker y of 40.
                if (common.common.scalFit == 0)
                {
                    common.common.scalFit = 80f/ Screen.height;
                }
                // offsetX is subtracted before scaling. Nothing in this class assigns it, so it is
                // 0 here and x is scaled just like y.
                float tempX = common.common.scalFit * (Input.mousePosition.x - offsetX);

                float tempPy = common.common.scalFit * Input.mousePosition.y;
                skillPoint.transform.localPosition = new Vector3(tempX, tempPy, 80);
                // A single-target skill selects only the nearest creature of the aimed type, and
                // only if it lies within 20 units of the marker. Monsters are tinted red and pets
                // yellow.
                if (skillRange == FightScenePanelUI.SkillRange.Singleton)
                {
                    CCreature enitity = null;
                    float dis = 0;
                    if (skillType == FightScenePanelUI.SkillType.Monst)
                    {
                        AppUtility.Singleton<EnitityMgr>.GetInstance().FindNearCreatureXY(skillPoint.transform.localPosition, EnitityType.ENITITY_TYPE_MONSTER, ref enitity, ref dis);
                        if (dis < 20 && enitity != null)
                        {
                            enitity.SetColor(new Color(1,0,0));
                            petSelectList.Add(enitity);
                        }
                    }
                    else if (skillType == FightScenePanelUI.SkillType.Pet)
                    {
                        AppUtility.Singleton<EnitityMgr>.GetInstance().FindNearCreatureXY(skillPoint.transform.localPosition, EnitityType.ENITITY_TYPE_PET, ref enitity, ref dis);
                        if (dis < 20 && enitity != null)
                        {
                            enitity.SetColor(new Color(1, 1, 0));
                            petSelectList.Add(enitity);
                        }
                    }
                }
                else
                {
                    // An area skill selects every creature inside a box around the marker:
                    // half-width equals range, half-height equals range × 0.655. With range 100, a
                    // creature 90 units off in x but 70 in y is left out, because 70 is not below
                    // 65.5. Any skillType other than Monst scans the pet list.
                    List<CCreature> creatureList;
                    if(skillType== FightScenePanelUI.SkillType.Monst)
                    {
                        creatureList = AppUtility.Singleton<EnitityMgr>.GetInstance().GetMonsterList();
                    }
                    else 
                    {
                        creatureList = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();

                    }
                    for (int i = 0; i < creatureList.Count; ++i)
                    {
                        // If no skill is selected, the code logs an error and stops the scan.
                        if(AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex == -1)
                        {
                            Debug.LogError("m_curSelectSkillIndex is -1");
                            break;
                        }
                        // Creatures without a render object have no position to test, so they are
                        // skipped.
                        if(creatureList[i].GetRenderObject()==null)
                        {
                            continue; 
                        }

                        CSkillBass tempSkill = AppUtility.Singleton<SkillMgr>.GetInstance().GetSkill(mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].SkillID);

                        if (Mathf.Abs(tempX - creatureList[i].GetRenderObject().transform.localPosition.x) < tempSkill.GetSkillData().range)
                        {
                            if (Mathf.Abs(tempPy - creatureList[i].GetRenderObject().transform.localPosition.y) < tempSkill.GetSkillData().range * (0.655f))
                            {
                                // The creature is fetched again from EnitityMgr by id, and that
                                // instance is the one tinted and added to the selection.
                                CCreature tempCc = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(creatureList[i].GetId());

                                if (skillType == FightScenePanelUI.SkillType.Pet)
                                {
                                    tempCc.SetColor(new Color(1, 1, 0));
                                }
                                if (skillType == FightScenePanelUI.SkillType.Monst)
                                {
                                    tempCc.SetColor(new Color(1, 0, 0));
                                }
                                petSelectList.Add(tempCc);
                            }
                        }
                    }
                }
                
            }
        }

        // Releasing the left button while aiming hides the marker. The skill fires only if at
        // least one target was selected; otherwise the selected index stays set and the next press
        // starts aiming again.
        if(Input.GetMouseButtonUp(0) &&
            AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex != -1 &&
            skillPoint.activeSelf)
        {
            skillPoint.SetActive(false);

            if (petSelectList.Count != 0)
            {
                float tempX = common.common.scalFit * (Input.mousePosition.x - offsetX);

                float tempPy =common.common.scalFit* Input.mousePosition.y;
                // The message carries the source pet id, the selected creatures and the release
                // position at z 60. It is sent through EventMgr and also passed directly to the
                // skill's useSkill.
                EventMessageEnititySelect msg = new EventMessageEnititySelect();
                msg.scrId = mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].m_petId;
                msg.id = petSelectList;
                msg.pos = new Vector3(tempX, tempPy, 60);
                AppUtility.Singleton<GameEvent.EventMgr>.GetInstance().OnEventMgr(msg);
                CSkillBass bass = AppUtility.Singleton<SkillMgr>.GetInstance().GetSkill(mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].SkillID);
                bass.useSkill(msg);
                // After the skill fires, the item is reset and the selection cleared to -1, so
                // Update stops aiming until another skill is chosen.
                mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].ResetSkill();
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex = -1;

                for (int i = 0; i < petSelectList.Count; ++i)
                {
                    if (petSelectList[i] != null)
                    {
                        petSelectList[i].SetColor(new Color(1, 1, 1));
                    }
                }
                petSelectList.Clear();
                // While the new-player guide is at step 212, using a skill also sends a guide
                // check and a GuideStopMessage.
                if (NewPlayerGuide.isGuide)
                {
                    if (NewPlayerGuide.curGuide == 212)
                    {
                        GameLogical.Guide.GuideCheckMessage guideMsg = new GameLogical.Guide.GuideCheckMessage();
                        AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideMsg);
                        GameLogical.GameLevel.GuideStopMessage stopMsg = new GameLogical.GameLevel.GuideStopMessage();
                        AppUtility.Singleton<GameEvent.EventMgr>.GetInstance().OnEventMgr(stopMsg);
                    }
                }
            }

        }
    }

    public void UseSkill(int index)
    {
    }
    void SetUseSkillCount()
    {
        Transform useSkill = transform.FindChild("smooth/skill/useSkill/panel");
    }
    void onClickSkill(GameObject ob , bool select)
    {
        if (!select)
        {
            return;
        }
    }
    void onClick(GameObject ob)
    {
    }

    public void AddBroadCast(ChatDto msg)
    {
        // Shows the first broadcast item at a fixed spot under Input/broadCast. The item and the
        // Input node are passed to the chat UI with fixed positions, and then the item's
        // "broadcast" iTween event is played.
        Transform tempT = transform.FindChild("Input/broadCast/broadItem1");
        tempT.gameObject.SetActive(true);
        tempT.localPosition = new Vector3(501.9386f, -197, 0-1);
        gameGlobal.g_ChatUI.BroadCast(msg,transform.FindChild("Input"),new Vector3(265.3937f,-104.2418f),new Vector3(5,5,0),tempT);
        iTweenEvent.GetEvent(transform.FindChild("Input/broadCast/broadItem1").gameObject, "broadcast").Play();
    }
    public void SetEnergy(int energy)
    {
    }
    public void SetOtherEnergy(int energy)
    {

    }
}
