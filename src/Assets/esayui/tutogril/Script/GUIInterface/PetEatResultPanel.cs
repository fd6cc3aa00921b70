/*
 * Shows the result of one pet consuming others: the old and new level, the attack and HP gains,
 * the new star count and the new pet's model, and it animates an experience bar through every
 * level gained. LoadObject requests two UI bundles. LoadChildObj waits until both have arrived,
 * then runs Init to bind the widgets and show to fill them from the GameDataCenter's m_petEatData
 * (oldpet and newpet). show starts an iTween chain that calls back ExpBarMove once per extra level
 * and ends in FinalMove, which starts the PowerUpshow animation. The close button leads to hide,
 * which also notifies the new-player guide.
 */
using UnityEngine;
using MuscClip;
using MGResouce;
using GameLogical;
using GameLogical.GameEnitity;
using Bass2D;
using common;

public class PetEatResultPanel : UIBass {
    UILabel lv;
    UILabel attack;
    UILabel blood;
    UISprite expBar;
    UILabel name;
    Transform blink;
    /// <summary>
    /// Levels still to animate, new lv minus old lv; each scale tween lowers it by one, and it
    /// decides whether the next tween is a full fill or the final one.
    /// </summary>
    int expTime;
    /// <summary>
    /// Bar scale reached by the last tween: new curExp as a share of its level's requirement, times
    /// 195, the full bar length.
    /// </summary>
    float endExp;
    /// <summary>
    /// Duration of each bar tween, so the full fills share about one second between them.
    /// </summary>
    float moveTime;
    private Transform pet;
    private int bloodPerTime;       //一次滚动数值
    private int attackPerTime;      //一次滚动数值
    /// <summary>
    /// Level number written to the label before the next tween; it starts at the old level and
    /// rises by one per tween.
    /// </summary>
    private int textLv;
    private bool numChange = true;
    /// <summary>
    /// Counts finished bundle loads, so the panel starts only once both requests from LoadObject
    /// have answered.
    /// </summary>
    private int LoadNum = 0;

    private GameObject createSceneOb;            //形象
    private GameObject lightOb;            //特效
    private int LvTime;

