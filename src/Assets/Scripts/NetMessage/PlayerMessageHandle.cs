/*
 * Static handlers for player-related server replies. Each takes an error-code string and a decoded
 * payload, reads fields from nested string-keyed dictionaries and object lists, and builds DTOs
 * from them. It writes those DTOs into the shared GameDataCenter singleton, then refreshes or
 * loads the panels that the gameGlobal fields point to. Work is gated on the code "0", except that
 * the ranking handler also shows its panel on other codes. Values unboxed with (int) must arrive
 * as boxed ints. Across handlers, addItems entries are appended to the player pack and updateItems
 * entries replace matching pack entries, with the match key varying by handler.
 */
using System;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameLevel;
using LeveUp;
using MGResouce;
using GameLogical.GameEnitity;
using AppUtility;
using common;

namespace GameMessgeHandle
{
    /// <summary>
	/// 玩家相关消息的处理Hander
	/// </summary>
	public class PlayerMessageHandle
    {
        /// <summary>
        /// 金币更新
        /// </summary>
        /// <param name="data"></param>
        public static void CommonUpdateGold(string errorCode, System.Object data)
        {
            // Only the success code "0" is handled; any other code leaves the stored gold and
            // every panel as they were.
            if (errorCode == "0")
            {
                // The payload must be a string-keyed dictionary: the direct cast throws
                // InvalidCastException otherwise, and a missing gold key throws
                // KeyNotFoundException.
                Dictionary<string, System.Object> resultDataDic = (Dictionary<string, System.Object>)data;

                UnityEngine.MonoBehaviour.print(resultDataDic["gold"].ToString());
                // (int) unboxes, so gold must arrive as a boxed int; a boxed long or double throws
                // InvalidCastException here. The stored value is replaced, not added to.
                Singleton<GameDataCenter>.GetInstance().playerData.gold = (int)resultDataDic["gold"];

                //更新宠物分解相关的魂金数据
                if (null != gameGlobal.g_petPanel)
                {
                    // Each panel is refreshed only when its global reference is set, so closed
                    // panels are skipped. The refreshes run after the store above, so they read
                    // the new gold.
                    gameGlobal.g_petPanel.petbaseDate.UpdateMoney();
                }

                //强化装备相关的魂金数据
                if (null != gameGlobal.g_StrengthenEQP)
                {
                    gameGlobal.g_StrengthenEQP.InitMoney();
                }

                //更新灵晶塔界面下的魂金显示
                if (null != gameGlobal.g_BuildingTower)
                {
                    // The tower and sell-pet panels are alternatives. When both references are
                    // set, only the tower panel is refreshed because of the else-if.
                    gameGlobal.g_BuildingTower.UpdateMoney();
                }
                //更新宠物出售界面下的魂金显示
                else if(null != gameGlobal.g_sellPetPanel)
                {
                    gameGlobal.g_sellPetPanel.UpdateMoney();
                }
            }
        }

        /// <summary>
        /// 银币更新
        /// </summary>
        /// <param name="data"></param>
        public static void CommonUpdateMoney(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = (Dictionary<string, System.Object>)data;

                UnityEngine.MonoBehaviour.print(resultDataDic["silver"].ToString());
                // Silver from the payload is kept in playerData.money, with the same boxed-int
                // requirement as gold.
                Singleton<GameDataCenter>.GetInstance().playerData.money = (int)resultDataDic["silver"];

                //刷新商店界面
                if (null != gameGlobal.g_Shop)
                {
                    // The shop panel is refreshed only if it is open, after the new silver value
                    // is stored.
                    gameGlobal.g_Shop.UpdataUI();
                }
            }
        }

