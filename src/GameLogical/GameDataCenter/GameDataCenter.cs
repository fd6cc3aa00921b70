/*
 * Holds the client's shared game state as a single singleton. It keeps login details, the player,
 * pets, maps and level points, battle packs and results, shop, mail, chat, achievement and friend
 * data, plus many UI flags that screens read and write directly as public fields. Init swaps most
 * lists for new empty ones and resets the flags, so it has to run before PetBassList, PetSortList
 * or AddPetBass touch petBassList. Helper members sort pets for display and look up pets, skills
 * and bag items by id. Others apply single-item bag updates, fill a pet icon's NGUI widgets and
 * turn server time strings into DateTime values.
 */
using GameMessgeHandle;
using System.Collections.Generic;
using System;
using GameLogical.GameEnitity;
using UnityEngine;
using GameLogical.GameLevel;
using AppUtility;
using GameLogical.GameSkill;
using MGResouce;

namespace GameLogical
{
    /// <summary>
    /// Deriving from Singleton&lt;GameDataCenter&gt; lets callers reach the shared instance through
    /// GetInstance(). Charge and the two bag update methods below also go through that accessor
    /// instead of this.
    /// </summary>
    internal class GameDataCenter : AppUtility.Singleton<GameDataCenter>
    {
        /// <summary>
        /// Does no setup of its own. Every list declared with = null stays null until Init or other
        /// code assigns it.
        /// </summary>
        public GameDataCenter()
        {
        }
        /// <summary>
        /// A two-value marker stored in BackPage and reused by the constant holders below.
        /// </summary>
        public enum IsMainUI
        {
            GameMain, //  还未松开手时 并且一次点击位移
            Poins, //  拖动位移的
        }

        //  各界面对"从主界面进入"的叫法，都是 BackPage 的值
        public static class BackToPage
        {
            /// <summary>
            /// BackToPage, LevelBackPage and enter_where each expose IsMainUI.GameMain under a
            /// different name, so comparing BackPage with any of them gives the same result.
            /// </summary>
            public const IsMainUI MainPage = IsMainUI.GameMain;
        }

        public static class LevelBackPage
        {
            public const IsMainUI MainPageUI = IsMainUI.GameMain;
        }

        public static class enter_where
        {
            public const IsMainUI menu = IsMainUI.GameMain;
        }

        /// <summary>
        /// Members carry explicit values from 0 to 7, so an integer cast of a member gives that
        /// fixed number.
        /// </summary>
        public enum ShowPageType
        {
            Null = 0,
            EquipPage = 1,
            PetPage = 2,
            EnterEquip = 3,
            EnterPet = 4,
            Formation = 5,
            PetInfo = 6,
            SoldPet = 7,
        }

        /// <summary>
        /// Starts at ShowPageType.Null, which is value 0.
        /// </summary>
        public ShowPageType petShowPage = ShowPageType.Null;

        public string userName;  //登入账号
        public string password;  //登入密码
        public int areaId;   //区id
        public int price;  //价格
        public GameEnitity.PlayerDto oldPlayData = null;
        public int g_iLevelPointIndex;

        public GameMessgeHandle.UserLoginDataRev userLoginData = null;

        //宠物Dto
        public List<GameEnitity.PetDto> petList = null;

        //宠物基本信息Dto
        public List<GameEnitity.PetBaseInfoDto> petBassList = null;
        //当前选中的Pet
        public GameEnitity.PetDto curSelectPet = null;

        //玩家信息
        public GameEnitity.PlayerDto playerData = null;
        //玩家怪物CD时间,默认值是零，也就是玩家能打怪
        public long MonsterCDtime = 0;

        //玩家怪物的事件列表
        public List<GameEnitity.EventDto> plaryerMonsterEventList = null;
        //当前选中的怪物
        public GameEnitity.EventDto cruSelectEvent = null;
        public EventInfoDto eventResult = null;
        
        //地图信息
        public List<GameLevel.MapDto> mapList = null;
        public MapDto curMap = null;
        //当前关卡下包含的点
        public List<GameLevel.LevelPointDto> pointsList = null;

