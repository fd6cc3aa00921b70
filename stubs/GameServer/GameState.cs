// Stand-in for the game's servers (not the real servers): the one in-memory account world, seeded from seed.json,
// and the shared builders of the dictionaries the client reads (player, pet, item, pack, fight pack).
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// A command answered with a non-"0" errorCode.
    /// </summary>
    class Fail : Exception
    {
        public readonly string code;

        public Fail(string code, string reason) : base(reason)
        {
            this.code = code;
        }
    }

    /// <summary>
    /// The stand-in's state: the seed as dictionaries, changed by the commands.
    /// Every access happens under Lock.
    /// </summary>
    class GameState
    {
        public readonly object Lock = new object();
        public readonly Dictionary<string, object> seed;
        public readonly Dictionary<string, object> players;     // playerId -> player record
        public readonly List<object> accounts;
        public readonly List<object> others;                    // the other players of the world
        int m_nextId;

        public GameState(string seedFile)
        {
            seed = (Dictionary<string, object>)Json.Parse(File.ReadAllText(seedFile));
            m_nextId = D.Int(seed, "nextId", 900000);
            players = D.Dic(seed, "players");
            accounts = D.List(seed, "accounts");
            others = D.List(seed, "others");
            foreach (KeyValuePair<string, object> kv in players)
            {
                PrepareRecord((Dictionary<string, object>)kv.Value);
            }
        }

        public string NewId()
        {
            m_nextId++;
            return m_nextId.ToString();
        }

        /// <summary>
        /// The exp a pet needs from a level to the next: the client's expupgrade table (row lv * 10 + 2), as the seed's petExpNeed.
        /// </summary>
        public int PetExpNeed(int lv)
        {
            List<object> need = D.List(seed, "petExpNeed");
            return D.Int(need[Math.Min(lv, need.Count) - 1]);
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        public Dictionary<string, object> Table(string name)
        {
            return D.Dic(seed, name);
        }

        /// <summary>
        /// Fills the seed's short pet and item entries with the defaults and the config rows.
        /// </summary>
        void PrepareRecord(Dictionary<string, object> rec)
        {
            foreach (Dictionary<string, object> pet in D.Dics(D.List(rec, "pets")))
            {
                PreparePet(pet);
            }
            foreach (Dictionary<string, object> item in D.Dics(D.List(rec, "items")))
            {
                PrepareItem(item);
            }
            foreach (Dictionary<string, object> mail in D.Dics(D.List(rec, "mails")))
            {
                if (mail.ContainsKey("createdAgo"))
                {
                    mail["createDate"] = (Now() - D.Long(mail, "createdAgo")).ToString();
                    mail.Remove("createdAgo");
                }
            }
            foreach (Dictionary<string, object> ev in D.Dics(D.List(rec, "events")))
            {
                if (ev.ContainsKey("endIn"))
                {
                    ev["endTime"] = (Now() + D.Long(ev, "endIn")).ToString();
                    ev.Remove("endIn");
                }
            }
        }

        void PreparePet(Dictionary<string, object> pet)
        {
            Dictionary<string, object> baseRow = D.Get(Table("petBase"), D.Str(pet, "betConfigId")) as Dictionary<string, object>;
            if (baseRow != null)
            {
                foreach (string key in new string[] { "name", "imageId", "professionId", "quality", "starLv", "camp" })
                {
                    if (!pet.ContainsKey(key) && baseRow.ContainsKey(key))
                    {
                        pet[key] = baseRow[key];
                    }
                }
                if (!pet.ContainsKey("skillDtoList"))
                {
                    List<object> skills = new List<object>();
                    List<object> ids = D.List(baseRow, "skills");
                    for (int i = 0; i < ids.Count; i++)
                    {
                        skills.Add(D.Obj("skillConfigId", D.Int(ids[i]), "seat", i + 1, "isOpen", i < 2 ? 1 : 0,
                            "skillLvLimit", 10 * (i + 1), "nextSkillGold", 200 * (i + 1)));
                    }
                    pet["skillDtoList"] = skills;
                }
            }
            D.Fill(pet, D.Dic(Table("defaults"), "pet"));
            if (!pet.ContainsKey("maxExp"))
            {
                pet["maxExp"] = PetExpNeed(D.Int(pet, "lv", 1));
            }
            foreach (Dictionary<string, object> equip in D.Dics(pet["equipmentDtoList"]))
            {
                Dictionary<string, object> itemRow = D.Get(Table("itemBase"), D.Str(equip, "itemconfigId")) as Dictionary<string, object>;
                if (itemRow != null)
                {
                    if (!equip.ContainsKey("itemName")) equip["itemName"] = itemRow["itemName"];
                    if (!equip.ContainsKey("detailType")) equip["detailType"] = itemRow["detailType"];
                    if (!equip.ContainsKey("quality")) equip["quality"] = itemRow["quality"];
                }
                D.Fill(equip, D.Dic(Table("defaults"), "petEquipment"));
            }
        }

        void PrepareItem(Dictionary<string, object> item)
        {
            Dictionary<string, object> itemRow = D.Get(Table("itemBase"), D.Str(item, "itemconfigId")) as Dictionary<string, object>;
            if (itemRow != null)
            {
                foreach (string key in new string[] { "itemName", "imageId", "type", "detailType", "quality", "isUse", "isBox", "boxItems", "hole" })
                {
                    if (!item.ContainsKey(key) && itemRow.ContainsKey(key))
                    {
                        item[key] = Json.Copy(itemRow[key]);
                    }
                }
            }
            D.Fill(item, D.Dic(Table("defaults"), "item"));
        }

        #region accounts and players

        public Dictionary<string, object> Account(string username)
        {
            return D.Find(accounts, "username", username);
        }

        public Dictionary<string, object> AddAccount(string username, string password)
        {
            Dictionary<string, object> account = D.Obj("username", username, "password", password, "id", NewId(),
                "players", new List<object>());
            accounts.Add(account);
            return account;
        }

        public Dictionary<string, object> Record(string playerId)
        {
            return playerId == null ? null : D.Get(players, playerId) as Dictionary<string, object>;
        }

        public Dictionary<string, object> PlayerByName(string name)
        {
            foreach (KeyValuePair<string, object> kv in players)
            {
                Dictionary<string, object> player = D.Dic((Dictionary<string, object>)kv.Value, "player");
                if (D.Str(player, "name") == name)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        /// A new player from the seed's newPlayer template.
        /// </summary>
        public Dictionary<string, object> CreatePlayer(Dictionary<string, object> account, string name, int profession, int sex)
        {
            Dictionary<string, object> rec = D.CopyOf(D.Dic(seed, "newPlayer"));
            string playerId = NewId();
            Dictionary<string, object> player = D.Dic(rec, "player");
            player["playerId"] = playerId;
            player["name"] = name;
            player["profession"] = profession;
            player["figureurl"] = 11000 + profession;
            player["sex"] = sex;
            foreach (Dictionary<string, object> item in D.Dics(D.List(rec, "items")))
            {
                item["id"] = NewId();
            }
            PrepareRecord(rec);
            players[playerId] = rec;
            D.List(account, "players").Add(playerId);
            return rec;
        }

        /// <summary>
        /// PlayerTempDto: the entry of the account's player list.
        /// </summary>
        public Dictionary<string, object> PlayerTemp(Dictionary<string, object> rec)
        {
            Dictionary<string, object> p = D.Dic(rec, "player");
            return D.Obj("playerId", p["playerId"], "name", p["name"], "lv", p["lv"], "image", p["figureurl"],
                "figureurl", p["figureurl"], "profession", D.Int(p, "profession"), "sex", D.Int(p, "sex"));
        }

        /// <summary>
        /// PlayerDto of a player record.
        /// </summary>
        public Dictionary<string, object> PlayerDto(Dictionary<string, object> rec)
        {
            Dictionary<string, object> dto = D.CopyOf(D.Dic(rec, "player"));
            dto["isfriend"] = false;
            dto["webStep"] = D.Int(rec, "guideStep");
            return dto;
        }

        public Dictionary<string, object> Other(string playerId)
        {
            return D.Find(others, "playerId", playerId);
        }

        /// <summary>
        /// PlayerDto of another player of the world.
        /// </summary>
        public Dictionary<string, object> OtherPlayerDto(Dictionary<string, object> other, bool isFriend)
        {
            Dictionary<string, object> dto = D.Obj("playerId", other["playerId"], "name", other["name"], "lv", other["lv"],
                "figureurl", other["figureurl"], "vipLv", D.Int(other, "vipLv"), "gold", D.Int(other, "gold"),
                "money", D.Int(other, "money"), "exp", 0, "maxExp", D.Int(other, "lv") * 100, "isfriend", isFriend);
            return dto;
        }

        public static void AddExp(Dictionary<string, object> player, int exp, int perLevel)
        {
            D.Add(player, "exp", exp);
            while (D.Int(player, "maxExp") > 0 && D.Int(player, "exp") >= D.Int(player, "maxExp"))
            {
                D.Add(player, "exp", -D.Int(player, "maxExp"));
                D.Add(player, "lv", 1);
                player["maxExp"] = D.Int(player, "lv") * perLevel;
            }
        }

        #endregion

        #region pets

        public Dictionary<string, object> Pet(Dictionary<string, object> rec, string petId)
        {
            return D.Find(D.List(rec, "pets"), "id", petId);
        }

        /// <summary>
        /// A new pet of a config id (pet table row of the seed).
        /// </summary>
        public Dictionary<string, object> NewPet(Dictionary<string, object> rec, int configId, int lv)
        {
            Dictionary<string, object> pet = D.Obj("id", NewId(), "betConfigId", configId, "lv", lv);
            PreparePet(pet);
            D.List(rec, "pets").Add(pet);
            return pet;
        }

        /// <summary>
        /// The pet's seat in a fight pack (-1 when not in it).
        /// </summary>
        static int SeatIn(Dictionary<string, object> pack, string petId)
        {
            foreach (string key in new string[] { "pets", "spare" })
            {
                Dictionary<string, object> entry = D.Find(D.List(pack, key), "id", petId);
                if (entry != null)
                {
                    return D.Int(entry, "seat");
                }
            }
            return -1;
        }

        /// <summary>
        /// PetDto / PetBaseInfoDto of a pet (one dictionary carries the fields of both).
        /// </summary>
        public Dictionary<string, object> PetDic(Dictionary<string, object> rec, Dictionary<string, object> pet)
        {
            Dictionary<string, object> dto = D.CopyOf(pet);
            dto["petBaseId"] = pet["betConfigId"];
            List<object> skillIds = new List<object>();
            foreach (Dictionary<string, object> skill in D.Dics(pet["skillDtoList"]))
            {
                skillIds.Add(D.Int(skill, "skillConfigId"));
            }
            dto["skillIdList"] = skillIds;
            dto["fightPower"] = D.Int(pet, "attack") + D.Int(pet, "hp") / 10 + D.Int(pet, "spell");
            dto["isFight"] = 0;
            foreach (Dictionary<string, object> pack in D.Dics(D.List(rec, "packs")))
            {
                int seat = SeatIn(pack, D.Str(pet, "id"));
                if (seat >= 0 && D.Int(pack, "fightFlag") == 0)
                {
                    dto["isFight"] = 1;
                    dto["seat"] = seat;
                }
            }
            return dto;
        }

        public List<object> PetList(Dictionary<string, object> rec)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> pet in D.Dics(D.List(rec, "pets")))
            {
                list.Add(PetDic(rec, pet));
            }
            return list;
        }

        /// <summary>
        /// Takes pets away (also out of the fight packs).
        /// </summary>
        public void RemovePets(Dictionary<string, object> rec, List<string> petIds)
        {
            foreach (string petId in petIds)
            {
                D.List(rec, "pets").Remove(Pet(rec, petId));
                foreach (Dictionary<string, object> pack in D.Dics(D.List(rec, "packs")))
                {
                    D.List(pack, "pets").Remove(D.Find(D.List(pack, "pets"), "id", petId));
                    D.List(pack, "spare").Remove(D.Find(D.List(pack, "spare"), "id", petId));
                }
            }
        }

        public Dictionary<string, object> Pack(Dictionary<string, object> rec, int fightFlag)
        {
            Dictionary<string, object> pack = D.Find(D.List(rec, "packs"), "fightFlag", fightFlag);
            if (pack == null)
            {
                pack = D.Obj("fightFlag", fightFlag, "id", NewId(), "pets", new List<object>(), "spare", new List<object>());
                D.List(rec, "packs").Add(pack);
            }
            return pack;
        }

        /// <summary>
        /// PetFightPackDto: the pets of a pack with their seats.
        /// </summary>
        public Dictionary<string, object> FightPack(Dictionary<string, object> rec, int fightFlag)
        {
            Dictionary<string, object> pack = Pack(rec, fightFlag);
            Dictionary<string, object> dto = D.Obj("fightFlag", fightFlag, "id", pack["id"]);
            foreach (string key in new string[] { "pets", "spare" })
            {
                List<object> list = new List<object>();
                foreach (Dictionary<string, object> entry in D.Dics(D.List(pack, key)))
                {
                    Dictionary<string, object> pet = Pet(rec, D.Str(entry, "id"));
                    if (pet != null)
                    {
                        Dictionary<string, object> petDto = PetDic(rec, pet);
                        petDto["seat"] = D.Int(entry, "seat");
                        list.Add(petDto);
                    }
                }
                dto[key == "pets" ? "petDtoList" : "sparePetList"] = list;
            }
            return dto;
        }

        /// <summary>
        /// PetFightPackDto of another player's pets (built from the pet table).
        /// </summary>
        public Dictionary<string, object> OtherFightPack(Dictionary<string, object> other)
        {
            List<object> list = new List<object>();
            List<Dictionary<string, object>> pets = D.Dics(D.List(other, "pets"));
            for (int i = 0; i < pets.Count; i++)
            {
                Dictionary<string, object> pet = D.CopyOf(pets[i]);
                pet["id"] = D.Str(other, "playerId") + "_" + i;
                pet["betConfigId"] = pet["petBaseId"];
                pet["seat"] = i;
                PreparePet(pet);
                list.Add(pet);
            }
            return D.Obj("fightFlag", 1, "id", D.Str(other, "playerId"), "petDtoList", list, "sparePetList", new List<object>());
        }

        #endregion

        #region items

        public Dictionary<string, object> Item(Dictionary<string, object> rec, string itemId)
        {
            return D.Find(D.List(rec, "items"), "id", itemId);
        }

        public Dictionary<string, object> ItemRow(int configId)
        {
            return D.Get(Table("itemBase"), configId.ToString()) as Dictionary<string, object>;
        }

        /// <summary>
        /// ItemDto of an item (boxItems always present: the client's ItemDto reads it).
        /// </summary>
        public Dictionary<string, object> ItemDic(Dictionary<string, object> item)
        {
            Dictionary<string, object> dto = D.CopyOf(item);
            if (!dto.ContainsKey("boxItems"))
            {
                dto["boxItems"] = null;
            }
            return dto;
        }

        public List<object> ItemList(IEnumerable<Dictionary<string, object>> items)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> item in items)
            {
                list.Add(ItemDic(item));
            }
            return list;
        }

        /// <summary>
        /// PlayerPackDto: pack size and items.
        /// </summary>
        public Dictionary<string, object> PackDto(Dictionary<string, object> rec)
        {
            return D.Obj("packCount", D.Int(rec, "packCount"), "itemDtoList", ItemList(D.Dics(D.List(rec, "items"))));
        }

        /// <summary>
        /// Puts count items of a config id in the pack: stacks on an item of the same config when the row
        /// allows stacking (the item goes to updated), else a new item (to added).
        /// </summary>
        public Dictionary<string, object> AddItem(Dictionary<string, object> rec, int configId, int count, Gain gain, bool stack = true)
        {
            Dictionary<string, object> row = ItemRow(configId);
            if (stack && D.Int(row, "stack", 1) > 1)
            {
                Dictionary<string, object> same = D.Find(D.List(rec, "items"), "itemconfigId", configId);
                if (same != null)
                {
                    D.Add(same, "count", count);
                    gain.Updated(same);
                    return same;
                }
            }
            Dictionary<string, object> item = NewItem(rec, configId, count);
            gain.added.Add(item);
            return item;
        }

        /// <summary>
        /// A new item of a config id in the pack.
        /// </summary>
        public Dictionary<string, object> NewItem(Dictionary<string, object> rec, int configId, int count)
        {
            Dictionary<string, object> item = D.Obj("id", NewId(), "itemconfigId", configId, "count", count);
            PrepareItem(item);
            D.List(rec, "items").Add(item);
            return item;
        }

        /// <summary>
        /// Takes count from an item: the item goes to removed when none is left, else to updated.
        /// </summary>
        public void TakeItem(Dictionary<string, object> rec, Dictionary<string, object> item, int count, Gain gain)
        {
            D.Add(item, "count", -count);
            if (D.Int(item, "count") <= 0)
            {
                D.List(rec, "items").Remove(item);
                gain.removed.Add(D.Str(item, "id"));
                gain.updated.Remove(item);
            }
            else
            {
                gain.Updated(item);
            }
        }

        /// <summary>
        /// Takes count items of a config id from the pack; false (nothing taken) when there are not enough.
        /// </summary>
        public bool TakeConfig(Dictionary<string, object> rec, int configId, int count, Gain gain)
        {
            int have = 0;
            foreach (Dictionary<string, object> item in D.Dics(D.List(rec, "items")))
            {
                if (D.Int(item, "itemconfigId") == configId)
                {
                    have += D.Int(item, "count");
                }
            }
            if (have < count)
            {
                return false;
            }
            while (count > 0)
            {
                Dictionary<string, object> item = D.Find(D.List(rec, "items"), "itemconfigId", configId);
                int take = Math.Min(count, D.Int(item, "count"));
                TakeItem(rec, item, take, gain);
                count -= take;
            }
            return true;
        }

        /// <summary>
        /// ItemBaseDto of a config id (box contents, drop lists).
        /// </summary>
        public Dictionary<string, object> ItemBase(int configId)
        {
            Dictionary<string, object> row = ItemRow(configId);
            return D.Obj("id", configId, "name", D.Str(row, "itemName"), "imageId", D.Int(row, "imageId"),
                "quality", D.Int(row, "quality"), "professionId", 0);
        }

        #endregion

        #region rewards

        /// <summary>
        /// Gives a reward dictionary {gold, money, exp, items: [{configId, count}], pets: [configId]};
        /// stack false puts each item in the pack as a new one (for replies that only carry added items).
        /// </summary>
        public void Give(Dictionary<string, object> rec, Dictionary<string, object> reward, Gain gain, bool stack = true)
        {
            if (reward == null)
            {
                return;
            }
            Dictionary<string, object> player = D.Dic(rec, "player");
            D.Add(player, "gold", D.Int(reward, "gold"));
            D.Add(player, "money", D.Int(reward, "money"));
            gain.gold += D.Int(reward, "gold");
            gain.money += D.Int(reward, "money");
            if (D.Int(reward, "exp") > 0)
            {
                gain.exp += D.Int(reward, "exp");
                AddExp(player, D.Int(reward, "exp"), D.Int(seed, "expPerLevel", 100));
            }
            foreach (Dictionary<string, object> entry in D.Dics(D.Get(reward, "items")))
            {
                AddItem(rec, D.Int(entry, "configId"), D.Int(entry, "count", 1), gain, stack);
            }
            foreach (object configId in D.List(reward, "pets"))
            {
                gain.pets.Add(NewPet(rec, D.Int(configId), 1));
            }
        }

        /// <summary>
        /// DropDto of a reward dictionary (a good's type: 1 a pet, 2 an item, as the task window shows them).
        /// </summary>
        public Dictionary<string, object> DropDto(Dictionary<string, object> reward)
        {
            List<object> goods = new List<object>();
            foreach (Dictionary<string, object> entry in D.Dics(D.Get(reward, "items")))
            {
                goods.Add(D.Obj("id", D.Int(entry, "configId"), "name", D.Str(ItemRow(D.Int(entry, "configId")), "itemName"), "type", 2));
            }
            foreach (object configId in D.List(reward, "pets"))
            {
                goods.Add(D.Obj("id", D.Int(configId), "name", D.Str(D.Get(Table("petBase"), D.Str(configId)) as Dictionary<string, object>, "name"), "type", 1));
            }
            return D.Obj("gold", D.Int(reward, "gold"), "money", D.Int(reward, "money"), "playerExp", D.Int(reward, "exp"),
                "dropGoodsList", goods);
        }

        #endregion
    }

    /// <summary>
    /// What a command gave or took: items added / updated / removed, pets added, currencies.
    /// </summary>
    class Gain
    {
        public readonly List<Dictionary<string, object>> added = new List<Dictionary<string, object>>();
        public readonly List<Dictionary<string, object>> updated = new List<Dictionary<string, object>>();
        public readonly List<string> removed = new List<string>();
        public readonly List<Dictionary<string, object>> pets = new List<Dictionary<string, object>>();
        public int gold;
        public int money;
        public int exp;

        public void Updated(Dictionary<string, object> item)
        {
            if (!added.Contains(item) && !updated.Contains(item))
            {
                updated.Add(item);
            }
        }

        public List<object> Removed()
        {
            return new List<object>(removed);
        }
    }
}
