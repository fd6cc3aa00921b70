/*
 * Drives the pet recruitment screen. It loads three assets from the "PetRecruitPet" bundle, and
 * only after all three callbacks arrive does it bind its child widgets and show the panel. Showing
 * fills the costs, currency, remaining refresh count and refresh countdown from the GameDataCenter
 * singleton's player data, and Update keeps the countdown running every frame. A recruit result
 * goes through ShowRecruitPet, which resolves the pet's model resource and loads it through
 * BundleMgr. The load callback then attaches the "RecruitPet" animator controller and schedules
 * the single-result or five-result display after a delay, using the parent object that
 * CheckDataResource stored in m_go.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameMessgeHandle;
using MuscClip;
using GameLogical;
using GameLogical.Building;
using MGResouce;
using common;
using GameLogical.Guide;
using GameLogical.GameEnitity;

public class RecruitPetUINew : UIBass
{
    /// <summary>
    /// Only title is used, as the target of the slide tween in hide.
    /// </summary>
    Transform title;
    Transform right;
    Transform left;
    Transform bottom;

    public RecruitPetItem m_PetItem;
    //剩余CD时间
    private UILabel m_UIlCDTime;
    //CD时间
    private long m_lCdTime;
    //选中的宠物
    public PetBaseDto selectPetBastDto;
    //金币文本
    private UILabel m_LGold;
    //钻石文本
    private UILabel m_LMoney;
    //普通刷新费用
    private UILabel m_puCost;
    //五连刷新费用
    private UILabel m_fiveCost;
    //是否收费
    public bool m_isCost = false;
    //收费金额
    public int m_iNeedCost = 0;
    private bool m_first;
    /// <summary>
    /// Filled in Init from the loaded "RecruitPet" asset and assigned to the Animator of every pet
    /// model loaded afterwards.
    /// </summary>
    public RuntimeAnimatorController controller;
    /// <summary>
    /// Set on the newest loaded model in LoadPetCalkBack, so ShowPetOver can only run after at
    /// least one model has loaded.
    /// </summary>
    private RecruitPetEffect m_effect;
    private UILabel m_RecruitCount;
    private UILabel m_NeedMoney;
    public RecruitShowPetInfo m_PetInfo;
    //1=单抽 2=五抽
    public int m_type = 0;
    public RecruitFivePet m_recruitFive;
    //加载数据
    private int LoadNum;
    //子对象
    GameObject m_go;
    //进入招募之前的界面
    LastPage lastPage
    {
        // Casts the stored value from the data center to the LastPage enum; BackOnClick uses it to
        // pick a destination.
        get { return (LastPage)AppUtility.Singleton<GameDataCenter>.GetInstance().BeforeShowRecruit; }
    }
    #region 初始化

    /// <summary>
    /// 重载基类方法
    /// </summary>
    public override void LoadObject()
    {
        // Kept hidden until the three assets below have loaded and LoadChildObj calls show.
        gameObject.SetActive(false);
        base.LoadObject();
        if (m_objList == null)
            m_objList = new Dictionary<string, UnityEngine.Object>();
        LoadUIData uidata = new LoadUIData();
        uidata.packName = "PetRecruitPet";
        uidata.LoadUICallBack = LoadChildObj;
        uidata.name = "RecruitPet";
        uidata.isDispose = false;
        // The first two requests ask for a RuntimeAnimatorController; the third leaves the type at
        // its default.
        uidata.type = typeof(RuntimeAnimatorController);
        BundleMgr.Instance.LoadUI(uidata);
        LoadUIData uidata1 = new LoadUIData();
        uidata1.packName = "PetRecruitPet";
        uidata1.LoadUICallBack = LoadChildObj;
        uidata1.name = "RecruitPetItem";
        uidata1.isDispose = false;
        uidata1.type = typeof(RuntimeAnimatorController);
        BundleMgr.Instance.LoadUI(uidata1);
        LoadUIData uidata2 = new LoadUIData();
        uidata2.packName = "PetRecruitPet";
        uidata2.LoadUICallBack = LoadChildObj;
        uidata2.name = "PetIconEffect";
        uidata2.isDispose = false;
        BundleMgr.Instance.LoadUI(uidata2);
    }

    /// <summary>
    /// 子对象加载
    /// </summary>
    /// <param name="ob"></param>
    public void LoadChildObj(object ob)
    {
        // Each callback increments the counter. The third callback, whichever asset it carries,
        // triggers initialisation.
        LoadNum++;
        if (LoadNum == 3)
        {
            // The asset is stored before Init because Init reads m_objList["RecruitPet"].
            // Dictionary.Add throws if that name is already present.
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob);
            Init();
            show();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob);
        }
    }
    /// <summary>
    /// 初始化引用
    /// </summary>
    public void Init()
    {
        // Resets the pull type and marks the next show as the first, then binds widgets and button
        // handlers by child path.
        m_type = 0;
        m_PetInfo = transform.FindChild("PetInfo").GetComponent<RecruitShowPetInfo>();
        m_PetInfo.Init();
        m_first = true;
        title = transform.FindChild("RightTop");
        // Becomes null if the stored asset is not a RuntimeAnimatorController, because of the "as"
        // cast.
        controller = m_objList["RecruitPet"] as RuntimeAnimatorController;
        UIEventListener.Get(transform.FindChild("RightTop/goBack").gameObject).onClick += this.BackOnClick;
        UIEventListener.Get(transform.FindChild("Button").gameObject).onClick += this.HandBookBtn;
        UIEventListener.Get(transform.FindChild("SellButton").gameObject).onClick += this.SellPetBtn;
        UIEventListener.Get(transform.FindChild("LeftBottom/RecruitMoreButton").gameObject).onClick += this.RecruitFivePet;
        m_RecruitCount = transform.FindChild("LeftBottom/RecruitCost/Label").GetComponent<UILabel>();
        m_UIlCDTime = transform.FindChild("LeftBottom/RecruitCost/RefreshTime").GetComponent<UILabel>();
        m_LGold = transform.FindChild("RightTop/MoneyNum").GetComponent<UILabel>();
        m_LMoney = transform.FindChild("RightTop/GoldNum").GetComponent<UILabel>();
        m_puCost = transform.FindChild("LeftBottom/RefreshCost/RefreshCost").GetComponent<UILabel>();
        m_fiveCost = transform.FindChild("LeftBottom/RefreshMoreCost/RefreshCost").GetComponent<UILabel>();
        m_recruitFive = transform.FindChild("FiveRecruit").GetComponent<RecruitFivePet>();
        m_recruitFive.Init();
    }
    private void HandBookBtn(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        // Sends the message with no payload, then disables the button's collider so it stops
        // taking clicks.
        main.SendNetMessage(BuildingMessageRegister.COMMON_VIEW_LIGHT, null);
        go.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// 五连抽
    /// </summary>
    /// <param name="go"></param>
    private void RecruitFivePet(GameObject go)
    {
        // isRecruitPet gates the pull. It must be true to start one and is cleared before the
        // request goes out, so repeated clicks send a single request until it is set again.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().isRecruitPet)
        {
            // Resets the pull type through the global UI reference rather than through this.
            gameGlobal.g_recruitPetUI.m_type = 0;
            AppUtility.Singleton<GameDataCenter>.GetInstance().isRecruitPet = false;
            RefreashPet dto = new RefreashPet();
            // Type 2 with count 5 matches the five-pull value of m_type.
            dto.type = 2;
            dto.count = 5;
            main.SendNetMessage(BuildingMessageRegister.PET_REFRESH_PET, dto.structToDic());
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.GreenSound);
            gameGlobal.ClickEffect(this.gameObject);
        }
    }

    private void SellPetBtn(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        LoadUIData data1 = new LoadUIData();
        data1.packName = "SellPetPanel";
        data1.LoadUICallBack = gameGlobal.ShowSellPet;
        data1.name = "SellPetPanel";
        BundleMgr.Instance.LoadUI(data1);
    }
    

    #endregion

    #region 界面调用

    public void Update()
    {
        // Runs every frame, so the countdown label and m_isCost follow the data center's time.
        ShowCdTime();
        // While the flag is set, ExitToMainPage is called on every frame.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().isRecruitPet)
        {
            gameGlobal.ExitToMainPage(this);
        }
    }

    public override void hide()
    {
        // Unloads the bundle assets, then slides the title to a fixed local y over 0.2 seconds.
        // When the tween completes it calls "Hide" on this object, while base.hide runs at once
        // without waiting for it.
        BundleMgr.Instance.UnloadBundle("PetRecruitPet", "RecruitPet");
        BundleMgr.Instance.UnloadBundle("PetRecruitPet", "PetRecruitPetPanel");
        m_first = true;
        iTween.MoveTo(title.gameObject,
        iTween.Hash("y",
           86.51114f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Hide"));
      
        base.hide();
    }


    public override void show()
    {
        if (m_first)
        {
            m_first = false;
        }
        // refreshPetMoney needs at least two entries: index 0 is shown as the single cost and
        // index 1 as the five-pull cost.
        m_puCost.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.refreshPetMoney[0].ToString();
        m_fiveCost.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.refreshPetMoney[1].ToString();
        base.show();
        // During the guide, web step 6 with guide 10007 advances the guide to 700 through a
        // GuideCheck2Message. Every other guide state sends a plain GuideCheckMessage.
        if (NewPlayerGuide.isGuide)
        {
            if (NewPlayerGuide.m_Webstep == 6 && NewPlayerGuide.curGuide == 10007)
            {
                NewPlayerGuide.curGuide = 700;
                GuideCheck2Message mess = new GuideCheck2Message();
                mess.guideStep = NewPlayerGuide.curGuide;
                AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(mess);
            }
            else
            {
                GuideCheckMessage mess = new GuideCheckMessage();
                AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(mess);
            }
            
        }
        // Loads the refresh time, then refreshes the currency, the count and the looping effects.
        SetCdTime();
        UpdateUI();
        UpdateRecruitCount();
        ShowEffect();
    }

    /// <summary>
    /// 回到主界面按钮
    /// </summary>
    /// <param name="go"></param>
    private void BackOnClick(GameObject go)
    {
        // Navigation happens only while isRecruitPet is set, while the sound and click effect
        // always play. Any LastPage other than PoinsUI returns to the main page.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().isRecruitPet)
        {
            if (lastPage == LastPage.GameMainUI)
            {
                gameGlobal.GameMainShow();
            }
            else if (lastPage == LastPage.PoinsUI)
            {
                gameGlobal.gLevelPoints();
            }
            else gameGlobal.GameMainShow();
        }
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);
    }
    #endregion

    #region 模型动画


    /// <summary>
    /// 重载加载模型回调方法
    /// </summary>
    /// <param name="ob"></param>
    public void LoadPetCalkBack(object obj, LoadCreatureData data)
    {
        // Creates the model under m_go, so CheckDataResource must have set m_go before this load
        // was requested.
        var ob = obj as GameObject;
        GameObject go = UnityEngine.Object.Instantiate(ob) as GameObject;
        go.transform.parent = m_go.transform;
        go.transform.localPosition = new Vector3(0, -10f, -1.1f);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.name = "createSceneOb";
        // The copy starts inactive with its shadow child hidden, and the recruit animation is
        // queued on the new Animator.
        go.SetActive(false);
        go.transform.FindChild(gameGlobal.CREATURE_SHADOW).gameObject.SetActive(false);
        m_effect = go.AddComponent<RecruitPetEffect>();
        Animator a = go.AddComponent<Animator>();
        a.runtimeAnimatorController = controller;
        a.Play("recruitPet");
        // More than one result counts as a five-pull and reads index 4, so the list must hold at
        // least five pets. The delay is 2.5 seconds when that pet's starLv is 4 or more and 1.5
        // seconds otherwise. For example, a fifth pet with starLv 5 calls ShowFivePet after 2.5
        // seconds.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Count > 1)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[4].starLv >= 4)
            {
                // Invoke uses the method name, so renaming ShowFivePet or ShowPetOver breaks these
                // delayed calls.
                Invoke("ShowFivePet", 2.5f);
            }
            else
            {
                Invoke("ShowFivePet", 1.5f);
            }
                
        }
        else
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[0].starLv >= 4)
            {
                Invoke("ShowPetOver", 2.5f);
            }
            else
            {
                Invoke("ShowPetOver", 1.5f);
            }
        }
    }
    /// <summary>
    /// 加载宠物模型
    /// </summary>
    /// <param name="sceneOb"></param>
    /// <param name="petData"></param>
    private void CheckDataResource(GameObject sceneOb,PetBaseInfoDto petData)
    {
        // Records the parent first. An imageId that is missing from the resource table logs an
        // error and returns, so no callback fires and no delayed result display follows.
        m_go = sceneOb;
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(petData);
        if (!AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(petData.imageId))
        {
            AppUtility.Singleton<debug>.GetInstance().Error("Can not find resouce:" + petData.imageId);
            return;
        }
        // The resource entry provides the asset path and bundle package that LoadCharcter uses to
        // load the model.
        ResourceMoudleData data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(petData.imageId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
        LoadCreatureData cdata = new LoadCreatureData();
        cdata.name = data.path;
        cdata.packName = data.packagePath;
        cdata.fun = LoadPetCalkBack;
        BundleMgr.Instance.LoadCharcter(cdata);
    }

    /// <summary>
    /// 宠物加星
    /// </summary>
    /// <param name="sceneOb"></param>
    /// <param name="petData"></param>
    private void AddStar(GameObject sceneOb, PetBaseDto petData)
    {
        Transform starPanTransform = sceneOb.transform.FindChild("star");
        // Turns off Sprite1 to Sprite5, then turns on the first starLv of them. For example,
        // starLv 3 shows Sprite1 to Sprite3. A starLv above 5 looks up a child that this loop
        // never hides.
        for (int i = 0; i < 5; i++)
        {
            starPanTransform.FindChild("Sprite" + (i + 1)).gameObject.SetActive(false);
        }

        for (int i = 0; i < petData.starLv; i++)
        {
            starPanTransform.FindChild("Sprite" + (i + 1)).gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 修改宠物名称
    /// </summary>
    /// <param name="sceneOb"></param>
    /// <param name="petData"></param>
    private void SetPetName(GameObject sceneOb, PetBaseDto petData)
    {
        UILabel uiName = sceneOb.transform.FindChild("Name").GetComponent<UILabel>();
        uiName.text = petData.name;
    }
    #endregion


    #region 刷新

    /// <summary>
    /// 显示CD时间
    /// </summary>
    private void ShowCdTime()
    {
        string Day = string.Empty;
        string Hour = string.Empty;
        string Minute = string.Empty;
        string Second =string.Empty;
        // A zero refresh time means there is no countdown: the label is hidden and m_isCost is
        // left unchanged.
        if (m_lCdTime != 0)
        {
            // Re-reads the refresh time on every call, so a change in player data takes effect on
            // the next frame.
            SetCdTime();

            // Remaining time is the next refresh time minus the data center's current time, so
            // both must be in the same unit.
            long time = m_lCdTime - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
            if (time > 0)
            {
                
                // A positive remainder shows hours, minutes and seconds with the day part dropped,
                // and marks refreshing as paid.
                UICommon.TimeToDataFont(time,out Day,out  Hour,out Minute,out Second);
                m_UIlCDTime.text = Hour + ":" + Minute + ":" + Second;
                m_UIlCDTime.gameObject.SetActive(true);
                m_isCost = true;
            }

            else
            {

                UICommon.TimeToDataFont(time, out Day, out Hour, out Minute, out Second);
                // Once the refresh time is reached, refreshing becomes free and the label is
                // hidden.
                m_isCost = false;
                m_UIlCDTime.text = "00:00:00";
                m_UIlCDTime.gameObject.SetActive(false);
            }

        }
        else
        {
            m_UIlCDTime.text = "00:00:00";
            m_UIlCDTime.gameObject.SetActive(false);
        }
    }

    public void RecAnima()
    {
        // Table children are numbered from zero, so seat 3 looks up "Left/Table/2/createSceneOb".
        Transform go = transform.FindChild("Left/Table/" + (selectPetBastDto.seat - 1) + "/createSceneOb");
        Vector3 pos = Vector3.zero;

        // Seats 1 to 8 each have a fixed target. Any other seat leaves the target at Vector3.zero.
        switch (selectPetBastDto.seat)
        {
            case 1:
                pos = new Vector3(313f, -400f, -1.1f);
                break;
            case 2:
                pos = new Vector3(113f, -400f, -1.1f);
                break;
            case 3:
                pos = new Vector3(-53f, -400f, -1.1f);
                break;
            case 4:
                pos = new Vector3(-233f, -400f, -1.1f);
                break;
            case 5:
                pos = new Vector3(347f, -215f, -1.1f);
                break;
            case 6:
                pos = new Vector3(164f, -215f, -1.1f);
                break;
            case 7:
                pos = new Vector3(-13f, -215f, -1.1f);
                break;
            case 8:
                pos = new Vector3(-191f, -215f, -1.1f);
                break;
        }
        // Moves and shrinks the model to zero over the same one second. RecComplete is then called
        // on this gameObject.
        iTween.MoveTo(go.gameObject, iTween.Hash("position", pos, "islocal", true, "oncomplete", "RecComplete", "oncompletetarget", gameObject, "time", 1f));
        TweenScale s = go.gameObject.AddComponent<TweenScale>();
        s.from = go.localScale;
        s.to = Vector3.zero;
        s.duration = 1f;
    }
    #region 设置界面数据

    /// <summary>
    /// 设置CD时间
    /// </summary>
    public void SetCdTime()
    {
        // Stored as a long so that ShowCdTime can subtract the current time from it directly.
        m_lCdTime = Convert.ToInt64(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.nextFreshPetDate);
    }

    /// <summary>
    /// 更新玩家数据
    /// </summary>
    public void UpdateUI()
    {
        m_LGold.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.gold.ToString();
        m_LMoney.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.money.ToString();
    }

    /// <summary>
    /// 刷新剩余
    /// </summary>
    public void UpdateRecruitCount()
    {
        // Shows the remaining refreshes over the total. For example, a total of 10 with 3 used
        // gives "(7/10)".
        m_RecruitCount.text = "(" + (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.allRefreshCount - AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.refreshPetCount).ToString() 
            + "/" + AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.allRefreshCount.ToString() + ")";
    }

    public void ShowEffect()
    {
        // Starts the scale tween and the looping blue and purple fire animations, then fades in
        // both name labels.
        transform.FindChild("NameEffect/Fire").GetComponent<TweenScale>().Play(true);
        transform.FindChild("NameEffect/Fire/BuleFire1/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        transform.FindChild("NameEffect/Fire/BuleFire1/creature").GetComponent<Animation>().Play("BuleFire");
        transform.FindChild("NameEffect/Fire/BuleFire2/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        transform.FindChild("NameEffect/Fire/BuleFire2/creature").GetComponent<Animation>().Play("BuleFire");
        transform.FindChild("NameEffect/Fire/PrupleFire1/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        transform.FindChild("NameEffect/Fire/PrupleFire1/creature").GetComponent<Animation>().Play("PurpleFire");
        transform.FindChild("NameEffect/Fire/PrupleFire2/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        transform.FindChild("NameEffect/Fire/PrupleFire2/creature").GetComponent<Animation>().Play("PurpleFire");
        transform.FindChild("NameEffect/Left/putong").GetComponent<TweenAlpha>().Play(true);
        transform.FindChild("NameEffect/Right/shenyu").GetComponent<TweenAlpha>().Play(true);
    }

    /// <summary>
    /// 显示宠物
    /// </summary>
    /// <param name="type">1 为普通，2为神玉</param>
    public void ShowRecruitPet(int type)
    {
        // Any existing model in the slot is captured before the new load starts and destroyed at
        // the end. The replacement arrives later through the asynchronous load callback.
        GameObject go = null;
        if (type == 1)
        {
            if (transform.FindChild("Left/putong").childCount > 0)
            {
                go = transform.FindChild("Left/putong").GetChild(0).gameObject;
            }
            transform.FindChild("NameEffect/Left/BuleLight").gameObject.SetActive(true);
            transform.FindChild("NameEffect/Left/kuang").gameObject.SetActive(true);
            transform.FindChild("NameEffect/Left/BuleLight/creature").GetComponent<Animation>().Play("BuleLight");
            transform.FindChild("NameEffect/Left/kuang").GetComponent<TweenAlpha>().ResetToBeginning();
            transform.FindChild("NameEffect/Left/kuang").GetComponent<TweenAlpha>().Play(true);
            // Type 1 always displays the first result.
            CheckDataResource(transform.FindChild("Left/putong").gameObject, AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[0]);
        }
        else if (type == 2)
        {
            if (transform.FindChild("Left/shenyu").childCount > 0)
            {
                go = transform.FindChild("Left/shenyu").GetChild(0).gameObject;
            }
            transform.FindChild("NameEffect/Right/PrupleLight").gameObject.SetActive(true);
            transform.FindChild("NameEffect/Right/kuang").gameObject.SetActive(true);
            transform.FindChild("NameEffect/Right/PrupleLight/creature").GetComponent<Animation>().Play("PrupleLight");
            transform.FindChild("NameEffect/Right/kuang").GetComponent<TweenAlpha>().ResetToBeginning();
            transform.FindChild("NameEffect/Right/kuang").GetComponent<TweenAlpha>().Play(true);
            // Type 2 shows the fifth result when there are several and the first otherwise. A
            // starLv of 4 or more also plays the extra recruit effect. Types other than 1 and 2 do
            // nothing.
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Count > 1)
            {
                CheckDataResource(transform.FindChild("Left/shenyu").gameObject, AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[4]);
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[4].starLv >= 4)
                {
                    transform.FindChild("NameEffect/Right/RecritEffect").gameObject.SetActive(true);
                    transform.FindChild("NameEffect/Right/RecritEffect/creature").GetComponent<Animation>().Play("effect");
                }
            }
            else
            {
                CheckDataResource(transform.FindChild("Left/shenyu").gameObject, AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[0]);
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[0].starLv >= 4)
                {
                    transform.FindChild("NameEffect/Right/RecritEffect").gameObject.SetActive(true);
                    transform.FindChild("NameEffect/Right/RecritEffect/creature").GetComponent<Animation>().Play("effect");
                }
            }
            
        }
        if (go)
        {
            UnityEngine.Object.Destroy(go);
        }
    }


    /// <summary>
    /// 动画完成
    /// </summary>
    public void ShowPetOver()
    {
        // Plays the end effect only while the pet info panel is hidden, passing the current pull
        // type.
        if (!gameGlobal.g_recruitPetUI.m_PetInfo.gameObject.activeSelf)
        {
            m_effect.ShowPetOver(m_type);
        }
    }

    public void ShowFivePet()
    {        
        // Hands the five results over to the five-pull panel.
        m_recruitFive.show();
    }
    #endregion
    #endregion

}