        //当前关卡的数据
        public LevelDto levelData = null;

        public bool isFristLevel = false;
        //PVE宠物包
        public GameLevel.PetFightPackDto petFightPackData;
        //PVP宠物包
        public GameLevel.PetFightPackDto petFightPvPPackData;
        //PVE战斗结果
        public PVEInfoDto pveResultData;
        //设置宠物换装icon下标
        public int PetChangeIconSequence;

        //pvp战斗玩家信息
        public GameLevel.FightPlayerDto pvpPlayerInfo;
        //PVP战斗主角的宠物数据
        public GameLevel.PetFightPackDto pvpMyFightPackData;
        //PVP战斗对手的宠物数据
        public GameLevel.PetFightPackDto pvpOtherFightPackData;
        //PVP战斗结果
        public GameLevel.PvPFightResult pvpResult;
        //PVP战斗的类型
        public int pvpType;
        //是否已经自动释放过技能了
        public bool autoSkill;


        //图鉴光效列表
        public List<LightDto> HanbookLightList = null;
        //副本节点
        public List<CarbonPointDto> CarbonPointList = null;
        //当前选中的关卡
        public CarbonPointDto CurAtCarBonPoint;
        //抽奖列表
        public LotteryInfoDto lottery = null;
        //公告列表数据
        public List<NoticeDto> activityList = null;
        //可以获得的宠物列表
        public List<PetBaseInfoDto> recruitPetList = null;
        //宠物加成属性
        public PetPropertyUpDto petPropertyUpData = null;
        //宠物波动属性 
        public PetShowChangeResultDto petChangeData = null;
        //技能列表
        public List<SkillSimpleDto> playerSkillList = null;
        //玩家背包dto
        public PlayerPackDto playerPackDto = null;
        //判断是否是重充
        public bool isCharge = false; 
        //所有任务数据
        public Task task = null;
        //任务类型所对的结构体对象
        public TaskTypeObject taskTypeObject;
        public LivenessDto livenessDto = null;
        //VIP数据
        public GameEnitity.VipDto vipDto = null;
        //礼包吗
        public string giftNumber = null;
        #region 宠物队列部分

        /// <summary>
        /// Puts the UI flags back to their start values and gives each collection a fresh empty
        /// instance, dropping anything the previous session held. The PvP result and fight packs
        /// are built again with a null argument. Fields not touched here, such as playerPackDto,
        /// playerData, FriendData and emailList, keep their current values. GetItemByID, GetItemNum
        /// and the bag update methods therefore still need playerPackDto assigned before use.
        /// </summary>
        public void Init()
        {
            theBeforeSence = 0;
            emailReward = 0;
            IsShowDiagbox = 0;
            g_GetInAchieve = 0;
            isShowMopUp = false;
            isFirstEnter = 0;
            isRecruitPet = true;
            isShowSign = true;
            BeforeShowRecruit = 0;
            CurRecruitSelectPet = string.Empty;
            AchieveFirst = 0;
            this.isShowLevelMsInv = false;
            // The current attack selection resets to -1, the same start value that
            // m_curSelectSkillIndex and mChangeSelectPetIndex are declared with.
            m_CurSelectAttack = -1;
            CarbonPointList = new List<CarbonPointDto>();
            loginExploreData = new GameEnitity.MyExploreDto(null);
            SearchEquiptQData = new List<SreachingMoudleData>();
            SearchPetData = new List<SreachingMoudleData>();
            SearchEquiptSData = new List<SreachingMoudleData>();
            AchieveHeroQData = new List<PlayerAchieveDto>();
            AchievePetData = new List<PlayerAchieveDto>();
            AchievePVEData = new List<PlayerAchieveDto>();
            AchievePVPData = new List<PlayerAchieveDto>();
            playerAchieveData = new List<PlayerAchieveDto>();
            TitleData = new List<TitleMoudleData>();
            g_DropPetId = new List<int>();
            petList = new List<PetDto>();
            petBassList = new List<PetBaseInfoDto>();
            mapList = new List<MapDto>();
            pointsList = new List<LevelPointDto>();
            recruitPetList = new List<PetBaseInfoDto>();//可以获得的宠物列表
            petPropertyUpData = new PetPropertyUpDto();//宠物加成属性
            playerSkillList = new List<SkillSimpleDto>();
            plaryerMonsterEventList = new List<EventDto>();//玩家怪物的事件列表
            petFightPvPPackData = new GameLevel.PetFightPackDto(null);
            propList = new List<ShopDto>();
            discountList = new List<ShopDto>();
            exchangeList = new List<ShopDto>();
            chongList = new List<ShopDto>();
            task = new Task();

            pvpResult = new GameLevel.PvPFightResult(null);           
            petFightPackData = new GameLevel.PetFightPackDto(null);
            petFightPvPPackData = new GameLevel.PetFightPackDto(null);
            rankData = new List<RankDtoInfo>();
        }

