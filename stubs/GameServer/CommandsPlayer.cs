// Stand-in for the game's servers (not the real servers): login, player, sign-in, rank, gift, fight packs,
// liveness and shop commands.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Commands
    {
        #region login

        /// <summary>
        /// Account login on the game server: the account's players and the server time.
        /// An unknown name without password (trial play) gets a new account.
        /// </summary>
        static Dictionary<string, object> UserLogin(Ctx c)
        {
            string userName = c.Str("userName");
            string password = c.Str("password");
            Dictionary<string, object> account = c.st.Account(userName);
            if (account == null)
            {
                if (string.IsNullOrEmpty(userName) || !string.IsNullOrEmpty(password))
                {
                    throw new Fail("1", "unknown account " + userName);
                }
                account = c.st.AddAccount(userName, null);
            }
            else if (D.Str(account, "password") != null && D.Str(account, "password") != password)
            {
                throw new Fail("2", "wrong password");
            }
            if (D.Int(account, "offline") == 1)
            {
                throw new Fail("3", "account off line");
            }
            c.session.account = account;
            c.session.playerId = null;
            List<object> playerList = new List<object>();
            foreach (object playerId in D.List(account, "players"))
            {
                Dictionary<string, object> rec = c.st.Record(D.Str(playerId));
                if (rec != null)
                {
                    playerList.Add(c.st.PlayerTemp(rec));
                }
            }
            long now = GameState.Now();
            return D.Obj("playerList", playerList, "time", now, "loginTime", now, "clearCdTime", D.Long(c.st.seed, "clearCdTime"));
        }

        /// <summary>
        /// A new player on the logged-in account: {name, image = 11000 + profession, sex} or {name, roleId}.
        /// </summary>
        static Dictionary<string, object> CreatePlayer(Ctx c)
        {
            if (c.session.account == null)
            {
                throw new Fail("1", "no account logged in");
            }
            string name = c.Str("name");
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            {
                throw new Fail("1", "empty name");
            }
            if (c.st.PlayerByName(name) != null || D.Find(c.st.others, "name", name) != null)
            {
                throw new Fail("2", "name taken: " + name);
            }
            int image = c.Int("image");
            int profession = image > 11000 ? image - 11000 : c.Int("roleId", 1);
            if (profession < 1 || profession > 4)
            {
                profession = 1;
            }
            Dictionary<string, object> rec = c.st.CreatePlayer(c.session.account, name, profession, c.Int("sex"));
            return D.Obj("playerTempDto", c.st.PlayerTemp(rec));
        }

        /// <summary>
        /// Player login: the player, the pets and the pack (also the sign-in and lottery data screens open later).
        /// </summary>
        static Dictionary<string, object> PlayerLogin(Ctx c)
        {
            string playerId = c.Str("playerId");
            Dictionary<string, object> rec = c.st.Record(playerId);
            if (rec == null || c.session.account == null || !D.Strs(D.Get(c.session.account, "players")).Contains(playerId))
            {
                throw new Fail("1", "no player " + playerId + " on this account");
            }
            c.session.playerId = playerId;
            return D.Obj("playerDto", c.st.PlayerDto(rec), "petBaseInfoList", c.st.PetList(rec), "playerPackDto", c.st.PackDto(rec),
                "checkDto", D.CopyOf(D.Dic(rec, "checkDto")), "lotteryInfoDto", D.CopyOf(c.st.Table("lotteryInfo")));
        }

        #endregion

        #region common, player

        static Dictionary<string, object> SubmitBug(Ctx c)
        {
            Console.WriteLine("[GameServer] bug report (grade " + c.Int("bugGrade") + ") from " + c.Str("playerId") + ": " + c.Str("conent"));
            return Empty(c);
        }

        /// <summary>
        /// Daily sign-in: the reward of the next day; once a day.
        /// </summary>
        static Dictionary<string, object> SignIn(Ctx c)
        {
            Dictionary<string, object> check = D.Dic(c.Rec, "checkDto");
            if (D.Str(check, "checkDate") == GameState.Today())
            {
                throw new Fail("1", "signed in today already");
            }
            List<Dictionary<string, object>> days = D.Dics(D.List(check, "resourcesList"));
            int day = D.Int(check, "checkDay") + 1;
            if (day > days.Count)
            {
                day = 1;
            }
            check["checkDay"] = day;
            check["checkDate"] = GameState.Today();
            Dictionary<string, object> reward = new Dictionary<string, object>();
            Dictionary<string, object> today = D.Find(days, "day", day);
            int param = D.Int(today, "param");
            switch (D.Int(today, "type"))
            {
                case 1: reward["gold"] = param; break;
                case 2: reward["money"] = param; break;
                case 3: reward["pets"] = new List<object> { param }; break;
                case 4: reward["items"] = new List<object> { D.Obj("configId", param, "count", 1) }; break;
            }
            Gain gain = new Gain();
            c.st.Give(c.Rec, reward, gain);
            Dictionary<string, object> info = D.Obj("rewardGold", gain.gold, "money", gain.money, "dropPetList", PetDtos(c, gain.pets),
                "addItems", c.st.ItemList(gain.added), "updateItems", c.st.ItemList(gain.updated));
            return D.Obj("rewardInfoDto", info, "checkDto", D.CopyOf(check));
        }

        static int RankKey(Dictionary<string, object> person, int type)
        {
            switch (type)
            {
                case 2: return D.Int(person, "fightPower");
                case 3: return D.Int(person, "gold");
                default: return D.Int(person, "lv") * 1000000 + D.Int(person, "fightPower");
            }
        }

        static List<Dictionary<string, object>> Ranked(GameState st, int type)
        {
            List<Dictionary<string, object>> people = People(st);
            if (type == 4)
            {
                people.RemoveAll(p => string.IsNullOrEmpty(D.Str(p, "society")));
            }
            people.Sort((a, b) => RankKey(b, type).CompareTo(RankKey(a, type)));
            return people;
        }

        static Dictionary<string, object> RankInfo(Dictionary<string, object> person, int rank)
        {
            return D.Obj("rank", rank, "name", person["name"], "petName", D.Str(person, "petName"), "lv", D.Int(person, "lv"),
                "fightPower", D.Int(person, "fightPower"), "gold", D.Int(person, "gold"), "society", D.Str(person, "society"));
        }

        /// <summary>
        /// Rank list of a type (1 level, 2 pet fight power, 3 wealth, 4 union, 5 achievement) and the player's place.
        /// </summary>
        static Dictionary<string, object> Rank(Ctx c)
        {
            int type = c.Int("type", 1);
            List<Dictionary<string, object>> ranked = Ranked(c.st, type);
            List<object> list = new List<object>();
            Dictionary<string, object> mine = null;
            for (int i = 0; i < ranked.Count; i++)
            {
                list.Add(RankInfo(ranked[i], i + 1));
                if (D.Str(ranked[i], "playerId") == c.session.playerId)
                {
                    mine = RankInfo(ranked[i], i + 1);
                }
            }
            if (mine == null)
            {
                mine = RankInfo(Person(c.st, D.Str(c.Player, "playerId")), 0);
            }
            return D.Obj("myRankDto", mine, "ranklist", list);
        }

        /// <summary>
        /// Another player's information: player, places in the level / wealth / pet / arena ranks, fight pets.
        /// </summary>
        static Dictionary<string, object> ShowPlayerInfo(Ctx c)
        {
            string id = c.Str("id");
            Dictionary<string, object> person = Person(c.st, id);
            if (person == null)
            {
                throw new Fail("1", "no player " + id);
            }
            bool isFriend = D.Find(D.List(c.Rec, "friends"), "friendId", id) != null;
            Dictionary<string, object> rec = c.st.Record(id);
            Dictionary<string, object> playerDto = rec != null ? c.st.PlayerDto(rec) : c.st.OtherPlayerDto(person, isFriend);
            playerDto["isfriend"] = isFriend;
            List<object> rankList = new List<object>();
            foreach (int type in new int[] { 1, 3, 2 })
            {
                rankList.Add(Ranked(c.st, type).FindIndex(p => D.Str(p, "playerId") == id) + 1);
            }
            rankList.Add(D.Int(person, "rank") > 0 ? D.Int(person, "rank") : -1);
            List<object> fightPets = new List<object>();
            foreach (Dictionary<string, object> pet in D.Dics(D.List(person, "pets")))
            {
                fightPets.Add(D.Obj("petBaseId", pet["petBaseId"], "lv", pet["lv"], "quality", pet["quality"], "starLv", pet["starLv"]));
            }
            return D.Obj("playerDto", playerDto, "rankList", rankList, "fightPetBaseInfos", fightPets, "sparePetIds", new List<object>());
        }

        static Dictionary<string, object> SkillPlayerView(Ctx c)
        {
            return D.Obj("skillList", Json.Copy(D.List(c.Rec, "skills")));
        }

        /// <summary>
        /// Gift code: its reward, once per player.
        /// </summary>
        static Dictionary<string, object> GiftPackage(Ctx c)
        {
            string code = c.Str("giftId");
            Dictionary<string, object> gift = code == null ? null : D.Get(c.st.Table("gifts"), code) as Dictionary<string, object>;
            if (gift == null)
            {
                throw new Fail("1", "no gift code " + code);
            }
            if (D.Strs(D.List(c.Rec, "usedGifts")).Contains(code))
            {
                throw new Fail("2", "gift code used");
            }
            D.List(c.Rec, "usedGifts").Add(code);
            Gain gain = new Gain();
            c.st.Give(c.Rec, gift, gain);
            return D.Obj("playerDto", c.st.PlayerDto(c.Rec), "addItems", c.st.ItemList(gain.added),
                "updateItems", c.st.ItemList(gain.updated), "petlist", PetDtos(c, gain.pets));
        }

        /// <summary>
        /// Sets a fight pack: {type (0 PVE, 1 PVP), petIds: [{id, seat}], spacePetIds: [{id, seat}]}.
        /// </summary>
        static Dictionary<string, object> FightPetPack(Ctx c)
        {
            int flag = c.Int("type");
            Dictionary<string, object> pack = c.st.Pack(c.Rec, flag);
            foreach (string key in new string[] { "petIds", "spacePetIds" })
            {
                foreach (Dictionary<string, object> entry in D.Dics(D.Get(c.req, key)))
                {
                    if (c.st.Pet(c.Rec, D.Str(entry, "id")) == null)
                    {
                        throw new Fail("1", "no pet " + D.Str(entry, "id"));
                    }
                }
            }
            List<object> pets = new List<object>();
            foreach (Dictionary<string, object> entry in D.Dics(D.Get(c.req, "petIds")))
            {
                pets.Add(D.Obj("id", D.Str(entry, "id"), "seat", D.Int(entry, "seat")));
            }
            pack["pets"] = pets;
            if (c.req.ContainsKey("spacePetIds"))
            {
                List<object> spare = new List<object>();
                foreach (Dictionary<string, object> entry in D.Dics(D.Get(c.req, "spacePetIds")))
                {
                    spare.Add(D.Obj("id", D.Str(entry, "id"), "seat", D.Int(entry, "seat")));
                }
                pack["spare"] = spare;
            }
            return D.Obj("petPackDto", c.st.FightPack(c.Rec, flag));
        }

        static Dictionary<string, object> ShowPetPack(Ctx c)
        {
            return D.Obj("packList", new List<object> { c.st.FightPack(c.Rec, 0), c.st.FightPack(c.Rec, 1) });
        }

        static Dictionary<string, object> ViewLiveness(Ctx c)
        {
            return D.CopyOf(D.Dic(c.Rec, "liveness"));
        }

        /// <summary>
        /// Liveness box of needActive: state 1 (reached) becomes 2 (taken) and gives its reward.
        /// </summary>
        static Dictionary<string, object> LivenessReward(Ctx c)
        {
            Dictionary<string, object> entry = D.Find(D.List(D.Dic(c.Rec, "liveness"), "rewardList"), "rewardType", c.Int("needActive"));
            if (entry == null || D.Int(entry, "state") != 1)
            {
                throw new Fail("1", "no reward to take for " + c.Int("needActive"));
            }
            entry["state"] = 2;
            Dictionary<string, object> reward = D.Dic(entry, "reward");
            c.st.Give(c.Rec, reward, new Gain());
            return D.Obj("rewardDto", D.Obj("rewardType", entry["rewardType"], "state", 2, "type", D.Int(entry, "type"), "value", D.Int(entry, "value")),
                "dropDto", c.st.DropDto(reward));
        }

        #endregion

        #region shop

        static Dictionary<string, object> ViewShop(Ctx c)
        {
            return D.Obj("shopList", Json.Copy(D.List(c.st.seed, "shop")));
        }

        /// <summary>
        /// Buys goods with money, gold or arena points ({shopId, count, type: 1 for oneself, 2 sent to friends}).
        /// </summary>
        static Dictionary<string, object> BuyItem(Ctx c)
        {
            Dictionary<string, object> shop = D.Find(D.List(c.st.seed, "shop"), "id", c.Str("shopId"));
            int count = Math.Max(1, c.Int("count", 1));
            if (shop == null || D.Int(shop, "type") == 2)
            {
                throw new Fail("1", "no goods " + c.Str("shopId") + " to buy with game currency");
            }
            if (D.Int(shop, "limitCount") != -1 && D.Int(shop, "limitCount") < count)
            {
                throw new Fail("3", "sold out");
            }
            if (D.Int(shop, "money") != -1)
            {
                c.Pay("money", D.Int(shop, "money") * count);
            }
            else if (D.Int(shop, "gold") != -1)
            {
                c.Pay("gold", D.Int(shop, "gold") * count);
            }
            else
            {
                Dictionary<string, object> arena = D.Dic(c.Rec, "arena");
                if (D.Int(arena, "pvpAllValue") < D.Int(shop, "point") * count)
                {
                    throw new Fail("2", "not enough points");
                }
                D.Add(arena, "pvpAllValue", -D.Int(shop, "point") * count);
            }
            if (D.Int(shop, "limitCount") != -1)
            {
                D.Add(shop, "limitCount", -count);
            }
            Gain gain = new Gain();
            if (c.Int("type", 1) == 1)
            {
                c.st.AddItem(c.Rec, D.Int(shop, "itemConfigId"), count, gain);
            }
            return D.Obj("addItems", c.st.ItemList(gain.added), "updateItems", c.st.ItemList(gain.updated), "shopDto", D.CopyOf(shop));
        }

        /// <summary>
        /// Purchase with real money: an unpaid order id.
        /// </summary>
        static Dictionary<string, object> Pay(Ctx c)
        {
            Dictionary<string, object> shop = D.Find(D.List(c.st.seed, "shop"), "id", c.Str("shopId"));
            if (shop == null || D.Int(shop, "type") != 2)
            {
                throw new Fail("1", "no goods " + c.Str("shopId") + " to pay for");
            }
            string orderId = "ORDER" + c.st.NewId();
            return D.Obj("orderId", orderId);
        }

        #endregion
    }
}
