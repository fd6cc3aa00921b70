// Stand-in for the game's servers (not the real servers): the dispatch table from a client command to the small
// method that answers it, and helpers shared by those methods.
using System.Collections.Generic;

namespace GameServer
{
    static partial class Commands
    {
        delegate Dictionary<string, object> Handler(Ctx c);

        static readonly Dictionary<string, Handler> Table = new Dictionary<string, Handler>
        {
            // login
            { "common#user_login", UserLogin },
            { "common#create_player", CreatePlayer },
            { "common#player_login", PlayerLogin },
            // common, player
            { "common#submit_bug", SubmitBug },
            { "common#close_game", Empty },
            { "common#check", SignIn },
            { "common#rank", Rank },
            { "player#show_player_info", ShowPlayerInfo },
            { "skill#player_view", SkillPlayerView },
            { "gift#package", GiftPackage },
            { "fight#pet_pack", FightPetPack },
            { "fight#show_pet_pack", ShowPetPack },
            { "active#view_all_active", ViewLiveness },
            { "active#active_reward", LivenessReward },
            // shop
            { "shop#view_shop", ViewShop },
            { "shop#buy_item", BuyItem },
            { "shop#pay", Pay },
            // package
            { "item#show_pack_items", ShowPackItems },
            { "item#sell_item", SellItem },
            { "item#item_sort", SortItems },
            { "item#use_item", UseItem },
            { "item#receive_box_item", ReceiveBoxItem },
            { "item#sell_box_item", SellBoxItem },
            { "item#expand_pack", ExpandPack },
            { "item#box_into_pack", BoxIntoPack },
            { "item#sell_no_pack_box", SellNoPackBox },
            { "player#player_add_equipment", PlayerAddEquipment },
            { "player#player_off_equipment", PlayerOffEquipment },
            { "player#equipment_mosaic", PlayerEquipmentMosaic },
            // buildings, pets
            { "build#upgrade_build", UpgradeBuild },
            { "build#clear_build_cd", ClearBuildCd },
            { "pet#show_build_pet", ShowBuildPet },
            { "pet#show_build_recruit_pet", ShowRecruitPet },
            { "pet#refresh_pet", RefreshPet },
            { "pet#show_pet", ShowPet },
            { "pet#eat_pet", EatPet },
            { "pet#change_pet", ChangePet },
            { "pet#change_pet_result", ChangePetResult },
            { "pet#wash_pet_property", WashPet },
            { "pet#upgrade_pet_skill", UpgradePetSkill },
            { "pet#equipment_strong", EquipmentStrong },
            { "pet#upgrade_equipment_quality", UpgradeEquipmentQuality },
            { "pet#equipment_mosaic", PetEquipmentMosaic },
            { "pet#sold", SoldPet },
            { "guide#next_step", GuideNextStep },
            { "guide#select", GuideSelect },
            { "guide#select_pet_list", GuideSelectPetList },
            // friends, mail, chat, handbook, activities
            { "friend#view_friend", ViewFriend },
            { "friend#recommend_friend", RecommendFriend },
            { "friend#apply_add_friend", ApplyAddFriend },
            { "friend#view_apply", ViewApply },
            { "friend#agree_add_friend", AgreeAddFriend },
            { "friend#clean", CleanApply },
            { "friend#delete", DeleteFriend },
            { "friend#search", SearchFriend },
            { "friend#get_exp", FriendGetExp },
            { "mail#view", ViewMail },
            { "mail#read", ReadMail },
            { "mail#delete", DeleteMail },
            { "mail#get", GetMailAffix },
            { "chat#msg_send", SendChat },
            { "common#view_light", ViewLight },
            { "lottery#open", OpenLottery },
            { "activity#view", ViewActivity },
            { "vip#view", ViewVip },
            { "vip#day_reward", VipDayReward },
            { "vip#lv_reward", VipLvReward },
            { "achieve#show_achieve", ShowAchieve },
            { "achieve#submit_achieve", SubmitAchieve },
            // maps, levels, dungeons, events, tasks, fights
            { "map#show", ShowMaps },
            { "point#show", ShowPoints },
            { "point#show_point_info", ShowPointInfo },
            { "point#buy_point_attack", BuyPointAttack },
            { "point#buy_skip_count", BuySkipCount },
            { "point#clear_skip_pve_cd", ClearSkipPveCd },
            { "level#enter", EnterLevel },
            { "level#frist_level", FirstLevel },
            { "level#result", LevelResult },
            { "level#skip_level_result", SkipLevelResult },
            { "carbon#show_carbon", ShowCarbon },
            { "carbon#join_carbon", JoinCarbon },
            { "carbon#reset_carbon", ResetCarbon },
            { "carbon#buy_fight_count", BuyCarbonFightCount },
            { "carbon#buy_open_count", BuyCarbonOpenCount },
            { "carbon#join_point", JoinCarbonPoint },
            { "carbon#point_result", CarbonPointResult },
            { "event#view_events", ViewEvents },
            { "event#attack_event", AttackEvent },
            { "event#result", EventResult },
            { "event#clear_cd_time", ClearEventCd },
            { "task#view_all_task", ViewTasks },
            { "task#accept_task", AcceptTask },
            { "task#submit_task", SubmitTask },
            { "task#fight_task_npc", FightTaskNpc },
            { "task#npc_result", TaskNpcResult },
            { "fight#fight_pvp", FightPvp },
            { "fight#pvp_result", PvpResult },
            { "arena#show_player", ArenaShowPlayer },
            { "arena#before_rank", ArenaBeforeRank },
            { "arena#beside_rank", ArenaBesideRank },
            { "arena#result", ArenaResults },
            { "arena#clear_cd", ArenaClearCd },
            { "arena#add_times", ArenaAddTimes },
        };