        #endregion
        /// <summary>
        /// Builds a new display-ordered list on every read and leaves petBassList unchanged.
        /// Fighting pets (isFight == 1) placed in the current formation come first, sorted.
        /// Fighting pets outside the formation follow in stored order. Idle pets (isFight == 0)
        /// come last, grouped from five stars down to one, each group in descending level.
        /// </summary>
        public List<GameEnitity.PetBaseInfoDto> PetBassList
        {
            get
            {
                // The first list collects the result. The second holds idle pets so they can be
                // sorted before being appended.
                List<GameEnitity.PetBaseInfoDto> sortPetListTmp = new List<GameEnitity.PetBaseInfoDto>();
                List<GameEnitity.PetBaseInfoDto> sortPetBackupListTmp = new List<GameEnitity.PetBaseInfoDto>();

                //  前面是上阵的宠物  后面才是在备选里面的

                for (int t = 0; t < petBassList.Count; t++)
                {
                    // With no formation screen open, every fighting pet counts as placed, and the
                    // third loop adds nothing. The result is then the sorted fighting pets
                    // followed by the idle groups.
                    if (gameGlobal.g_FormationUI == null)
                    {
                        if (petBassList[t].isFight == 1)
                        {
                            sortPetListTmp.Add(petBassList[t]);
                        }
                        continue;
                    }

                    // With the formation screen open, a fighting pet only goes to the front if the
                    // formation data also lists it for the screen's current mode. In any state
                    // other than PVE or PVP, no pet is placed by this loop.
                    if (gameGlobal.g_FormationUI.GetState() == FormationState.PVE)
                    {
                        if (petBassList[t].isFight == 1 && gameGlobal.g_FormationUI.m_Formationdata.CheckPetdataIsFight(petBassList[t].id, FormationState.PVE))
                        {
                            sortPetListTmp.Add(petBassList[t]);
                        }
                    }
                    else if (gameGlobal.g_FormationUI.GetState() == FormationState.PVP)
                    {
                        if (petBassList[t].isFight == 1 && gameGlobal.g_FormationUI.m_Formationdata.CheckPetdataIsFight(petBassList[t].id, FormationState.PVP))
                        {
                            sortPetListTmp.Add(petBassList[t]);
                        }
                    }
                }

                //  按等级从高往低排序
                for (int j = 0; j < sortPetListTmp.Count; j++)
                {
                    // On each pass, a later entry with a higher lv than position j is swapped into
                    // j, so j ends up holding the highest remaining level. Example: levels [3,7,5]
                    // become [7,3,5] at j=0 and [7,5,3] at j=1. Since k starts at j, comparing j
                    // with itself never swaps.
                    for (int k = j; k < sortPetListTmp.Count; k++)
                    {
                        if (sortPetListTmp[k].lv > sortPetListTmp[j].lv)
                        {
                            GameEnitity.PetBaseInfoDto tmp = sortPetListTmp[k];
                            sortPetListTmp[k] = sortPetListTmp[j];
                            sortPetListTmp[j] = tmp;
                        }
                    }
                }

                // Runs the same swaps on starLv after the level pass, so star level decides the
                // front-to-back order of the placed pets.
                for (int j = 0; j < sortPetListTmp.Count; j++)
                {
                    for (int k = j; k < sortPetListTmp.Count; k++)
                    {
                        if (sortPetListTmp[k].starLv > sortPetListTmp[j].starLv)
                        {
                            GameEnitity.PetBaseInfoDto tmp = sortPetListTmp[k];
                            sortPetListTmp[k] = sortPetListTmp[j];
                            sortPetListTmp[j] = tmp;
                        }
                    }
                }

                // Appends fighting pets that the formation's current mode does not include, in
                // petBassList order and unsorted. It only acts when the formation screen exists,
                // mirroring the skip in the first loop.
                for (int i = 0; i < petBassList.Count; i++)
                {
                   if (gameGlobal.g_FormationUI != null)
                    {
                        if (gameGlobal.g_FormationUI.GetState() == FormationState.PVE)
                        {
                            if (petBassList[i].isFight == 1 && !gameGlobal.g_FormationUI.m_Formationdata.CheckPetdataIsFight(petBassList[i].id, FormationState.PVE))
                            {
                                sortPetListTmp.Add(petBassList[i]);
                            }
                        }
                        else if (gameGlobal.g_FormationUI.GetState() == FormationState.PVP)
                        {
                            if (petBassList[i].isFight == 1 && !gameGlobal.g_FormationUI.m_Formationdata.CheckPetdataIsFight(petBassList[i].id, FormationState.PVP))
                            {
                                sortPetListTmp.Add(petBassList[i]);
                            }
                        }
                    }
                }

                //  后备队列 
                for (int i = 0; i < petBassList.Count; i++)
                {
                    // Idle pets are collected separately so they can be level-sorted before going
                    // after every fighting pet.
                    if (petBassList[i].isFight == 0)
                    {
                        sortPetBackupListTmp.Add(petBassList[i]);
                    }
                }

                //  从按等级从高往低
                for (int j = 0; j < sortPetBackupListTmp.Count; j++)
                {
                    // Here k starts at j + 1. This gives the same descending-level result as the k
                    // = j passes above.
                    for (int k = j + 1; k < sortPetBackupListTmp.Count; k++)
                    {
                        if (sortPetBackupListTmp[k].lv > sortPetBackupListTmp[j].lv)
                        {
                            GameEnitity.PetBaseInfoDto tmp = sortPetBackupListTmp[k];
                            sortPetBackupListTmp[k] = sortPetBackupListTmp[j];
                            sortPetBackupListTmp[j] = tmp;
                        }
                    }
                }

                //  先根据星星的重要性  五星 四星 三星 二星 一星
                for (int i = 5; i > 0; i--)
                {
                    // Scans the level-sorted backup list once per star value from 5 down to 1, so
                    // each star group keeps descending level. A backup pet whose starLv is outside
                    // 1 to 5 matches no pass and is left out of the result.
                    for (int j = 0; j < sortPetBackupListTmp.Count; j++)
                    {
                        if (sortPetBackupListTmp[j].starLv == i)
                        {
                            //  加到列表 然后再改变下标
                            sortPetListTmp.Add(sortPetBackupListTmp[j]);
                        }
                    }
                }

                return sortPetListTmp;
            }
        }




