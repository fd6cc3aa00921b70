// Stand-in for the game's servers (not the real servers): world map, level points, level fights and their results,
// dungeons (carbon), monster-invasion events, tasks, PVP and the arena.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Commands
    {
        #region maps and level points

        static Dictionary<string, object> PointState(Ctx c, int pointId)
        {
            Dictionary<string, object> points = D.Dic(c.Rec, "points");
            Dictionary<string, object> state = D.Get(points, pointId.ToString()) as Dictionary<string, object>;
            if (state == null)
            {
                state = D.Obj("isAttack", 0, "isHaveAttack", 0, "starAssess", 0, "attackCount", D.Int(LevelRow(c.st, pointId), "maxAttackCount"));
                points[pointId.ToString()] = state;
            }
            return state;
        }

        static Dictionary<string, object> MapOfPoint(GameState st, int pointId)
        {
            foreach (Dictionary<string, object> map in D.Dics(D.List(st.seed, "maps")))
            {
                if (D.Strs(D.List(map, "points")).Contains(pointId.ToString()))
                {
                    return map;
                }
            }
            return null;
        }

        static Dictionary<string, object> LevelPointDto(Ctx c, int pointId)
        {
            Dictionary<string, object> row = LevelRow(c.st, pointId);
            Dictionary<string, object> state = PointState(c, pointId);
            return D.Obj("id", pointId, "name", D.Str(row, "name"), "type", D.Int(row, "type"), "lv", D.Int(row, "lv"),
                "isAttack", D.Int(state, "isAttack"), "isHaveAttack", D.Int(state, "isHaveAttack"), "starAssess", D.Int(state, "starAssess"),
                "unlockItemId", D.Int(row, "unlockItemId"));
        }

        /// <summary>
        /// The maps: locked below their level, with the share of their points cleared.
        /// </summary>
        static Dictionary<string, object> ShowMaps(Ctx c)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> map in D.Dics(D.List(c.st.seed, "maps")))
            {
                List<object> points = D.List(map, "points");
                int cleared = 0;
                foreach (object pointId in points)
                {
                    cleared += D.Int(PointState(c, D.Int(pointId)), "isHaveAttack");
                }
                bool locked = D.Int(c.Player, "lv") < D.Int(map, "lvLimit");
                bool entered = D.Strs(D.List(c.Rec, "enteredMaps")).Contains(D.Str(map, "ID"));
                list.Add(D.Obj("ID", D.Int(map, "ID"), "fightID", D.Int(map, "fightID"), "lvLimit", D.Int(map, "lvLimit"), "name", D.Str(map, "name"),
                    "isLock", locked ? 1 : 0, "firstOpen", !locked && !entered ? 1 : 0,
                    "completeRate", points.Count == 0 ? 0.0 : (double)cleared / points.Count));
            }
            return D.Obj("mapList", list);
        }

        /// <summary>
        /// The points of a map; isfirstLog 1 the first time the map is entered.
        /// </summary>
        static Dictionary<string, object> ShowPoints(Ctx c)
        {
            Dictionary<string, object> map = D.Find(D.List(c.st.seed, "maps"), "ID", c.Int("mapId"));
            if (map == null || D.Int(c.Player, "lv") < D.Int(map, "lvLimit"))
            {
                throw new Fail("1", "map " + c.Int("mapId") + " is locked");
            }
            List<object> points = new List<object>();
            foreach (object pointId in D.List(map, "points"))
            {
                points.Add(LevelPointDto(c, D.Int(pointId)));
            }
            List<object> entered = D.List(c.Rec, "enteredMaps");
            bool first = !D.Strs(entered).Contains(D.Str(map, "ID"));
            if (first)
            {
                entered.Add(D.Int(map, "ID"));
            }
            return D.Obj("pointBaseDtoList", points, "skipCount", D.Int(c.Player, "skipPveCount"), "isfirstLog", first ? 1 : 0);
        }

        static Dictionary<string, object> ShowPointInfo(Ctx c)
        {
            int pointId = c.Int("pointId");
            Dictionary<string, object> row = LevelRow(c.st, pointId);
            List<object> items = new List<object>();
            foreach (Dictionary<string, object> item in D.Dics(D.List(row, "items")))
            {
                items.Add(D.Int(item, "configId"));
            }
            return D.Obj("pointRewardDto", D.Obj("exp", D.Int(row, "exp"), "gold", D.Int(row, "gold"), "camp", D.Int(row, "camp"),
                "attackCount", D.Int(PointState(c, pointId), "attackCount"), "maxAttackCount", D.Int(row, "maxAttackCount"),
                "itemList", items, "petList", Ints(D.List(row, "firstPets"))));
        }

        /// <summary>
        /// Fills a point's attack count again for the player's buySkipPrice in gold.
        /// </summary>
        static Dictionary<string, object> BuyPointAttack(Ctx c)
        {
            int pointId = c.Int("pointId");
            Dictionary<string, object> state = PointState(c, pointId);
            c.Pay("gold", D.Int(c.Player, "buySkipPrice"));
            state["attackCount"] = D.Int(LevelRow(c.st, pointId), "maxAttackCount");
            return D.Obj("attackCount", D.Int(state, "attackCount"));
        }

        static Dictionary<string, object> BuySkipCount(Ctx c)
        {
            c.Pay("gold", D.Int(c.Player, "buySkipPrice"));
            D.Add(c.Player, "skipPveCount", 5);
            D.Add(c.Player, "buySkipPrice", 10);
            return D.Obj("skipPveCount", D.Int(c.Player, "skipPveCount"), "buySkipPrice", D.Int(c.Player, "buySkipPrice"));
        }

        static Dictionary<string, object> ClearSkipPveCd(Ctx c)
        {
            c.Player["nextSkipTime"] = "0";
            return Empty(c);
        }

        /// <summary>
        /// Enters an unlocked point with attacks left: the PVE pack and the level's monsters.
        /// </summary>
        static Dictionary<string, object> EnterLevel(Ctx c)
        {
            int pointId = c.Int("pointId");
            Dictionary<string, object> state = PointState(c, pointId);
            if (D.Int(state, "isAttack") != 1)
            {
                throw new Fail("1", "point " + pointId + " is locked");
            }
            if (D.Int(state, "attackCount") <= 0)
            {
                throw new Fail("2", "no attack left on point " + pointId);
            }
            return D.Obj("petPackDto", c.st.FightPack(c.Rec, 0), "pointDto", LevelDto(c.st, pointId));
        }

        /// <summary>
        /// The guide's first fight: the first point of the first map.
        /// </summary>
        static Dictionary<string, object> FirstLevel(Ctx c)
        {
            int pointId = D.Int(D.List(D.Dics(D.List(c.st.seed, "maps"))[0], "points")[0]);
            return D.Obj("petPackDto", c.st.FightPack(c.Rec, 0), "pointDto", LevelDto(c.st, pointId));
        }

        /// <summary>
        /// A won (or lost) fight on a point, times over (mop-up): attack count, stars, the next point unlocked,
        /// exp, gold and items of the level, its pets on the first win, exp for the fight pets, task progress.
        /// Returns PVEInfoDto; dropPets gets the config ids of the pets dropped.
        /// </summary>
        static Dictionary<string, object> PveResult(Ctx c, int pointId, bool win, int star, int times, Gain gain, List<object> dropPets, bool stack)
        {
            Dictionary<string, object> row = LevelRow(c.st, pointId);
            Dictionary<string, object> state = PointState(c, pointId);
            List<object> unlocked = new List<object>();
            List<object> petDtos = new List<object>();
            int exp = 0;
            int gold = 0;
            if (win)
            {
                if (D.Int(state, "attackCount") < times)
                {
                    throw new Fail("2", "no attack left on point " + pointId);
                }
                D.Add(state, "attackCount", -times);
                if (D.Int(state, "isHaveAttack") == 0)
                {
                    foreach (object configId in D.List(row, "firstPets"))
                    {
                        gain.pets.Add(c.st.NewPet(c.Rec, D.Int(configId), 1));
                        dropPets.Add(D.Int(configId));
                    }
                }
                state["isHaveAttack"] = 1;
                state["starAssess"] = Math.Max(D.Int(state, "starAssess"), star);
                Dictionary<string, object> map = MapOfPoint(c.st, pointId);
                List<string> points = map == null ? new List<string>() : D.Strs(D.List(map, "points"));
                int index = points.IndexOf(pointId.ToString());
                if (index >= 0 && index + 1 < points.Count)
                {
                    Dictionary<string, object> next = PointState(c, D.Int(points[index + 1]));
                    if (D.Int(next, "isAttack") == 0)
                    {
                        next["isAttack"] = 1;
                        unlocked.Add(D.Int(points[index + 1]));
                    }
                }
                exp = D.Int(row, "exp") * times;
                gold = D.Int(row, "gold") * times;
                List<object> items = new List<object>();
                for (int i = 0; i < times; i++)
                {
                    items.AddRange(D.List(row, "items"));
                }
                c.st.Give(c.Rec, D.Obj("gold", gold, "exp", exp, "items", items), gain, stack);
                petDtos = GivePetExp(c, exp);
                foreach (Dictionary<string, object> task in D.Dics(D.List(c.Rec, "tasks")))
                {
                    Dictionary<string, object> taskRow = TaskRow(c.st, task);
                    if (D.Int(taskRow, "npcLevel") == pointId && D.Int(task, "isSuccess") == 0)
                    {
                        task["curValue"] = Math.Min(D.Int(taskRow, "requestValue"), D.Int(task, "curValue") + times);
                        task["isSuccess"] = D.Int(task, "curValue") >= D.Int(taskRow, "requestValue") ? 1 : 0;
                    }
                }
            }
            else
            {
                D.Add(state, "loseCount", 1);
            }
            List<object> dropItems = new List<object>();
            foreach (Dictionary<string, object> item in gain.added)
            {
                dropItems.Add(D.Int(item, "itemconfigId"));
            }
            foreach (Dictionary<string, object> item in gain.updated)
            {
                dropItems.Add(D.Int(item, "itemconfigId"));
            }
            return D.Obj("petDtoList", petDtos, "dropItemList", dropItems, "dropPetList", PetDtos(c, gain.pets), "unLockPointList", unlocked,
                "pointConfigId", pointId, "starAssess", win ? star : 0, "isDropBox", 0, "isIntoPack", 1, "openEvent", 0,
                "rewardGold", gold, "rewardPlayeExp", exp, "rewardPetExp", exp, "fightCount", D.Int(state, "attackCount"),
                "loseCount", D.Int(state, "loseCount"));
        }

        static Dictionary<string, object> LevelReply(Ctx c, Dictionary<string, object> pveInfo, List<object> dropPets, Gain gain)
        {
            return D.Obj("pveInfoDto", pveInfo, "dropPetList", dropPets, "updateItems", c.st.ItemList(gain.updated),
                "addItems", c.st.ItemList(gain.added), "playerDto", c.st.PlayerDto(c.Rec), "loseCount", D.Int(pveInfo, "loseCount"));
        }

        static Dictionary<string, object> LevelResult(Ctx c)
        {
            Gain gain = new Gain();
            List<object> dropPets = new List<object>();
            Dictionary<string, object> pveInfo = PveResult(c, c.Int("pointId"), c.Int("isWin") == 1, c.Int("star"), 1, gain, dropPets, true);
            return LevelReply(c, pveInfo, dropPets, gain);
        }

        /// <summary>
        /// Mop-up of a cleared point count times (skipPveCount each).
        /// </summary>
        static Dictionary<string, object> SkipLevelResult(Ctx c)
        {
            int pointId = c.Int("pointId");
            int count = Math.Max(1, c.Int("count", 1));
            Dictionary<string, object> state = PointState(c, pointId);
            if (D.Int(state, "isHaveAttack") != 1)
            {
                throw new Fail("1", "point " + pointId + " is not cleared");
            }
            if (D.Int(c.Player, "skipPveCount") < count)
            {
                throw new Fail("2", "no mop-up left");
            }
            Gain gain = new Gain();
            List<object> dropPets = new List<object>();
            Dictionary<string, object> pveInfo = PveResult(c, pointId, true, D.Int(state, "starAssess"), count, gain, dropPets, true);
            D.Add(c.Player, "skipPveCount", -count);
            return LevelReply(c, pveInfo, dropPets, gain);
        }

        #endregion

        #region dungeons (carbon)

        static Dictionary<string, object> Carbon(Ctx c, int carbonId)
        {
            Dictionary<string, object> carbon = D.Find(D.List(c.st.seed, "carbons"), "ID", carbonId);
            if (carbon == null)
            {
                throw new Fail("1", "no dungeon " + carbonId);
            }
            return carbon;
        }

        static Dictionary<string, object> CarbonState(Ctx c, Dictionary<string, object> carbon)
        {
            Dictionary<string, object> states = D.Dic(c.Rec, "carbons");
            Dictionary<string, object> state = D.Get(states, D.Str(carbon, "ID")) as Dictionary<string, object>;
            if (state == null)
            {
                state = D.Obj("openCount", 0, "buyopenCount", 0, "fightCount", D.Int(carbon, "fightCount"), "points", new Dictionary<string, object>());
                states[D.Str(carbon, "ID")] = state;
            }
            return state;
        }

        static Dictionary<string, object> CarbonPoints(Ctx c, Dictionary<string, object> carbon)
        {
            Dictionary<string, object> state = CarbonState(c, carbon);
            List<object> list = new List<object>();
            bool open = true;
            foreach (object pointId in D.List(carbon, "points"))
            {
                // fight 1: the point can be fought (the first one, and each one after a point with stars)
                Dictionary<string, object> point = D.Get(D.Dic(state, "points"), D.Str(pointId)) as Dictionary<string, object>;
                list.Add(D.Obj("id", D.Int(pointId), "type", D.Int(LevelRow(c.st, D.Int(pointId)), "type"), "star", D.Int(point, "star"),
                    "fight", open ? 1 : 0, "fightCount", D.Int(state, "fightCount"), "endtime", D.Str(carbon, "endDate")));
                open = D.Int(point, "star") > 0;
            }
            return D.Obj("list", list);
        }

        static Dictionary<string, object> ShowCarbon(Ctx c)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> carbon in D.Dics(D.List(c.st.seed, "carbons")))
            {
                Dictionary<string, object> state = CarbonState(c, carbon);
                Dictionary<string, object> dto = D.CopyOf(carbon);
                dto.Remove("points");
                dto["openCount"] = D.Int(state, "openCount");
                dto["buyopenCount"] = D.Int(state, "buyopenCount");
                list.Add(dto);
            }
            return D.Obj("list", list);
        }

        static Dictionary<string, object> JoinCarbon(Ctx c)
        {
            Dictionary<string, object> carbon = Carbon(c, c.Int("carbonId"));
            if (D.Int(c.Player, "lv") < D.Int(carbon, "limitLv"))
            {
                throw new Fail("2", "player level too low for dungeon " + c.Int("carbonId"));
            }
            return CarbonPoints(c, carbon);
        }

        /// <summary>
        /// Resets a dungeon (allCount + bought times): its points and fight count start again.
        /// </summary>
        static Dictionary<string, object> ResetCarbon(Ctx c)
        {
            Dictionary<string, object> carbon = Carbon(c, c.Int("carbonId"));
            Dictionary<string, object> state = CarbonState(c, carbon);
            if (D.Int(state, "openCount") >= D.Int(carbon, "allCount") + D.Int(state, "buyopenCount"))
            {
                throw new Fail("2", "no reset left");
            }
            D.Add(state, "openCount", 1);
            state["points"] = new Dictionary<string, object>();
            state["fightCount"] = D.Int(carbon, "fightCount");
            return CarbonPoints(c, carbon);
        }

        static Dictionary<string, object> BuyCarbonFightCount(Ctx c)
        {
            Dictionary<string, object> carbon = Carbon(c, c.Int("carbonId"));
            Dictionary<string, object> state = CarbonState(c, carbon);
            c.Pay("money", D.Int(carbon, "buyFightCountMoney"));
            D.Add(state, "fightCount", 1);
            return D.Obj("fightCount", D.Int(state, "fightCount"));
        }

        static Dictionary<string, object> BuyCarbonOpenCount(Ctx c)
        {
            Dictionary<string, object> carbon = Carbon(c, c.Int("carbonId"));
            Dictionary<string, object> state = CarbonState(c, carbon);
            c.Pay("gold", D.Int(carbon, "buyFightCountMoney") * 5);
            D.Add(state, "buyopenCount", 1);
            return D.Obj("buyopenCount", D.Int(state, "buyopenCount"));
        }

        static Dictionary<string, object> CarbonOfPoint(Ctx c, int pointId)
        {
            foreach (Dictionary<string, object> carbon in D.Dics(D.List(c.st.seed, "carbons")))
            {
                if (D.Strs(D.List(carbon, "points")).Contains(pointId.ToString()) && D.Int(c.Player, "lv") >= D.Int(carbon, "limitLv"))
                {
                    return carbon;
                }
            }
            throw new Fail("1", "point " + pointId + " is in no open dungeon");
        }

        static Dictionary<string, object> JoinCarbonPoint(Ctx c)
        {
            int pointId = c.Int("pointId");
            if (D.Int(CarbonState(c, CarbonOfPoint(c, pointId)), "fightCount") <= 0)
            {
                throw new Fail("2", "no dungeon fight left");
            }
            return D.Obj("petPackDto", c.st.FightPack(c.Rec, 0), "pointDto", LevelDto(c.st, pointId));
        }

        /// <summary>
        /// A dungeon fight's result: one fight count, the point's stars, the level's rewards (items as new ones: the
        /// client only adds them).
        /// </summary>
        static Dictionary<string, object> CarbonPointResult(Ctx c)
        {
            int pointId = c.Int("pointId");
            Dictionary<string, object> carbon = c.req.ContainsKey("carbonId") ? Carbon(c, c.Int("carbonId")) : CarbonOfPoint(c, pointId);
            Dictionary<string, object> state = CarbonState(c, carbon);
            Dictionary<string, object> row = LevelRow(c.st, pointId);
            Gain gain = new Gain();
            int exp = 0;
            int gold = 0;
            List<object> petDtos = new List<object>();
            if (c.Int("isWin") == 1)
            {
                if (D.Int(state, "fightCount") <= 0)
                {
                    throw new Fail("2", "no dungeon fight left");
                }
                D.Add(state, "fightCount", -1);
                Dictionary<string, object> point = D.Dic(D.Dic(state, "points"), pointId.ToString());
                point["star"] = Math.Max(D.Int(point, "star"), c.Int("star"));
                point["fight"] = 1;
                exp = D.Int(row, "exp");
                gold = D.Int(row, "gold");
                c.st.Give(c.Rec, D.Obj("gold", gold, "exp", exp, "items", D.List(row, "items")), gain, false);
                petDtos = GivePetExp(c, exp);
            }
            List<object> dropItems = new List<object>();
            foreach (Dictionary<string, object> item in gain.added)
            {
                dropItems.Add(D.Int(item, "itemconfigId"));
            }
            Dictionary<string, object> result = D.Obj("petDtoList", petDtos, "dropItemList", dropItems, "dropPetList", new List<object>(),
                "pointConfigId", pointId, "starAssess", c.Int("isWin") == 1 ? c.Int("star") : 0, "isDropBox", 0, "isIntoPack", 1, "openEvent", 0,
                "rewardGold", gold, "rewardPlayeExp", exp, "rewardPetExp", exp, "fightCount", D.Int(state, "fightCount"), "loseCount", 0);
            return D.Obj("resultList", result, "dropPetList", new List<object>(), "addItems", c.st.ItemList(gain.added),
                "playerDto", c.st.PlayerDto(c.Rec));
        }

        #endregion

        #region monster invasion

        static Dictionary<string, object> Event(Ctx c)
        {
            Dictionary<string, object> ev = D.Find(D.List(c.Rec, "events"), "id", c.Str("eventId"));
            if (ev == null)
            {
                throw new Fail("1", "no event " + c.Str("eventId"));
            }
            return ev;
        }

        static Dictionary<string, object> ViewEvents(Ctx c)
        {
            return D.Obj("eventDtos", Json.Copy(D.List(c.Rec, "events")), "CDTime", D.Long(c.Rec, "eventCD").ToString());
        }

        /// <summary>
        /// Attacks an event's boss (not finished, not in the attack cool-down).
        /// </summary>
        static Dictionary<string, object> AttackEvent(Ctx c)
        {
            Dictionary<string, object> ev = Event(c);
            if (D.Int(ev, "result") == 1)
            {
                throw new Fail("2", "event is over");
            }
            if (D.Long(c.Rec, "eventCD") > GameState.Now())
            {
                throw new Fail("3", "event attack cooling down");
            }
            List<object> npcList = new List<object> { D.Obj("npcId", D.Int(ev, "bossId"), "rewardId", 0, "lastHp", D.Int(ev, "lastHp")) };
            return D.Obj("petPackDto", c.st.FightPack(c.Rec, 0), "imageId", D.Int(ev, "image"), "cityHp", 2000,
                "npcDtoList", new List<object> { D.Obj("npcList", npcList) });
        }

        /// <summary>
        /// An event fight's result {isWin, hurt}: the boss loses hurt hp (the event ends at 0 or on a win), the attack
        /// cool-down starts, gold (a tenth of the hurt, 100 more for the kill) and exp.
        /// </summary>
        static Dictionary<string, object> EventResult(Ctx c)
        {
            Dictionary<string, object> ev = Event(c);
            bool win = c.Int("isWin") == 1;
            int hurt = Math.Max(0, c.Int("hurt"));
            ev["lastHp"] = Math.Max(0, D.Int(ev, "lastHp") - hurt);
            D.Add(ev, "attackCount", 1);
            if (win || D.Int(ev, "lastHp") == 0)
            {
                ev["lastHp"] = 0;
                ev["result"] = 1;
            }
            c.Rec["eventCD"] = GameState.Now() + D.Long(c.st.seed, "eventCdTime");
            int gold = hurt / 10 + (D.Int(ev, "result") == 1 ? 100 : 0);
            int exp = 30;
            c.st.Give(c.Rec, D.Obj("gold", gold, "exp", exp), new Gain());
            GivePetExp(c, 20);
            return D.Obj("eventInfoDto", D.Obj("rewardGold", gold, "rewardPlayeExp", exp, "rewardPetExp", 20, "rank", 1, "win", win ? 1 : 0,
                "hp", D.Int(ev, "lastHp")), "playerDto", c.st.PlayerDto(c.Rec));
        }

        static Dictionary<string, object> ClearEventCd(Ctx c)
        {
            if (D.Long(c.Rec, "eventCD") > GameState.Now())
            {
                c.Pay("gold", D.Int(c.Player, "clearCdEventTime"));
            }
            c.Rec["eventCD"] = 0;
            return D.Obj("CDTime", "0");
        }

        #endregion

        #region tasks

        static Dictionary<string, object> TaskRow(GameState st, Dictionary<string, object> task)
        {
            return D.Dic(st.Table("taskBase"), D.Str(task, "taskConfigId"));
        }

        static Dictionary<string, object> TaskDto(Ctx c, Dictionary<string, object> task)
        {
            Dictionary<string, object> row = TaskRow(c.st, task);
            return D.Obj("id", D.Str(task, "id"), "taskConfigId", D.Int(task, "taskConfigId"), "taskName", D.Str(row, "taskName"),
                "curValue", D.Int(task, "curValue"), "requestValue", D.Int(row, "requestValue"), "defeatNpc", D.Int(task, "defeatNpc"),
                "type", D.Int(row, "type"), "taskType", D.Int(row, "taskType"), "isSuccess", D.Int(task, "isSuccess"),
                "mapName", D.Str(row, "mapName"), "pointName", D.Str(row, "pointName"), "isFightPoint", D.Int(row, "isFightPoint"),
                "submitTaskMap", D.Str(row, "submitTaskMap"), "submitTaskPoint", D.Str(row, "submitTaskPoint"),
                "dropDto", c.st.DropDto(D.Get(row, "reward") as Dictionary<string, object>));
        }

        static Dictionary<string, object> Task(Ctx c)
        {
            Dictionary<string, object> task = D.Find(D.List(c.Rec, "tasks"), "id", c.Str("taskId"));
            if (task == null)
            {
                throw new Fail("1", "no task " + c.Str("taskId"));
            }
            return task;
        }

        /// <summary>
        /// The accepted tasks and the tasks that can be accepted.
        /// </summary>
        static Dictionary<string, object> ViewTasks(Ctx c)
        {
            List<object> tasks = new List<object>();
            foreach (Dictionary<string, object> task in D.Dics(D.List(c.Rec, "tasks")))
            {
                tasks.Add(TaskDto(c, task));
            }
            List<object> configs = new List<object>();
            foreach (object configId in D.List(c.Rec, "taskConfigs"))
            {
                Dictionary<string, object> row = D.Dic(c.st.Table("taskBase"), D.Str(configId));
                configs.Add(D.Obj("id", D.Int(configId), "taskName", D.Str(row, "taskName"), "taskType", D.Int(row, "taskType"),
                    "dropDto", c.st.DropDto(D.Get(row, "reward") as Dictionary<string, object>)));
            }
            return D.Obj("taskList", tasks, "taskConfigList", configs);
        }

        static Dictionary<string, object> AcceptTask(Ctx c)
        {
            List<object> configs = D.List(c.Rec, "taskConfigs");
            int index = D.Strs(configs).IndexOf(c.Int("taskConfigId").ToString());
            if (index < 0)
            {
                throw new Fail("1", "task " + c.Int("taskConfigId") + " cannot be accepted");
            }
            configs.RemoveAt(index);
            D.List(c.Rec, "tasks").Add(D.Obj("id", c.st.NewId(), "taskConfigId", c.Int("taskConfigId"), "curValue", 0, "defeatNpc", 0,
                "isSuccess", 0));
            return ViewTasks(c);
        }

        /// <summary>
        /// Hands in a finished task: its reward; the task after it can be accepted.
        /// </summary>
        static Dictionary<string, object> SubmitTask(Ctx c)
        {
            Dictionary<string, object> task = Task(c);
            if (D.Int(task, "isSuccess") != 1)
            {
                throw new Fail("2", "task " + c.Str("taskId") + " is not finished");
            }
            Dictionary<string, object> row = TaskRow(c.st, task);
            D.List(c.Rec, "tasks").Remove(task);
            int back = D.Int(row, "backTaskId");
            bool known = D.Find(D.List(c.Rec, "tasks"), "taskConfigId", back) != null || D.Strs(D.List(c.Rec, "taskConfigs")).Contains(back.ToString());
            if (back != 0 && !known)
            {
                D.List(c.Rec, "taskConfigs").Add(back);
            }
            Gain gain = new Gain();
            c.st.Give(c.Rec, D.Get(row, "reward") as Dictionary<string, object>, gain);
            Dictionary<string, object> info = D.Obj("dropPetList", PetDtos(c, gain.pets), "addItems", c.st.ItemList(gain.added),
                "updateItems", c.st.ItemList(gain.updated), "rewardGold", gain.gold, "money", gain.money);
            return D.Obj("rewardInfoDto", info, "playerDto", c.st.PlayerDto(c.Rec));
        }

        /// <summary>
        /// The fight against a task's monster (on the task's level).
        /// </summary>
        static Dictionary<string, object> FightTaskNpc(Ctx c)
        {
            Dictionary<string, object> task = Task(c);
            Dictionary<string, object> row = TaskRow(c.st, task);
            if (D.Int(row, "isFightPoint") != 1 || D.Int(task, "defeatNpc") == 1)
            {
                throw new Fail("2", "task " + c.Str("taskId") + " has no monster to fight");
            }
            Dictionary<string, object> level = LevelDto(c.st, D.Int(row, "npcLevel"));
            List<object> npcList = new List<object>();
            for (int i = 0; i < 3; i++)
            {
                npcList.Add(D.Obj("npcId", D.Int(row, "npcId"), "rewardId", 0, "lastHp", 0));
            }
            level["npcs"] = new List<object> { D.Obj("npcList", npcList) };
            level["taskId"] = D.Str(task, "id");
            return D.Obj("petPackDto", c.st.FightPack(c.Rec, 0), "pointDto", level, "taskId", D.Str(task, "id"));
        }

        static Dictionary<string, object> TaskNpcResult(Ctx c)
        {
            Dictionary<string, object> task = Task(c);
            Dictionary<string, object> row = TaskRow(c.st, task);
            bool win = c.Int("isWin") == 1;
            if (win)
            {
                task["defeatNpc"] = 1;
                task["curValue"] = D.Int(row, "requestValue");
                task["isSuccess"] = 1;
            }
            Dictionary<string, object> pveInfo = D.Obj("petDtoList", new List<object>(), "dropItemList", new List<object>(),
                "dropPetList", new List<object>(), "pointConfigId", D.Int(row, "npcLevel"), "starAssess", win ? 3 : 0, "isDropBox", 0,
                "isIntoPack", 1, "openEvent", 0, "rewardGold", 0, "rewardPlayeExp", 0, "rewardPetExp", 0, "fightCount", 0, "loseCount", 0);
            return D.Obj("pveInfoDto", pveInfo, "playerDto", c.st.PlayerDto(c.Rec));
        }

        #endregion

        #region PVP and arena

        static Dictionary<string, object> ArenaDto(Ctx c)
        {
            Dictionary<string, object> dto = D.CopyOf(D.Dic(c.Rec, "arena"));
            dto.Remove("results");
            return dto;
        }

        static Dictionary<string, object> FighterDto(Dictionary<string, object> person)
        {
            return D.Obj("lv", D.Int(person, "lv"), "playerId", D.Str(person, "playerId"), "name", D.Str(person, "name"),
                "rank", D.Int(person, "rank"), "sex", D.Int(person, "sex"), "winRate", (int)Math.Round(Convert.ToDouble(person["winRate"]) * 100),
                "pvpAllCount", D.Int(person, "pvpAllCount"), "imageId", D.Int(person, "figureurl"));
        }

        /// <summary>
        /// The other players by arena rank (filter on the rank).
        /// </summary>
        static Dictionary<string, object> Fighters(Ctx c, Predicate<int> wanted)
        {
            List<Dictionary<string, object>> people = People(c.st);
            people.RemoveAll(p => D.Str(p, "playerId") == c.session.playerId || !wanted(D.Int(p, "rank")));
            people.Sort((a, b) => D.Int(a, "rank").CompareTo(D.Int(b, "rank")));
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> person in people)
            {
                list.Add(FighterDto(person));
            }
            return D.Obj("fightPlayerList", list);
        }

        /// <summary>
        /// The player's arena data and the players ranked just above (up to five places).
        /// </summary>
        static Dictionary<string, object> ArenaShowPlayer(Ctx c)
        {
            int rank = D.Int(D.Dic(c.Rec, "arena"), "pvpRank");
            Dictionary<string, object> reply = Fighters(c, r => r < rank && r >= rank - 5);
            reply["playerArenaDto"] = ArenaDto(c);
            return reply;
        }

        static Dictionary<string, object> ArenaBeforeRank(Ctx c)
        {
            return Fighters(c, r => r <= 10);
        }

        static Dictionary<string, object> ArenaBesideRank(Ctx c)
        {
            int rank = D.Int(D.Dic(c.Rec, "arena"), "pvpRank");
            return Fighters(c, r => Math.Abs(r - rank) <= 3);
        }

        static Dictionary<string, object> ArenaResults(Ctx c)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> result in D.Dics(D.List(D.Dic(c.Rec, "arena"), "results")))
            {
                Dictionary<string, object> person = Person(c.st, D.Str(result, "playerId"));
                if (person == null)
                {
                    continue;
                }
                list.Add(D.Obj("playerId", person["playerId"], "fightPlayerName", person["name"], "fightPlayerImage", D.Int(person, "figureurl"),
                    "fightPlayerSex", D.Int(person, "sex"), "fightPlayerLv", D.Int(person, "lv"),
                    "fightPlayerWinCount", (int)Math.Round(D.Int(person, "pvpAllCount") * Convert.ToDouble(person["winRate"])),
                    "fightPlayerLoseCount", D.Int(person, "pvpAllCount") - (int)Math.Round(D.Int(person, "pvpAllCount") * Convert.ToDouble(person["winRate"])),
                    "fightStatus", D.Int(result, "fightStatus"), "fightPlayerRank", D.Int(person, "rank"), "statisticDate", D.Str(result, "statisticDate")));
            }
            return D.Obj("resultList", list);
        }

        static Dictionary<string, object> ArenaClearCd(Ctx c)
        {
            Dictionary<string, object> arena = D.Dic(c.Rec, "arena");
            if (D.Long(arena, "pvpCdTime") > GameState.Now())
            {
                c.Pay("gold", D.Int(c.Player, "clearCdTime"));
            }
            arena["pvpCdTime"] = "0";
            return D.Obj("playerArenaDto", ArenaDto(c), "playerDto", c.st.PlayerDto(c.Rec));
        }

        /// <summary>
        /// Buys one more arena challenge (pvpCount counts the challenges used) for the player's arenaPvpCount in money.
        /// </summary>
        static Dictionary<string, object> ArenaAddTimes(Ctx c)
        {
            Dictionary<string, object> arena = D.Dic(c.Rec, "arena");
            if (D.Int(arena, "pvpCount") <= 0)
            {
                throw new Fail("2", "arena challenges are full");
            }
            c.Pay("money", D.Int(c.Player, "arenaPvpCount"));
            D.Add(arena, "pvpCount", -1);
            return D.Obj("playerArenaDto", ArenaDto(c), "playerDto", c.st.PlayerDto(c.Rec));
        }

        /// <summary>
        /// A PVP fight {type 1 arena challenge, 2 friendly; fighterId}: both teams.
        /// </summary>
        static Dictionary<string, object> FightPvp(Ctx c)
        {
            int type = c.Int("type", 1);
            string fighterId = c.Str("fighterId");
            Dictionary<string, object> person = Someone(c, fighterId);
            Dictionary<string, object> arena = D.Dic(c.Rec, "arena");
            if (type == 1)
            {
                if (D.Int(arena, "pvpCount") >= D.Int(arena, "maxCount"))
                {
                    throw new Fail("2", "no arena challenge left");
                }
                if (D.Long(arena, "pvpCdTime") > GameState.Now())
                {
                    throw new Fail("3", "arena cooling down");
                }
            }
            Dictionary<string, object> mine = c.st.FightPack(c.Rec, 1);
            if (D.List(mine, "petDtoList").Count == 0)
            {
                mine["petDtoList"] = c.st.FightPack(c.Rec, 0)["petDtoList"];
            }
            Dictionary<string, object> rec = c.st.Record(fighterId);
            Dictionary<string, object> theirs = rec != null ? c.st.FightPack(rec, 1) : c.st.OtherFightPack(person);
            if (rec != null && D.List(theirs, "petDtoList").Count == 0)
            {
                theirs["petDtoList"] = c.st.FightPack(rec, 0)["petDtoList"];
            }
            c.session.pvpOpponent = fighterId;
            return D.Obj("fightPlayerDto", D.Obj("playerId", fighterId, "name", D.Str(person, "name"), "lv", D.Int(person, "lv"),
                "imageId", D.Int(person, "figureurl")), "mypetFightPackDto", mine, "otherPetFightPackDto", theirs, "type", type);
        }

        /// <summary>
        /// A PVP result {type, isWin}: an arena win over a better ranked player takes their rank; arena points,
        /// gold and exp; the fight goes in the arena history.
        /// </summary>
        static Dictionary<string, object> PvpResult(Ctx c)
        {
            int type = c.Int("type", 1);
            bool win = c.Int("isWin") == 1;
            Dictionary<string, object> arena = D.Dic(c.Rec, "arena");
            string opponentId = c.session.pvpOpponent;
            if (opponentId == null)
            {
                throw new Fail("1", "no PVP fight");
            }
            c.session.pvpOpponent = null;
            int gold = 0;
            int exp = 0;
            int points = 0;
            if (type == 1)
            {
                D.Add(arena, "pvpCount", 1);
                arena["pvpCdTime"] = (GameState.Now() + 600000).ToString();
                Dictionary<string, object> other = c.st.Other(opponentId);
                Dictionary<string, object> otherRec = c.st.Record(opponentId);
                int theirRank = other != null ? D.Int(other, "rank") : D.Int(D.Dic(otherRec, "arena"), "pvpRank");
                int myRank = D.Int(arena, "pvpRank");
                if (win && theirRank < myRank)
                {
                    arena["pvpRank"] = theirRank;
                    if (other != null)
                    {
                        other["rank"] = myRank;
                    }
                    else
                    {
                        D.Dic(otherRec, "arena")["pvpRank"] = myRank;
                    }
                }
                D.List(arena, "results").Insert(0, D.Obj("playerId", opponentId, "fightStatus", win ? 1 : 0, "statisticDate", GameState.Now().ToString()));
                points = win ? 10 : 2;
                gold = win ? 100 : 20;
                exp = 20;
                D.Add(arena, "pvpAllValue", points);
                c.st.Give(c.Rec, D.Obj("gold", gold, "exp", exp), new Gain());
            }
            // win: 1 won, 2 lost
            return D.Obj("win", win ? 1 : 2, "exp", exp, "gold", gold, "curRank", D.Int(arena, "pvpRank"), "num", points);
        }

        #endregion
    }
}