        /// <summary>
        /// 更新出战仙宠背包
        /// </summary>
        /// <param name="data"></param>
        public static void FightPetPack(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                // The pack sits one level down under petPackDto. Its fightFlag selects which of
                // the two stored packs the reply describes.
                Dictionary<string, System.Object> resultDataDic = (Dictionary<string, System.Object>)((Dictionary<string, System.Object>)data)["petPackDto"];
                int fightflag = (int)resultDataDic["fightFlag"];
                string id = (string)resultDataDic["id"];
                List<PetDto> petlist = new List<PetDto>();
                List<PetDto> sparelist = new List<PetDto>();
                List<object> list = resultDataDic["petDtoList"] as List<object>;
                // petDtoList is required; each entry is parsed into a PetDto in server order, and
                // null entries stay possible in the pack and are skipped by the loops below.
                foreach (object child in list)
                {
                    petlist.Add(new PetDto((Dictionary<string, System.Object>)child));
                }
                // sparePetList is optional; when it is absent, sparelist stays empty.
                if (resultDataDic.ContainsKey("sparePetList"))
                {
                    list = resultDataDic["sparePetList"] as List<object>;
                    foreach (object child in list)
                    {
                        sparelist.Add(new PetDto((Dictionary<string, System.Object>)child));
                    }
                }

                // Flag 0 updates the regular fight pack. Its spare list is replaced only when the
                // reply carried at least one spare, so an empty or missing spare list keeps the
                // previous spares.
                if (fightflag == 0)
                {
                    Singleton<GameDataCenter>.GetInstance().petFightPackData.id = id;
                    Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList = petlist;
                    if (sparelist.Count > 0)
                    {
                        Singleton<GameDataCenter>.GetInstance().petFightPackData.sparePetList = sparelist;
                    }
                }
                else if (fightflag == 1)
                {
                    // Flag 1 updates the PvP pack. An empty petDtoList makes the PvP pack point at
                    // the same list instance as the regular pack, so in-place changes to that list
                    // appear in both until one is reassigned.
                    Singleton<GameDataCenter>.GetInstance().petFightPvPPackData.id = id;
                    if (petlist.Count == 0)
                    {
                        Singleton<GameDataCenter>.GetInstance().petFightPvPPackData.petDtoList = Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList;
                    }
                    else
                    {
                        Singleton<GameDataCenter>.GetInstance().petFightPvPPackData.petDtoList = petlist;
                    }
                }


                // isFight is recomputed from scratch, whatever the flag was. Every base pet is
                // cleared to 0, then set to 1 if its id appears in the regular pack, its spares or
                // the PvP pack. Example: base ids A, B, C; regular pack [A, null]; spares [C]; PvP
                // pack empty so it shares the regular list. Result: A=1, B=0, C=1.
                for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().petBassList.Count; i++)
                {
                    PetBaseInfoDto petBaseInfo = Singleton<GameDataCenter>.GetInstance().petBassList[i];
                    // Each entry is copied out, changed and written back by index, which stores
                    // the change whether PetBaseInfoDto is a value type or a reference type.
                    petBaseInfo.isFight = 0;
                    Singleton<GameDataCenter>.GetInstance().petBassList[i] = petBaseInfo;
                }
                for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList.Count; i++)
                {
                    for (int j = 0; j < Singleton<GameDataCenter>.GetInstance().petBassList.Count; j++)
                    {
                        // Null slots in the pack are skipped. A pet found in several lists is
                        // simply set to 1 again.
                        if (Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i] == null)
                        {
                            continue;
                        }
                        if (Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].id == Singleton<GameDataCenter>.GetInstance().petBassList[j].id)
                        {
                            PetBaseInfoDto petBaseInfo1 = Singleton<GameDataCenter>.GetInstance().petBassList[j];
                            petBaseInfo1.isFight = 1;
                            Singleton<GameDataCenter>.GetInstance().petBassList[j] = petBaseInfo1;
                        }
                    }
                }
                // The regular pack's sparePetList must be non-null here, including after a flag 1
                // reply that never touched it.
                for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().petFightPackData.sparePetList.Count; i++)
                {
                    for (int j = 0; j < Singleton<GameDataCenter>.GetInstance().petBassList.Count; j++)
                    {
                        if (Singleton<GameDataCenter>.GetInstance().petFightPackData.sparePetList[i] == null)
                        {
                            continue;
                        }
                        if (Singleton<GameDataCenter>.GetInstance().petFightPackData.sparePetList[i].id == Singleton<GameDataCenter>.GetInstance().petBassList[j].id)
                        {
                            PetBaseInfoDto petBaseInfo2 = Singleton<GameDataCenter>.GetInstance().petBassList[j];
                            petBaseInfo2.isFight = 1;
                            Singleton<GameDataCenter>.GetInstance().petBassList[j] = petBaseInfo2;
                        }
                    }
                }

                // The PvP pass marks PvP members as fighting too, so a pet counts as fighting if
                // it is in either team.
                for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().petFightPvPPackData.petDtoList.Count; i++)
                {
                    for (int j = 0; j < Singleton<GameDataCenter>.GetInstance().petBassList.Count; j++)
                    {
                        if (Singleton<GameDataCenter>.GetInstance().petFightPvPPackData.petDtoList[i] == null)
                        {
                            continue;
                        }
                        if (Singleton<GameDataCenter>.GetInstance().petFightPvPPackData.petDtoList[i].id == Singleton<GameDataCenter>.GetInstance().petBassList[j].id)
                        {
                            PetBaseInfoDto petBaseInfo = Singleton<GameDataCenter>.GetInstance().petBassList[j];
                            petBaseInfo.isFight = 1;
                            Singleton<GameDataCenter>.GetInstance().petBassList[j] = petBaseInfo;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 技能升级
        /// </summary>
        /// <param name="data"></param>
        public static void UpgradeSkillLv(string errorCode, System.Object data)
        {

        }

        /// <summary>
        /// 技能解锁
        /// </summary>
        /// <param name="data"></param>
        public static void SkillUnlock(string errorCode, System.Object data)
        {

        }
        /// <summary>
        /// 技能重置
        /// </summary>
        /// <param name="data"></param>
        public static void SkillReset(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                // The whole playerDto in the reply replaces the stored player data. Only after
                // that is a SKILL_PLAYER_VIEW request sent, with a null payload.
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                PlayerDto playDto = new PlayerDto((Dictionary<string, System.Object>)resultDataDic["playerDto"]);
                Singleton<GameDataCenter>.GetInstance().playerData = playDto;
                main.SendNetMessage(PlayerMessageRegister.SKILL_PLAYER_VIEW, null);
            }
        }
        /// <summary>
        /// 技能模块界面
        /// </summary>
        /// <param name="data"></param>
        public static void SkillPlayerView(string errorCode, System.Object data)
        {

        }
        /// <summary>
        /// 活跃度所有活跃度信息
        /// </summary>
        /// <param name="data"></param>
        public static void GetAllLiveness(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                // The whole reply, not a nested key, is parsed as liveness data and replaces the
                // stored copy. The refresh below expects g_activitys and its m_liveness to be set.
                LivenessDto livenessDto = new LivenessDto(resultDataDic);
                Singleton<GameDataCenter>.GetInstance().livenessDto = livenessDto;
                gameGlobal.g_activitys.m_liveness.UpdateUI();
            }
        }
        /// <summary>
        /// 获取活跃度领取奖励
        /// </summary>
        /// <param name="data"></param>
        public static void GetLivenessReward(string errorCode, System.Object data)
        {
            // This list gathers one line per dropped good for the tips popup.
            List<string> stringinfoList = new List<string>();
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                // rewardDto is optional. When present, the first stored reward with the same
                // rewardType takes its new state and the scan stops; rewards of other types keep
                // their state.
                if (resultDataDic != null && resultDataDic.ContainsKey("rewardDto"))
                {
                    ActiveGetRewardDto rewardDto = new ActiveGetRewardDto((Dictionary<string, System.Object>)resultDataDic["rewardDto"]);
                    for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList.Count; i++)
                    {
                        if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].rewardType == rewardDto.rewardType)
                        {
                            Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].state = rewardDto.state;
                            break;
                        }
                    }
                }
                // dropDto, unlike rewardDto, is read without a key check, so a success reply must
                // contain it.
                DropDto dropDto = new DropDto((Dictionary<string, System.Object>)resultDataDic["dropDto"]);
                for (int i = 0; i < dropDto.dropGoodsList.Count; i++)
                {
                    DropGoodsDto goods = dropDto.dropGoodsList[i];
                    // Each drop is listed once, as its name with a fixed "*1" suffix.
                    stringinfoList.Add(goods.name + "*1");
                }
                // The tips popup is shown only when at least one drop was listed; the liveness
                // panel is refreshed either way.
                if (stringinfoList.Count > 0)
                {
                    gameGlobal.g_tipsText.Init(stringinfoList);
                }
                gameGlobal.g_activitys.m_liveness.UpdateUI();
            }
        }

        /// <summary>
        /// 签到
        /// </summary>
        /// <param name="data"></param>
        public static void SignIn(string errorCode, System.Object data)
        {
            List<string> stringinfoList = new List<string>();
            if (errorCode == "0")
            {
                // rewardInfoDto and checkDto are both required keys of a success reply.
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                //领取奖励
                RewardInfoDto rewardInfo = new RewardInfoDto((Dictionary<string, System.Object>)resultDataDic["rewardInfoDto"]);
                //更新数据
                CheckDto check = new CheckDto((Dictionary<string, System.Object>)resultDataDic["checkDto"]);
                // Exchange sort of resourcesList into ascending day order: each position i is
                // compared with every later j and swapped when j's day is smaller. Example days
                // [3, 1, 2]: i=0 gives [1, 3, 2]; i=1 gives [1, 2, 3].
                for (int i = 0; i < check.resourcesList.Count; i++)
                {
                    for (int j = i + 1; j < check.resourcesList.Count; j++)
                    {
                        if (check.resourcesList[j].day < check.resourcesList[i].day)
                        {
                            RewardDto tmp = new RewardDto(null);
                            tmp = check.resourcesList[j];
                            check.resourcesList[j] = check.resourcesList[i];
                            check.resourcesList[i] = tmp;
                        }
                    }


                }

                // Only the check date and day are copied into the stored sign-in data.
                Singleton<GameDataCenter>.GetInstance().signIn.checkDate = check.checkDate;
                Singleton<GameDataCenter>.GetInstance().signIn.checkDay = check.checkDay;
                // If the sign-in panel exists but is inactive it is shown first, then its UI is
                // refreshed after the stored date and day have changed.
                if (gameGlobal.g_signIn != null && !gameGlobal.g_signIn.gameObject.activeSelf)
                {
                    gameGlobal.g_signIn.show();
                }

                if (gameGlobal.g_signIn != null)
                {
                    gameGlobal.g_signIn.ShowUI();
                }

                // Reward lines are built in a fixed order: gold, money, each dropped pet, then
                // each added item. Gold and money get a text prefix from gameGlobal.GetStr and
                // appear only when greater than 0. Pets and items each get a "*1" suffix.
                if (rewardInfo.rewardGold > 0)
                {
                    string info = gameGlobal.GetStr(1030) + rewardInfo.rewardGold;
                    stringinfoList.Add(info);
                }
                if (rewardInfo.money > 0)
                {
                    string info = gameGlobal.GetStr(1031) + rewardInfo.money;
                    stringinfoList.Add(info);
                }
                if (rewardInfo.dropPetList != null && rewardInfo.dropPetList.Count > 0)
                {
                    for (int i = 0; i < rewardInfo.dropPetList.Count; i++)
                    {
                        string info = rewardInfo.dropPetList[i].name;
                        stringinfoList.Add(info + "*1");
                    }
                }

                if (rewardInfo.addItems != null && rewardInfo.addItems.Count > 0)
                {
                    for (int i = 0; i < rewardInfo.addItems.Count; i++)
                    {
                        string info = rewardInfo.addItems[i].itemName;
                        stringinfoList.Add(info + "*1");
                    }
                }

                // The same list feeds the sign-in panel, when present, and the tips popup. Unlike
                // the liveness handler, the popup is called even when the list is empty.
                if (gameGlobal.g_signIn != null)
                {
                    gameGlobal.g_signIn.SetRewardInfo(stringinfoList);
                }
                gameGlobal.g_tipsText.Init(stringinfoList);
            }
        }

        /// <summary>
        /// 获取商城信息
        /// </summary>
        /// <param name="data"></param>
        public static void GetShopInfo(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                // All four shop lists are cleared before refilling, so the reply fully replaces
                // the previous shop contents.
                Singleton<GameDataCenter>.GetInstance().propList.Clear();
                Singleton<GameDataCenter>.GetInstance().discountList.Clear();
                Singleton<GameDataCenter>.GetInstance().exchangeList.Clear();
                Singleton<GameDataCenter>.GetInstance().chongList.Clear();
                Dictionary<string, System.Object> paramDic = data as Dictionary<string, System.Object>;
                // shopList is required; its entries must be string-keyed dictionaries.
                List<object> shopList = paramDic["shopList"] as List<object>;

                for (int i = 0; i < shopList.Count; i++)
                {
                    ShopDto itemShop = new ShopDto((Dictionary<string, System.Object>)shopList[i]);
                    // Entries are routed by shopType: 1 to propList, 2 to discountList, 3 to
                    // exchangeList, 4 to chongList. Any other type is dropped.
                    if (itemShop.shopType == 1)
                    {
                        Singleton<GameDataCenter>.GetInstance().propList.Add(itemShop);
                    }
                    else if (itemShop.shopType == 2)
                    {
                        Singleton<GameDataCenter>.GetInstance().discountList.Add(itemShop);
                    }
                    else if (itemShop.shopType == 3)
                    {
                        Singleton<GameDataCenter>.GetInstance().exchangeList.Add(itemShop);
                    }
                    else if (itemShop.shopType == 4)
                    {
                        Singleton<GameDataCenter>.GetInstance().chongList.Add(itemShop);
                    }
                }
                //排序
                for (int i = 0; i <= Singleton<GameDataCenter>.GetInstance().propList.Count; i++)
                {
                    for (int j = Singleton<GameDataCenter>.GetInstance().propList.Count - 1; j > i; j--)
                    {
                        if (Singleton<GameDataCenter>.GetInstance().propList[j - 1].itemConfigId > Singleton<GameDataCenter>.GetInstance().propList[j].itemConfigId)
                        {
                            ShopDto shopTemp = Singleton<GameDataCenter>.GetInstance().propList[j - 1];
                            Singleton<GameDataCenter>.GetInstance().propList[j - 1] = Singleton<GameDataCenter>.GetInstance().propList[j];
                            Singleton<GameDataCenter>.GetInstance().propList[j] = shopTemp;
                        }
                    }
                }
                // chongList gets the same ordering; discountList and exchangeList keep the order
                // the server sent.
                for (int i = 0; i <= Singleton<GameDataCenter>.GetInstance().chongList.Count; i++)
                {
                    for (int j = Singleton<GameDataCenter>.GetInstance().chongList.Count - 1; j > i; j--)
                    {
                        if (Singleton<GameDataCenter>.GetInstance().chongList[j - 1].itemConfigId > Singleton<GameDataCenter>.GetInstance().chongList[j].itemConfigId)
                        {
                            ShopDto shopTemp = Singleton<GameDataCenter>.GetInstance().chongList[j - 1];
                            Singleton<GameDataCenter>.GetInstance().chongList[j - 1] = Singleton<GameDataCenter>.GetInstance().chongList[j];
                            Singleton<GameDataCenter>.GetInstance().chongList[j] = shopTemp;
                        }
                    }
                }
                // g_Shop must be set. It is shown only after all four lists are filled and sorted.
                gameGlobal.g_Shop.show();
            }
        }



        /// <summary>
        /// 购买物品
        /// </summary>
        /// <param name="data"></param>
        public static void BuyGetInfo(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> paramDic = data as Dictionary<string, System.Object>;
                // addItems is optional; each entry is appended to the pack as a new item, without
                // checking for an existing id.
                if (paramDic.ContainsKey("addItems") && paramDic["addItems"] != null)
                {
                    List<object> itemListAdd = paramDic["addItems"] as List<object>;
                    foreach (object child in itemListAdd)
                    {
                        Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)child;
                        ItemDto item = new ItemDto(info);
                        if (item != null)
                        {
                            Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(item);
                        }
                    }
                }
                if (paramDic.ContainsKey("updateItems") && paramDic["updateItems"] != null)
                {
                    List<object> itemListUp = paramDic["updateItems"] as List<object>;
                    foreach (object child in itemListUp)
                    {
                        Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)child;
                        ItemDto temp = new ItemDto(info);

                        // Each updated item replaces the first pack entry with the same id. An
                        // updated id that is not in the pack is ignored.
                        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; i++)
                        {
                            if (temp.id.Equals(Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].id))
                            {
                                Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i] = temp;
                                break;
                            }
                        }
                    }

                }
                //更新商店信息
                if (paramDic.ContainsKey("shopDto") && paramDic["shopDto"] != null)
                {
                    // The bought shop entry is kept as CurBuyShopDto, then replaces the matching
                    // entry by id in propList, else discountList, else exchangeList. isUpDate
                    // stays true until a match is found, so the search stops at the first list
                    // that has it; chongList is not searched.
                    ShopDto shopDto = new ShopDto((Dictionary<string, System.Object>)paramDic["shopDto"]);
                    Singleton<GameDataCenter>.GetInstance().CurBuyShopDto = shopDto;
                    bool isUpDate = true;
                    if (isUpDate)
                    {
                        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().propList.Count; i++)
                        {
                            if (Singleton<GameDataCenter>.GetInstance().propList[i].id.Equals(shopDto.id))
                            {
                                Singleton<GameDataCenter>.GetInstance().propList[i] = shopDto;
                                isUpDate = false;
                                break;
                            }
                        }
                    }
                    if (isUpDate)
                    {
                        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().discountList.Count; i++)
                        {
                            if (Singleton<GameDataCenter>.GetInstance().discountList[i].id.Equals(shopDto.id))
                            {
                                Singleton<GameDataCenter>.GetInstance().discountList[i] = shopDto;
                                isUpDate = false;
                                break;
                            }
                        }
                    }
                    if (isUpDate)
                    {
                        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().exchangeList.Count; i++)
                        {
                            if (Singleton<GameDataCenter>.GetInstance().exchangeList[i].id.Equals(shopDto.id))
                            {
                                Singleton<GameDataCenter>.GetInstance().exchangeList[i] = shopDto;
                                isUpDate = false;
                                break;
                            }
                        }
                    }
                }
                //更新成功
                gameGlobal.g_tipOneButtom.ShowById(100);
                //刷新界面
                gameGlobal.g_Shop.UpdataUI();
            }
        }

        /// <summary>
        /// 玩家升级
        /// </summary>
        /// <param name="data"></param>
        public static void PlayerLevelUp(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;

                // playerDto is required. The new object replaces the stored player data before the
                // scan below, so that scan compares against the new lv.
                PlayerDto playerDto = new PlayerDto((Dictionary<string, System.Object>)resultDataDic["playerDto"]);
                Singleton<GameDataCenter>.GetInstance().playerData = playerDto;

                Singleton<LevelUpShow>.GetInstance().AnimationShow();
                // m_ButtonShow is rebuilt from empty as a comma-terminated list of module ids, for
                // example "3,27,".
                NewPlayerGuide.m_ButtonShow = string.Empty;

                MinLevelMoudleData moudle;
                int StepFirst = 0;
                // Each minLevelData entry whose level equals the new player level is treated as a
                // module reached now. The order in which dataDic yields entries decides the order
                // of ids in m_ButtonShow.
                foreach (var child in fileMgr.GetInstance().minLevelData.dataDic)
                {
                    moudle = (MinLevelMoudleData)child.Value;
                    if (moudle.level == Singleton<GameDataCenter>.GetInstance().playerData.lv)
                    {
                        // Module 2 is handled apart. Its id is appended when g_LevelPoints is set;
                        // otherwise, if g_LevelResultUI is set, that panel gets isGuideEqui. The
                        // break then ends the whole scan, so entries enumerated after it are not
                        // checked.
                        if (moudle.id == 2)
                        {
                            //如果升级的时候是在装备界面，只通知新手指引状态，如果在战斗UI通知并关闭
                            if ((null != gameGlobal.g_LevelPoints))
                            {
                                NewPlayerGuide.m_ButtonShow += moudle.id + ",";
                            }
                            else if (null != gameGlobal.g_LevelResultUI)
                            {
                                gameGlobal.g_LevelResultUI.isGuideEqui = true;
                            }
                            break;
                        }
                        //底部菜单按钮
                        if (moudle.id == 3 || moudle.id == 5 || moudle.id == 11 || moudle.id == 10 || moudle.id == 27 || moudle.id == 30 || moudle.id == 20)
                        {
                            // The listed ids are appended and counted in StepFirst, and id 27 also
                            // sets AchieveFirst to 1. Example: the new level reaches modules 3 and
                            // 27, giving m_ButtonShow "3,27," (in enumeration order), StepFirst 2
                            // and AchieveFirst 1.
                            NewPlayerGuide.m_ButtonShow += moudle.id + ",";
                            StepFirst++;
                        }
                        if (moudle.id == 27)
                        {
                            Singleton<GameDataCenter>.GetInstance().AchieveFirst = 1;
                        }
                    }
                }
                if (StepFirst != 0)
                {
                    // m_BackMain is only ever set to true here, and only when at least one listed
                    // module was found; otherwise it keeps its previous value.
                    NewPlayerGuide.m_BackMain = true;
                }
            }
        }

        /// <summary>
        /// 显示仙宠背包  新
        /// </summary>
        /// <param name="data"></param>
        public static void ShowPetPack(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                //获取上阵、仙宠信息
                List<object> list = resultDataDic["packList"] as List<object>;
                // packList is required. Each pack replaces the stored one for its fightFlag (0
                // regular, 1 PvP); a later entry with the same flag wins, and other flags are
                // ignored.
                foreach (object child in list)
                {
                    PetFightPackDto petPack = new PetFightPackDto((Dictionary<string, System.Object>)child);
                    if (petPack.fightFlag == 0)//划分两队数据战斗和PVP匹配宠物
                    {
                        Singleton<GameDataCenter>.GetInstance().petFightPackData = petPack;
                    }
                    else if (petPack.fightFlag == 1)
                    {
                        Singleton<GameDataCenter>.GetInstance().petFightPvPPackData = petPack;
                    }
                }
                //显示界面
                LoadUIData loadData = new LoadUIData();
                loadData.name = "FormationUI";
                loadData.packName = "FormationUI";
                loadData.LoadUICallBack = new LoadUIData.LoadUIObj(gameGlobal.ShowFormationUI);
                loadData.scriptName = "FormationUI";
                // The formation bundle is loaded only after both packs are stored, with
                // gameGlobal.ShowFormationUI as the load callback.
                BundleMgr.Instance.LoadUI(loadData);
            }
        }


        /// <summary>
        /// 打开仙宠的时候   获取战斗仙宠的技能等级
        /// </summary>
        /// <param name="data"></param>
        public static void OpenSkill(string errorCode, System.Object data)
        {

        }

        /// <summary>
        /// 排名消息
        /// </summary>
        /// <param name="data"></param>
        public static void RankMessageHandle(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                // myRankDto and ranklist are required on success. The stored rank list is cleared
                // and rebuilt in server order.
                Singleton<GameDataCenter>.GetInstance().playerRank = new myRankDto((Dictionary<string, System.Object>)resultDataDic["myRankDto"]);
                Singleton<GameDataCenter>.GetInstance().rankData.Clear();
                List<object> rankList = resultDataDic["ranklist"] as List<object>;
                foreach (object child in rankList)
                {
                    RankDtoInfo rankInfo = new RankDtoInfo((Dictionary<string, System.Object>)child);
                    Singleton<GameDataCenter>.GetInstance().rankData.Add(rankInfo);
                }

            }
            // This step runs for every error code. The ranking bundle is loaded when no panel
            // exists; otherwise the open panel redraws player and list data, which after a failed
            // reply are the previously stored values.
            if (gameGlobal.g_Ranking == null)
            {
                LoadUIData loadData = new LoadUIData();
                loadData.name = "Rangking";
                loadData.packName = "Rangking";
                loadData.LoadUICallBack = new LoadUIData.LoadUIObj(gameGlobal.ShowRank);
                loadData.scriptName = "Rank";
                BundleMgr.Instance.LoadUI(loadData);
            }
            else
            {
                gameGlobal.g_Ranking.ShowPlayerData();
                gameGlobal.g_Ranking.ShowAllData();
            }
        }

        /// <summary>
        /// 获得我的探索信息消息
        /// </summary>
        /// <param name="data"></param>
        public static void GetMyExploreDto(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                // myExploreDto is optional. When present, each explore point receives it through
                // SetReturnData with 2 as the first argument, and the same object is kept as
                // loginExploreData.
                if (resultDataDic.ContainsKey("myExploreDto") && resultDataDic["myExploreDto"] != null)
                {
                    MyExploreDto myExplore = new MyExploreDto((Dictionary<string, System.Object>)resultDataDic["myExploreDto"]);
                    for (int i = 0; i < gameGlobal.g_Search.m_PointList.Count; i++)
                    {
                        gameGlobal.g_Search.m_PointList[i].SetReturnData(2, myExplore);
                    }
                    Singleton<GameDataCenter>.GetInstance().loginExploreData = myExplore;
                }
            }
        }

        /// <summary>
        /// 收取探索任务后，重新获得我的探索信息
        /// </summary>
        /// <param name="data"></param>
        public static void GetAdvMyExploreDto(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                if (resultDataDic.ContainsKey("myExploreDto") && resultDataDic["myExploreDto"] != null)
                {
                    // Same point update as GetMyExploreDto, but loginExploreData is left
                    // unchanged.
                    MyExploreDto myExplore = new MyExploreDto((Dictionary<string, System.Object>)resultDataDic["myExploreDto"]);

                    for (int i = 0; i < gameGlobal.g_Search.m_PointList.Count; i++)
                    {
                        gameGlobal.g_Search.m_PointList[i].SetReturnData(2, myExplore);
                    }

                }
            }
        }

        /// <summary>
        /// 收取探索奖励消息1
        /// </summary>
        /// <param name="data"></param>
        public static void GetCollectExploreDto(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                //重新获得我的探查信息
                if (resultDataDic.ContainsKey("myExploreDto") && resultDataDic["myExploreDto"] != null)
                {
                    MyExploreDto myExplore = new MyExploreDto((Dictionary<string, System.Object>)resultDataDic["myExploreDto"]);
                    for (int i = 0; i < gameGlobal.g_Search.m_PointList.Count; i++)
                    {
                        gameGlobal.g_Search.m_PointList[i].SetReturnData(2, myExplore);
                    }
                    // After a collection, loginExploreData is set to null rather than to the new
                    // explore data.
                    Singleton<GameDataCenter>.GetInstance().loginExploreData = null;
                }

                // The result panel is emptied before this reply's items are added, so it lists
                // only this collection; g_Search must be set.
                gameGlobal.g_Search.m_CollectResult.ClearData();
                //更新背包数据
                if (resultDataDic.ContainsKey("addItems") && resultDataDic["addItems"] != null)
                {
                    // Added items go both to the result panel and to the pack.
                    List<object> itemListAdd = resultDataDic["addItems"] as List<object>;
                    foreach (object child in itemListAdd)
                    {
                        Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)child;
                        ItemDto item = new ItemDto(info);
                        if (item != null)
                        {
                            gameGlobal.g_Search.m_CollectResult.AddItem(item);
                        }
                        Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(item);
                    }
                }
                if (resultDataDic.ContainsKey("updateItems") && resultDataDic["updateItems"] != null)
                {
                    List<object> itemListUp = resultDataDic["updateItems"] as List<object>;
                    foreach (object child in itemListUp)
                    {
                        Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)child;
                        ItemDto temp = new ItemDto(info);
                        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; i++)
                        {
                            if (temp.id.Equals(Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].id))
                            {
                                // The result shows the gain, not the new total: a fresh ItemDto
                                // built from the same data gets the new count minus the old pack
                                // count. Example: the pack holds 5 and the reply says 8, so the
                                // pack entry becomes the 8-count item and the result shows 3. The
                                // old count is read before the pack entry is replaced.
                                int tempCount = temp.count - Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].count;
                                Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i] = temp;
                                ItemDto temp1 = new ItemDto(info);
                                temp1.count = tempCount;
                                gameGlobal.g_Search.m_CollectResult.AddItem(temp1);
                                break;
                            }
                        }
                    }

                }
                // The result panel is shown once, after every added and updated item has been
                // recorded.
                gameGlobal.g_Search.m_CollectResult.ShowResult();
            }
        }

        /// <summary>
        ///  收取探索奖励消息2
        /// </summary>
        /// <param name="data"></param>
        public static void GetBeforeExploreDto(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                // Same as GetCollectExploreDto, except that loginExploreData is untouched and the
                // result panel is not cleared first, so these items join whatever it already
                // holds.
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                //重新获得我的探查信息
                if (resultDataDic.ContainsKey("myExploreDto") && resultDataDic["myExploreDto"] != null)
                {
                    MyExploreDto myExplore = new MyExploreDto((Dictionary<string, System.Object>)resultDataDic["myExploreDto"]);
                    for (int i = 0; i < gameGlobal.g_Search.m_PointList.Count; i++)
                    {
                        gameGlobal.g_Search.m_PointList[i].SetReturnData(2, myExplore);
                    }
                }
                //更新背包数据
                if (resultDataDic.ContainsKey("addItems") && resultDataDic["addItems"] != null)
                {
                    List<object> itemListAdd = resultDataDic["addItems"] as List<object>;
                    foreach (object child in itemListAdd)
                    {
                        Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)child;
                        ItemDto item = new ItemDto(info);
                        if (item != null)
                        {
                            gameGlobal.g_Search.m_CollectResult.AddItem(item);
                        }
                        Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(item);
                    }
                }
                if (resultDataDic.ContainsKey("updateItems") && resultDataDic["updateItems"] != null)
                {
                    List<object> itemListUp = resultDataDic["updateItems"] as List<object>;
                    foreach (object child in itemListUp)
                    {
                        Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)child;
                        ItemDto temp = new ItemDto(info);
                        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; i++)
                        {
                            if (temp.id.Equals(Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].id))
                            {
                                // The gain is computed as in GetCollectExploreDto: the new count
                                // minus the old pack count, read before the entry is replaced.
                                int tempCount = temp.count - Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].count;
                                Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i] = temp;
                                ItemDto temp1 = new ItemDto(info);
                                temp1.count = tempCount;
                                gameGlobal.g_Search.m_CollectResult.AddItem(temp1);
                                break;
                            }
                        }
                    }

                }
                gameGlobal.g_Search.m_CollectResult.ShowResult();
            }
        }

        /// <summary>
        /// 显示订单消息
        /// </summary>
        /// <param name="data"></param>
        public static void ShowPay(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                // A present, non-null order id starts the payment through
                // SDKMGR.ViewControl.BuyGoos, with the price stored in GameDataCenter and the
                // current server's id. A missing key only logs, and a key with a null value does
                // nothing.
                if (resultDataDic.ContainsKey("orderId"))
                {
                    if (resultDataDic["orderId"] != null)
                    {
                        string orderid = resultDataDic["orderId"] as string;
                        UnityEngine.Debug.Log("orderId is = " + orderid);
                        SDKMGR.ViewControl.BuyGoos(orderid, Singleton<GameDataCenter>.GetInstance().price, Singleton<GameDataCenter>.GetInstance().ServerListData.serverDto.id);
                    }
                }
                else
                {
                    UnityEngine.Debug.Log("orderId is null!");
                }
            }
        }

        /// <summary>
        /// 显示其他玩家信息消息
        /// </summary>
        /// <param name="data"></param>
        public static void ShowPlayerInfo(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                // Each section of the other player's data changes only when its key is present.
                // Stored lists are cleared just before refilling, so absent keys keep the values
                // of the last player viewed.
                if (resultDataDic.ContainsKey("playerDto"))
                {
                    Singleton<GameDataCenter>.GetInstance().m_otherdata.playerInfo = new PlayerDto((Dictionary<string, System.Object>)resultDataDic["playerDto"]);
                }
                if (resultDataDic.ContainsKey("rankList"))
                {
                    List<object> list = resultDataDic["rankList"] as List<object>;
                    Singleton<GameDataCenter>.GetInstance().m_otherdata.rankList.Clear();
                    for (int i = 0; i < list.Count; i++)
                    {
                        // rankList entries must be boxed ints.
                        Singleton<GameDataCenter>.GetInstance().m_otherdata.rankList.Add((int)list[i]);
                    }
                }
                if (resultDataDic.ContainsKey("fightPetBaseInfos"))
                {
                    List<object> list = resultDataDic["fightPetBaseInfos"] as List<object>;
                    Singleton<GameDataCenter>.GetInstance().m_otherdata.fightPetInfoList.Clear();
                    for (int i = 0; i < list.Count; i++)
                    {
                        Dictionary<string, System.Object> petInfo = (Dictionary<string, System.Object>)list[i];
                        FightPetBaseInfo info = new FightPetBaseInfo(petInfo);
                        Singleton<GameDataCenter>.GetInstance().m_otherdata.fightPetInfoList.Add(info);
                    }
                }
                if (resultDataDic.ContainsKey("sparePetIds"))
                {
                    // sparePetIds entries are read as dictionaries, parsed the same way as fight
                    // pets, and stored in otherPetInfoList.
                    List<object> list = resultDataDic["sparePetIds"] as List<object>;
                    Singleton<GameDataCenter>.GetInstance().m_otherdata.otherPetInfoList.Clear();
                    for (int i = 0; i < list.Count; i++)
                    {
                        Dictionary<string, System.Object> petInfo = (Dictionary<string, System.Object>)list[i];
                        FightPetBaseInfo info = new FightPetBaseInfo(petInfo);
                        Singleton<GameDataCenter>.GetInstance().m_otherdata.otherPetInfoList.Add(info);
                    }
                }

                // The other-player panel is loaded without a mask, and the chat panel, if present,
                // is hidden.
                LoadUIData loadData = new LoadUIData("OtherPlayer", "OtherPlayer", "OtherPlayer", new LoadUIData.LoadUIObj(gameGlobal.ShowOtherPlayer));
                loadData.isMask = false;
                BundleMgr.Instance.LoadUI(loadData);
                if (gameGlobal.g_ChatUI != null)
                {
                    gameGlobal.g_ChatUI.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 玩家请求副本副本信息OK
        /// </summary>
        /// <param name="data"></param>
        public static void ShowFuBenInfo(string errorCode, System.Object data)
        {

            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                if (resultDataDic.ContainsKey("list"))
                {
                    List<object> listTemp = resultDataDic["list"] as List<object>;
                    List<CarbonMapDto> CarbonTempList = new List<CarbonMapDto>();
                    for (int i = 0; i < listTemp.Count; i++)
                    {
                        Dictionary<string, System.Object> infoTemp = (Dictionary<string, System.Object>)listTemp[i];
                        CarbonMapDto CarbonTemp = new CarbonMapDto(infoTemp);
                        CarbonTempList.Add(CarbonTemp);
                    }
                    // Ascending sort by limitLv: for each i, every earlier j is compared and
                    // swapped when entry i is smaller. Example limitLv [3, 1, 2]: i=1 gives [1, 3,
                    // 2]; at i=2, j=1 gives [1, 2, 3].
                    for (int i = 0; i < CarbonTempList.Count; i++)
                    {
                        for (int j = 0; j < i; j++)
                        {
                            if (CarbonTempList[i].limitLv < CarbonTempList[j].limitLv)
                            {
                                CarbonMapDto temp = CarbonTempList[i];
                                CarbonTempList[i] = CarbonTempList[j];
                                CarbonTempList[j] = temp;
                            }
                        }
                    }
                    // The sorted list replaces carbonData.carbon. BuyOpenCount indexes into this
                    // order through carbonData.curSelect.
                    Singleton<GameDataCenter>.GetInstance().carbonData.carbon = CarbonTempList;
                }

                // The selection panel loads on success even without a list key, then showing the
                // previously stored entries; caching is off for this load.
                LoadUIData loadData = new LoadUIData();
                loadData.packName = "FuBenSelectPanel";
                loadData.name = "FuBenSelectPanel";
                loadData.isCaching = false;
                loadData.LoadUICallBack = new LoadUIData.LoadUIObj(gameGlobal.ShowFubenSelect);
                BundleMgr.Instance.LoadUI(loadData);
            }
        }
        /// <summary>
        /// 加入副本信息****OK
        /// </summary>
        /// <param name="data"></param>
        public static void JoinuBenInfo(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                if (resultDataDic.ContainsKey("list"))
                {
                    // CarbonPointList is cleared and rebuilt only when list is present; otherwise
                    // the previous points remain for the panel.
                    Singleton<GameDataCenter>.GetInstance().CarbonPointList.Clear();
                    List<object> listTemp = resultDataDic["list"] as List<object>;
                    for (int i = 0; i < listTemp.Count; i++)
                    {
                        Dictionary<string, System.Object> infoTemp = (Dictionary<string, System.Object>)listTemp[i];
                        CarbonPointDto CarbonTemp = new CarbonPointDto(infoTemp);

                        Singleton<GameDataCenter>.GetInstance().CarbonPointList.Add(CarbonTemp);
                    }
                }
                //加载UI
                LoadUIData loadData = new LoadUIData();
                loadData.name = "FuBenLevel";
                loadData.packName = "FubenSekect";
                loadData.LoadUICallBack = new LoadUIData.LoadUIObj(gameGlobal.ShowFuBenLevel);
                loadData.scriptName = "FuBenLevelScr";
                loadData.isDispose = false;
                loadData.isMask = false;
                // The level panel is loaded after the point list is rebuilt, with dispose and mask
                // turned off and gameGlobal.ShowFuBenLevel as the callback.
                BundleMgr.Instance.LoadUI(loadData);
            }
        }
        /// <summary>
        /// 重置副本信息OK
        /// </summary>
        /// <param name="data"></param>
        public static void RestBenInfo(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                if (resultDataDic.ContainsKey("list"))
                {
                    // Same rebuild of CarbonPointList as JoinuBenInfo, but here an open level
                    // panel is only refreshed and no bundle is loaded.
                    Singleton<GameDataCenter>.GetInstance().CarbonPointList.Clear();
                    List<object> listTemp = resultDataDic["list"] as List<object>;
                    for (int i = 0; i < listTemp.Count; i++)
                    {
                        Dictionary<string, System.Object> infoTemp = (Dictionary<string, System.Object>)listTemp[i];
                        CarbonPointDto CarbonTemp = new CarbonPointDto(infoTemp);

                        Singleton<GameDataCenter>.GetInstance().CarbonPointList.Add(CarbonTemp);
                    }
                }
                if (gameGlobal.g_FuBenLevel != null)
                {
                    gameGlobal.g_FuBenLevel.UIUpdate();
                }
            }
        }

        /// <summary>
        /// 购买关卡打出次数消息
        /// </summary>
        /// <param name="data"></param>
        public static void BuyFightCount(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;

                if (resultDataDic.ContainsKey("fightCount"))
                {
                    // The new count is written to the first point in CarbonPointList, which must
                    // hold at least one entry. The open level panel is then refreshed, and a tip
                    // with text 417 from GetStr is shown.
                    Singleton<GameDataCenter>.GetInstance().CarbonPointList[0].fightCount = (int)resultDataDic["fightCount"];
                    if (gameGlobal.g_FuBenLevel != null)
                    {
                        gameGlobal.g_FuBenLevel.UIUpdate();
                    }
                    List<string> stringinfoList = new List<string>();
                    stringinfoList.Add(gameGlobal.GetStr(417));
                    gameGlobal.g_tipsText.Init(stringinfoList);
                }
            }
        }

        /// <summary>
        /// 识破关卡次数消息
        /// </summary>
        /// <param name="data"></param>
        public static void BuyOpenCount(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                if (resultDataDic.ContainsKey("buyopenCount"))
                {
                    // buyopenCount is stored on the carbon entry at carbonData.curSelect, which
                    // must be a valid index into the list sorted by ShowFuBenInfo.
                    Singleton<GameDataCenter>.GetInstance().carbonData.carbon[Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].buyopenCount = (int)resultDataDic["buyopenCount"];
                }
            }
        }
        /// <summary>
        /// 领取关卡首通奖励OK
        /// </summary>
        /// <param name="data"></param>
        public static void ReceiveGift(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = (Dictionary<string, System.Object>)data;
                if (resultDataDic.ContainsKey("playerDto"))
                {
                    // Every key here is optional; a value of the wrong type becomes null through
                    // the as-cast and is skipped.
                    Dictionary<string, System.Object> listTemp = resultDataDic["playerDto"] as Dictionary<string, System.Object>;
                    if (listTemp != null)
                    {
                        PlayerDto infoTemp = new PlayerDto(listTemp);
                        Singleton<GameDataCenter>.GetInstance().playerData = infoTemp;
                    }
                }
                if (resultDataDic.ContainsKey("addItems"))
                {
                    List<object> listTemp = resultDataDic["addItems"] as List<object>;
                    if (listTemp != null)
                    {
                        for (int i = 0; i < listTemp.Count; i++)
                        {
                            ItemDto infoTemp = new ItemDto((Dictionary<string, System.Object>)listTemp[i]);
                            Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(infoTemp);
                        }
                    }
                }
                if (resultDataDic.ContainsKey("updateItems"))
                {
                    List<object> listTemp = resultDataDic["updateItems"] as List<object>;
                    if (listTemp != null)
                    {
                        for (int i = 0; i < listTemp.Count; i++)
                        {
                            ItemDto infoTemp = new ItemDto((Dictionary<string, System.Object>)listTemp[i]);
                            for (int j = 0; j < Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; j++)
                            {
                                // Updated items are matched on itemconfigId, not id, and replace
                                // the first pack entry with that config id. Unmatched updates are
                                // ignored.
                                if (Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j].itemconfigId == infoTemp.itemconfigId)
                                {
                                    Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j] = infoTemp;
                                    break;
                                }

                            }
                        }
                    }
                }
                if (resultDataDic.ContainsKey("petlist"))
                {
                    List<object> listTemp = resultDataDic["petlist"] as List<object>;
                    if (listTemp != null)
                    {
                        for (int i = 0; i < listTemp.Count; i++)
                        {
                            PetBaseInfoDto infoTemp = new PetBaseInfoDto((Dictionary<string, System.Object>)listTemp[i]);
                            // Each rewarded pet is added through AddPetBass.
                            Singleton<GameDataCenter>.GetInstance().AddPetBass(infoTemp);
                        }
                    }
                }
                //刷新UI
                if (gameGlobal.g_mainUI != null)
                {
                    // The main UI is refreshed, if present, after the player, pack and pet data
                    // have all changed.
                    gameGlobal.g_mainUI.SetData();
                }
            }
        }

        /// <summary>
        /// 加入副本点OK
        /// </summary>
        /// <param name="data"></param>
        public static void JoinuBenPoint(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = data as Dictionary<string, System.Object>;
                // An optional petPackDto replaces the regular fight pack before the level is
                // built.
                if (resultDataDic.ContainsKey("petPackDto"))
                {
                    Dictionary<string, System.Object> petPackDto = resultDataDic["petPackDto"] as Dictionary<string, System.Object>;
                    PetFightPackDto petPack = new PetFightPackDto(petPackDto);
                    Singleton<GameDataCenter>.GetInstance().petFightPackData = petPack;
                }
                // pointDto and its npcs list are required; each npc entry must also carry an
                // npcList.
                Dictionary<string, System.Object> listTemp = resultDataDic["pointDto"] as Dictionary<string, System.Object>;
                LevelDto levelTemp = new LevelDto(listTemp);
                List<object> npcList = listTemp["npcs"] as List<object>;
                // Each npc entry yields a PointNpcDto, and the NpcDto objects from its own npcList
                // are attached to levelTemp.npcs[i]. That index is the entry just added only if
                // levelTemp.npcs was empty before the loop.
                for (int i = 0; i < npcList.Count; i++)
                {
                    PointNpcDto P2 = new PointNpcDto((Dictionary<string, System.Object>)npcList[i]);
                    levelTemp.npcs.Add(P2);
                    Dictionary<string, System.Object> temp = (Dictionary<string, System.Object>)npcList[i];

                    List<object> list1 = temp["npcList"] as List<object>;
                    for (int j = 0; j < list1.Count; j++)
                    {
                        Dictionary<string, System.Object> infofriend = list1[j] as Dictionary<string, System.Object>;
                        NpcDto team = new NpcDto(infofriend);
                        levelTemp.npcs[i].npcList.Add(team);
                    }
                }
                // The level data is stored and the level type set to carbon-point PvE before
                // LoadLevel is called with the level's id.
                Singleton<GameDataCenter>.GetInstance().levelData = levelTemp;
                GameLevelMgr.GetInstance().m_levelType = LevelType.LEVEL_TYPE_PVE_CARBON_POINT;
                GameLevelMgr.GetInstance().LoadLevel(Singleton<GameDataCenter>.GetInstance().levelData.id);
            }
        }

        /// <summary>
        /// 剧情关卡战斗结果OK
        /// </summary>
        /// <param name="data"></param>
        public static void LevelEndResult(string errorCode, System.Object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, System.Object> resultDataDic = (Dictionary<string, System.Object>)data;
                // resultList is required and read twice: parsed into PVEInfoDto here, and read raw
                // below for unLockPointList.
                PVEInfoDto pveInfo = new PVEInfoDto((Dictionary<string, System.Object>)resultDataDic["resultList"]);

                //判断掉落仙宠
                if (resultDataDic.ContainsKey("dropPetList"))
                {
                    // g_DropPetId is cleared and refilled only when dropPetList is present, so
                    // otherwise it keeps the previous battle's ids. Entries must be boxed ints.
                    List<object> listTemp = resultDataDic["dropPetList"] as List<object>;
                    Singleton<GameDataCenter>.GetInstance().g_DropPetId.Clear();
                    for (int i = 0; i < listTemp.Count; i++)
                    {
                        Singleton<GameDataCenter>.GetInstance().g_DropPetId.Add((int)listTemp[i]);
                    }
                }

                Dictionary<string, System.Object> result1 = resultDataDic["resultList"] as Dictionary<string, System.Object>;
                if (result1.ContainsKey("unLockPointList"))
                {
                    // Each unlocked id sets isAttack to 1 on the first point with that id; ids not
                    // in pointsList are ignored.
                    List<object> levelList = result1["unLockPointList"] as List<object>;
                    for(int i=0;i<levelList.Count;i++)
                    {
                        int temp = (int)levelList[i];
                        for (int j = 0; j < Singleton<GameDataCenter>.GetInstance().pointsList.Count; j++)
                        {
                            if(Singleton<GameDataCenter>.GetInstance().pointsList[j].id == temp)
                            {
                                Singleton<GameDataCenter>.GetInstance().pointsList[j].isAttack = 1;
                                break;
                            }

                        }
                    }
                }
                // Pets from the parsed result are added through AddPetBass.
                for (int i = 0; i < pveInfo.dropPetList.Count; i++)
                {
                    Singleton<GameDataCenter>.GetInstance().AddPetBass(pveInfo.dropPetList[i]);
                }
                //更新装备信息
                if (resultDataDic.ContainsKey("updateItems"))
                {
                    // Only the first updated item is used, and only when the strengthen panel is
                    // open; this block does not change the pack list.
                    List<object> itemTemp = resultDataDic["updateItems"] as List<object>;
                    ItemDto ItemDtoTemp = null;
                    if (itemTemp.Count != 0)
                    {
                        ItemDtoTemp = new ItemDto((Dictionary<string, System.Object>)itemTemp[0]);
                    }
                    if (ItemDtoTemp != null && gameGlobal.g_StrengthenEQP != null)
                    {
                        gameGlobal.g_StrengthenEQP.OnReceiveUpdateOneItem(ItemDtoTemp);
                    }
                }

                if (resultDataDic.ContainsKey("addItems"))
                {
                    // Added items are appended to the pack without an id check.
                    List<object> itemTemp = resultDataDic["addItems"] as List<object>;
                    for (int i = 0; i < itemTemp.Count; i++)
                    {
                        ItemDto ItemDtoTemp = new ItemDto((Dictionary<string, System.Object>)itemTemp[i]);
                        Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(ItemDtoTemp);
                    }
                }
                // playerDto is required. The old data is saved first: at that point oldPlayData
                // and playerData refer to the same object. The assignment below points playerData
                // at a new PlayerDto, so oldPlayData keeps the values from before the battle.
                Dictionary<string, System.Object> infoTemp = resultDataDic["playerDto"] as Dictionary<string, System.Object>;
                //先更新旧队伍数据
                PlayerDto oldplayerDto = Singleton<GameDataCenter>.GetInstance().playerData;
                Singleton<GameDataCenter>.GetInstance().oldPlayData = oldplayerDto;
                //再更新新队伍数据
                Singleton<GameDataCenter>.GetInstance().playerData = new PlayerDto(infoTemp);
                Singleton<GameDataCenter>.GetInstance().pveResultData = pveInfo;
                // With the result type set to carbon, either the normal result screen is shown,
                // or, when isShowMopUp is set, the mop-up view is shown with 0 and g_LevelPoints
                // redraws its attack count.
                Singleton<GameDataCenter>.GetInstance().m_resultData.m_type = ResultType.RESULT_TYPE_CARBON;
                if (!Singleton<GameDataCenter>.GetInstance().isShowMopUp)
                {
                    gameGlobal.ResultShow();
                }
                else
                {
                    Singleton<GameDataCenter>.GetInstance().task.m_mopup.Show(0);
                    gameGlobal.g_LevelPoints.ShowAttackCount();
                }
            }
        }
    }
}
