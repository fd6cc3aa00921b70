// Stand-in for the game's servers (not the real servers): buildings, pets (recruit, show, eat, evolve, train,
// skills, equipment, sell) and the new-player guide's pet choice.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Commands
    {
        #region buildings

        static Dictionary<string, object> Build(Ctx c)
        {
            // The tower page (BuildingTowerUp) names no building: it is about the player's tower (type 2).
            Dictionary<string, object> build = c.Str("buildId") == null ? D.Find(D.List(c.Rec, "builds"), "type", 2)
                : D.Find(D.List(c.Rec, "builds"), "id", c.Str("buildId"));
            if (build == null)
            {
                throw new Fail("1", "no building " + c.Str("buildId"));
            }
            return build;
        }

        /// <summary>
        /// A building goes up one level for its price in gold, and waits its upgradeTime (cdEndTime) after it.
        /// </summary>
        static Dictionary<string, object> UpgradeBuild(Ctx c)
        {
            Dictionary<string, object> build = Build(c);
            if (D.Int(c.Player, "lv") < D.Int(build, "upgradeRequestlv"))
            {
                throw new Fail("3", "player level too low");
            }
            c.Pay("gold", D.Int(build, "upgradeRequestGold"));
            D.Add(build, "lv", 1);
            build["cdEndTime"] = (GameState.Now() + D.Long(build, "upgradeTime")).ToString();
            return D.Obj("buildDto", D.CopyOf(build));
        }

        /// <summary>
        /// Ends a building's wait for the price the client shows for it (the building's money, TowerPage).
        /// </summary>
        static Dictionary<string, object> ClearBuildCd(Ctx c)
        {
            Dictionary<string, object> build = Build(c);
            if (D.Long(build, "cdEndTime") > GameState.Now())
            {
                c.Pay("money", D.Int(build, "money"));
            }
            build["cdEndTime"] = "0";
            return Empty(c);
        }

        #endregion

        #region pets

        static Dictionary<string, object> MyPet(Ctx c, string petId)
        {
            Dictionary<string, object> pet = c.st.Pet(c.Rec, petId);
            if (pet == null)
            {
                throw new Fail("1", "no pet " + petId);
            }
            return pet;
        }

        /// <summary>
        /// The pets eaten by another one (eatPetIds, or eatPetId): must exist and differ from it.
        /// </summary>
        static List<string> EatenPets(Ctx c, string petId)
        {
            List<string> ids = D.Strs(D.Get(c.req, "eatPetIds"));
            ids.AddRange(D.Strs(D.Get(c.req, "eatPetId")));
            foreach (string id in ids)
            {
                MyPet(c, id);
                if (id == petId)
                {
                    throw new Fail("3", "a pet cannot eat itself");
                }
            }
            return ids;
        }

        static Dictionary<string, object> PetBaseDto(GameState st, int configId, int seat)
        {
            Dictionary<string, object> row = D.Dic(st.Table("petBase"), configId.ToString());
            return D.Obj("id", configId, "name", D.Str(row, "name"), "imageId", D.Int(row, "imageId"), "professionId", D.Int(row, "professionId"),
                "quality", D.Int(row, "quality"), "starLv", D.Int(row, "starLv"), "seat", seat);
        }

        static Dictionary<string, object> ShowBuildPet(Ctx c)
        {
            return D.Obj("petBaseInfoList", c.st.PetList(c.Rec));
        }

        /// <summary>
        /// The pets the recruit building offers.
        /// </summary>
        static Dictionary<string, object> ShowRecruitPet(Ctx c)
        {
            List<object> list = new List<object>();
            List<object> pool = D.List(c.st.seed, "recruitPool");
            for (int i = 0; i < pool.Count; i++)
            {
                list.Add(PetBaseDto(c.st, D.Int(pool[i]), i));
            }
            return D.Obj("petBaseDtoList", list);
        }

        /// <summary>
        /// Recruits count pets (1 or 5) from the pool in turn: type 1 is a free recruit (refresh count), type 2 paid
        /// with gold (refreshPetMoney[0] for one, [1] for five). Reply type 1 shows one pet, 2 five.
        /// </summary>
        static Dictionary<string, object> RefreshPet(Ctx c)
        {
            int count = c.Int("count", 1) >= 5 ? 5 : 1;
            Dictionary<string, object> player = c.Player;
            if (c.Int("type", 1) == 1)
            {
                if (D.Int(player, "refreshPetCount") >= D.Int(player, "allRefreshCount"))
                {
                    throw new Fail("2", "no free recruit left");
                }
                D.Add(player, "refreshPetCount", 1);
                player["nextFreshPetDate"] = (GameState.Now() + D.Long(c.st.seed, "freeRecruitCd")).ToString();
            }
            else
            {
                List<object> prices = D.List(player, "refreshPetMoney");
                c.Pay("gold", D.Int(prices.Count > 1 && count == 5 ? prices[1] : (prices.Count > 0 ? prices[0] : 0)));
            }
            List<object> pool = D.List(c.st.seed, "recruitPool");
            List<object> pets = new List<object>();
            for (int i = 0; i < count; i++)
            {
                int index = D.Int(c.Rec, "recruitIndex");
                c.Rec["recruitIndex"] = (index + 1) % pool.Count;
                pets.Add(c.st.PetDic(c.Rec, c.st.NewPet(c.Rec, D.Int(pool[index]), 1)));
            }
            return D.Obj("petBaseInfoDto", pets, "type", count == 5 ? 2 : 1, "refreshPetCount", D.Int(player, "refreshPetCount"),
                "nextDate", D.Str(player, "nextFreshPetDate"));
        }

        static Dictionary<string, object> ShowPet(Ctx c)
        {
            return D.Obj("petDto", c.st.PetDic(c.Rec, MyPet(c, c.Str("petId"))));
        }

        /// <summary>
        /// Adds exp to a pet: it goes up the levels of the expupgrade table as far as maxLv.
        /// </summary>
        static void AddPetExp(GameState st, Dictionary<string, object> pet, int exp, int maxLv)
        {
            D.Add(pet, "curExp", exp);
            while (D.Int(pet, "lv") < maxLv && D.Int(pet, "curExp") >= st.PetExpNeed(D.Int(pet, "lv")))
            {
                D.Add(pet, "curExp", -st.PetExpNeed(D.Int(pet, "lv")));
                D.Add(pet, "lv", 1);
            }
            pet["maxExp"] = st.PetExpNeed(D.Int(pet, "lv"));
        }

        /// <summary>
        /// All the exp a pet holds: the table's exp of each level below its own, and its curExp.
        /// </summary>
        static int PetAllExp(GameState st, Dictionary<string, object> pet)
        {
            int exp = D.Int(pet, "curExp");
            for (int lv = 1; lv < D.Int(pet, "lv"); lv++)
            {
                exp += st.PetExpNeed(lv);
            }
            return exp;
        }

        /// <summary>
        /// A pet eats others, by the rule PetUpgrade previews: each gives starLv * starLv * 700 / 2 and 0.8 of all its
        /// exp, for 1.1 of that exp in gold; the pet levels by the table up to the player's level + 5.
        /// </summary>
        static Dictionary<string, object> EatPet(Ctx c)
        {
            string petId = c.Str("petId");
            Dictionary<string, object> pet = MyPet(c, petId);
            List<string> eaten = EatenPets(c, petId);
            if (eaten.Count == 0)
            {
                throw new Fail("4", "nothing to eat");
            }
            int exp = 0;
            foreach (string id in eaten)
            {
                Dictionary<string, object> food = c.st.Pet(c.Rec, id);
                exp += (int)(D.Int(food, "starLv") * D.Int(food, "starLv") * 700 / 2 + PetAllExp(c.st, food) * 0.8f);
            }
            c.Pay("gold", (int)(exp * 1.1f));
            c.st.RemovePets(c.Rec, eaten);
            AddPetExp(c.st, pet, exp, D.Int(c.Player, "lv") + 5);
            return D.Obj("petDto", c.st.PetDic(c.Rec, pet), "eatPetIds", new List<object>(eaten));
        }

        /// <summary>
        /// Evolves a pet: takes the pets (count of them), the materials (consumeMaterial x materialCount, '#' lists)
        /// and nextEvolveGold; adds changeAttack / changeHp and one refinery step.
        /// </summary>
        static Dictionary<string, object> ChangePet(Ctx c)
        {
            string petId = c.Str("petId");
            Dictionary<string, object> pet = MyPet(c, petId);
            List<string> eaten = EatenPets(c, petId);
            if (D.Int(pet, "refineryCount") >= D.Int(pet, "maxRefineryCount") || D.Int(pet, "lv") < D.Int(pet, "requestLv"))
            {
                throw new Fail("3", "pet cannot evolve");
            }
            if (eaten.Count < D.Int(pet, "count"))
            {
                throw new Fail("4", "evolving needs " + D.Int(pet, "count") + " pets");
            }
            string[] materials = (D.Str(pet, "consumeMaterial") ?? string.Empty).Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            string[] counts = (D.Str(pet, "materialCount") ?? string.Empty).Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            Gain gain = new Gain();
            for (int i = 0; i < materials.Length; i++)
            {
                int need = i < counts.Length ? D.Int(counts[i]) : 1;
                if (!c.st.TakeConfig(c.Rec, D.Int(materials[i]), need, gain))
                {
                    throw new Fail("2", "not enough material " + materials[i]);
                }
            }
            c.Pay("gold", D.Int(pet, "nextEvolveGold"));
            c.st.RemovePets(c.Rec, eaten);
            D.Add(pet, "refineryCount", 1);
            D.Add(pet, "attack", D.Int(pet, "changeAttack"));
            D.Add(pet, "hp", D.Int(pet, "changeHp"));
            D.Add(pet, "nextEvolveGold", 500);
            return D.Obj("delItems", gain.Removed(), "updateItems", c.st.ItemList(gain.updated), "petDto", c.st.PetDic(c.Rec, pet));
        }

        /// <summary>
        /// What evolving would give.
        /// </summary>
        static Dictionary<string, object> ChangePetResult(Ctx c)
        {
            Dictionary<string, object> pet = MyPet(c, c.Str("petId"));
            return D.Obj("petChangeResultDto", D.Obj("petId", pet["id"], "refineryCount", D.Int(pet, "refineryCount") + 1,
                "attack", D.Int(pet, "attack") + D.Int(pet, "changeAttack"), "hp", D.Int(pet, "hp") + D.Int(pet, "changeHp"),
                "addAttack", D.Int(pet, "changeAttack"), "addHp", D.Int(pet, "changeHp"), "openSkill", D.Int(pet, "openSkill")));
        }

        /// <summary>
        /// Trains a pet for nextTrainGold: attack, hp and spell go up by the seed's washStep up to their max.
        /// </summary>
        static Dictionary<string, object> WashPet(Ctx c)
        {
            Dictionary<string, object> pet = MyPet(c, c.Str("petId"));
            Dictionary<string, object> step = c.st.Table("washStep");
            int addAttack = Math.Max(0, Math.Min(D.Int(step, "attack"), D.Int(pet, "maxAttackTmp") - D.Int(pet, "washAttack")));
            int addHp = Math.Max(0, Math.Min(D.Int(step, "hp"), D.Int(pet, "maxHpTmp") - D.Int(pet, "washHp")));
            int addSpell = Math.Max(0, Math.Min(D.Int(step, "spell"), D.Int(pet, "maxSpellTmp") - D.Int(pet, "washSpell")));
            if (addAttack + addHp + addSpell == 0)
            {
                throw new Fail("3", "training is at its max");
            }
            c.Pay("gold", D.Int(pet, "nextTrainGold"));
            D.Add(pet, "washAttack", addAttack);
            D.Add(pet, "washHp", addHp);
            D.Add(pet, "washSpell", addSpell);
            D.Add(pet, "attack", addAttack);
            D.Add(pet, "hp", addHp);
            D.Add(pet, "spell", addSpell);
            return D.Obj("petDto", c.st.PetDic(c.Rec, pet), "curAddAttackTmp", addAttack, "curAddHpTmp", addHp, "curAddSpellTmp", addSpell);
        }

        /// <summary>
        /// Raises the skill at seat to its next level (next id of the skill table), eating pets and nextSkillGold.
        /// </summary>
        static Dictionary<string, object> UpgradePetSkill(Ctx c)
        {
            string petId = c.Str("petId");
            Dictionary<string, object> pet = MyPet(c, petId);
            Dictionary<string, object> skill = D.Find(pet["skillDtoList"], "seat", c.Int("seat"));
            if (skill == null)
            {
                throw new Fail("1", "no skill at seat " + c.Int("seat"));
            }
            List<string> eaten = EatenPets(c, petId);
            if (eaten.Count == 0)
            {
                throw new Fail("4", "nothing to eat");
            }
            int next = D.Int(skill, "skillConfigId") + 1;
            if (!D.Strs(D.List(c.st.seed, "skillIds")).Contains(next.ToString()))
            {
                throw new Fail("3", "skill at its max level");
            }
            c.Pay("gold", D.Int(skill, "nextSkillGold"));
            c.st.RemovePets(c.Rec, eaten);
            skill["skillConfigId"] = next;
            skill["isOpen"] = 1;
            D.Add(skill, "skillLvLimit", 10);
            D.Add(skill, "nextSkillGold", 200);
            return D.Obj("petSkillDto", D.CopyOf(skill));
        }

        static Dictionary<string, object> PetEquipment(Ctx c, out Dictionary<string, object> pet)
        {
            pet = MyPet(c, c.Str("petId"));
            Dictionary<string, object> equipment = D.Find(pet["equipmentDtoList"], "id", c.Str("equipmentId"));
            if (equipment == null)
            {
                throw new Fail("1", "no equipment " + c.Str("equipmentId") + " on the pet");
            }
            return equipment;
        }

        /// <summary>
        /// Strengthens a pet's equipment count times (1 or 10), each for strongUseGlod gold, as far as the gold goes:
        /// the strengthening bonus (strongX, the same as curStrongX) grows by nextStrongX a level.
        /// </summary>
        static Dictionary<string, object> EquipmentStrong(Ctx c)
        {
            Dictionary<string, object> pet;
            Dictionary<string, object> equipment = PetEquipment(c, out pet);
            int times = Math.Max(1, c.Int("count", 1));
            for (int i = 0; i < times; i++)
            {
                if (i > 0 && D.Int(c.Player, "gold") < D.Int(equipment, "strongUseGlod"))
                {
                    break;
                }
                c.Pay("gold", D.Int(equipment, "strongUseGlod"));
                D.Add(equipment, "lv", 1);
                D.Add(equipment, "strongAttack", D.Int(equipment, "nextStrongAttack"));
                D.Add(equipment, "strongHp", D.Int(equipment, "nextStrongHp"));
                equipment["curStrongAttack"] = D.Int(equipment, "strongAttack");
                equipment["curStrongHp"] = D.Int(equipment, "strongHp");
                D.Add(equipment, "strongUseGlod", 20);
            }
            return D.Obj("petEquipmentDto", D.CopyOf(equipment));
        }

        /// <summary>
        /// Raises a pet equipment's quality for its items (upgradeQualityItemId x count) and gold; one more hole.
        /// </summary>
        static Dictionary<string, object> UpgradeEquipmentQuality(Ctx c)
        {
            Dictionary<string, object> pet;
            Dictionary<string, object> equipment = PetEquipment(c, out pet);
            if (D.Int(equipment, "quality") >= 5)
            {
                throw new Fail("3", "quality at its max");
            }
            Gain gain = new Gain();
            if (!c.st.TakeConfig(c.Rec, D.Int(equipment, "upgradeQualityItemId"), D.Int(equipment, "upgradeQualityItemCount"), gain))
            {
                throw new Fail("2", "not enough items to raise the quality");
            }
            c.Pay("gold", D.Int(equipment, "rainingDegreeGold"));
            D.Add(equipment, "quality", 1);
            equipment["hole"] = D.Int(equipment, "nextHole");
            D.Add(equipment, "nextHole", 1);
            D.Add(equipment, "rankAttack", D.Int(equipment, "nextRankAttack"));
            D.Add(equipment, "rankHp", D.Int(equipment, "nextRankHp"));
            return D.Obj("delItems", gain.Removed(), "updateItems", c.st.ItemList(gain.updated), "petEquipmentDto", D.CopyOf(equipment));
        }

        static Dictionary<string, object> PetEquipmentMosaic(Ctx c)
        {
            Dictionary<string, object> pet;
            Dictionary<string, object> equipment = PetEquipment(c, out pet);
            Dictionary<string, object> reply;
            Mosaic(c, equipment, 8, out reply);
            reply["petEquipmentDto"] = D.CopyOf(equipment);
            return reply;
        }

        /// <summary>
        /// Sells pets for gold, by the rule SellPetPanel shows: (700 * starLv * starLv / 2 + all its exp) / 1.2 each.
        /// </summary>
        static Dictionary<string, object> SoldPet(Ctx c)
        {
            List<string> ids = D.Strs(D.Get(c.req, "petIds"));
            float gold = 0;
            foreach (string id in ids)
            {
                Dictionary<string, object> pet = MyPet(c, id);
                gold += (700 * D.Int(pet, "starLv") * D.Int(pet, "starLv") / 2 + PetAllExp(c.st, pet)) / 1.2f;
            }
            c.st.RemovePets(c.Rec, ids);
            D.Add(c.Player, "gold", (int)gold);
            return D.Obj("petIds", new List<object>(ids));
        }

        #endregion

        #region guide

        /// <summary>
        /// A guide step done: steps up to 10 are the main guide's progress; a higher one (an optional
        /// guide, 1200 -> 12) leaves the player's optinalStep list.
        /// </summary>
        static Dictionary<string, object> GuideNextStep(Ctx c)
        {
            int step = c.Int("step");
            if (step <= 10)
            {
                c.Rec["guideStep"] = step;
            }
            else
            {
                Dictionary<string, object> player = D.Dic(c.Rec, "player");
                player["optinalStep"] = (D.Str(player, "optinalStep") ?? "").Replace(step + ",", "");
            }
            return Empty(c);
        }

        static Dictionary<string, object> GuideSelectPetList(Ctx c)
        {
            List<object> list = new List<object>();
            List<object> pets = D.List(c.st.seed, "guidePets");
            for (int i = 0; i < pets.Count; i++)
            {
                list.Add(PetBaseDto(c.st, D.Int(pets[i]), i));
            }
            return D.Obj("petList", list);
        }

        /// <summary>
        /// The new player's first pet (a config id of guidePets); it joins the PVE pack.
        /// </summary>
        static Dictionary<string, object> GuideSelect(Ctx c)
        {
            int configId = c.Int("petId");
            if (!D.Strs(D.List(c.st.seed, "guidePets")).Contains(configId.ToString()))
            {
                throw new Fail("1", "pet " + configId + " cannot be chosen");
            }
            Dictionary<string, object> pet = c.st.NewPet(c.Rec, configId, 1);
            List<object> fighters = D.List(c.st.Pack(c.Rec, 0), "pets");
            if (fighters.Count < 4)
            {
                fighters.Add(D.Obj("id", pet["id"], "seat", fighters.Count));
            }
            return D.Obj("petBaseInfoDto", c.st.PetDic(c.Rec, pet));
        }

        #endregion
    }
}