        /// <summary>
        /// Answers one command; throws Fail for a non-"0" errorCode.
        /// </summary>
        public static Dictionary<string, object> Run(string cmd, Ctx c)
        {
            Handler handler;
            if (cmd == null || !Table.TryGetValue(cmd, out handler))
            {
                throw new Fail("1", "unknown command " + cmd);
            }
            Dictionary<string, object> data = handler(c);
            return data != null ? data : new Dictionary<string, object>();
        }

        static Dictionary<string, object> Empty(Ctx c)
        {
            return new Dictionary<string, object>();
        }

        #region shared helpers

        /// <summary>
        /// One view of a player of the world (another player of the seed or a player record):
        /// playerId, name, lv, figureurl, sex, vipLv, gold, money, fightPower, petName, society, rank, winRate,
        /// pvpAllCount, loginDate, pets [{petBaseId, lv, quality, starLv}].
        /// </summary>
        static Dictionary<string, object> Person(GameState st, string playerId)
        {
            Dictionary<string, object> other = st.Other(playerId);
            if (other != null)
            {
                return other;
            }
            Dictionary<string, object> rec = st.Record(playerId);
            if (rec == null)
            {
                return null;
            }
            Dictionary<string, object> player = D.Dic(rec, "player");
            Dictionary<string, object> arena = D.Dic(rec, "arena");
            List<object> pets = new List<object>();
            int fightPower = 0;
            string petName = string.Empty;
            int best = -1;
            foreach (Dictionary<string, object> pet in D.Dics(st.FightPack(rec, 0)["petDtoList"]))
            {
                pets.Add(D.Obj("petBaseId", pet["petBaseId"], "lv", pet["lv"], "quality", pet["quality"], "starLv", pet["starLv"]));
                fightPower += D.Int(pet, "fightPower");
                if (D.Int(pet, "fightPower") > best)
                {
                    best = D.Int(pet, "fightPower");
                    petName = D.Str(pet, "name");
                }
            }
            int win = 0;
            List<Dictionary<string, object>> results = D.Dics(D.List(arena, "results"));
            foreach (Dictionary<string, object> result in results)
            {
                win += D.Int(result, "fightStatus");
            }
            return D.Obj("playerId", player["playerId"], "name", player["name"], "lv", player["lv"], "figureurl", player["figureurl"],
                "sex", D.Int(player, "sex"), "vipLv", D.Int(player, "vipLv"), "gold", D.Int(player, "gold"), "money", D.Int(player, "money"),
                "fightPower", fightPower, "petName", petName, "society", string.Empty, "rank", D.Int(arena, "pvpRank"),
                "winRate", results.Count == 0 ? 0.0 : (double)win / results.Count, "pvpAllCount", results.Count,
                "loginDate", GameState.Today(), "pets", pets);
        }

