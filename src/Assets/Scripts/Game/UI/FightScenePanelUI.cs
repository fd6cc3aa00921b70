/*
 * Runs the battle screen's on-screen layer. It loads twelve prefabs from asset bundles, builds a
 * slot for each fighting and backup pet, and turns mouse drags on a selected slot into skill-cast
 * events aimed at creatures under the cursor. LoadObject requests the prefabs, LoadChildObj
 * collects them and calls Init once all have arrived, and Init calls show, which sets up the wave,
 * girl count, blood bar and pet slots. Update reads and resets the selected skill index kept in
 * the GameDataCenter singleton. A talk dialog runs as LoadTalk, then one LoadTalkObj callback per
 * line, then showTalk and repeated showNextTalk clicks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GameEvent;
using GameLogical.GameLevel;
using GameLogical.GameEnitity;
using GameLogical.GameSkill;
using GameLogical.GameSkill.Skill;
using GameLogical.GameSkill.Buff;
using GameLogical;
using GameLogical.Guide;
using MGResouce;
using common;
using MuscClip;

/// <summary>
/// Panel component derived from UIBass whose LoadObject, show and hide overrides tie its lifetime
/// to the fight level, since hide ends by destroying the level through GameLevelMgr. Slots in
/// mSkillItemList hold the fight pets first and the backup pets after them. A slot's position in
/// that list is the index that m_curSelectSkillIndex and mChangeSelectPetIndex store.
/// </summary>
public class FightScenePanelUI : UIBass
{
    /// <summary>
    /// Chooses what GiveUp does outside carbon-point levels: PVE returns to the level points
    /// screen, and any other value requests the event list and opens the monster invasion screen.
    /// </summary>
    public enum FightType
    {
        PVE,
        PVP,
        EVENT,
    }

    private const int energySkill = 280;

    /// <summary>
    /// Static, so every instance and all callers share one value, and GiveUp reads whatever was
    /// last assigned.
    /// </summary>
    public static FightType fightType = FightType.PVE;

    public UISlider m_bloodSlider;

    public UILabel m_bloodLabel;

    public UILabel m_waveLabel;

    public UILabel m_womenLabel;

    public UILabel m_nameLabel;

    public UILabel m_levelLabel;

    public UILabel m_changeTimeLabel;

    /// <summary>
    /// Pause flag toggled by the stop button. While it is true, Update returns at once, so slot
    /// timers, aiming and release all freeze.
    /// </summary>
    public bool m_isStop;

    public UISprite m_stopSprite;

    public GameObject m_waveShow;

    public UILabel m_waveShowLabel;

    public GameObject m_fightStart;

    public Transform m_passButtonTran;

    public Transform m_giveUpBtn;

    public UILabel m_timeLabel;

    public UILabel m_minLevel;

    public UILabel m_maxLevel;

    /// <summary>
    /// Skill control panel, hidden while a talk dialog is shown and made active again when the
    /// dialog ends.
    /// </summary>
    public Transform m_controlTran;
    public Transform m_dialogTran;
    public UISprite m_leftSprite;
    public UISprite m_rightSprite;
    public UILabel m_talkLabel;
    /// <summary>
    /// Talk ids for the dialog in progress. LoadTalk stores the caller's list object itself, so
    /// clearing it at the end of the dialog also empties the caller's list. It must already be a
    /// list before LoadTalk, which reads its Count.
    /// </summary>
    public List<int> m_talkIdList;
    /// <summary>
    /// Head atlas prefabs for talk lines, keyed by resource name. Init creates it, and LoadTalkObj
    /// adds each name only once.
    /// </summary>
    public Dictionary<string, UnityEngine.Object> m_talkObject;
    /// <summary>
    /// Counts up once per loaded talk head in LoadTalkObj, then counts down once per click in
    /// showNextTalk, where it also picks the next line.
    /// </summary>
    public int m_LoadCount;

    /// <summary>
    /// Fight-pet slots followed by backup-pet slots. Init creates the list, showSkill fills it and
    /// hide clears it.
    /// </summary>
    protected List<SkillItem> mSkillItemList;

    public int maxWave;

    public int curWave;

    public int maxBlood;

    /// <summary>
    /// Milliseconds, turned into whole minutes by dividing by 60000 when the pass button is
    /// clicked.
    /// </summary>
    public long cdTime;

    /// <summary>
    /// Targeting marker instantiated in Init from the loaded prefab. It is shown while a skill is
    /// dragged, sized to the skill's range, and destroyed in hide.
    /// </summary>
    public GameObject skillPoint;

    /// <summary>
    /// True from the mouse press that starts aiming until release or cancel. While it is true,
    /// SetSkillPointPos is ignored and Update moves the marker with the cursor.
    /// </summary>
    public bool mIsPlayerControl;

    /// <summary>
    /// Creatures currently tinted as targets. Every aiming frame resets them to white before
    /// choosing again, and on release this same list object is put into the cast event.
    /// </summary>
    private List<CCreature> petSelectList = new List<CCreature>();

    /// <summary>
    /// Set at the start of each drag from the skill record's useObject: 1 targets monsters and 2
    /// targets pets. Any other value leaves the previous drag's choice.
    /// </summary>
    public SkillType skillType;

    /// <summary>
    /// Range hits every creature inside a box around the cursor, and Singleton takes only the
    /// nearest creature.
    /// </summary>
    public SkillRange skillRange;

    public enum SkillRange
    {
        Range,

        Singleton,
    }

    public enum SkillType
    {
        Monst,

        Pet,
    }

    /// <summary>
    /// Screen x offset subtracted from the mouse x before scaling. Nothing in this class assigns
    /// it, so here it stays at its default of 0.
    /// </summary>
    private int offsetX;

    /// <summary>
    /// Set in showNextTalk when a click arrives while the countdown is still positive. CountTime
    /// then skips its automatic advance.
    /// </summary>
    private bool m_isClick = false;

    private iTweenEvent broadEvent;

    /// <summary>
    /// Seconds left on the talk auto-advance countdown, where -1 means there is no countdown.
    /// LoadTalk sets it to 4 only when the first talk id is 5008.
    /// </summary>
    private float m_time = -1f;

    /// <summary>
    /// Keeps the panel inactive while twelve prefabs are requested. Each request names LoadChildObj
    /// as its callback, so the panel is only built and shown, through Init, after the last load
    /// completes. The dictionary is created before the base call because the callbacks add into it.
    /// </summary>
    public override void LoadObject()
    {
        gameObject.SetActive(false);
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        base.LoadObject();


        // The marker comes from its own skillPoint pack and the other eleven prefabs from the
        // FightSceneUI pack. hide unloads them by the same pack and name pairs.
        LoadUIData loaddata = new LoadUIData();
        loaddata.packName = "skillPoint";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "skillPoint";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "BloodBar";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "BloodYellowBar";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "NullPetGrid";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "skillStarEffect";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "selectSkillOk";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "shanxianqian2";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "shanxianqian";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "attention";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "NoPetItem";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "LockPetItem";
        BundleMgr.Instance.LoadUI(loaddata);

        loaddata = new LoadUIData();
        loaddata.packName = "FightSceneUI";
        loaddata.LoadUICallBack = LoadChildObj;
        loaddata.name = "LockBackupPetItem";
        BundleMgr.Instance.LoadUI(loaddata);
    }



    /// <summary>
    /// Stores each loaded prefab under its request name and calls Init when the dictionary holds
    /// exactly 12 entries, the number LoadObject requests. Dictionary.Add throws on a name already
    /// present. Changing the number of requests means changing this count to match, or Init never
    /// runs.
    /// </summary>
    public void LoadChildObj(System.Object ob)
    {
        m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        if (m_objList.Count == 12)
        {
            Init();
        }
    }

    /// <summary>
    /// Looks up child widgets by fixed hierarchy paths, so renaming a child in the prefab breaks
    /// the lookup that uses it. The give-up button is hidden while the player's level is below the
    /// level in row 18 of the min-level table. The method ends by calling show, which is what first
    /// makes the panel visible.
    /// </summary>
    public void Init()
    {
        // Created before show runs, because showSkill appends to it.
        mSkillItemList = new List<SkillItem>();
        m_bloodSlider = transform.FindChild("boold").GetComponent("UISlider") as UISlider;
        m_bloodLabel = transform.FindChild("bloodLabel").GetComponent("UILabel") as UILabel;
        m_waveLabel = transform.FindChild("waveLabel").GetComponent<UILabel>() as UILabel;
        m_womenLabel = transform.FindChild("womenLabel").GetComponent<UILabel>() as UILabel;
        m_waveShow = transform.FindChild("Panel/roundAnim").gameObject;
        m_waveShowLabel = transform.FindChild("Panel/roundAnim/wave/Label").GetComponent<UILabel>() as UILabel;
        m_fightStart = transform.FindChild("Panel/fightStartAnim/fightStart").gameObject;
        m_controlTran = transform.FindChild("controlPanel");

        m_dialogTran = transform.FindChild("Dialog");
        m_leftSprite = transform.FindChild("Dialog/partner").GetComponent<UISprite>();
        m_rightSprite = transform.FindChild("Dialog/enemy").GetComponent<UISprite>();
        m_talkLabel = transform.FindChild("Dialog/Label").GetComponent<UILabel>() as UILabel;
        // A click on the dialog background advances the talk by one line.
        UIEventListener.Get(transform.FindChild("Dialog/background").gameObject).onClick += showNextTalk;

        m_dialogTran.gameObject.SetActive(false);
        m_talkObject = new Dictionary<string, UnityEngine.Object>();

        MinLevelMoudleData tmpMinMinLevelData = (MinLevelMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(18, CsvType.CSV_TYPE_MINLEVEL);
        m_giveUpBtn = transform.FindChild("giveUp");
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv < tmpMinMinLevelData.level)
        {
            m_giveUpBtn.gameObject.SetActive(false);
        }
        UIEventListener.Get(transform.FindChild("giveUp").gameObject).onClick += onClick;

        // The loaded prefab stays a template. The marker is a separate instance, kept hidden until
        // aiming starts and drawn on panel depth 3 with sorting order 2.
        GameObject tmpPbj = m_objList["skillPoint"] as GameObject;
        skillPoint = GameObject.Instantiate(tmpPbj) as GameObject;
        skillPoint.gameObject.SetActive(false);
        skillPoint.transform.localPosition = new Vector3(0, 0, 0);
        skillPoint.GetComponent<UIPanel>().depth = 3;
        skillPoint.GetComponent<UIPanel>().sortingOrder = 2;
        show();
    }

    /// <summary>
    /// Binds the pause button. It must run before any talk dialog, because showTalk and
    /// showNextTalk toggle pause by passing m_stopSprite's object to onClick.
    /// </summary>
    public void SetStopButton()
    {
        m_stopSprite = transform.FindChild("stop").GetComponent("UISprite") as UISprite;
        UIEventListener.Get(transform.FindChild("stop").gameObject).onClick += onClick;
    }

    /// <summary>
    /// Resets the HUD for a new fight, and the order of steps matters. SetWomenNum and
    /// SetBloodProgressBar both write the same slider, so the blood value written second is what
    /// shows. maxWave is set before StartWave builds its label, and maxBlood is read before the
    /// blood bar divides by it. When the level allows no pet swaps, every slot whose seat exceeds 3
    /// becomes unusable at once.
    /// </summary>
    public override void show()
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().isShowMopUp = false;
        if (gameGlobal.g_AchieveTips != null)
        {
            gameGlobal.g_AchieveTips.hide();
        }
        if (gameGlobal.g_LoadingPage != null)
        {
            gameGlobal.g_LoadingPage.hideScene();
        }
        base.show();
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips("BG_battle", null, true);
        m_isStop = false;
        SetWomenNum(AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.girlCount);
        maxWave = AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.npcs.Count;
        curWave = 0;
        StartWave();
        maxBlood = AppUtility.Singleton<EnitityMgr>.GetInstance().city.blood;

        SetBloodProgressBar(gameGlobal.g_fightSceneUI.maxBlood);

        showSkill();
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.changePetCount == 0)
        {
            for (int i = 0; i < mSkillItemList.Count; i++)
            {
                if (mSkillItemList[i].seat > 3)
                {
                    mSkillItemList[i].SetUnUse(false);
                }
            }
        }
    }

    /// <summary>
    /// Builds one slot per fight pet in the grid under controlPanel/2, pads that grid with empty
    /// cells up to four, then fills the two fixed backup holders under controlPanel/12. Each real
    /// slot gets a pet icon, a quality frame, a blood bar and a yellow bar. It is linked to the
    /// live creature with the same seat, for which a pet skill is created from that creature's
    /// first skill. With 3 fight pets and 1 backup, the backup slot's index is 3.
    /// </summary>
    private void showSkill()
    {
        List<PetDto> petdtoList = AppUtility.Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList;

        List<PetDto> backUppetdtoList = AppUtility.Singleton<GameDataCenter>.GetInstance().petFightPackData.sparePetList;

        Transform tmpPanel = null;
        tmpPanel = transform.FindChild("controlPanel/2");
        GameObject tmpPbj = null;
        GameObject childItem = null;

        UIAtlas tmpAtlas;
        UISprite tmpUISprite, tmpUIFrameSprite;
        string name;
        int level = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv;
        // Fight and backup counts are written to the data center before any slot is built.
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_fightPetCount = petdtoList.Count;
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_backUpPetCount = backUppetdtoList.Count;
        for (int i = 0; i < petdtoList.Count; i++)
        {
            SkillItem tmpSkillItem = new SkillItem();
            tmpPbj = gameGlobal.g_IconData.GetData(IconType.Pet, petdtoList[i].betConfigId, out tmpAtlas, out name);
            childItem = GameObject.Instantiate(tmpPbj) as GameObject;
            childItem.name = petdtoList[i].seat.ToString();
            tmpSkillItem.seat = petdtoList[i].seat;
            childItem.transform.parent = tmpPanel;
            childItem.transform.localScale = Vector3.one;
            tmpSkillItem.root = childItem.transform;

            tmpUISprite = childItem.transform.FindChild("Mid/petIcon").GetComponent("UISprite") as UISprite;
            tmpUISprite.atlas = tmpAtlas;
            tmpUISprite.spriteName = name;
            tmpSkillItem.mHeadSprite = tmpUISprite;

            tmpUIFrameSprite = childItem.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
            tmpUIFrameSprite.gameObject.SetActive(true);
            // Quality 1 to 5 picks a frame sprite. Any other quality keeps the prefab's own frame
            // sprite.
            switch (petdtoList[i].quality)
            {
                case 1:
                    tmpUIFrameSprite.spriteName = "WriteFram";
                    break;
                case 2:
                    tmpUIFrameSprite.spriteName = "GreemFrame";
                    break;
                case 3:
                    tmpUIFrameSprite.spriteName = "BlueFrame";
                    break;
                case 4:
                    tmpUIFrameSprite.spriteName = "PurpleFrame";
                    break;
                case 5:
                    tmpUIFrameSprite.spriteName = "OrangeFrame";
                    break;
            }
            childItem.transform.FindChild("Out").gameObject.SetActive(false);

            // Both bars are scaled by 1.2 and placed below the icon, at y -62 for blood and y -73
            // for the yellow bar. Fight slots draw them on panel depth 1.
            tmpPbj = m_objList["BloodBar"] as GameObject;
            childItem = GameObject.Instantiate(tmpPbj) as GameObject;
            childItem.transform.parent = tmpSkillItem.root;
            childItem.transform.localScale = Vector3.one * 1.2f;
            childItem.transform.localPosition = new Vector3(0, -62, 0);
            childItem.GetComponent<UIPanel>().depth = 1;
            tmpSkillItem.mBloodBar = childItem.GetComponent<UISliderAnim>() as UISliderAnim;

            tmpPbj = m_objList["BloodYellowBar"] as GameObject;
            childItem = GameObject.Instantiate(tmpPbj) as GameObject;
            childItem.transform.parent = tmpSkillItem.root;
            childItem.transform.localScale = Vector3.one * 1.2f;
            childItem.transform.localPosition = new Vector3(0, -73, 0);
            childItem.GetComponent<UIPanel>().depth = 1;
            tmpSkillItem.mMpBar = childItem.GetComponent<UISliderAnim>() as UISliderAnim;


            // Reads element 0 of the pet's skill list, so each pet needs at least one skill.
            tmpSkillItem.m_skillConfigId = petdtoList[i].skillDtoList[0].skillConfigId;

            // Matches the slot to a live creature by seat and stops at the first match. If no
            // creature matches, SkillID, PetID and both data fields keep their defaults.
            List<CCreature> petlist = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();

            for (int k = 0; k < petlist.Count; k++)
            {
                CPet p = petlist[k] as CPet;
                if (p.m_data.seat == tmpSkillItem.seat)
                {
                    int skillid = AppUtility.Singleton<SkillMgr>.GetInstance().CreateSkill(GameLogical.GameSkill.SkillType.SKILL_TYPE_PET, p.m_data.skillList[0], p.m_data.id);
                    tmpSkillItem.SkillID = skillid;
                    tmpSkillItem.PetID = p.id;
                    tmpSkillItem.m_fightData = p.m_data;
                    tmpSkillItem.m_effectData = p.m_effectData;
                    break;
                }
            }


            tmpSkillItem.Init();
            // The index equals the slot's position in the list at the moment it is added.
            tmpSkillItem.index = mSkillItemList.Count;
            mSkillItemList.Add(tmpSkillItem);
        }
        // Pads the grid to four cells and adds nothing when four or more fight pets exist. Padding
        // cells are not slots and never enter mSkillItemList. The fourth cell gets a locked look
        // while the player's level is below the level in row 20.
        for (int i = petdtoList.Count; i < 4; i++)
        {
            tmpPbj = m_objList["NullPetGrid"] as GameObject;
            childItem = GameObject.Instantiate(tmpPbj) as GameObject;
            childItem.transform.parent = tmpPanel;
            childItem.transform.localScale = Vector3.one;
            MinLevelMoudleData _dataFourPet = AppUtility.Singleton<fileMgr>.GetInstance().GetData(20, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
            if (i == 3 && level < _dataFourPet.level)
            {
                childItem.transform.FindChild("Frame").GetComponent<UISprite>().spriteName = "UI_wupin_010";
                childItem.transform.FindChild("Text").GetComponent<UILabel>().text = gameGlobal.GetStr(423);
            }
        }

        // Makes the grid lay out its children again now that cells have been added.
        tmpPanel.GetComponent<UIGrid>().repositionNow = true;

        // Shows how many pet swaps remain for this level.
        m_changeTimeLabel = transform.FindChild("controlPanel/12/count/Label").GetComponent<UILabel>();
        m_changeTimeLabel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.changePetCount.ToString();

        transform.FindChild("controlPanel/11").gameObject.SetActive(false);
        // Always fills two backup holders, named 1 and 2. A holder past the end of the backup list
        // gets an empty cell instead of a slot. That cell is locked while the player is below the
        // level in row 30 for the first holder or row 31 for the second, and its SkillItem is
        // never added.
        for (int i = 0; i < 2; i++)
        {
            SkillItem tmpSkillItem = new SkillItem();
            if (i > backUppetdtoList.Count - 1)
            {
                tmpPbj = m_objList["NullPetGrid"] as GameObject;
                childItem = GameObject.Instantiate(tmpPbj) as GameObject;
                childItem.transform.parent = transform.FindChild("controlPanel/12").FindChild((i + 1).ToString());
                childItem.transform.localScale = Vector3.one;
                childItem.transform.localPosition = Vector3.zero;
                MinLevelMoudleData _dataOne = AppUtility.Singleton<fileMgr>.GetInstance().GetData(30, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
                MinLevelMoudleData _dataTwo = AppUtility.Singleton<fileMgr>.GetInstance().GetData(31, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
                if (i == 0 && level < _dataOne.level)
                {
                    childItem.transform.FindChild("Frame").GetComponent<UISprite>().spriteName = "UI_wupin_010";
                    childItem.transform.FindChild("Text").GetComponent<UILabel>().text = gameGlobal.GetStr(424);
                }
                if (i == 1 && level < _dataTwo.level)
                {
                    childItem.transform.FindChild("Frame").GetComponent<UISprite>().spriteName = "UI_wupin_010";
                    childItem.transform.FindChild("Text").GetComponent<UILabel>().text = gameGlobal.GetStr(424);
                }
            }
            else
            {
                tmpPbj = gameGlobal.g_IconData.GetData(IconType.Pet, backUppetdtoList[i].betConfigId, out tmpAtlas, out name);
                childItem = GameObject.Instantiate(tmpPbj) as GameObject;
                childItem.name = backUppetdtoList[i].seat.ToString();
                tmpSkillItem.seat = backUppetdtoList[i].seat;
                Transform tmpTran = transform.FindChild("controlPanel/12");
                childItem.transform.parent = tmpTran.FindChild((i + 1).ToString());
                childItem.transform.localPosition = Vector3.zero;
                childItem.transform.localScale = Vector3.one;
                tmpSkillItem.root = childItem.transform;

                tmpUISprite = childItem.transform.FindChild("Mid/petIcon").GetComponent("UISprite") as UISprite;
                tmpUISprite.atlas = tmpAtlas;
                tmpUISprite.spriteName = name;
                // Backup slots draw at higher depths than fight slots: icon 13, frame 12 and bars
                // 11.
                tmpUISprite.depth = 13;
                tmpSkillItem.mHeadSprite = tmpUISprite;

                tmpUIFrameSprite = childItem.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
                tmpUIFrameSprite.depth = 12;
                tmpUIFrameSprite.gameObject.SetActive(true);
                switch (backUppetdtoList[i].quality)
                {
                    case 1:
                        tmpUIFrameSprite.spriteName = "WriteFram";
                        break;
                    case 2:
                        tmpUIFrameSprite.spriteName = "GreemFrame";
                        break;
                    case 3:
                        tmpUIFrameSprite.spriteName = "BlueFrame";
                        break;
                    case 4:
                        tmpUIFrameSprite.spriteName = "PurpleFrame";
                        break;
                    case 5:
                        tmpUIFrameSprite.spriteName = "OrangeFrame";
                        break;
                }
                childItem.transform.FindChild("Out").gameObject.SetActive(false);

                tmpPbj = m_objList["BloodBar"] as GameObject;
                childItem = GameObject.Instantiate(tmpPbj) as GameObject;
                childItem.transform.parent = tmpSkillItem.root;
                childItem.transform.localScale = Vector3.one * 1.2f;
                childItem.transform.localPosition = new Vector3(0, -62, 0);
                childItem.GetComponent<UIPanel>().depth = 11;
                tmpSkillItem.mBloodBar = childItem.GetComponent<UISliderAnim>() as UISliderAnim;

                tmpPbj = m_objList["BloodYellowBar"] as GameObject;
                childItem = GameObject.Instantiate(tmpPbj) as GameObject;
                childItem.transform.parent = tmpSkillItem.root;
                childItem.transform.localScale = Vector3.one * 1.2f;
                childItem.transform.localPosition = new Vector3(0, -73, 0);
                childItem.GetComponent<UIPanel>().depth = 11;
                tmpSkillItem.mMpBar = childItem.GetComponent<UISliderAnim>() as UISliderAnim;

                List<CCreature> petlist = AppUtility.Singleton<EnitityMgr>.GetInstance().GetBackupPetList();

                for (int k = 0; k < petlist.Count; k++)
                {
                    CPet p = petlist[k] as CPet;
                    if (p.m_data.seat == tmpSkillItem.seat)
                    {
                        int skillid = AppUtility.Singleton<SkillMgr>.GetInstance().CreateSkill(GameLogical.GameSkill.SkillType.SKILL_TYPE_PET, p.m_data.skillList[0], p.m_data.id);
                        tmpSkillItem.SkillID = skillid;
                        tmpSkillItem.PetID = p.id;
                        tmpSkillItem.m_fightData = p.m_data;
                        tmpSkillItem.m_effectData = p.m_effectData;
                        break;
                    }
                }

                tmpSkillItem.m_skillConfigId = backUppetdtoList[i].skillDtoList[0].skillConfigId;
                tmpSkillItem.Init();
                tmpSkillItem.index = mSkillItemList.Count;
                mSkillItemList.Add(tmpSkillItem);
            }
        }
    }

    /// <summary>
    /// Each frame, unless paused, this ticks every slot, runs the aim-and-release cycle for the
    /// skill in m_curSelectSkillIndex, then checks Escape for the give-up prompt. Aiming starts on
    /// the first mouse press after a skill is selected and re-picks targets every frame until
    /// release.
    /// </summary>
    void Update()
    {
        if (m_isStop)
        {
            return;
        }

        for (int i = 0; i < mSkillItemList.Count; i++)
        {
            // Slots are ticked with the frame time, so pausing also stops their timers.
            mSkillItemList[i].Update(UnityEngine.Time.deltaTime);
        }

        if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex != -1)
        {
            // Start of aiming. It fixes the target kind and hit shape for this drag and sizes the
            // marker so its width and height equal the skill's range.
            if (mIsPlayerControl == false && Input.GetMouseButtonDown(0) == true)
            {
                mIsPlayerControl = true;
                skillPoint.gameObject.SetActive(true);
                CSkillBass tmpSkill = AppUtility.Singleton<SkillMgr>.GetInstance().GetSkill(mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].SkillID);
                SkillMoudleData tmpSkilldata = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(tmpSkill.GetSkillData().moudleID, CsvType.CSV_TYPE_SKILL);
                UISprite tmpSkillPonitSprite = skillPoint.transform.FindChild("skillPoint").GetComponent<UISprite>();
                tmpSkillPonitSprite.depth = 50;
                tmpSkillPonitSprite.width = (int)tmpSkill.GetSkillData().range;
                tmpSkillPonitSprite.height = (int)tmpSkill.GetSkillData().range;
                if (tmpSkilldata.useObject == 1)
                {
                    skillType = SkillType.Monst;
                }
                else if (tmpSkilldata.useObject == 2)
                {
                    skillType = SkillType.Pet;
                }
                if (tmpSkill.GetSkillData().isRange == true)
                {
                    skillRange = SkillRange.Range;
                }
                else
                {
                    skillRange = SkillRange.Singleton;
                }
            }

            if (mIsPlayerControl == true)
            {
                // Targets are chosen from scratch each frame, so creatures that have left the area
                // lose their tint.
                for (int i = 0; i < petSelectList.Count; i++)
                {
                    if (petSelectList[i] != null)
                    {
                        petSelectList[i].SetColor(new Color(1, 1, 1));
                    }
                }
                petSelectList.Clear();
                // Scale from screen pixels to the UI's local units, computed once on first use.
                // With a screen 800 pixels high it is 80 / 800 = 0.1, so a mouse at (500, 300)
                // with offsetX 0 puts the marker at (50, 30).
                if (common.common.scalFit == 0)
                {
                    common.common.scalFit = 80f / Screen.height;
                }
                float xp = common.common.scalFit * (Input.mousePosition.x - offsetX);
                float yp = common.common.scalFit * (Input.mousePosition.y);

                skillPoint.transform.localPosition = new Vector3(xp, yp, 0);

                // Single-target skills take only the nearest creature of the target kind, and only
                // when the returned distance value is below 20. Monsters are tinted red and pets
                // yellow.
                if (skillRange == SkillRange.Singleton)
                {
                    CCreature tmpCreature = null;
                    float outDistanceSQ = 0;
                    if (skillType == SkillType.Monst)
                    {
                        AppUtility.Singleton<EnitityMgr>.GetInstance().FindNearCreatureXY(skillPoint.transform.localPosition, EnitityType.ENITITY_TYPE_MONSTER, ref tmpCreature, ref outDistanceSQ);
                        if (outDistanceSQ < 20 && tmpCreature != null)
                        {
                            tmpCreature.SetColor(new Color(1, 0, 0));
                            petSelectList.Add(tmpCreature);
                        }
                    }
                    else if (skillType == SkillType.Pet)
                    {
                        AppUtility.Singleton<EnitityMgr>.GetInstance().FindNearCreatureXY(skillPoint.transform.localPosition, EnitityType.ENITITY_TYPE_PET, ref tmpCreature, ref outDistanceSQ);
                        if (outDistanceSQ < 20 && tmpCreature != null)
                        {
                            tmpCreature.SetColor(new Color(1, 1, 0));
                            petSelectList.Add(tmpCreature);
                        }
                    }
                }
                else
                {
                    // Area skills hit every creature of the target kind inside a box centred on
                    // the cursor. The half-width is the skill range and the half-height is 0.655
                    // of it. With range 100, a creature 80 units away in x and 60 in y is hit,
                    // while one 70 away in y is not, since 70 > 65.5.
                    List<CCreature> tmpEnitityList;
                    if (skillType == SkillType.Monst)
                    {
                        tmpEnitityList = AppUtility.Singleton<EnitityMgr>.GetInstance().GetMonsterList();
                    }
                    else
                    {
                        tmpEnitityList = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();
                    }
                    for (int i = 0; i < tmpEnitityList.Count; i++)
                    {
                        if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex == -1)
                        {
                            UnityEngine.Debug.LogError("m_curSelectSkillIndex is -1");
                            break;
                        }
                        // A creature without a render object has no position to test, so it is
                        // skipped.
                        if (tmpEnitityList[i].GetRenderObject() == null) continue;
                        CSkillBass tmpSkill = AppUtility.Singleton<SkillMgr>.GetInstance().GetSkill(mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].SkillID);
                        if (Mathf.Abs(xp - tmpEnitityList[i].GetRenderObject().transform.localPosition.x) < tmpSkill.GetSkillData().range)
                        {
                            if (Mathf.Abs(yp - tmpEnitityList[i].GetRenderObject().transform.localPosition.y) < tmpSkill.GetSkillData().range * 0.655f)
                            {
                                CCreature tmpCreature = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(tmpEnitityList[i].GetId());
                                if (skillType == SkillType.Pet)
                                {
                                    tmpCreature.SetColor(new Color(1, 1, 0));
                                }
                                if (skillType == SkillType.Monst)
                                {
                                    tmpCreature.SetColor(new Color(1, 0, 0));
                                }
                                petSelectList.Add(tmpCreature);
                            }
                        }
                    }
                }
            }
        }

        // Release only counts while the marker is showing. A disabled slot cancels the drag and
        // clears the selection and tints. Otherwise, if at least one target was picked, an event
        // carries the slot's pet id, the target list, the release position with z 60 and the skill
        // id. The slot's skill is then reset and the selection cleared. With no targets, the
        // selection index is kept.
        if (Input.GetMouseButtonUp(0) == true && AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex != -1 && skillPoint.activeSelf == true)
        {//start release skill 
            if (mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].m_isEnable == false)
            {
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex = -1;
                skillPoint.SetActive(false);
                mIsPlayerControl = false;
                for (int i = 0; i < petSelectList.Count; i++)
                {
                    if (petSelectList[i] != null)
                    {
                        petSelectList[i].SetColor(new Color(1, 1, 1));
                    }
                }
                petSelectList.Clear();
                return;
            }
            skillPoint.SetActive(false);
            mIsPlayerControl = false;
            if (petSelectList.Count != 0) // 鼠标没点到放技能的区域，也就是不放技能
            {
                float xp = common.common.scalFit * (Input.mousePosition.x - offsetX);
                float yp = common.common.scalFit * (Input.mousePosition.y);
                // The release position uses the same scaling as the marker.
                EventMessageEnitityStartAngrySkill tmpMessge = new EventMessageEnitityStartAngrySkill();
                tmpMessge.scrId = mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].m_petId;
                tmpMessge.id = petSelectList;
                tmpMessge.pos = new Vector3(xp, yp, 60);
                tmpMessge.skillId = mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].SkillID;
                AppUtility.Singleton<EventMgr>.GetInstance().OnEventMgr(tmpMessge);

                mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex].ResetSkill();

                AppUtility.Singleton<GameDataCenter>.GetInstance().m_curSelectSkillIndex = -1;

                for (int i = 0; i < petSelectList.Count; i++)
                {
                    if (petSelectList[i] != null)
                    {
                        petSelectList[i].SetColor(new Color(1, 1, 1));
                    }
                }
                petSelectList.Clear();
                // During guide steps 102, 105 and 110, a successful cast reports to the guide and
                // sends a guide stop event.
                if (NewPlayerGuide.isGuide)
                {
                    if (NewPlayerGuide.curGuide == 102 || NewPlayerGuide.curGuide == 105 || NewPlayerGuide.curGuide == 110)
                    {// 技能引导步骤102,105,110
                        GuideCheckMessage tmpMsg = new GuideCheckMessage();
						AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(tmpMsg);
                        GuideStopMessage tmpGuideMsg = new GuideStopMessage();
                        AppUtility.Singleton<EventMgr>.GetInstance().OnEventMgr(tmpGuideMsg);
                    }
                }
            }
        }

        // Nothing below this point runs while the level manager reports a stop.
        if (AppUtility.Singleton<GameLevelMgr>.GetInstance().m_isStop)
            return;

        // Escape opens the same give-up confirmation as the button, but only when the player's
        // level is above the level in row 18.
        MinLevelMoudleData _data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(18, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
        if (Input.GetKeyDown(KeyCode.Escape) && AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv > _data.level)
        {
            DictionaryData tempdata = AppUtility.Singleton<fileMgr>.GetInstance().GetData(151, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
            string strGiveUp = tempdata.str;
            gameGlobal.g_Show.Show(string.Empty, strGiveUp, GiveUp);
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. stop flips m_isStop, swaps the button sprite and
    /// broadcasts a play-state event with no payload. giveUp shows a confirmation with text row 151
    /// and calls GiveUp on accept. PassButton turns cdTime into whole minutes. At 240 or more
    /// (14,400,000 ms gives 240) it offers ClearCD with text rows 148 to 150 around the minute
    /// count; below 240 it marks the level ended and skipped and moves to the end state at once.
    /// </summary>
    private void onClick(GameObject ob)
    {
        if (ob.name == "stop")
        {
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            if (m_isStop == false)
            {
                m_stopSprite.spriteName = "UI_zhandou_010";
                m_isStop = true;

            }
            else
            {
                m_stopSprite.spriteName = "UI_zhandou_014";
                m_isStop = false;
            }
            EventMessageBase tmpMessge = new EventMessageBase();
            tmpMessge.eventMessageModel = EventMessageModel.eEventMessageModel_PLAY_STATE;
            AppUtility.Singleton<EventMgr>.GetInstance().OnEventMgr(tmpMessge);
        }
        else if (ob.name == "giveUp")
        {
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            DictionaryData tempdata = AppUtility.Singleton<fileMgr>.GetInstance().GetData(151, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
            string strGiveUp = tempdata.str;
            gameGlobal.g_Show.Show(string.Empty, strGiveUp, GiveUp);
        }
        else if (ob.name == "PassButton")
        {
            int tmpMinute = (int)(cdTime / 60000);
            if (tmpMinute >= 240)
            {
                DictionaryData tempData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(148, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                string str = tempData.str;
                tempData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(149, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                string strPass = tempData.str;
                strPass = strPass + tmpMinute;
                tempData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(150, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                strPass = strPass + tempData.str;
                gameGlobal.g_Show.Show(str, strPass, ClearCD);
            }
            else
            {
                AppUtility.Singleton<GameLevelMgr>.GetInstance().m_isEnd = true;
                AppUtility.Singleton<GameLevelMgr>.GetInstance().m_isSkip = true;
                AppUtility.Singleton<GameLevelMgr>.GetInstance().m_levelStateMachin.ChangeState(LevelEndState.getInstance());
            }
        }
    }

    /// <summary>
    /// Sizes the marker square to the range of the skill in the given slot. An index past the last
    /// slot is ignored.
    /// </summary>
    public void SetPetSkillRange(int index)
    {
        if (index >= mSkillItemList.Count)
            return;

        CSkillBass tmpSkill = AppUtility.Singleton<SkillMgr>.GetInstance().GetSkill(mSkillItemList[index].SkillID);
        UISprite tmpSkillPonitSprite = skillPoint.transform.FindChild("skillPoint").GetComponent<UISprite>();
        tmpSkillPonitSprite.depth = 50;

        tmpSkillPonitSprite.width = (int)tmpSkill.GetSkillData().range;
        tmpSkillPonitSprite.height = (int)tmpSkill.GetSkillData().range;
    }

    /// <summary>
    /// Tears down in this order: destroys the marker, unloads the bundles by pack and name, drops
    /// all slots, hides through the base class, then destroys the level.
    /// </summary>
    public override void hide()
    {
        if (skillPoint != null)
        {
            GameObject.Destroy(skillPoint);
            skillPoint = null;
        }
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "FightSceneUI");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "BloodBar");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "BloodYellowBar");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "skillStarEffect");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "selectSkillOk");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "shanxianqian2");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "shanxianqian");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "attention");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "NoPetItem");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "LockPetItem");
        BundleMgr.Instance.UnloadBundle("FightSceneUI", "LockBackupPetItem");
        BundleMgr.Instance.UnloadBundle("skillPoint", "skillPoint");
        mSkillItemList.Clear();
        base.hide();
        AppUtility.Singleton<GameLevelMgr>.GetInstance().DestroyLevel();
    }

    /// <summary>
    /// Accept callback of the pass prompt. It sends the clear-skip-cooldown request with no
    /// payload.
    /// </summary>
    private void ClearCD()
    {
        main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.CLEAR_SKIP_PVE_CD, null);
    }

    /// <summary>
    /// Accept callback of the give-up prompt. Carbon-point levels send the selected carbon's ID in
    /// a JOIN_FUBEN_INFO request, and other levels leave according to fightType.
    /// </summary>
    private void GiveUp()
    {
        if (AppUtility.Singleton<GameLevelMgr>.GetInstance().m_levelType == LevelType.LEVEL_TYPE_PVE_CARBON_POINT)
        {
            Dictionary<string, object> msg = new Dictionary<string, object>();
            msg.Add("carbonId", AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.carbon[AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].ID);
            main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.JOIN_FUBEN_INFO, msg);
        }
        else
        {
            if (fightType == FightType.PVE)
            {
                gameGlobal.gLevelPoints();
            }
            else
            {
                main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.EVENT_VIEW_EVENTS, null);
                gameGlobal.gMonsterInvasionUI();
            }
        }
    }

    /// <summary>
    /// Shows the marker at a world position, unlike Update, which sets its local position. The call
    /// does nothing while the player is dragging.
    /// </summary>
    public void SetSkillPointPos(Vector3 pos)
    {
        if (mIsPlayerControl)
        {
            return;
        }
        skillPoint.gameObject.SetActive(true);
        skillPoint.transform.position = pos;
    }

    /// <summary>
    /// The slider's upper half shows blood: the value is 0.5 plus half the ratio to maxBlood. For
    /// example, 50 of 200 gives 0.5 + 0.25 × 0.5 = 0.625. The label shows the raw number.
    /// </summary>
    public void SetBloodProgressBar(int cur)
    {
        m_bloodLabel.text = cur.ToString();
        float v = (float)cur / maxBlood;
        m_bloodSlider.value = 0.5f + v * 0.5f;
    }

    private void SetUseSkillCount()
    {

    }

    public void UseSkill(int index)
    {
    }

    /// <summary>
    /// Updates every slot with the given seat, not just the first one found.
    /// </summary>
    public void SetSkillID(int seat, int id)
    {
        for (int i = 0; i < mSkillItemList.Count; i++)
        {
            if (mSkillItemList[i].seat == seat)
            {
                mSkillItemList[i].SkillID = id;
            }
        }
    }

    /// <summary>
    /// Returns null for an index past the last slot.
    /// </summary>
    public SkillItem GetSkill(int index)
    {
        if (mSkillItemList.Count - 1 >= index)
        {
            return mSkillItemList[index];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Negative counts show as 0. This writes the lower half of the same slider the blood bar uses,
    /// mapping 0 to 10 onto 0 to 0.5, so 4 gives 0.2. Whichever of this and SetBloodProgressBar
    /// runs last decides what the slider shows.
    /// </summary>
    public void SetWomenNum(int num)
    {
        if (num < 0)
        {
            num = 0;
        }
        m_womenLabel.text = num.ToString();
        float v = (float)num / 10;
        m_bloodSlider.value = v * 0.5f;
    }

    /// <summary>
    /// Takes a zero-based wave number. With num 2 and maxWave 5 it shows 3/5 and a large 3, plays
    /// the wave animation and resets the pets through the entity manager.
    /// </summary>
    public void SetWaveNumText(int num)
    {
        int showNum = num + 1;
        m_waveLabel.text = showNum.ToString() + "/" + maxWave.ToString();
        m_waveShowLabel.text = showNum.ToString();
        m_waveShow.transform.gameObject.SetActive(true);
        m_waveShow.transform.FindChild("wave").animation.Play("waveShow");
        AppUtility.Singleton<EnitityMgr>.GetInstance().ResetPet();

    }

    /// <summary>
    /// Acts only when the player has a state machine and is dead. It spawns a looping effect at the
    /// player's render position and sets its ShanXian script's type to character.
    /// </summary>
    public void HeroAppear()
    {
        if (AppUtility.Singleton<EnitityMgr>.GetInstance().palyer.m_stateMachine != null && AppUtility.Singleton<EnitityMgr>.GetInstance().palyer.playerState == PlayerStateType.ePlayerStateType_DEAD)
        {
            GameObject tmpPbj = gameGlobal.g_rescoureMgr.GetGameObjectResource("shanxianhou");
            GameObject tmpSkillRange = GameObject.Instantiate(tmpPbj) as GameObject;
            tmpSkillRange.transform.localPosition = AppUtility.Singleton<EnitityMgr>.GetInstance().palyer.GetRenderObject().transform.localPosition;
            tmpSkillRange.transform.FindChild("creature").animation.wrapMode = WrapMode.Loop;
            tmpSkillRange.transform.FindChild("creature").animation.Play("effect");
            ShanXian tmpScipt = tmpSkillRange.transform.FindChild("creature").GetComponent("ShanXian") as ShanXian;
            tmpScipt.type = EnitityType.ENITITY_TYPE_CHARACTER;
        }
    }

    /// <summary>
    /// Shows wave 1 of maxWave, activates the start animation's parent object, then plays the fight
    /// start animation.
    /// </summary>
    public void StartWave()
    {
        m_waveLabel.text = "1/" + maxWave.ToString();
        m_fightStart.transform.parent.gameObject.SetActive(true);
        m_fightStart.animation.Play("fightEffect");
    }

    public void SelectButton(int index)
    {

    }

    public void onClickSkill(GameObject ob, bool select)
    {
        if (select == false)
        {
            return;
        }
    }

    /// <summary>
    /// Shows one chat line in the broadcast item, naming the other party: the receiver for the
    /// player's own messages, the sender otherwise. Expression objects from the previous line are
    /// found by the _000 in their clone names and destroyed. Unity's Destroy waits until the end of
    /// the frame, so child indexes stay valid during the loop. The content then passes through
    /// expression parsing and the item-link check before the broadcast tween plays.
    /// </summary>
    public void AddBroadCast(ChatDto msg)
    {
        transform.FindChild("Input/broadCast/blink").gameObject.SetActive(true);
        Transform message1 = transform.FindChild("Input/broadCast/broadItem1");
        message1.gameObject.SetActive(true);
        message1.localPosition = new Vector3(501.9386f, -197, -1);
        UILabel tmpLabel = message1.transform.FindChild("Label").GetComponent<UILabel>();
        if (msg.senderId == AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.playerId)
        {
            tmpLabel.text = "[ff66ff]" + msg.receiverName;
        }
        else
        {
            tmpLabel.text = "[ff66ff]" + msg.senderName;
        }
        tmpLabel.text = tmpLabel.text + "   [ffffff]";
        // Expression objects are parented to this item, which is why they are searched for among
        // its children.
        for (int i = 0; i < message1.transform.childCount; i++)
        {
            if (message1.transform.GetChild(i).name.IndexOf("_000") != -1)
            {
                GameObject.Destroy(message1.transform.GetChild(i).gameObject);
            }
        }
        ShowStrExpression(tmpLabel, msg.content);
        ShowStrGood(tmpLabel, msg.content);
        iTweenEvent.GetEvent(transform.FindChild("Input/broadCast/broadItem1").gameObject, "broadcast").Play();
    }

    /// <summary>
    /// Hides the broadcast blink. Unity also calls a method with this name in the editor when the
    /// component is reset.
    /// </summary>
    void Reset()
    {
        transform.FindChild("Input/broadCast/blink").gameObject.SetActive(false);
    }

    /// <summary>
    /// Appends the content to the label, replacing each five-character token that starts with _000
    /// by eight spaces with an animated expression object placed over them. For hi_000Xyo, hi is
    /// appended, the object loaded by the name _000X is placed 18 units past the label's right
    /// edge, the spaces follow, and yo is appended after the last token. A token cut short at the
    /// end of the text stays plain text.
    /// </summary>
    private void ShowStrExpression(UILabel label, string str)
    {
        Vector3 creatPos = label.transform.localPosition;
        int enterPos = str.IndexOf("_000");
        if (enterPos == -1 || enterPos + 5 > str.Length)
        {
            label.text += "  " + str;
            return;
        }
        label.text += "  ";
        while (enterPos >= 0)
        {
            label.text += str.Substring(0, enterPos);
            // Line width is zeroed so that relativeSize measures the text as one line, and it is
            // restored afterwards. If the placement would go past the old line width, the object
            // moves down one line height, and its x is reduced by that width and raised by 5.
            int tmplineWidth = label.lineWidth;
            label.lineWidth = 0;
            creatPos = label.transform.localPosition;
            if (label.text != string.Empty)
            {
                creatPos = creatPos + new Vector3(label.relativeSize.x * label.transform.localScale.x + 18, 0, 0);
                float tmpOffset = creatPos.x - label.transform.localPosition.x;
                if (tmpOffset > tmplineWidth)
                {
                    float tmpOffset1 = creatPos.x - tmplineWidth;
                    creatPos = new Vector3(tmpOffset1 + 5, creatPos.y - label.relativeSize.y * label.transform.localScale.y, 0);
                }
            }
            else
            {
                creatPos = creatPos + new Vector3(18, 0, 0);
            }
            label.lineWidth = tmplineWidth;

            // The token itself is the resource name. If the resource is missing, only the spaces
            // are added.
            GameObject tmpPbj = gameGlobal.g_rescoureMgr.GetGameObjectResource(str.Substring(enterPos, 5));
            if (tmpPbj != null)
            {
                GameObject tmpExpression = GameObject.Instantiate(tmpPbj) as GameObject;
                tmpExpression.transform.parent = label.transform.parent;
                tmpExpression.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                tmpExpression.transform.localPosition = creatPos + new Vector3(0, 4, -1);
                tmpExpression.transform.FindChild("creature").animation.Play("effect");
            }
            // The spaces keep later text from overlapping the expression object.
            label.text += "        ";
            str = str.Remove(0, enterPos + 5);
            enterPos = str.IndexOf("_000");
            if (enterPos != -1 && enterPos + 5 > str.Length)
            {
                enterPos = -1;
            }
            if (enterPos == -1)
            {
                label.text += str;
            }
        }
    }

    /// <summary>
    /// Content of the form /001 plus a number names an item, and /002 plus a number names a pet.
    /// The whole label, sender name included, is then replaced by the record's name colored by
    /// quality, where quality 1 takes the first color. An id that does not parse, or has no record,
    /// leaves the label unchanged. Pet links also add a BoxCollider to the label.
    /// </summary>
    private void ShowStrGood(UILabel label, string str)
    {
        if (str.Length >= 4 && str.IndexOf("/00") == 0)
        {
            int goodId;
            if (str.Substring(0, 4) == "/001")
            {
                str = str.Remove(0, 4);
                if (!int.TryParse(str, out goodId))
                {
                    return;
                }
                ItemMoudleData tempdata = AppUtility.Singleton<fileMgr>.GetInstance().GetData(goodId, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
                if (tempdata == null)
                {
                    return;
                }
                label.text = "  " + UICommon.colorString[tempdata.quality - 1] + tempdata.name;
            }
            else if (str.Substring(0, 4) == "/002")
            {
                str = str.Remove(0, 4);
                if (!int.TryParse(str, out goodId))
                {
                    return;
                }
                PetMoudleData tempdata = AppUtility.Singleton<fileMgr>.GetInstance().GetData(goodId, CsvType.CSV_TYPE_PET) as PetMoudleData;
                if (tempdata == null)
                {
                    return;
                }
                label.text = "  " + UICommon.colorString[tempdata.quality - 1] + tempdata.name;
                BoxCollider tmpcol = label.gameObject.AddComponent<BoxCollider>() as BoxCollider;
            }
        }
    }

    /// <summary>
    /// Adds t to coolDwon on every slot with the given seat.
    /// </summary>
    public void CutCoolDownTime(float t, int seat)
    {
        for (int i = 0; i < mSkillItemList.Count; i++)
        {
            if (mSkillItemList[i].seat == seat)
            {
                mSkillItemList[i].coolDwon = mSkillItemList[i].coolDwon + t;
            }
        }
    }

    /// <summary>
    /// Shows the head object only when the player's level reaches the level in row 21.
    /// </summary>
    public void ShowHeroIcon()
    {
        MinLevelMoudleData _data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(21, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv >= _data.level)
        {
            transform.FindChild("head").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("head").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 换宠选择状态
    /// </summary>
    /// <param name="index"></param>
    public void SetSelectChangePet(int index)
    {
        // The incoming value is a seat, or -1 to clear the selection. It becomes a list position
        // by matching seats, the last match winning; a seat with no match is used as a position
        // unchanged. The chosen slot grows to 1.2 and the earlier one returns to 1. With nothing
        // selected, an incoming -1 equals the stored -1, so nothing happens.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().mChangeSelectPetIndex == index)//如果点的还是之前点过的，就返回,什么也不做
        {
            return;
        }
        if (index == -1)//取消选择
        {
            mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().mChangeSelectPetIndex].root.localScale = Vector3.one;
        }
        else
        {
            for (int i = 0; i < mSkillItemList.Count; i++)
            {
                if (mSkillItemList[i].seat == index)
                {
                    index = i;
                }
            }
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().mChangeSelectPetIndex != -1)
            {
                mSkillItemList[AppUtility.Singleton<GameDataCenter>.GetInstance().mChangeSelectPetIndex].root.localScale = Vector3.one;
            }
            mSkillItemList[index].root.localScale = Vector3.one * 1.2f;

        }

        AppUtility.Singleton<GameDataCenter>.GetInstance().mChangeSelectPetIndex = index;
    }

    /// <summary>
    /// 换宠
    /// </summary>
    /// <param name="scrIndex"></param>
    /// <param name="destIndex"></param>
    public void ChangePet(int scrIndex, int destIndex)
    {
        // Swaps the contents of two slots while each slot keeps its object, seat and index. Icon,
        // frame, bar values, skill and pet ids, fight and effect data, cooldowns and flags trade
        // places. Each call spends one swap and does nothing once none remain.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.changePetCount <= 0)
        {
            return;
        }
        AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.changePetCount--;
        // While guide step 2000 is current and no guide is running, a swap reports step 2001 to
        // the guide.
        if (NewPlayerGuide.curGuide == 2000 && !NewPlayerGuide.isGuide)//新手引导
        {
            GuideCheck2Message msg = new GuideCheck2Message();
            msg.guideStep = 2001;
            AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(msg);
        }
        m_changeTimeLabel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.changePetCount.ToString();

        UIAtlas atlas = mSkillItemList[scrIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas;
        string name = mSkillItemList[scrIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName;
        Color color = mSkillItemList[scrIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().color;
        mSkillItemList[scrIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = mSkillItemList[destIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas;
        mSkillItemList[scrIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = mSkillItemList[destIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName;
        mSkillItemList[scrIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().color = mSkillItemList[destIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().color;
        mSkillItemList[destIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = atlas;
        mSkillItemList[destIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = name;
        mSkillItemList[destIndex].root.FindChild("Mid/petIcon").GetComponent<UISprite>().color = color;

        // The source slot goes back to its holder's origin and the destination back to normal
        // size, undoing the selection scale.
        mSkillItemList[scrIndex].root.localPosition = new Vector3(0, 0, 0);
        mSkillItemList[destIndex].root.localScale = Vector3.one;

        atlas = mSkillItemList[scrIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().atlas;
        name = mSkillItemList[scrIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().spriteName;
        mSkillItemList[scrIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().atlas = mSkillItemList[destIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().atlas;
        mSkillItemList[scrIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().spriteName = mSkillItemList[destIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().spriteName;
        mSkillItemList[destIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().atlas = atlas;
        mSkillItemList[destIndex].root.FindChild("Inside/Frame").GetComponent<UISprite>().spriteName = name;

        float value = mSkillItemList[scrIndex].mBloodBar.sliderValue;
        mSkillItemList[scrIndex].mBloodBar.sliderValue = mSkillItemList[destIndex].mBloodBar.sliderValue;
        mSkillItemList[destIndex].mBloodBar.sliderValue = value;
        value = mSkillItemList[scrIndex].mMpBar.sliderValue;
        mSkillItemList[scrIndex].mMpBar.sliderValue = mSkillItemList[destIndex].mMpBar.sliderValue;
        mSkillItemList[destIndex].mMpBar.sliderValue = value;
        int tmpint = mSkillItemList[scrIndex].m_skillConfigId;
        mSkillItemList[scrIndex].m_skillConfigId = mSkillItemList[destIndex].m_skillConfigId;
        mSkillItemList[destIndex].m_skillConfigId = tmpint;
        tmpint = mSkillItemList[scrIndex].m_skillId;
        mSkillItemList[scrIndex].m_skillId = mSkillItemList[destIndex].m_skillId;
        mSkillItemList[destIndex].m_skillId = tmpint;
        tmpint = mSkillItemList[scrIndex].m_petId;
        mSkillItemList[scrIndex].m_petId = mSkillItemList[destIndex].m_petId;
        mSkillItemList[destIndex].m_petId = tmpint;
        FightCreatureData tmpData = mSkillItemList[scrIndex].m_fightData;
        mSkillItemList[scrIndex].m_fightData = mSkillItemList[destIndex].m_fightData;
        mSkillItemList[destIndex].m_fightData = tmpData;
        EffectData tmpEffectData = mSkillItemList[scrIndex].m_effectData;
        mSkillItemList[scrIndex].m_effectData = mSkillItemList[destIndex].m_effectData;
        mSkillItemList[destIndex].m_effectData = tmpEffectData;

        float tmpFloat = mSkillItemList[scrIndex].m_coolDownTime;
        float tmpFloat1 = mSkillItemList[scrIndex].m_coolDownFullTime;
        mSkillItemList[scrIndex].m_coolDownTime = mSkillItemList[destIndex].m_coolDownTime;
        mSkillItemList[scrIndex].m_coolDownFullTime = mSkillItemList[destIndex].m_coolDownFullTime;
        mSkillItemList[destIndex].m_coolDownTime = tmpFloat;
        mSkillItemList[destIndex].m_coolDownFullTime = tmpFloat1;
        // The enable flags swap, but the destination's usable flag is set to false rather than
        // taking the source's value.
        bool tmpbool = mSkillItemList[scrIndex].m_isCanUse;
        bool tmpBool1 = mSkillItemList[scrIndex].m_isEnable;
        mSkillItemList[scrIndex].m_isCanUse = mSkillItemList[destIndex].m_isCanUse;
        mSkillItemList[scrIndex].m_isEnable = mSkillItemList[destIndex].m_isEnable;
        mSkillItemList[destIndex].m_isCanUse = false;
        mSkillItemList[destIndex].m_isEnable = tmpBool1;

        // Once the last swap is spent, slots with seat above 3 become unusable, the same rule show
        // applies.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.changePetCount == 0)
        {
            for (int i = 0; i < mSkillItemList.Count; i++)
            {
                if (mSkillItemList[i].seat > 3)
                {
                    mSkillItemList[i].SetUnUse(false);
                }
            }
        }
    }

    /// <summary>
    /// Advances the dialog by one line. m_LoadCount counts the lines left, and the line shown is at
    /// Count minus that. With 3 ids, showTalk shows id 0; the first click leaves 2 and shows id 1;
    /// the second leaves 1 and shows id 2; the third reaches 0 and closes the dialog.
    /// </summary>
    public void showNextTalk(GameObject ob)
    {
        m_LoadCount--;
        m_isClick = m_time > 0 ? true : false;
        if (m_LoadCount > 0)
        {
            TalkMoudleDate Talkdata = (TalkMoudleDate)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_talkIdList[m_talkIdList.Count - m_LoadCount], CsvType.CSV_TYPE_TALK);
            string showRootName = string.Empty;
            // An npcResId of -1 uses the player's own head: each of six figure values maps to a
            // fixed resource name, and any other value leaves the name empty. The name must match
            // a head that LoadTalkObj stored.
            if (Talkdata.npcResId != -1)
            {
                showRootName = Talkdata.npcResId.ToString() + "s";
            }
            else
            {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11001)
                {
                    showRootName = "152017s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11002)
                {
                    showRootName = "152018s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11003)
                {
                    showRootName = "152019s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11004)
                {
                    showRootName = "152020s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11005)
                {
                    showRootName = "152021s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11006)
                {
                    showRootName = "152022s";
                }
            }

            GameObject tmpMyPlayerHeadIcon = (GameObject)m_talkObject[showRootName];
            // headIcon 1 puts the head on the left and 0 on the right. Other values leave both
            // sides as they were.
            if (Talkdata.headIcon == 1)
            {
                m_leftSprite.atlas = tmpMyPlayerHeadIcon.transform.GetComponent<UIAtlas>();
                m_leftSprite.spriteName = showRootName;
                m_leftSprite.MakePixelPerfect();
                m_leftSprite.gameObject.SetActive(true);
                m_rightSprite.gameObject.SetActive(false);
            }
            else if (Talkdata.headIcon == 0)
            {
                m_rightSprite.atlas = tmpMyPlayerHeadIcon.transform.GetComponent<UIAtlas>();
                m_rightSprite.spriteName = showRootName;
                m_rightSprite.MakePixelPerfect();
                m_rightSprite.gameObject.SetActive(true);
                m_leftSprite.gameObject.SetActive(false);
            }
            m_talkLabel.text = Talkdata.talkString;
        }
        else
        {
            // Closing clears the id list, brings back the control panel and toggles pause through
            // the stop button, undoing the toggle showTalk made.
            m_talkIdList.Clear();
            m_dialogTran.gameObject.SetActive(false);
            m_controlTran.gameObject.SetActive(true);
            onClick(m_stopSprite.gameObject);
            // At guide step 113, the first monster whose record has strength 3 plays its first
            // skill with the skill2 clip, and the guide is notified.
            if (NewPlayerGuide.curGuide == 113)
            {
                List<CCreature> tmplist = AppUtility.Singleton<EnitityMgr>.GetInstance().GetMonsterList();
                for (int i = 0; i < tmplist.Count; i++)
                {
                    MonsterMoudleData tmpMoudle = (MonsterMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(tmplist[i].GetFightCreatureData().moudleID, CsvType.CSV_TYPE_MONSTER);
                    if (tmpMoudle.strength == 3)
                    {
                        CMonster tmpCreature = tmplist[i] as CMonster;
                        tmpCreature.m_curUsingSkill = tmpCreature.m_skillList[0];
                        UnityEngine.Debug.Log(tmpCreature.aiState.ToString());
                        tmpCreature.Play("skill2", WrapMode.Once);
                        GuideCheckMessage msg = new GuideCheckMessage();
                        AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(msg);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the first line, swaps the control panel for the dialog and toggles pause through the
    /// stop button. If LoadTalk set a countdown, it starts CountTime.
    /// </summary>
    public void showTalk()
    {
        TalkMoudleDate Talkdata = (TalkMoudleDate)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_talkIdList[0], CsvType.CSV_TYPE_TALK);
        string showRootName = string.Empty;
        if (Talkdata.npcResId != -1)
        {
            showRootName = Talkdata.npcResId.ToString() + "s";
        }
        else
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11001)
            {
                showRootName = "152017s";
            }
            else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11002)
            {
                showRootName = "152018s";
            }
            else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11003)
            {
                showRootName = "152019s";
            }
            else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11004)
            {
                showRootName = "152020s";
            }
            else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11005)
            {
                showRootName = "152021s";
            }
            else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11006)
            {
                showRootName = "152022s";
            }
        }

        GameObject tmpMyPlayerHeadIcon = (GameObject)m_talkObject[showRootName];
        if (Talkdata.headIcon == 1)
        {
            m_leftSprite.atlas = tmpMyPlayerHeadIcon.transform.GetComponent<UIAtlas>();
            m_leftSprite.spriteName = showRootName;
            m_leftSprite.MakePixelPerfect();
            m_leftSprite.gameObject.SetActive(true);
            m_rightSprite.gameObject.SetActive(false);
        }
        else if (Talkdata.headIcon == 0)
        {
            m_rightSprite.atlas = tmpMyPlayerHeadIcon.transform.GetComponent<UIAtlas>();
            m_rightSprite.spriteName = showRootName;
            m_rightSprite.MakePixelPerfect();
            m_rightSprite.gameObject.SetActive(true);
            m_leftSprite.gameObject.SetActive(false);
        }
        m_talkLabel.text = Talkdata.talkString;
        m_dialogTran.gameObject.SetActive(true);
        m_controlTran.gameObject.SetActive(false);
        onClick(m_stopSprite.gameObject);
        if (m_time > 0)
        {
            StartCoroutine(CountTime());
        }
    }
    /// <summary>
    /// Ticks once per second, decrementing before each wait, so from 4 it waits five times (3, 2,
    /// 1, 0, -1) before ending. If no click came during the countdown, it advances the dialog
    /// itself.
    /// </summary>
    public IEnumerator CountTime()
    {
        while (m_time >= 0)
        {
            m_time--;
            yield return new WaitForSeconds(1);
        }
        if (!m_isClick)
        {
            showNextTalk(transform.FindChild("Dialog/background").gameObject);
        }
    }

    /// <summary>
    /// Ignored while a dialog is pending. It requests each line's head atlas with masking off and
    /// names LoadTalkObj as the callback. The countdown depends only on the first id, so every pass
    /// sets the same value.
    /// </summary>
    public void LoadTalk(List<int> talkId)
    {
        if (m_talkIdList.Count != 0)
        {
            return;
        }
        m_talkIdList = talkId;
        TalkMoudleDate Talkdata;
        string showRootName = string.Empty;
        for (int i = 0; i < m_talkIdList.Count; i++)
        {
            Talkdata = (TalkMoudleDate)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_talkIdList[i], CsvType.CSV_TYPE_TALK);
            if (Talkdata.npcResId != -1)
            {
                showRootName = Talkdata.npcResId.ToString() + "s";
            }
            else
            {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11001)
                {
                    showRootName = "152017s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11002)
                {
                    showRootName = "152018s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11003)
                {
                    showRootName = "152019s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11004)
                {
                    showRootName = "152020s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11005)
                {
                    showRootName = "152021s";
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.figureurl == 11006)
                {
                    showRootName = "152022s";
                }
            }

            if (talkId[0] == 5008)
            {
                m_time = 4;
            }
            else
            {
                m_time = -1;
            }

            //让pve和pvp，世界Boss形式的活动界面可以不遮罩而显示对话框
            LoadUIData loaddata = new LoadUIData();
            loaddata.packName = showRootName;
            loaddata.LoadUICallBack = LoadTalkObj;
            loaddata.name = showRootName;
            loaddata.isMask = false;
            BundleMgr.Instance.LoadUI(loaddata);
        }
    }

    /// <summary>
    /// Every callback counts, even when its head name is already stored, so m_LoadCount reaches the
    /// number of ids and showTalk runs once all requests have returned.
    /// </summary>
    public void LoadTalkObj(System.Object ob)
    {
        m_LoadCount++;
        LoadUIData tmpLoadUIData = (LoadUIData)ob;
        if (!m_talkObject.ContainsKey(tmpLoadUIData.name))
        {
            m_talkObject.Add(tmpLoadUIData.name, tmpLoadUIData.ob as GameObject);
        }
        if (m_LoadCount == m_talkIdList.Count)
        {
            showTalk();
        }
    }
}