        /// <summary>
        /// Gives a simpler order than PetBassList: fighting pets in stored order, then idle pets
        /// grouped by starLv from 0 up to 5, so lower-star idle pets come first. The order ignores
        /// the formation screen and level. Pets with starLv outside 0 to 5, or isFight other than 0
        /// or 1, are not included.
        /// </summary>
        public List<GameEnitity.PetBaseInfoDto> PetSortList()
        {
            List<GameEnitity.PetBaseInfoDto> sortPetListTmp = new List<GameEnitity.PetBaseInfoDto>();
            for (int i = 0; i < petBassList.Count; i++)
            {
                if (petBassList[i].isFight == 1)
                {
                    sortPetListTmp.Add(petBassList[i]);
                }
            }
            for (int j = 0; j <= 5; j++)
            {
                for (int i = 0; i < petBassList.Count; i++)
                {
                    if (petBassList[i].starLv == j && petBassList[i].isFight == 0)
                    {
                        sortPetListTmp.Add(petBassList[i]);
                    }
                }
            }
            return sortPetListTmp;
        }

        #region 服务端时间处理
        /// <summary>
        /// 当前时间
        /// </summary>
        /// <param name="time">服务端下发时间(年月日)</param>
        /// <returns>客户端时间</returns>
        public DateTime TimeChange(string time)
        {
            // long.Parse throws FormatException for non-numeric text and OverflowException for
            // values outside the long range. There is no fallback.
            long curTime = long.Parse(time);
            // GlobolFun converts the server value first. DateTime(long) then reads the converted
            // number as ticks of 100 nanoseconds, so a negative or too-large result throws
            // ArgumentOutOfRangeException.
            curTime = AppUtility.Singleton<AppUtility.GlobolFun>.GetInstance().SeverTimeToClientTime(curTime);
            DateTime date = new DateTime(curTime);
            return date;
        }
        #endregion



