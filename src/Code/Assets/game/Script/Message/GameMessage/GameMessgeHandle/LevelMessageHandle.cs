/*
 * Turns server responses for the map, level points, PvE and PvP fights, monster invasion events
 * and tasks into client state, and then starts the next screen or battle. Each handler takes an
 * error code and a payload, and does nothing unless the code is "0". It reads the payload as
 * nested Dictionary<string, object> and List<object> values, builds DTOs from them and stores
 * those on the GameDataCenter singleton. Entry handlers store levelData and set
 * GameLevelMgr.m_levelType before calling LoadLevel. Result handlers store the new player and
 * result data and set m_resultData.m_type before ResultShow. Several handlers look up pointsList
 * by id, so they only match points loaded by the latest PointsShow.
 */
using System.Collections.Generic;
using GameLogical.GameLevel;
using MGResouce;
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using common;
using AppUtility;
using GameLogical.Guide;
using GameMessgeHandle;

namespace GameMessgeHandle
{
    /// <summary>
    /// The class has no fields and every handler is static, so all state read or written here lives
    /// in the GameDataCenter, GameLevelMgr and NewPlayerGuide singletons and the gameGlobal
    /// statics.
    /// </summary>
    public class LevelMessageHandle
    {
        public LevelMessageHandle()
        {
        }

        /// <summary>
        /// Replaces the cached map list with the server's mapList, then asks BundleMgr to load the
        /// map UI and passes along the callback that shows it.
        /// </summary>
        public static void MapEnter(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> recivedData = data as Dictionary<string, object>;
                // mapList must be present. The indexer has no fallback, and a value that is not a
                // list makes the "as" cast give null before Count is read.
                List<object> mapDtoList = recivedData["mapList"] as List<object>;

                // The list is cleared before it is refilled, so it holds only this response's
                // maps. An empty mapList leaves it empty, but the UI still loads.
                AppUtility.Singleton<GameDataCenter>.GetInstance().mapList.Clear();

                for (int i = 0; i < mapDtoList.Count; i++)
                {
                    MapDto map = new MapDto(mapDtoList[i] as Dictionary<string, object>);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().mapList.Add(map);
                }
                LoadUIData loadData = new LoadUIData();
                loadData.name = "MapUI";
                loadData.packName = "MapUI";
                loadData.scriptName = "UIMap";

                // The map UI is shown through this callback, which is handed to LoadUI, not by a
                // direct call in this method.
                loadData.LoadUICallBack = gameGlobal.ShowMapUI;
                BundleMgr.Instance.LoadUI(loadData);
            }
        }


        /// <summary>
        /// 返回主线地图据点信息
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="data">Data.</param>
        public static void PointsShow(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // The loading page is shown before parsing, and gLevelPoints runs only after
                // pointsList and skipPveCount are updated.
                gameGlobal.g_LoadingPage.show();
                Dictionary<string, object> recivedData = data as Dictionary<string, object>;
                List<object> lpointDtoList = recivedData["pointBaseDtoList"] as List<object>;

                // The list is rebuilt from scratch. LevelEndResult and EnsureTaskResult later find
                // entries here by id, so ids missing from this response are skipped there.
                AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList.Clear();

                for (int j = 0; j < lpointDtoList.Count; j++)
                {
                    LevelPointDto pointDto = new LevelPointDto(lpointDtoList[j] as Dictionary<string, object>);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList.Add(pointDto);
                }

                // skipCount is optional. When it is absent, the previous skipPveCount stays.
                if (recivedData.ContainsKey("skipCount"))
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.skipPveCount = (int)recivedData["skipCount"];
                }