        /// <summary>
        /// Every player of the world (the seed's others and the player records) as Person views.
        /// </summary>
        static List<Dictionary<string, object>> People(GameState st)
        {
            List<Dictionary<string, object>> people = new List<Dictionary<string, object>>(D.Dics(st.others));
            foreach (string playerId in st.players.Keys)
            {
                people.Add(Person(st, playerId));
            }
            return people;
        }

        /// <summary>
        /// RecommendFriendDto of a person (the win rate in percent, as the friend pages show it).
        /// </summary>
        static Dictionary<string, object> FriendView(Dictionary<string, object> person)
        {
            return D.Obj("friendId", person["playerId"], "friendName", person["name"], "friendImage", D.Int(person, "figureurl"),
                "friendLv", D.Int(person, "lv"), "rank", D.Int(person, "rank"), "winRate", (int)System.Math.Round(System.Convert.ToDouble(person["winRate"]) * 100));
        }

        static Dictionary<string, object> LevelRow(GameState st, int levelId)
        {
            Dictionary<string, object> row = D.Get(st.Table("levels"), levelId.ToString()) as Dictionary<string, object>;
            if (row == null)
            {
                throw new Fail("1", "no level " + levelId);
            }
            return row;
        }

        /// <summary>
        /// LevelDto of a level: its waves of monsters (npcs: [{npcList: [NpcDto]}]).
        /// </summary>
        static Dictionary<string, object> LevelDto(GameState st, int levelId)
        {
            Dictionary<string, object> row = LevelRow(st, levelId);
            List<object> npcs = new List<object>();
            foreach (object wave in D.List(row, "npcs"))
            {
                List<object> npcList = new List<object>();
                foreach (object npcId in (List<object>)wave)
                {
                    npcList.Add(D.Obj("npcId", D.Int(npcId), "rewardId", 0, "lastHp", 0));
                }
                npcs.Add(D.Obj("npcList", npcList));
            }
            return D.Obj("id", levelId, "name", D.Str(row, "name"), "imageId", D.Int(row, "imageId"), "cityHp", D.Int(row, "cityHp"),
                "girlCount", D.Int(row, "girlCount"), "changePetCount", D.Int(row, "changePetCount"), "star", D.Int(row, "star"),
                "npcs", npcs);
        }

        /// <summary>
        /// Gives the pets of the PVE pack some exp; returns them as PetDto.
        /// </summary>
        static List<object> GivePetExp(Ctx c, int exp)
        {
            List<object> pets = new List<object>();
            foreach (Dictionary<string, object> entry in D.Dics(D.List(c.st.Pack(c.Rec, 0), "pets")))
            {
                Dictionary<string, object> pet = c.st.Pet(c.Rec, D.Str(entry, "id"));
                if (pet == null)
                {
                    continue;
                }
                AddPetExp(c.st, pet, exp, D.Int(c.Player, "lv") + 5);
                pets.Add(c.st.PetDic(c.Rec, pet));
            }
            return pets;
        }

        static List<object> PetDtos(Ctx c, List<Dictionary<string, object>> pets)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> pet in pets)
            {
                list.Add(c.st.PetDic(c.Rec, pet));
            }
            return list;
        }

        static List<object> Ints(IEnumerable<object> values)
        {
            List<object> list = new List<object>();
            foreach (object value in values)
            {
                list.Add(D.Int(value));
            }
            return list;
        }

        #endregion
    }
}