        //关卡点的显示类型
        public int ShowLevelPointType
        {
            get
            {
                return  m_levelType;
            }
            // Each assignment through this property is logged. Writing m_levelType directly skips
            // the log.
            set 
            {
                m_levelType = value;
                Debug.Log("ShowLevelPointType = " + value);
            }
        }

        //我的宠物
        public bool AddPetBass(GameEnitity.PetBaseInfoDto data)
        {
            // Rejects a null DTO, or one whose id equals string.Empty, logging the same message
            // for both and returning false. A null id passes this check. No check is made for an
            // id that is already in the list, so the same pet can be added twice.
            if (data == null)
            {
                AppUtility.Singleton<common.debug>.GetInstance().Error("Add pet bass data is null");
                return false;
            }
            else if (data.id == string.Empty)
            {
                AppUtility.Singleton<common.debug>.GetInstance().Error("Add pet bass data is null");
                return false;
            }

            petBassList.Add(data);
            return true;
        }

        public int m_fightPetCount = 0;
        public int m_backUpPetCount = 0;
        //是否显示扫荡界面
        public bool isShowMopUp = false;
        //排行榜Dto
        public myRankDto playerRank = null;
        public List<RankDtoInfo> rankData = null;
        //其他玩家的数据
        public OtherPlayerCommon m_otherdata = new OtherPlayerCommon();
        //结果界面
        public ResultCommon m_resultData = new ResultCommon();
        //宠物吞噬界面数据
        public PetEatCommon m_petEatData = new PetEatCommon();
        // 系统聊天 列表
        public List<ChatDto> systemChatList = new List<ChatDto>();
        //聊天数据
        public ChatData m_chatData = new ChatData();
        //背包搜索的装备前缀
        public List<SreachingMoudleData> SearchEquiptQData;
        //背包搜索的宠物前缀
        public List<SreachingMoudleData> SearchPetData;
        //背包搜索的装备后缀
        public List<SreachingMoudleData> SearchEquiptSData;
        // 强化界面
        public EquipStrCommon m_equipStrDat = new EquipStrCommon();
        //当前选择的攻击前缀
        public int m_CurSelectAttack;
        //判断奖品详情界面是不是显示
        public bool isShowLevelMsInv = false;
        //角色的数据
        public List<PlayerAchieveDto> AchieveHeroQData;
        //宠物的数据
        public List<PlayerAchieveDto> AchievePetData;
        //pve战斗
        public List<PlayerAchieveDto> AchievePVEData;
        //pvp战斗
        public List<PlayerAchieveDto> AchievePVPData;

        //成就数据
        public List<PlayerAchieveDto> playerAchieveData;
        //achieve第一次请求
        public int AchieveFirst = 0;
        //称号前缀
        public List<TitleMoudleData> TitleData;
        //玩家当前装备的称号
        public TitleMoudleData g_CurSelectTitle = null;

        //一个经历点的产出，包括物品，宠物，银币等等
        public GameLevel.PointRewardDto g_PointReward = null;
        //掉落的宠物的DI
        public List<int> g_DropPetId = null;
        //当前选中的宠物
        public string CurRecruitSelectPet;