                gameGlobal.gLevelPoints();
                // isfirstLog is required and is unboxed as an int. It is written after
                // gLevelPoints, so anything gLevelPoints reads sees the previous isFirstEnter.
                AppUtility.Singleton<GameDataCenter>.GetInstance().isFirstEnter = (int)recivedData["isfirstLog"];

            }
        }



        /// <summary>
        /// 据点出战回调
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="data">Data.</param>
        public static void LevelEnter(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // petPackDto is optional. When it is absent, the previous petFightPackData is
                // reused for this fight.
                Dictionary<string, object> recivedData = data as Dictionary<string, object>;
                //转换成PetFightPackDto
                if (recivedData.ContainsKey("petPackDto"))
                {

                    Dictionary<string, object> petPackDto = recivedData["petPackDto"] as Dictionary<string, object>;

                    PetFightPackDto petFightPackDto = new PetFightPackDto(petPackDto);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petFightPackData = petFightPackDto;
                }
                // pointDto and its npcs list are required. LevelDto is built from the same
                // dictionary whose npcs are parsed below.
                Dictionary<string, object> pointDto = recivedData["pointDto"] as Dictionary<string, object>;

                LevelDto levelData = new LevelDto(pointDto);
                List<object> npcDtoList = pointDto["npcs"] as List<object>;
                // The parse has two levels. Each npcs entry becomes a PointNpcDto, and the entries
                // of its own npcList become NpcDto objects appended to that PointNpcDto. Indexing
                // npcs[i] relies on levelData.npcs being empty after construction, so that
                // position i is the entry just added.
                for (int i = 0; i < npcDtoList.Count; i++)
                {
                    PointNpcDto npcData = new PointNpcDto(npcDtoList[i] as Dictionary<string, object>);
                    levelData.npcs.Add(npcData);
                    Dictionary<string, object> dicNpc = (Dictionary<string, object>)npcDtoList[i];
                    List<object> npcList = dicNpc["npcList"] as List<object>;
                    for (int j = 0; j < npcList.Count; j++)
                    {
                        Dictionary<string, object> nps = npcList[j] as Dictionary<string, object>;
                        NpcDto npc = new NpcDto(nps);
                        levelData.npcs[i].npcList.Add(npc);
                    }
                }

                // levelData must be stored before LoadLevel, because the level id passed in is
                // read back from the stored levelData.
                AppUtility.Singleton<GameDataCenter>.GetInstance().levelData = levelData;

                // The level type is set before LoadLevel so the load runs as a normal point
                // battle.
                AppUtility.Singleton<GameLevelMgr>.GetInstance().m_levelType = LevelType.LEVEL_TYPE_PVE_NORMAL_POINT;
                AppUtility.Singleton<GameLevelMgr>.GetInstance().LoadLevel(AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.id);

				// Guide trace: with isGuide true and m_Webstep 5, curGuide 300 sends a
				// GuideCheckMessage. m_Webstep 8 or 3 sends nothing. With m_Webstep 0, curGuide
				// 150 sends a GuideCheck2Message at step 100, and curGuide 250 sends a
				// GuideCheckMessage. curGuide 400 or 907 blocks both GuideCheckMessage paths, and
				// isGuide false sends nothing.
				if(NewPlayerGuide.isGuide && NewPlayerGuide.m_Webstep!=0)
                {
                    if(NewPlayerGuide.m_Webstep!=8 && NewPlayerGuide.m_Webstep!=3 && NewPlayerGuide.curGuide!=400 && NewPlayerGuide.curGuide!=907)
                    {
                        GuideCheckMessage _message = new GuideCheckMessage();
                        AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(_message);
                    }
                }
                else if(NewPlayerGuide.isGuide && NewPlayerGuide.m_Webstep==0 && NewPlayerGuide.curGuide < 200)
                {
                    GuideCheck2Message _message = new GuideCheck2Message();
                    // The step is always 100 here, whatever curGuide value below 200 was current.
                    _message.guideStep = 100;
                    AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(_message);
                }
                else if (NewPlayerGuide.isGuide && NewPlayerGuide.m_Webstep == 0 && NewPlayerGuide.curGuide >=200 && NewPlayerGuide.curGuide!=400 && NewPlayerGuide.curGuide!=907)
                {
                    GuideCheckMessage _message = new GuideCheckMessage();
                    AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(_message);
                }
            }
        }




        /// <summary>
        /// 主线战斗结果
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="data">Data.</param>
        public static void LevelEndResult(string errorCode, object data)
        {
            if (errorCode == "0")
            {

                // The direct cast requires a dictionary payload. pveInfoDto and playerDto below
                // are required keys.
                Dictionary<string, object> recivedData = (Dictionary<string, object>)data;

                PVEInfoDto pveResultData = new PVEInfoDto((Dictionary<string, object>)recivedData["pveInfoDto"]);

                // dropPetList is optional. When it is present, g_DropPetId is replaced by its ids,
                // each unboxed as an int. When it is absent, the previous ids are kept.
                if (recivedData.ContainsKey("dropPetList"))
                {
                    List<object> lDropPetId = recivedData["dropPetList"] as List<object>;

                    AppUtility.Singleton<GameDataCenter>.GetInstance().g_DropPetId.Clear();
                    for (int i = 0; i < lDropPetId.Count; i++)
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().g_DropPetId.Add((int)lDropPetId[i]);
                    }
                }

                // The same pveInfoDto dictionary is read again here for the unlocked point ids,
                // which PVEInfoDto's constructor is not relied on to expose.
                Dictionary<string, object> pveInfoDic = recivedData["pveInfoDto"] as Dictionary<string, object>;
                if (pveInfoDic.ContainsKey("unLockPointList"))
                {
                    List<object> unLockPointList = pveInfoDic["unLockPointList"] as List<object>;
                    // For each unlocked id, a linear search of pointsList marks the first match
                    // with isAttack = 1 and stops. Ids not in pointsList are ignored. For example,
                    // unLockPointList [105] with point ids 101 to 110 sets only point 105.
                    for (int i = 0; i < unLockPointList.Count; i++)
                    {
                        int pointID = (int)unLockPointList[i];
                        for (int j = 0; j < AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList.Count; j++)
                        {
                            if (AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList[j].id == pointID)
                            {
                                AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList[j].isAttack = 1;
                                break;
                            }
                        }
                    }
                }
                // These pets come from the parsed PVEInfoDto, not from the raw dropPetList above,
                // and each one is added to the player's pets through AddPetBass.
                for (int i = 0; i < pveResultData.dropPetList.Count; i++)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(pveResultData.dropPetList[i]);
                }

                // itemList is cleared on every result, even when neither updateItems nor addItems
                // is present, so it only lists this battle's item config ids.
                AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward.itemList.Clear();
                if (recivedData.ContainsKey("updateItems"))
                {
                    List<object> updateList = recivedData["updateItems"] as List<object>;
                    ItemDto item = null;
                    // Each updated item replaces the pack entry with the same id, and its config
                    // id is recorded as a reward. Updates with no matching id are neither added to
                    // the pack nor recorded.
                    foreach (object o in updateList)
                    {
                        Dictionary<string, object> itemGoals = (Dictionary<string, object>)o;

                        ItemDto itemDto = new ItemDto(itemGoals);

                        for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; i++)
                        {
                            if (itemDto.id.Equals(AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].id))
                            {
                                AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward.itemList.Add(itemDto.itemconfigId);


                                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i] = itemDto;
                                break;
                            }
                        }

                    }
                    // Only the first update entry goes to the strengthen panel. It is rebuilt as a
                    // fresh ItemDto whether or not it matched a pack item, and it is forwarded
                    // only while that panel exists.
                    if (updateList.Count != 0)
                    {
                        item = new ItemDto(updateList[0] as Dictionary<string, object>);                      
                    }
                    if (item != null && gameGlobal.g_StrengthenEQP != null)
                    {
                        gameGlobal.g_StrengthenEQP.OnReceiveUpdateOneItem(item);
                    }
                }

                if (recivedData.ContainsKey("addItems"))
                {
                    // Added items are appended to the pack and recorded as rewards without any
                    // check for ids already in the pack.
                    List<object> addItems = recivedData["addItems"] as List<object>;
                    for (int i = 0; i < addItems.Count; i++)
                    {
                        ItemDto itemDto = new ItemDto(addItems[i] as Dictionary<string, object>);
                        AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(itemDto);
                        AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward.itemList.Add(itemDto.itemconfigId);
                    }
                }

                Dictionary<string, object> playerDic = recivedData["playerDto"] as Dictionary<string, object>;

                // The previous player data is saved into oldPlayData before playerData is
                // replaced, so both the pre-battle and post-battle values stay available.
                PlayerDto OldPlayerDto = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData;
				AppUtility.Singleton<GameDataCenter>.GetInstance().oldPlayData = OldPlayerDto;
				PlayerDto playerDto = new PlayerDto(playerDic);

                AppUtility.Singleton<GameDataCenter>.GetInstance().playerData = playerDto;

                AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData = pveResultData;

                // loseCount is optional. It is written onto the pveResultData held by
                // GameDataCenter after that has been stored.
                if (recivedData.ContainsKey("loseCount"))
                {
                    int loseCount = (int)recivedData["loseCount"];
                    AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.loseCount = loseCount;
                }

                // The result type is set before either branch. isShowMopUp chooses between the
                // full result screen and the mop-up panel, which also refreshes the attack count
                // display.
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_resultData.m_type = ResultType.RESULT_TYPE_PVE;
                if (!AppUtility.Singleton<GameDataCenter>.GetInstance().isShowMopUp)
                {
                    gameGlobal.ResultShow();

                }
                else
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_mopup.Show(0);
                    gameGlobal.g_LevelPoints.ShowAttackCount();
                }
            }

        }

        public static void ClearSkipPveCD(string errorCode, object data)
        {
        }

        /// <summary>
        /// Stores the opponent's info, both fight packs and the integer type, then starts the PvP
        /// load. All three dictionaries and type are required, and they must be stored first
        /// because LoadPvP is called with no arguments.
        /// </summary>
        public static void FightPvP(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> recivedData = (Dictionary<string, object>)data;
                FightPlayerDto pvpPlayerInfo = new FightPlayerDto((Dictionary<string, object>)recivedData["fightPlayerDto"]);
                AppUtility.Singleton<GameDataCenter>.GetInstance().pvpPlayerInfo = pvpPlayerInfo;

                PetFightPackDto myData = new PetFightPackDto((Dictionary<string, object>)recivedData["mypetFightPackDto"]);
                AppUtility.Singleton<GameDataCenter>.GetInstance().pvpMyFightPackData = myData;

                PetFightPackDto otherData = new PetFightPackDto((Dictionary<string, object>)recivedData["otherPetFightPackDto"]);
                AppUtility.Singleton<GameDataCenter>.GetInstance().pvpOtherFightPackData = otherData;

                AppUtility.Singleton<GameDataCenter>.GetInstance().pvpType = (int)recivedData["type"];

                AppUtility.Singleton<GameLevelMgr>.GetInstance().LoadPvP();
            }
        }

        /// <summary>
        /// The whole payload goes to PvPFightResult. The result type is set before ResultShow, and
        /// the fight scene UI is hidden afterwards only if it exists.
        /// </summary>
        public static void FightPvPResult(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> recivedData = (Dictionary<string, object>)data;
                PvPFightResult pvpResult = new PvPFightResult(recivedData);
                AppUtility.Singleton<GameDataCenter>.GetInstance().pvpResult = pvpResult;

                AppUtility.Singleton<GameDataCenter>.GetInstance().m_resultData.m_type = ResultType.RESULT_TYPE_PVP;
                gameGlobal.ResultShow();

                if (gameGlobal.g_PvPFightSceneUI != null)
                {
                    gameGlobal.g_PvPFightSceneUI.hide();
                }
            }
        }
        //怪物入侵事件
        public static void MonsterInvasionEvent(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // eventDtos and CDTime are required keys. The event list is rebuilt from scratch
                // on every response.
                Dictionary<string, object> pPvePveInfoDto = (Dictionary<string, object>)data;

                AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList.Clear();

                List<object> eventList = pPvePveInfoDto["eventDtos"] as List<object>;
                for (int i = 0; i < eventList.Count; i++)
                {

                    EventDto message = new EventDto(eventList[i] as Dictionary<string, object>);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList.Add(message);

                    // After each event is added, the whole list is scanned for result == 0, which
                    // sets isShowLevelMsInv to true. For results [1, 0, 1] it becomes true on the
                    // second add. Nothing here sets it back to false, so an earlier true survives
                    // a response with no result-0 event.
                    for (int j = 0; j < AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList.Count; j++)
                    {
                        if (AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList[j].result == 0)
                        {
                            AppUtility.Singleton<GameDataCenter>.GetInstance().isShowLevelMsInv = true;
                            break;
                        }
                    }
                }


                long nCDtime;
                // CDTime must be a string. When it fails to parse, TryParse leaves nCDtime at 0, a
                // warning is logged, and 0 is still stored as the cooldown.
                if (!long.TryParse((string)pPvePveInfoDto["CDTime"], out nCDtime))
                {
                    AppUtility.Singleton<common.debug>.GetInstance().Warmming("Get CDTime is error" + nCDtime.ToString());
                }
                AppUtility.Singleton<GameDataCenter>.GetInstance().MonsterCDtime = nCDtime;
                // The open invasion UI, if any, gets the new cooldown and is rebuilt for the
                // current event count.
                if (gameGlobal.g_MonsterInvasionUI != null)
                {
                    gameGlobal.g_MonsterInvasionUI.m_sCDtime = nCDtime;
                    gameGlobal.g_MonsterInvasionUI.InitMonsterInvasionItem(AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList.Count);
                }
            }
        }
        //出战入侵怪物事件
        public static void AttackMonsterInvasionEvent(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // The invasion level is not a configured point. Its LevelDto is built from null
                // with id -1, and that id is what LoadLevel receives.
                LevelDto a_LevelData = new LevelDto(null);

                a_LevelData.id = -1;

                Dictionary<string, object> levelDic = data as Dictionary<string, object>;

                if (levelDic.ContainsKey("petPackDto"))
                {
                    Dictionary<string, object> petPackDto = levelDic["petPackDto"] as Dictionary<string, object>;

                    PetFightPackDto petFightPackDto = new PetFightPackDto(petPackDto);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petFightPackData = petFightPackDto;
                }
                // imageId and cityHp are optional and keep the LevelDto defaults when absent.
                // girlCount is always 3 for this level type.
                if (levelDic.ContainsKey("imageId"))
                {
                    a_LevelData.imageId = (int)levelDic["imageId"];
                }
                if (levelDic.ContainsKey("cityHp"))
                {
                    a_LevelData.cityHp = (int)levelDic["cityHp"];
                }
                a_LevelData.girlCount = 3;
                List<object> npcDtoList = levelDic["npcDtoList"] as List<object>;
                // Unlike LevelEnter, each PointNpcDto gets its nested NpcDto list filled before it
                // is added, so no indexing into levelData.npcs is needed.
                for (int i = 0; i < npcDtoList.Count; i++)
                {
                    Dictionary<string, object> npcDic = (Dictionary<string, object>)npcDtoList[i];
                    PointNpcDto npcData = new PointNpcDto(npcDic);

                    List<object> npcList = npcDic["npcList"] as List<object>;
                    for (int j = 0; j < npcList.Count; j++)
                    {
                        NpcDto npc = new NpcDto(npcList[j] as Dictionary<string, object>);
                        npcData.npcList.Add(npc);
                    }

                    a_LevelData.npcs.Add(npcData);
                }
                // UnityEngine.Random.Range with ints excludes the maximum, so the pick lies in
                // 1..gFightMapCount before the offset is added. With gFightMapCount 4, fightID
                // ends up between 23001 and 23004.
                int nRand = UnityEngine.Random.Range(1, gameGlobal.gFightMapCount + 1);
                nRand += 23000;
                MapDto a_Map = new MapDto(null);
                a_Map.fightID = nRand;
                // If a current map exists, only its fightID is overwritten and its other fields
                // stay. Otherwise the new MapDto, with only fightID set, becomes curMap.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().curMap == null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().curMap = a_Map;
                }
                else
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().curMap.fightID = a_Map.fightID;
                }
                AppUtility.Singleton<GameDataCenter>.GetInstance().levelData = a_LevelData;
                AppUtility.Singleton<GameLevelMgr>.GetInstance().m_levelType = LevelType.LEVEL_TYPE_PVE_MONSTER_INVASION;
                AppUtility.Singleton<GameLevelMgr>.GetInstance().LoadLevel(AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.id);
                // The fight panel type is set after LoadLevel has been called, not before.
                FightScenePanelUI.fightType = FightScenePanelUI.FightType.EVENT;
            }
         

        }

        //怪物入侵事件出战业绩回调
        public static void ResultMonsterInvasionEvent(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // eventInfoDto and playerDto are required. m_bIsMonsterInvasion is set true here,
                // and nothing in this class resets it.
                Dictionary<string, object> a_result = (Dictionary<string, object>)data;
                AppUtility.Singleton<GameDataCenter>.GetInstance().eventResult = new EventInfoDto((Dictionary<string, object>)a_result["eventInfoDto"]);
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_resultData.m_bIsMonsterInvasion = true;
                // The current player data is kept as oldPlayData before being replaced, matching
                // the order used by the other result handlers.
                AppUtility.Singleton<GameDataCenter>.GetInstance().oldPlayData = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData;
                Dictionary<string, object> playerDto = a_result["playerDto"] as Dictionary<string, object>;
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerData = new PlayerDto(playerDto);
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_resultData.m_type = ResultType.RESULT_TYPE_EVENT;
                gameGlobal.ResultShow();

            }
        }

        //清空怪物入侵事件的CD
        public static void ClearCDTime(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> a_result = data as Dictionary<string, object>;
              
        
                // TryParse writes straight into the MonsterCDtime field, so a failed parse sets
                // the cooldown to 0 before the warning is logged. Only the data center value
                // changes here, not the invasion UI's m_sCDtime.
                if(!long.TryParse((string)a_result["CDTime"],out AppUtility.Singleton<GameDataCenter>.GetInstance().MonsterCDtime))
                {
                    AppUtility.Singleton<common.debug>.GetInstance().Warmming("Get CDTime is error" + AppUtility.Singleton<GameDataCenter>.GetInstance().MonsterCDtime.ToString());
                }

            }
        }

        //获取关卡任务数据
        public static void GetLevelTaskInfo(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> recivedData = data as Dictionary<string, object>;

                // A missing or null pointRewardDto makes this a no-op. Otherwise g_PointReward is
                // replaced and exactly one panel is shown.
                if (recivedData.ContainsKey("pointRewardDto") && recivedData["pointRewardDto"] != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward = new PointRewardDto((Dictionary<string, object>)recivedData["pointRewardDto"]);

                    // The current level task is reshown when it exists and reports GetIsShow, and
                    // the hidden level panel is shown in every other case.
                    if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask != null && AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.GetIsShow())
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.Show();
                    }
                    else
                    {
                        gameGlobal.g_LevelPoints.m_HideLevel.Show();
                    }
                }
            }
        }

        public static void GetALLTaskInfo(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // The task list and, when it exists, the config list are cleared, so both are
                // rebuilt only from this response.
                AppUtility.Singleton<GameDataCenter>.GetInstance().task.ClearTaskList();
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskConfigList != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskConfigList.Clear();
                }
               


                Dictionary<string, object> taskData = data as Dictionary<string, object>;
                List<object> taskDtoList = taskData["taskList"] as List<object>;

                List<TaskDto> taskList=new List<TaskDto>();
              for (int j = 0; j < taskDtoList.Count; j++)
              {
                    // Each TaskDto is handed to task.GetAllTaskList as it is parsed. taskList and
                    // taskConfigList are both required keys.
                    TaskDto taskDto = new TaskDto(taskDtoList[j] as Dictionary<string, object>);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().task.GetAllTaskList(taskDto);
                    taskList.Add(taskDto);
              }

              taskDtoList = taskData["taskConfigList"] as List<object>;
              for (int j = 0; j < taskDtoList.Count; j++)
              {
                  TaskConfigDto taskConfigDto = new TaskConfigDto(taskDtoList[j] as Dictionary<string, object>);
                  AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskConfigList.Add(taskConfigDto);

            }

                // SortData and Update run only after both lists are filled, so sorting sees tasks
                // and configs from the same response.
                AppUtility.Singleton<GameDataCenter>.GetInstance().task.SortData();

                AppUtility.Singleton<GameDataCenter>.GetInstance().task.Update();

                if (gameGlobal.g_LevelPoints != null)
                {
                    gameGlobal.g_LevelPoints.UpLevelPointTask();
                }
                AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_GetTaskList.SetGetTaskListActive(true);
                // The tip shows at most once per flag. m_bShowflag is cleared only after a tip is
                // actually shown, so when there is no current tip task the flag stays set and a
                // later call tries again.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_bShowflag)
                {
                    //单次弹出提示
                    if (AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskTips.GetCurTaskDto() != null)
                    {
                        gameGlobal.g_tipsText.Init(AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_taskTips.GetCurTaskDto());
                        AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_bShowflag = false;
                    }
                }

            }
        }


        /// <summary>
        /// 出战接任务npc回调
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void FightTaskNpc(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // Parses the same payload shape as LevelEnter, adds the required taskId string,
                // and loads with the task NPC level type. It sends no guide messages.
                Dictionary<string, object> recivedData = data as Dictionary<string, object>;
                //转换成PetFightPackDto
                if (recivedData.ContainsKey("petPackDto"))
                {

                    Dictionary<string, object> petPackDto = recivedData["petPackDto"] as Dictionary<string, object>;

                    PetFightPackDto petFightPackDto = new PetFightPackDto(petPackDto);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petFightPackData = petFightPackDto;
                }
                Dictionary<string, object> pointDto = recivedData["pointDto"] as Dictionary<string, object>;

                LevelDto levelData = new LevelDto(pointDto);
                List<object> npcDtoList = pointDto["npcs"] as List<object>;
                for (int i = 0; i < npcDtoList.Count; i++)
                {
                    PointNpcDto npcData = new PointNpcDto(npcDtoList[i] as Dictionary<string, object>);
                    levelData.npcs.Add(npcData);

                    Dictionary<string, object> dicNpc = (Dictionary<string, object>)npcDtoList[i];
                    List<object> npcList = dicNpc["npcList"] as List<object>;
                    for (int j = 0; j < npcList.Count; j++)
                    {
                        Dictionary<string, object> nps = npcList[j] as Dictionary<string, object>;
                        NpcDto npc = new NpcDto(nps);
                        // npcs[i] is the PointNpcDto added just above, provided levelData.npcs
                        // starts empty, as in LevelEnter.
                        levelData.npcs[i].npcList.Add(npc);
                    }
                }

                // taskId must be a string and is required. It is attached before levelData is
                // stored and the level loads.
                levelData.taskId = (string)recivedData["taskId"];
                AppUtility.Singleton<GameDataCenter>.GetInstance().levelData = levelData;
                AppUtility.Singleton<GameLevelMgr>.GetInstance().m_levelType = LevelType.LEVEL_TYPE_PVE_TASK_NPC;
                AppUtility.Singleton<GameLevelMgr>.GetInstance().LoadLevel(AppUtility.Singleton<GameDataCenter>.GetInstance().levelData.id);
            }
        }

        /// <summary>
        /// 任务npc出战结果回调
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void TaskNpcResult(string errorCode, object data)
        {
            if (errorCode == "0")
            {

                Dictionary<string, object> recivedData = (Dictionary<string, object>)data;
                // pveInfoDto and playerDto are both optional. When either is missing, the earlier
                // stored value stays and is what the result screen gets, because ResultShow is
                // called in every case.
                if (recivedData.ContainsKey("pveInfoDto"))
                {
                    PVEInfoDto pveResultData = new PVEInfoDto((Dictionary<string, object>)recivedData["pveInfoDto"]);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData = pveResultData;
                }


                if (recivedData.ContainsKey("playerDto"))
                {
                    // Unlike LevelEndResult, this handles no drops, unlocks or items. Only the
                    // result data and the player data are updated.
                    PlayerDto playerDto = new PlayerDto((Dictionary<string, object>)recivedData["playerDto"]);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().oldPlayData = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData;
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerData = playerDto;
                }


                AppUtility.Singleton<GameDataCenter>.GetInstance().m_resultData.m_type = ResultType.RESULT_TYPE_PVE;
                gameGlobal.ResultShow();


            }
        }

        /// <summary>
        /// 确认任务连胜回调
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void EnsureTaskResult(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> recivedData = (Dictionary<string, object>)data;

                // rewardInfoDto is required. playerDto must be present as a key but may be null,
                // and a null value skips the player and guide steps.
                RewardInfoDto rewardData = new RewardInfoDto((Dictionary<string, object>)recivedData["rewardInfoDto"]);
                if (recivedData["playerDto"] != null)
                {
                    PlayerDto playerDto = new PlayerDto((Dictionary<string, object>)recivedData["playerDto"]);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerData = playerDto;

                    if (NewPlayerGuide.m_BackMain)
                    {
                        gameGlobal.GameMainShow();
                    }
                    // The level is read from row 2 of the MINLEVEL CSV. The guide step fires when
                    // m_ButtonShow contains "2" and the player level equals it.
                    MinLevelMoudleData pData = (MinLevelMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(2, CsvType.CSV_TYPE_MINLEVEL);
                    if (NewPlayerGuide.m_ButtonShow.Contains("2") && pData.level == AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.lv)
                    {
                        gameGlobal.g_LevelPoints.SetManu();
                        NewPlayerGuide.curGuide = 1100;
                        GuideCheck2Message _message = new GuideCheck2Message();
                        _message.guideStep = NewPlayerGuide.curGuide;
                        AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(_message);
                        // Removing "2" stops this step from firing again. Replace removes every
                        // "2" character, so "23" becomes "3".
                        NewPlayerGuide.m_ButtonShow = NewPlayerGuide.m_ButtonShow.Replace("2", string.Empty);
                    }
                }

                // Each returned point replaces the entry with the same id in pointsList. Points
                // with no match are dropped, and the view is refreshed only if the level points UI
                // exists.
                if (recivedData.ContainsKey("pointBaseList") && recivedData["pointBaseList"] != null)
                {
                    List<object> lPointInfoDto = recivedData["pointBaseList"] as List<object>;

                    foreach (object o in lPointInfoDto)
                    {
                        Dictionary<string, object> pointInfos = (Dictionary<string, object>)o;

                        LevelPointDto pointDto = new LevelPointDto(pointInfos);


                        for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList.Count; i++)
                        {
                            if (AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList[i].id == pointDto.id)
                            {
                                AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList[i] = pointDto;
                                break;
                            }

                        }
                    }
                    if (gameGlobal.g_LevelPoints != null)
                    {
                        gameGlobal.g_LevelPoints.levelPoint.Update(AppUtility.Singleton<GameDataCenter>.GetInstance().pointsList);
                    }
                }
            }
        }
        public static void BuyPointAttack(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> recivedData = (Dictionary<string, object>)data;
                // attackCount is written only when it is present and non-null, and it is unboxed
                // as an int into the point reward data.
                if (recivedData.ContainsKey("attackCount") && recivedData["attackCount"] != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward.attackCount = (int)recivedData["attackCount"];
                }
            }
        }
        public static void BuySkipCount(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> recivedData = (Dictionary<string, object>)data;
                // The new skip count is shown straight away through g_LevelPoints, so that UI must
                // exist when this key arrives. buySkipPrice is stored separately and only when it
                // is present.
                if (recivedData.ContainsKey("skipPveCount") && recivedData["skipPveCount"] != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.skipPveCount = (int)recivedData["skipPveCount"];
                    gameGlobal.g_LevelPoints.ShowAttackCount();
                }
                if (recivedData.ContainsKey("buySkipPrice") && recivedData["buySkipPrice"] != null)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.buySkipPrice = (int)recivedData["buySkipPrice"];
                }
            }
        }
    }
}
