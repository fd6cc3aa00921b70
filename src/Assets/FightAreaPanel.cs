/*
 * Shows an arena screen with four tabs (challenge list, two ranking lists and a fight-result
 * history), a remaining-attempts counter and a cooldown countdown. LoadObject starts two
 * item-template bundle loads; after both callbacks arrive, Init wires the buttons and calls show,
 * which requests the player list from the server. Server replies are expected to reach SetInfo and
 * FightListPanel, which rebuild a scroll grid of rows and store the received lists back on the
 * panel reached through gameGlobal.g_fightAreaPanel. Row buttons call FightClick or ResultClick,
 * which read the row's index from its parent's name and send a PVP fight request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameLogical;
using common;
using MuscClip;
using AppUtility;

/// <summary>
/// Per-frame Update keeps the cooldown label current once SetInfo has supplied myplayDto; until
/// then it only calls ExitToMainPage.
/// </summary>
public class FightAreaPanel : UIBass
{
    private UILabel myRankLabel;
    private UILabel fightTimes;
    private UILabel CDtimes;
    private Transform closeBtn;
    private Transform addBtn;
    private Transform FightTypeBtn;
    private Transform FirstHundredBtn;
    private Transform BesideHundredBtn;
    private Transform FightAchieveBtn;
    private Transform grid;
    /// <summary>
    /// Fight mode written by FightListPanel for each row (the list's type for challenge rows, 2 for
    /// result rows); FightClick only applies the attempt and cooldown checks when it is 1, and
    /// Fight sends nothing when it is 0.
    /// </summary>
    public int Type;
    public PlayerArenaDto myplayDto;
    public List<FigthPlayerDto> fightList;
    public List<ArenaResultDto> resultList;
    public FightListPanel fightListPanel;
    private GameObject curObj;
    /// <summary>
    /// Cooldown in whole minutes, rounded up, recomputed every frame by UpdateTime; 0 means no
    /// cooldown is running.
    /// </summary>
    private int cdMoney;

    /// <summary>
    /// Item templates keyed by bundle name ("fightItem", "resultItem"); FightListPanel clones rows
    /// from these.
    /// </summary>
    public Dictionary<string, GameObject> m_objList;
    
    public override void LoadObject()
    {          
        // The panel stays hidden until both templates have loaded and Init has called show.
        gameObject.SetActive(false);
        base.LoadObject();
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, GameObject>(); 
        }
        MGResouce.LoadUIData data = new MGResouce.LoadUIData();
        data.packName = "fightItem";
        // Both requests share LoadChildObj as their callback, and it counts arrivals to know when
        // Init may run.
        data.LoadUICallBack = LoadChildObj;
        data.name = "fightItem";
        MGResouce.BundleMgr.Instance.LoadUI(data);

        MGResouce.LoadUIData data2 = new MGResouce.LoadUIData();
        data2.packName = "resultItem";
        data2.LoadUICallBack = LoadChildObj;
        data2.name = "resultItem";
        MGResouce.BundleMgr.Instance.LoadUI(data2);
       
       
    }

    /// <summary>
    /// Number of template callbacks received so far; Init runs only when this reaches 2.
    /// </summary>
    private int LoadNum;
    public void LoadChildObj(object ob)
    {
        // Loads may finish in either order, so each result is stored under its own name;
        // Dictionary.Add throws if the same name arrives twice.
        LoadNum++;
        if (LoadNum == 2)
        {
            m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
            Init();
        }
        else
        {
            m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
        }
    }

    /// <summary>
    /// Looks up every child widget by path, so renaming a node in the prefab breaks it. Every tab
    /// and operate button is routed to BtnClick, and the Fight tab starts highlighted (depth 5 with
    /// the selected sprite).
    /// </summary>
    public void Init()
    {       
        myRankLabel = transform.FindChild("MyRank/rank").GetComponent<UILabel>();
        fightTimes = transform.FindChild("OperateUI/Times").GetComponent<UILabel>();
        CDtimes = transform.FindChild("OperateUI/Lefttime").GetComponent<UILabel>();
        closeBtn = transform.FindChild("OperateUI/CloseBtn");
        addBtn = transform.FindChild("OperateUI/AddBtn");
        FightTypeBtn = transform.FindChild("OperateType/Fight");
        FirstHundredBtn = transform.FindChild("OperateType/FromHundred");
        BesideHundredBtn = transform.FindChild("OperateType/AreaHundred");
        FightAchieveBtn = transform.FindChild("OperateType/FightAchievement");
        grid = transform.FindChild("PlayerList/Grid");
        Transform fightlistTrans = transform.FindChild("ListPanel/PlayerList");
        // The list panel is built on the ListPanel/PlayerList node; the PlayerList/Grid found just
        // above is kept in a separate field.
        fightListPanel = new FightListPanel(fightlistTrans);

        UIEventListener.Get(closeBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(addBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(FightTypeBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(FirstHundredBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(FightAchieveBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(BesideHundredBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(transform.FindChild("OperateUI/ClearCD").gameObject).onClick += BtnClick;    
	
        curObj = FightTypeBtn.gameObject;
        UISprite lab = curObj.transform.FindChild("Background").GetComponent<UISprite>();
        lab.depth = 5;
        lab.spriteName = "UI_biaoqian_002";
        show();
    }

    /// <summary>
    /// Resets the tabs so that Fight is the checked one, then asks the server for the challenge
    /// list, so reopening the panel always starts on that tab.
    /// </summary>
    public override void show()
    {
        base.show();
        FightTypeBtn.GetComponent<UIToggle>().isChecked = true;
        FirstHundredBtn.GetComponent<UIToggle>().isChecked = false;
        BesideHundredBtn.GetComponent<UIToggle>().isChecked = false;
        FightAchieveBtn.GetComponent<UIToggle>().isChecked = false;
        CommonFunction.SetPageClick(FightTypeBtn.gameObject.name, FightTypeBtn.gameObject, FirstHundredBtn.gameObject,
            BesideHundredBtn.gameObject, FightAchieveBtn.gameObject);
        main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_SHOW_PLAYER);
    }

    /// <summary>
    /// Re-shows the panel without resetting the tabs; it requests the challenge list again only if
    /// the Fight tab's GameObject is active.
    /// </summary>
    public void BaseShow()
    {
        base.show();
        if (FightTypeBtn.gameObject.activeSelf)
        {
            main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_SHOW_PLAYER);
        }       
    }

    /// <summary>
    /// Shows the rank and the remaining attempts as remaining/max; for example, maxCount 5 and
    /// pvpCount 2 give "3/5".
    /// </summary>
    public void SetInfo(PlayerArenaDto playDto)
    {
        myplayDto = playDto;
        myRankLabel.text = playDto.pvpRank.ToString();
        fightTimes.text = (playDto.maxCount - playDto.pvpCount) + "/" + playDto.maxCount;
    }

    void Update()
    {
        gameGlobal.ExitToMainPage(this);
        if (myplayDto == null)
        {
            return;
        }
        UpdateTime();
    }
    public void UpdateTime()
    {
        // The cooldown end value arrives as a field on the DTO and is measured against the time
        // held in the login data; a positive difference means the cooldown is still running.
        long time = Convert.ToInt64(myplayDto.pvpCdTime);
        string h, m, s, day;
        long t = time - Singleton<GameDataCenter>.GetInstance().userLoginData.time;
        if (t > 0)
        {
            UICommon.TimeToDataFont(t, out day, out h, out m, out s);        
            // Any leftover seconds count as an extra minute. For example, h "01", m "05", s "30"
            // gives 60 + 5 + 1 = 66, while s "00" would give 65. The day part is not added.
            if (s != "00")
            {
                cdMoney = (int.Parse(h) * 60) + int.Parse(m) + 1;
            }
            else
            {
                cdMoney = (int.Parse(h) * 60) + int.Parse(m);
            }
            CDtimes.text = h + ":" + m + ":" + s;
            CDtimes.gameObject.SetActive(true);
            transform.FindChild("OperateUI/ClearCD").gameObject.SetActive(true);
        }
        else
        {
            // When the cooldown has ended, the label shows zeros with a colour tag and the
            // clear-cooldown button is hidden, so BtnClick cannot offer to clear it.
            UICommon.TimeToDataFont(t, out day, out h, out m, out s);
            cdMoney = 0;
            CDtimes.text = "[4eff18]" + "00:00:00";
            CDtimes.gameObject.SetActive(true);
            transform.FindChild("OperateUI/ClearCD").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Releases both item-template bundles and the panel's own bundle before the base hide runs.
    /// </summary>
    public override void hide()
    {     
        MGResouce.BundleMgr.Instance.UnloadBundle("fightItem", "fightItem");
        MGResouce.BundleMgr.Instance.UnloadBundle("resultItem", "resultItem");
        MGResouce.BundleMgr.Instance.UnloadBundle("FightAreaPanel", "FightAreaPanel");
        base.hide();
    }

    //战斗
    GameObject obj;
    private void Fight()
    {
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(obj);
        // The row index comes from the row GameObject's name, which CreatePlayerList sets to its
        // position in fightList.
        if ((fightList != null)&&(Type!=0))
        {
            int index = int.Parse(obj.transform.parent.name);
            FigthPlayerDto fingDate = fightList[index];
            // Marks the arena as the page the battle was entered from, before the fight request is
            // sent.
            Singleton<GameDataCenter>.GetInstance().m_resultData.m_enterPage = EnterPage.FightArea;
            Dictionary<string, object> tempData = new Dictionary<string, object>();
            tempData.Add("type", Type);
            tempData.Add("fighterId", fingDate.playerId);
            main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.FIGHT_FIGHT_PVP, tempData);
        }
    }

    /// <summary>
    /// Used as the click handler for every challenge row button. In type 1 it first checks for zero
    /// remaining attempts, then for a running cooldown, and shows a confirmation with the price in
    /// each case; the confirm callbacks send the purchase and then fight. Otherwise it fights at
    /// once.
    /// </summary>
    public void FightClick(GameObject go)
    {
        obj = go;
        if (((Type == 1) && (myplayDto.maxCount - myplayDto.pvpCount == 0)))
        {
            gameGlobal.g_Show.Show(string.Empty, string.Format("挑战次数已达上限，是否花费{0}晶钻增加1次挑战次数？", Singleton<GameDataCenter>.GetInstance().playerData.arenaPvpCount), AddFightTime);
        }
        else if ((Type == 1) && (cdMoney != 0))
        {
            // The quoted price is the cooldown in minutes multiplied by the per-minute rate from
            // playerData; for example, 66 minutes at a rate of 2 shows 132.
            gameGlobal.g_Show.Show(string.Empty, string.Format("攻打次数已用完，是否花费{0}晶钻增加5个攻打次数？", cdMoney * Singleton<GameDataCenter>.GetInstance().playerData.clearCdTime), ClearCD);
        }
        else
        {
            Fight();
        }
    }

    /// <summary>
    /// Sends the clear-cooldown request and the fight request one after the other, without waiting
    /// for any reply in between.
    /// </summary>
    private void ClearCD()
    {
        main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_CLEAR_CD);
        Fight();
    }
    /// <summary>
    /// Same pattern as ClearCD: the add-attempt purchase is sent first, then the fight request.
    /// </summary>
    private void AddFightTime()
    {
        AddBtnCallBack();
        Fight();
    }
    static TipsShow.Callback cj;
    /// <summary>
    /// Tells the buttons apart by GameObject name, so the prefab node names must match the strings
    /// below. CloseBtn is checked by its own if, separately from the else-if chain that starts at
    /// AddBtn.
    /// </summary>
    private void BtnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("CloseBtn"))
        {
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
            gameGlobal.GameMainShow();
        }
        if (go.name.Equals("AddBtn"))
        {
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            gameGlobal.g_Show.Show(string.Empty, string.Format("挑战次数已达上限，是否花费{0}晶钻增加1次挑战次数？", Singleton<GameDataCenter>.GetInstance().playerData.arenaPvpCount), AddBtnCallBack);
        }
        else if (go.name.Equals("Fight"))
        {
            // Each tab branch sends its own list request, then swaps the highlight: the previous
            // tab's background drops to depth 2 with the unselected sprite, and the clicked tab
            // takes depth 5 with the selected sprite and becomes curObj.
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_SHOW_PLAYER);
            CommonFunction.SetPageClick(go.name, FightTypeBtn.gameObject, FirstHundredBtn.gameObject,
                BesideHundredBtn.gameObject, FightAchieveBtn.gameObject);
            curObj.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
            curObj.transform.FindChild("Background").GetComponent<UISprite>().spriteName
                = "UI_biaoqian_001";
            curObj = go;
          
			UISprite lab = go.transform.FindChild("Background").GetComponent<UISprite>();
            lab.depth = 5;
            lab.spriteName = "UI_biaoqian_002";
           
        }
        else if (go.name.Equals("FromHundred"))
        {
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_BEFORE_RANK);
            CommonFunction.SetPageClick(go.name, FightTypeBtn.gameObject, FirstHundredBtn.gameObject,
                BesideHundredBtn.gameObject, FightAchieveBtn.gameObject);
            curObj.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
            curObj.transform.FindChild("Background").GetComponent<UISprite>().spriteName
                = "UI_biaoqian_001";
            curObj = go;
            UISprite lab = go.transform.FindChild("Background").GetComponent<UISprite>();
            lab.depth = 5;
            lab.spriteName = "UI_biaoqian_002";            
        }
        else if (go.name.Equals("AreaHundred"))
        {
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_BESIDE_RANK);
            CommonFunction.SetPageClick(go.name, FightTypeBtn.gameObject, FirstHundredBtn.gameObject,
                BesideHundredBtn.gameObject, FightAchieveBtn.gameObject);
            curObj.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
            curObj.transform.FindChild("Background").GetComponent<UISprite>().spriteName
                = "UI_biaoqian_001";
            curObj = go;
            UISprite lab = go.transform.FindChild("Background").GetComponent<UISprite>();
            lab.depth = 5;
            lab.spriteName = "UI_biaoqian_002";
        }
        else if (go.name.Equals("FightAchievement"))
        {
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
            main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_RESULT);
            CommonFunction.SetPageClick(go.name, FightTypeBtn.gameObject, FirstHundredBtn.gameObject,
                BesideHundredBtn.gameObject, FightAchieveBtn.gameObject);
            curObj.transform.FindChild("Background").GetComponent<UISprite>().depth = 2;
            curObj.transform.FindChild("Background").GetComponent<UISprite>().spriteName
                = "UI_biaoqian_001";
            curObj = go;
            UISprite lab = go.transform.FindChild("Background").GetComponent<UISprite>();
            lab.depth = 5;
            lab.spriteName = "UI_biaoqian_002";
        }
        else if (go.name.Equals("ClearCD"))
        {
            // The price shown is the cached cdMoney; the clear request is sent only from the
            // confirm callback.
            gameGlobal.g_Show.Show(string.Empty, gameGlobal.GetStr(149) + cdMoney + gameGlobal.GetStr(150), delegate()
            {
                Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
                main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_CLEAR_CD);
            });
            
        }
    }

    /// <summary>
    /// Used by the AddBtn confirmation and by AddFightTime; it only plays a sound and sends the
    /// add-attempts message.
    /// </summary>
    private void AddBtnCallBack()
    {
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
        main.SendNetMessage(GameMessgeHandle.FightAreaMessageRegister.FIGHT_ADD_TIMES);
    }

    /// <summary>
    /// Click handler for result rows. The index read from the row's name selects an entry in
    /// resultList, and a PVP fight is requested against that entry's player using the current Type.
    /// </summary>
    public void ResultClick(GameObject go)
    {
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
        if (fightList != null)
        {
            int index = int.Parse(go.transform.parent.name);
            ArenaResultDto fingDate = resultList[index];
            Singleton<GameDataCenter>.GetInstance().m_resultData.m_enterPage = EnterPage.FightArea;
            Dictionary<string, object> tempData = new Dictionary<string, object>();
            tempData.Add("type", Type);
            tempData.Add("fighterId", fingDate.playerId);
            main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.FIGHT_FIGHT_PVP, tempData);
        }
    }  
}

/// <summary>
/// Rebuilds the shared scroll grid from server lists. Each row clone is named by its list index,
/// and each list is stored back on the arena panel so that the panel's click handlers can look rows
/// up by that index.
/// </summary>
public class FightListPanel : UIParent
{
    private Transform parent;
    Transform grid;
    /// <summary>
    /// The base class receives the parent of the given node, while the rows go into that node's
    /// Grid child.
    /// </summary>
    public FightListPanel(Transform parentObj)
        : base(parentObj.parent.gameObject)
    {
        parent = parentObj;
        grid = parent.FindChild("Grid");
    }

    /// <summary>
    /// Publishes the list to the panel before building rows, so that FightClick can index into it.
    /// Old rows are destroyed, and the scroll position and clip area are reset to fixed values
    /// before the new rows are cloned.
    /// </summary>
    public void CreatePlayerList(List<FigthPlayerDto> fighterList, int type)
    {
        show();
        gameGlobal.g_fightAreaPanel.fightList = fighterList;
        GameObject playerObj = gameGlobal.g_fightAreaPanel.m_objList["fightItem"];

        gameGlobal.DestroyChild(grid);
        grid.parent.GetComponent<UIScrollView>().ResetPosition();
        grid.parent.localPosition = new Vector3(0f, -57f, -1f);
        grid.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 3.026f);
        grid.parent.GetComponent<UIPanel>().clipRange = new Vector4(33f, -11.4f, 859.32f, 447.96f);
        for (int n = 0; n < fighterList.Count; n++)
        {
            GameObject resultGo = UnityEngine.Object.Instantiate(playerObj) as GameObject;
            // The drag target is set on the template, not on the clone made just before it.
            playerObj.GetComponent<UIDragScrollView>().draggablePanel = grid.parent.GetComponent<UIScrollView>();
            resultGo.transform.parent = grid;
            resultGo.transform.localScale = Vector3.one;
            resultGo.transform.localPosition = Vector3.zero;
            SetPlayerInfo(resultGo.transform, fighterList[n], type);
            // The name is the index that Fight parses back with int.Parse.
            resultGo.name = n.ToString();
            resultGo.SetActive(true);
            // With four or fewer rows, dragging is turned off on each row, so a short list cannot
            // be scrolled.
            if (fighterList.Count <= 4)
            {
                resultGo.GetComponent<UIDragScrollView>().enabled = false;
            }
        }

        // The template is hidden after the loop, and the grid is told to lay out its new children.
        playerObj.SetActive(false);
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void SetPlayerInfo(Transform item, FigthPlayerDto fightDto, int type)
    {
        // Every row writes the same type, so after the loop the panel's Type equals the type
        // passed in.
        gameGlobal.g_fightAreaPanel.Type = type;
        item.FindChild("fightTimes").GetComponent<UILabel>().text = fightDto.pvpAllCount.ToString();
        item.FindChild("lv").GetComponent<UILabel>().text = fightDto.lv.ToString();
        item.FindChild("name").GetComponent<UILabel>().text = fightDto.name.ToString();
        item.FindChild("viceoryLv").GetComponent<UILabel>().text = fightDto.winRate.ToString()+"%";
        UISprite rankImage = item.FindChild("Icon").GetComponent<UISprite>();
        // The icon id is rewritten textually before lookup; for example, 1101 becomes "5101" and
        // then 5101. Every occurrence of "11" is replaced.
        int imgID = int.Parse(fightDto.imageId.ToString().Replace("11","51"));
        ResourceMoudleData a = (ResourceMoudleData)Singleton<fileMgr>.GetInstance().GetData(imgID, CsvType.CSV_TYPE_RESOUCE);
        UIAtlas uiAtlas = null;
        string strSp = string.Empty;
        // When the resource entry's name is "None", the icon lookup uses the original imageId, and
        // only for the two listed headPath values; otherwise it uses the rewritten id. If neither
        // headPath matches, atlas and sprite stay null and empty.
        if (a.name == "None")
        {
            if (a.headPath == "ItemIconPre")
            {
                gameGlobal.g_IconData.GetData(IconType.RoundHead, fightDto.imageId, out uiAtlas, out strSp);
            }
            else if (a.headPath == "MonsterIconPre")
            {
                gameGlobal.g_IconData.GetData(IconType.RoundHead, fightDto.imageId, out uiAtlas, out strSp);
            }            
        }
        else
        {
            gameGlobal.g_IconData.GetData(IconType.RoundHead, imgID, out uiAtlas, out strSp);
        }
        rankImage.atlas = uiAtlas;
        rankImage.spriteName = strSp;
        UISprite malelabel = item.FindChild("sex").GetComponent<UISprite>();
        if (fightDto.sex == 1)
        {
            malelabel.spriteName = "UI_liaotian_007";
        }
        else
        {
            malelabel.spriteName = "UI_liaotian_006";
        }
        UISprite rank = item.FindChild("rankImage").GetComponent<UISprite>();
        GameObject rankNum = item.FindChild("rankNum").gameObject;
        // Ranks 1 to 3 show a sprite whose name ends in the rank digit (rank 2 gives
        // "UI_jingji_002"); any other rank hides the sprite and shows the number in a label
        // instead.
        switch (fightDto.rank)
        {
            case 1:              
            case 2:
            case 3:
                 rankNum.gameObject.SetActive(false);
                 rank.gameObject.SetActive(true);
                 rank.spriteName = "UI_jingji_00" + fightDto.rank;                
                 break;
             default:               
                 rankNum.gameObject.SetActive(true);
                 rank.gameObject.SetActive(false);
                 rankNum.transform.FindChild("rankNum").GetComponent<UILabel>().text = fightDto.rank.ToString();
                 break;
        }
        Transform fightBtn = item.FindChild("FightBtn");
        // Type 1 rows read as a challenge; other types read as a sparring match, and the button is
        // hidden on the row that belongs to the local player.
        if (type == 1)
        {
            fightBtn.FindChild("Label").GetComponent<UILabel>().text = "挑战";
        }
        else
        {
            fightBtn.FindChild("Label").GetComponent<UILabel>().text = "切磋";
            if (fightDto.playerId == Singleton<GameDataCenter>.GetInstance().playerData.playerId)
            {
                fightBtn.gameObject.SetActive(false);
            }           
        }
        // The handler is added to a freshly cloned row, so each button ends up with one FightClick
        // subscription.
        UIEventListener.Get(fightBtn.gameObject).onClick += gameGlobal.g_fightAreaPanel.FightClick;
    }

    /// <summary>
    /// Orders the results by statisticDate, newest first, and then builds one row per entry. The
    /// order is applied to the same list object stored in resultList, so row names match indices in
    /// that list.
    /// </summary>
    public void CreateResultList(List<ArenaResultDto> fighterList)
    {      
        show();
        gameGlobal.g_fightAreaPanel.resultList = fighterList;
        GameObject playerObj = gameGlobal.g_fightAreaPanel.m_objList["resultItem"];
        playerObj.GetComponent<UIDragScrollView>().draggablePanel = grid.parent.GetComponent<UIScrollView>();

        gameGlobal.DestroyChild(grid);
        grid.parent.localPosition = new Vector3(0f, -57f, -1f);
        grid.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 3.026f);
        grid.parent.GetComponent<UIPanel>().clipRange = new Vector4(33f, -11.4f, 859.32f, 447.96f);
        for (int a = 0; a < fighterList.Count; a++)
        {
            // For each position a, any later entry with a larger date is swapped in, so that
            // position a ends up holding the largest remaining date. For example, dates 3, 7, 5
            // become 7, 3, 5 after a = 0, and then 7, 5, 3 after a = 1.
            for (int b = a; b < fighterList.Count; b++)
            {
                if (Int64.Parse(fighterList[a].statisticDate) < Int64.Parse(fighterList[b].statisticDate))
                {
                    ArenaResultDto temp = fighterList[a];
                    fighterList[a] = fighterList[b];
                    fighterList[b] = temp;
                }
            }
        }
        for (int n = 0; n < fighterList.Count; n++)
        { 
            GameObject resultGo = UnityEngine.Object.Instantiate(playerObj) as GameObject;
            resultGo.transform.parent = grid;
            resultGo.transform.localScale = Vector3.one;
            resultGo.transform.localPosition = Vector3.zero;
            SetResultInfo(resultGo.transform, fighterList[n]);
            resultGo.name = n.ToString();
            resultGo.SetActive(true);

            // As with the player list, four or fewer rows disables dragging on each row.
            if (fighterList.Count <= 4)
            {
                resultGo.GetComponent<UIDragScrollView>().enabled = false;
            }
        }
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void SetResultInfo(Transform item, ArenaResultDto rusultDto)
    {
       // Result rows always set the panel's Type to 2, so ResultClick sends type 2.
       gameGlobal.g_fightAreaPanel.Type = 2;
       long time = long.Parse(rusultDto.statisticDate);
       long timeClient = Singleton<AppUtility.GlobolFun>.GetInstance().SeverTimeToClientTime((time));
       // The converted server time is used as DateTime ticks; the hour and minute get zero
       // padding, so 9:05 shows as "09:05".
       DateTime fightTime = new DateTime(timeClient);
       string hour = fightTime.Hour.ToString();
       string min = fightTime.Minute.ToString();
       if (fightTime.Hour < 10)
       {
           hour = "0" + fightTime.Hour.ToString();
       }
       if (fightTime.Minute < 10)
       {
           min = "0" + fightTime.Minute.ToString();
       }
       // The month and day are not padded; for example, 3 March 2024 shows as "2024/3/3".
       item.FindChild("fightDate").GetComponent<UILabel>().text = fightTime.Year+"/"+fightTime.Month+"/"+fightTime.Day;
       item.FindChild("fightTimes").GetComponent<UILabel>().text = hour + ":" + min;
       item.FindChild("lv").GetComponent<UILabel>().text = rusultDto.fightPlayerLv.ToString();
       item.FindChild("name").GetComponent<UILabel>().text = rusultDto.fightPlayerName.ToString();
       // The same "11" to "51" rewrite as in SetPlayerInfo, but here the rewritten id is used in
       // every branch.
       int imgID = int.Parse(rusultDto.fightPlayerImage.ToString().Replace("11","51"));
       UIAtlas headAtlas = null;
       string strSp = string.Empty;
       UISprite rankImage = item.FindChild("Icon").GetComponent<UISprite>();
       ResourceMoudleData a = (ResourceMoudleData)Singleton<fileMgr>.GetInstance().GetData(imgID, CsvType.CSV_TYPE_RESOUCE);
       if (a.name == "None")
       {
           if (a.headPath == "ItemIconPre")
           {
               gameGlobal.g_IconData.GetData(IconType.RoundHead, imgID, out headAtlas, out strSp);
           }
           else if (a.headPath == "MonsterIconPre")
           {
               gameGlobal.g_IconData.GetData(IconType.RoundHead, imgID, out headAtlas, out strSp);
           }
       }
       else
       {
           gameGlobal.g_IconData.GetData(IconType.RoundHead, imgID, out headAtlas, out strSp);
       }
       rankImage.atlas = headAtlas;
       rankImage.spriteName = strSp;
       UISprite malelabel = item.FindChild("sex").GetComponent<UISprite>();
       if (rusultDto.fightPlayerSex == 1)
       {
           malelabel.spriteName = "UI_liaotian_007";
       }
       else
       {
           malelabel.spriteName = "UI_liaotian_006";
       }
       UILabel rank = item.FindChild("rank").GetComponent<UILabel>();
       UISprite result = item.FindChild("result").GetComponent<UISprite>();
       UISprite up = item.FindChild("up").GetComponent<UISprite>();
       UISprite down = item.FindChild("down").GetComponent<UISprite>();
       // Status 1 shows the first result sprite with the up arrow and a green rank. Any other
       // status shows the second sprite with the down arrow and a red rank, using the colour tag
       // at the front of the text.
       if (rusultDto.fightStatus == 1)//胜利
       {
           result.spriteName = "UI_jiesuan_001";
           up.gameObject.SetActive(true);
           down.gameObject.SetActive(false);
           rank.text = "[00b900]" + rusultDto.fightPlayerRank.ToString();
       }
       else//失败
       {
           result.spriteName = "UI_jiesuan_002";
           up.gameObject.SetActive(false);
           down.gameObject.SetActive(true);
           rank.text = "[f00000]" + rusultDto.fightPlayerRank.ToString();

       }
       // A rank of 0 hides the arrows and the rank label, whatever the status.
       if (rusultDto.fightPlayerRank == 0)
       {
           up.gameObject.SetActive(false);
           down.gameObject.SetActive(false);
           rank.gameObject.SetActive(false);
       }
       Transform fightBtn = item.FindChild("FightBtn");
       // The result row's button goes to ResultClick, which uses this row's index in resultList.
       UIEventListener.Get(fightBtn.gameObject).onClick += gameGlobal.g_fightAreaPanel.ResultClick;
       
    }
}