        //记录下进入招募之前显示的界面
        public int BeforeShowRecruit = 0;

        public CarbonData carbonData = new CarbonData();

        #region 交友系统

        //存储所有我的好友数据
        public List<GameEnitity.FriendDto> FriendData;
        public int friendcount = 0;
        public int friendMaxcount;
        public bool addFriend = false;
        public bool friendIsshow = false;
        public bool friendUIShow = false;

        #endregion

        //服务器列表
        private ServerListCommon m_serverListData = null;
        //是否第一次走新手引导
        public bool isGuideInist = false; 
       

        public bool isShowSign;
        public PetInfoUI2.LastPage lastPageType;

        public bool isRecruitPet = false;

        public GameEnitity.ShopDto CurBuyShopDto;

        //判断点击货币进入商店时是否是第一次进入
        public int isFirstEnter = 0;

        /// <summary>
        /// Backing field for ShowLevelPointType. Because it is public, other code can set it
        /// directly and bypass the property's log.
        /// </summary>
        public int m_levelType = 0;
        //把宠物设置为自动战斗
        public SortPetPanelUI.CallBack m_callBackFun=null;
        //签到数据
        public CheckDto signIn = null;
        public int g_GetInAchieve = 0;

        #region 商店
        //商品列表
        public List<GameEnitity.ShopDto> propList;
        //打折列表
        public List<GameEnitity.ShopDto> discountList;
        //兑换列表
        public List<GameEnitity.ShopDto> exchangeList;
        //重充列表
        public List<GameEnitity.ShopDto> chongList;
        #endregion

        #region 邮件
        //邮件列表
        public List<GameEnitity.EmailDto> emailList;
        public int emailReward = 0;
        #endregion
        //观察pet选择界面的开启
        public IsMainUI BackPage = IsMainUI.GameMain;
        public int progressBar = 0;
        public int SocketReset = 0;
        public int theBeforeSence = 0;
        public bool isSelectOne = false;
        public int loginPlace = -1;
        //判断当前点击技能后面对的类型
        public int m_curSelectSkillIndex = -1;
        public int mChangeSelectPetIndex = -1;
        //玩家请求探索信息的返回数据
        public GameEnitity.MyExploreDto loginExploreData;
        public int IsShowDiagbox = 0;

        #region 同步数据
        /// <summary>
        /// Copies eleven display and growth fields from a PetDto onto an existing PetBaseInfoDto,
        /// which must be non-null. Fields outside this list, such as isFight and petBaseId, keep
        /// their old values.
        /// </summary>
        public void GetPetBaseByPetDto(PetDto pet, ref PetBaseInfoDto petBase)
        {
            petBase.id = pet.id;
            petBase.imageId = pet.imageId;
            petBase.quality = pet.quality;
            petBase.name = pet.name;
            petBase.professionId = pet.professionId;
            petBase.starLv = pet.starLv;
            petBase.lv = pet.lv;
            petBase.attack = pet.attack;
            petBase.refineryCount = pet.refineryCount;
            petBase.maxRefineryCount = pet.maxRefineryCount;
            petBase.curExp = pet.curExp;
        }
        #endregion

        #region 充值
        /// <summary>
        /// Asks BundleMgr to load the shop UI bundle without a mask, passing
        /// gameGlobal.ShowShopScr. It then sets isCharge on the shared instance once LoadUI
        /// returns.
        /// </summary>
        public void Charge()
        {
            LoadUIData data = new LoadUIData("shopUI", "ShopUI", "ShopScr", gameGlobal.ShowShopScr);
            data.isMask = false;
            BundleMgr.Instance.LoadUI(data);
            AppUtility.Singleton<GameDataCenter>.GetInstance().isCharge = true;

        }
        #endregion

        /// <summary>
        /// Searches petBassList linearly and returns the first pet with this id. A miss logs an
        /// error and returns null, so callers must handle null.
        /// </summary>
        public GameEnitity.PetBaseInfoDto GetMyPetByID(string petID)
        {
            for (int i = 0; i < petBassList.Count; i++)
            {
                if (petBassList[i].id == petID)
                {
                    return petBassList[i];
                }
            }
            Debug.LogError("no this Pet");
            return null;
        }