    /// <summary>
    /// The panel stays inactive while loading; show activates it. m_objList is created here if
    /// needed, because LoadChildObj stores both loaded objects in it by name.
    /// </summary>
    public override void LoadObject() {
        base.gameObject.SetActive(false);
        base.LoadObject();

        if (m_objList == null)
            m_objList = new System.Collections.Generic.Dictionary<string, Object>();

        // The loaded object is stored under "win", the key ShowLight reads later.
        LoadUIData ld = new LoadUIData("resulteffect", "win", "win", LoadChildObj);
        MGResouce.BundleMgr.Instance.LoadUI(ld);

        LoadUIData ld1 = new LoadUIData();
        ld1.packName = "RecruitPetItem";
        ld1.LoadUICallBack = LoadChildObj;
        ld1.name = "RecruitPetItem";
        ld1.isMask = false;
        MGResouce.BundleMgr.Instance.LoadUI(ld1);
    }
    /// <summary>
    /// Both loads can finish in either order. The second callback stores its object, then runs Init
    /// and show. Both objects are added by name, so two loads with the same name would make
    /// Dictionary.Add throw.
    /// </summary>
    public void LoadChildObj(object ob) {
        LoadNum++;
        if (LoadNum == 2) {
            m_objList.Add((ob as LoadUIData).name, (ob as LoadUIData).ob as GameObject);
            Init();
            show();
        } else
            m_objList.Add((ob as LoadUIData).name, (ob as LoadUIData).ob as GameObject);
    }
    /// <summary>
    /// Must run before show, which writes to these widgets. Each call adds the Click handler again,
    /// so it should run once per panel.
    /// </summary>
    public void Init() {
        lv = transform.FindChild("lv").GetComponent<UILabel>();
        lv.pivot = UIWidget.Pivot.Left;
        attack = transform.FindChild("attack").GetComponent<UILabel>();
        blood = transform.FindChild("blood").GetComponent<UILabel>();
        expBar = transform.FindChild("expNow").GetComponent<UISprite>();
        name = transform.FindChild("name").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("closeBtn").gameObject).onClick += Click;
    }
    void Click(GameObject go) {
        gameGlobal.ClickEffect(go);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        hide();
    }

    /// <summary>
    /// Starts the level, attack and HP labels from the old pet, then overwrites attack and HP with
    /// the green gain. It shows the new star count, asks for the new pet's model and starts the bar
    /// chain. All numbers come from the shared m_petEatData, which must be filled first.
    /// </summary>
    public void show() {
        gameGlobal.g_LoadingPage.hide();
        gameObject.SetActive(true);
        numChange = true;
        // Integer division by 100 with a floor of 1. An HP gain of 250 gives 2; a gain of 50 gives
        // 0, which becomes 1.
        bloodPerTime = (AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.hp
            - AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.hp) / 100;
        if (bloodPerTime <= 0)
            bloodPerTime = 1;
        attackPerTime = (AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.attack
            - AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.attack) / 100;
        if (attackPerTime <= 0)
            attackPerTime = 1;

        lv.text = "Lv" + AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.lv;
        textLv = AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.lv;
        attack.text = AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.attack.ToString();
        blood.text = AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.hp.ToString();
        name.text = AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.name;

        int newStar = AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.starLv;
        // Appends the level cap, the player's level plus 5, in green, followed by text from string
        // table entry 416.
        lv.text = lv.text + " / [00ff00]" + (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv + 5) + gameGlobal.GetStr(416);
        attack.text = "[00ff00]+" + (AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.attack
            - AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.attack);
        blood.text = "[00ff00]+" + (AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.hp
            - AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.hp);

        // Turns on stars 1 to newStar and hides the rest up to 5. The grid is then told to
        // reposition, so the visible stars close up.
        for (int i = 1; i <= 5; i++) {
            if (i <= newStar)
                transform.FindChild("Star/star" + i).gameObject.SetActive(true);
            else
                transform.FindChild("Star/star" + i).gameObject.SetActive(false);
        }        
        transform.FindChild("Star").GetComponent<UIGrid>().repositionNow = true;

        LoadCreature();
        UISprite t_petBot = transform.FindChild("petBot").GetComponent<UISprite>();
        t_petBot.gameObject.SetActive(false);

        expTime = AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.lv - AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.lv;
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.lv == 0) {
            AppUtility.Singleton<debug>.GetInstance().Error("~~~~~~~~~~~~~oldpet.lv = 0~~~~~~~~~~~~~");
        }
        // Starting bar length as a percent of the old level's requirement, e.g. 30 of 120 gives
        // 25; an empty bar starts at 10 so a stub stays visible.
        float lastExp = (float)AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.curExp / (float)ExpInLv(AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet.lv) * 100f;
        if (lastExp == 0)
            lastExp = 10;
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.lv == 0) {
            AppUtility.Singleton<debug>.GetInstance().Error("~~~~~~~~~~~~~oldpet.lv = 0~~~~~~~~~~~~~");
        }
        endExp = (float)AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.curExp / (float)ExpInLv(AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.lv) * 195f;
        expBar.transform.localScale = new Vector3(lastExp, 1, 0);
        // With the width at 1, the x scale alone sets the bar's length.
        expBar.width = 1;
        // For 4 gained levels, each tween lasts 0.25 s. A zero gain gives a single one-second
        // tween.
        if (expTime == 0)
            moveTime = 1;
        else
            moveTime = 1 / (float)expTime;

        // Trace for old lv 10 and new lv 14 (expTime 4): show fills once and shows Lv10. Three
        // ExpBarMove calls fill again and show 11, 12 and 13. The fourth takes the else branch,
        // shows 14 and tweens to endExp.
        if (expTime >= 1) {
            lv.text = "Lv" + textLv;
            textLv++;
            lv.text = lv.text + " / [00ff00]" + (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv + 5) + gameGlobal.GetStr(416);
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", 195, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "ExpBarMove", "oncompletetarget", gameObject));
        } else {
            // With no level gained, the label shows the new level at once and one tween moves to
            // endExp.
            lv.text = "Lv" + AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet.lv;
            textLv++;
            lv.text = lv.text + " / [00ff00]" + (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv + 5) + gameGlobal.GetStr(416);
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", endExp, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "FinalMove", "oncompletetarget", gameObject));
        }
        expTime--;
        // Adds one new effect instance on each show call; lightOb keeps only the latest.
        ShowLight();
    }

    /// <summary>
    /// Looks up the new pet's imageId directly. A missing key makes the dictionary indexer throw;
    /// CheckDataResource tests the key first.
    /// </summary>
    public void LoadCreature() {
        PetDto npetData = AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet;
        ResourceMoudleData resourceData = AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic[npetData.imageId] as ResourceMoudleData;

        LoadCreatureData data = new LoadCreatureData();
        data.packName = resourceData.packagePath;
        data.name = resourceData.path;
        data.fun = SetPetCreature;
        MGResouce.BundleMgr.Instance.LoadCharcter(data);
    }
    /// <summary>
    /// Places the loaded model on the panel at 1.3 scale and loops its "stand" animation. The
    /// creature's sort order is set to 5 and later to 10, so it ends up above its shadow, which
    /// keeps 5.
    /// </summary>
    public void SetPetCreature(Object ob, LoadCreatureData data1) {
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(ob); 
        createSceneOb = Instantiate(ob) as GameObject;

        createSceneOb.transform.parent = transform;
        createSceneOb.transform.localScale = new Vector3(1.3f, 1.3f, 1);
        createSceneOb.transform.localPosition = new Vector3(-126f, -55.5f, 0);

        createSceneOb.transform.FindChild(gameGlobal.CREATURE).GetComponent<Amin_2D_Ex>().sortOrder = 5;
        createSceneOb.transform.FindChild(gameGlobal.CREATURE_SHADOW).gameObject.GetComponent<StaticSprite>().mSortOrder = 5;

        Transform creature = createSceneOb.transform.FindChild(gameGlobal.CREATURE);
        creature.animation.wrapMode = WrapMode.Loop;
        creature.animation.Play("stand");
        creature.GetComponent<Amin_2D_Ex>().sortOrder = 10;
    }
    /// <summary>
    /// Needs the "win" entry from LoadChildObj. The negative sort order puts the effect behind the
    /// other sprites.
    /// </summary>
    void ShowLight() {
        GameObject lightRes = m_objList["win"] as GameObject;
        lightOb = Instantiate(lightRes) as GameObject;
        lightOb.transform.parent = transform;
        lightOb.transform.localScale = new Vector3(1, 1, 1);
        lightOb.transform.localPosition = new Vector3(0, 196, 0);
        lightOb.transform.FindChild("creature").GetComponent<Amin_2D_Ex>().sortOrder = -2;
    }
    /// <summary>
    /// Uses lightOb, so ShowLight must have run first.
    /// </summary>
    public void StarEffect() {
        lightOb.transform.FindChild("creature").animation.Stop();
    }
    /// <summary>
    /// Called by iTween when a tween completes. It resets the bar to a 10-wide stub before the next
    /// fill and repeats full fills while expTime is at least 1, then one final tween to endExp that
    /// completes in FinalMove.
    /// </summary>
    void ExpBarMove() {
        expBar.transform.localScale = new Vector3(10, 1, 0);
        if (expTime >= 1) {
            lv.text = "Lv" + textLv;
            textLv++;
            lv.text = lv.text + " / [00ff00]" + (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv + 5) + gameGlobal.GetStr(416);
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", 195, "time", moveTime, "oncomplete", "ExpBarMove",
                "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
        } else {
            lv.text = "Lv" + textLv;
            textLv++;
            lv.text = lv.text + " / [00ff00]" + (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv + 5) + gameGlobal.GetStr(416);
            iTween.ScaleTo(expBar.gameObject, iTween.Hash("x", endExp, "time", moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "FinalMove", "oncompletetarget", gameObject));
        }
        expTime--;
    }
    void FinalMove() {
        AppUtility.Singleton<LeveUp.PowerUpshow>.GetInstance().AnimationShow();
    }

    /// <summary>
    /// pet is checked for null before it is destroyed. While the guide is active, it gets a
    /// GuideCheckMessage before the panel closes.
    /// </summary>
    public override void hide() {
        if (pet != null)
            Destroy(pet.gameObject);
        if (NewPlayerGuide.isGuide) {
            GameLogical.Guide.GuideCheckMessage m = new GameLogical.Guide.GuideCheckMessage();
            AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(m);
        }
        base.hide();
    }

    void Update() {
    }
    /// <summary>
    /// Reads expNeed from the exp-upgrade table at row lv*10+2, e.g. level 7 reads row 72.
    /// </summary>
    int ExpInLv(int lv) {
        ExpUpGradeMoudleData eug = AppUtility.Singleton<fileMgr>.GetInstance().GetData(lv * 10 + 2, CsvType.CSV_TYPE_EXPUPGRADE) as ExpUpGradeMoudleData;
        return eug.expNeed;
    }


    /// <summary>
    /// Logs and stops when the pet's imageId has no resource entry. Otherwise it loads the model
    /// with SetPetImage as the callback.
    /// </summary>
    void CheckDataResource(GameObject sceneOb, GameLogical.GameEnitity.PetDto petData) {
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(petData);
        if (!AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(petData.imageId)) {
            AppUtility.Singleton<debug>.GetInstance().Error("Can not find resouce:" + petData.imageId);
            return;
        }
        ResourceMoudleData resourceData = AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic[petData.imageId] as ResourceMoudleData;

        LoadCreatureData data = new LoadCreatureData();
        data.packName = resourceData.packagePath;
        data.name = resourceData.path;
        data.fun = SetPetImage;
        BundleMgr.Instance.LoadCharcter(data);
    }

    /// <summary>
    /// Parents the model under the "image" child at z -1.1 with sort order 7, and names it
    /// "createSceneOb" so it can be found by name.
    /// </summary>
    public void SetPetImage(Object ob, LoadCreatureData data1) {
        GameObject petImage = Instantiate(ob) as GameObject;
        petImage.transform.parent = transform.FindChild("image");
        petImage.transform.localPosition = new Vector3(0, -50, -1.1f);
        petImage.transform.localScale = Vector3.one;
        petImage.transform.FindChild("root/creature").GetComponent<Amin_2D_Ex>().sortOrder = 7;
        petImage.name = "createSceneOb";

    }

    /// <summary>
    /// Hides the first five children of "star", then shows the first starLv; starLv 3 leaves
    /// children 0 to 2 visible.
    /// </summary>
    void AddStar(GameObject sceneOb, GameLogical.GameEnitity.PetDto petData) {
        Transform star = sceneOb.transform.FindChild("star");
        for (int i = 0; i < 5; i++) {
            star.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < petData.starLv; i++) {
            star.GetChild(i).gameObject.SetActive(true);
        }
    }
}