        /// <summary>
        /// Matches on skillConfigId. When no skill matches, it returns null without logging
        /// anything.
        /// </summary>
        public GameSkill.SkillSimpleDto GetPlayerSkillData(int id)
        {
            for (int i = 0; i < playerSkillList.Count; i++)
            {
                if (playerSkillList[i].skillConfigId == id)
                    return playerSkillList[i];
            }
            return null;
        }

        /// <summary>
        /// Needs playerPackDto and its itemDtoList to be set. It compares the per-entry id string,
        /// not the itemconfigId that GetItemNum uses. A miss logs an error before returning null.
        /// </summary>
        public ItemDto GetItemByID(string id)
        {
            for (int i = 0; i < playerPackDto.itemDtoList.Count; i++)
            {
                if (id == playerPackDto.itemDtoList[i].id)
                {
                    return playerPackDto.itemDtoList[i];
                }
            }
            Debug.LogError("no this item");
            return null;
        }

        /// <summary>
        /// Fills a pet icon prefab by finding child nodes at fixed paths under Out, Inside and Mid.
        /// If a path is missing, FindChild returns null and the following GetComponent or
        /// gameObject access throws. The only exception is the border-or-Frame choice, which checks
        /// for the missing child.
        /// </summary>
        public void SetPetIconAttr(Transform petItem, PetBaseInfoDto petBase, bool isFight)
        {
            // 显示Icon 的宠物基本 信息
            
            //当前等级
            UILabel viewLv = petItem.FindChild("Out/lv").GetComponent<UILabel>();
            // The level shows as "Lv" followed by the number; lv 12 gives Lv12.
            viewLv.text = "Lv" + petBase.lv;

            //职业
            UISprite zhiyeSprite = petItem.FindChild("Out/zhiye").GetComponent<UISprite>();
            zhiyeSprite.gameObject.SetActive(true);
            // Profession ids 11 to 14 each pick a sprite. Any other id leaves the sprite's
            // previous name in place.
            switch (petBase.professionId)
            {
                //刺客
                case 11:
                    zhiyeSprite.spriteName = "cike";
                    break;
                //战士
                case 12:
                    zhiyeSprite.spriteName = "zhanshi";
                    break;
                //法师
                case 13:
                    zhiyeSprite.spriteName = "fashi";
                    break;
                //得鲁伊              
                case 14:
                    zhiyeSprite.spriteName = "deluyi";
                    break;
                default:
                    break;
            }
            // The profession sprite is switched off straight after its name is set, so it ends
            // inactive.
            zhiyeSprite.gameObject.SetActive(false);


            //宠物品质阶数
            UISprite qualitySprite = petItem.FindChild("Out/quality").GetComponent<UISprite>();
            qualitySprite.gameObject.SetActive(true);
            // The name is the fixed prefix plus refineryCount + 1. A refineryCount of 2 gives
            // quality003, and 9 gives quality0010. This sprite also ends inactive on the next
            // line.
            qualitySprite.spriteName = "quality00" + (petBase.refineryCount + 1);
            qualitySprite.gameObject.SetActive(false);

            //头像框子
            if (petItem.FindChild("Inside/border") == null)
            {
                // Prefabs without an Inside/border child use Inside/Frame instead. Both branches
                // get their sprite from refineryCount through SetQualityFrame.
                UISprite qualityImage = petItem.FindChild("Inside/Frame").GetComponent<UISprite>();
                SetQualityFrame(qualityImage, petBase.refineryCount);
            }
            else
            {
                UISprite qualityImage = petItem.FindChild("Inside/border").GetComponent<UISprite>();
                SetQualityFrame(qualityImage, petBase.refineryCount);
            } 
            //宠物形象
            UISprite petIcon = petItem.FindChild("Mid/petIcon").GetComponent<UISprite>();
            string spriteName;
            UIAtlas atlas;
            // The atlas and sprite come from gameGlobal.g_IconData, keyed by petBaseId rather than
            // by the pet's id or imageId.
            gameGlobal.g_IconData.GetData(IconType.Pet, petBase.petBaseId, out atlas, out spriteName);
            petIcon.atlas = atlas;
            petIcon.spriteName = spriteName;

            //是否在上阵中
            if (isFight)
            {
                // The fight marker shows only when the caller passes true and the pet's isFight is
                // 1. Every branch sets the marker, so no earlier visibility carries over.
                if (petBase.isFight == 1)
                {
                    petItem.FindChild("Out/fight").gameObject.SetActive(true);
                }
                else
                {
                    petItem.FindChild("Out/fight").gameObject.SetActive(false);
                }
            }
            else
            {
                petItem.FindChild("Out/fight").gameObject.SetActive(false);
            }


            //星级
            for (int j = 1; j <= 5; j++)
            {
                // Stars 1 to starLv are shown and the rest hidden. For example, starLv 3 turns
                // star1 to star3 on and star4 to star5 off. A starLv above 5 shows all five stars,
                // and 0 or less shows none.
                if (j <= petBase.starLv)
                {
                    petItem.FindChild("Out/Star/star" + j).gameObject.SetActive(true);
                }
                else
                {
                    petItem.FindChild("Out/Star/star" + j).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Maps a refine count to a frame sprite. Values 0 and 1 share the same frame and 2 to 5
        /// each get their own. Any other value falls to default and leaves the frame's current
        /// spriteName unchanged.
        /// </summary>
        public void SetQualityFrame(UISprite frame, int quality)
        {
            switch (quality)
            {
                case 0:  //没有品质的正常框
                    frame.spriteName = "WriteFram"; //一阶前为白色
                    break;
                case 1:  //1阶前为白色
                    frame.spriteName = "WriteFram";
                    break;
                case 2:  //1阶后为绿色
                    frame.spriteName = "GreemFrame";
                    break;
                case 3:  // 2阶后为蓝色
                    frame.spriteName = "BlueFrame";
                    break;
                case 4:  //3阶后为紫色 
                    frame.spriteName = "PurpleFrame";
                    break;
                case 5:  //4阶后为橙色 
                    frame.spriteName = "OrangeFrame";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 获得背包物品的数量
        /// </summary>
        /// <param name="id">物品的id</param>
        /// <returns>物品的数量</returns>
        public int GetItemNum(int id)
        {
            // Adds up count over every bag entry with this itemconfigId, because one config id can
            // occupy several entries. It returns 0 when nothing matches, and it needs
            // playerPackDto set.
            int num = 0;
            for (int m = 0; m < playerPackDto.itemDtoList.Count; m++)
            {
                if (playerPackDto.itemDtoList[m].itemconfigId == id)
                {
                    num += playerPackDto.itemDtoList[m].count;
                }
            }
            return num;
        }

        //背包增加一个or减少一个
        public void OnReceiveUpdateOneItem(ItemDto itemDto)
        {
            // Replaces the first bag entry whose id equals the incoming DTO's id with that DTO
            // object. If no entry matches, the item is not added, so the list length never changes
            // here.
            for (int count = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count, i = 0; i < count; i++)
            {
                ItemDto iteminfo= AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i];
                if (itemDto.id == iteminfo.id)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i] = itemDto;
                    break;
                }
            }

        }
        public void OnReceiveRemoveOneID(string itemDtoID)
        {
            // Removes the first entry whose id, as a string, equals itemDtoID. If nothing matches,
            // the bag is left as it was.
            for (int count = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count, i = 0; i < count; i++)
            {
                ItemDto iteminfo = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i];
                if (itemDtoID == iteminfo.id.ToString())
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Remove(iteminfo);
                    // count was read before the removal. Breaking right after Remove stops the
                    // loop from indexing past the now shorter list.
                    break;
                }
            }

        }
        /// <summary>
        /// Creates the ServerListCommon on first read and returns the same instance after that.
        /// Init does not reset it.
        /// </summary>
        public ServerListCommon ServerListData
        {
            get
            {
                if (m_serverListData == null)
                {
                    m_serverListData = new ServerListCommon(); 
                }
                return m_serverListData;
            }
        }
    }
}
