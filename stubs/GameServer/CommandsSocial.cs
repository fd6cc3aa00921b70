// Stand-in for the game's servers (not the real servers): friends, mail, chat, handbook, lottery, activities,
// VIP and achievement commands.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Commands
    {
        #region friends

        static Dictionary<string, object> Someone(Ctx c, string playerId)
        {
            Dictionary<string, object> person = playerId == c.session.playerId ? null : Person(c.st, playerId);
            if (person == null)
            {
                throw new Fail("1", "no other player " + playerId);
            }
            return person;
        }

        static Dictionary<string, object> FriendEntry(Ctx c, string friendId)
        {
            Dictionary<string, object> entry = D.Find(D.List(c.Rec, "friends"), "friendId", friendId);
            if (entry == null)
            {
                throw new Fail("1", friendId + " is no friend");
            }
            return entry;
        }

        static Dictionary<string, object> ViewFriend(Ctx c)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> entry in D.Dics(D.List(c.Rec, "friends")))
            {
                Dictionary<string, object> person = Person(c.st, D.Str(entry, "friendId"));
                if (person == null)
                {
                    continue;
                }
                Dictionary<string, object> dto = FriendView(person);
                dto["gold"] = D.Int(person, "gold");
                dto["guildName"] = D.Str(person, "society");
                dto["loginDate"] = D.Str(person, "loginDate");
                dto["shareExp"] = D.Int(entry, "shareExp");
                dto["isGet"] = D.Int(entry, "isGet");
                list.Add(dto);
            }
            return D.Obj("friendDtos", list, "friendCount", list.Count, "maxCount", 20 + 5 * D.Int(c.Player, "vipLv"));
        }

        /// <summary>
        /// Players who are not friends yet and have not been asked.
        /// </summary>
        static Dictionary<string, object> RecommendFriend(Ctx c)
        {
            List<object> list = new List<object>();
            List<string> known = D.Strs(D.List(c.Rec, "sentApplies"));
            known.AddRange(D.Strs(D.List(c.Rec, "applies")));
            known.Add(c.session.playerId);
            foreach (Dictionary<string, object> entry in D.Dics(D.List(c.Rec, "friends")))
            {
                known.Add(D.Str(entry, "friendId"));
            }
            foreach (Dictionary<string, object> person in People(c.st))
            {
                if (!known.Contains(D.Str(person, "playerId")))
                {
                    list.Add(FriendView(person));
                }
            }
            return D.Obj("recfriends", list);
        }

        /// <summary>
        /// Asks a player to be friends: a player of a record gets the application (and friend#request when online).
        /// </summary>
        static Dictionary<string, object> ApplyAddFriend(Ctx c)
        {
            string friendId = c.Str("friendId");
            Someone(c, friendId);
            if (D.Find(D.List(c.Rec, "friends"), "friendId", friendId) != null)
            {
                throw new Fail("2", friendId + " is a friend already");
            }
            if (!D.Strs(D.List(c.Rec, "sentApplies")).Contains(friendId))
            {
                D.List(c.Rec, "sentApplies").Add(friendId);
            }
            Dictionary<string, object> target = c.st.Record(friendId);
            if (target != null && !D.Strs(D.List(target, "applies")).Contains(c.session.playerId))
            {
                D.List(target, "applies").Add(c.session.playerId);
                foreach (Session session in StandInServer.Sessions())
                {
                    if (session.playerId == friendId)
                    {
                        c.Push(session, "friend#request", new Dictionary<string, object>());
                    }
                }
            }
            return Empty(c);
        }

        static Dictionary<string, object> ViewApply(Ctx c)
        {
            List<object> list = new List<object>();
            foreach (string id in D.Strs(D.List(c.Rec, "applies")))
            {
                Dictionary<string, object> person = Person(c.st, id);
                if (person != null)
                {
                    list.Add(FriendView(person));
                }
            }
            return D.Obj("applyFriends", list);
        }

        static Dictionary<string, object> AgreeAddFriend(Ctx c)
        {
            string friendId = c.Str("friendId");
            List<object> applies = D.List(c.Rec, "applies");
            int index = D.Strs(applies).IndexOf(friendId);
            if (index < 0)
            {
                throw new Fail("1", friendId + " did not ask");
            }
            applies.RemoveAt(index);
            D.List(c.Rec, "friends").Add(D.Obj("friendId", friendId, "shareExp", 20, "isGet", 0));
            Dictionary<string, object> other = c.st.Record(friendId);
            if (other != null && D.Find(D.List(other, "friends"), "friendId", c.session.playerId) == null)
            {
                D.List(other, "friends").Add(D.Obj("friendId", c.session.playerId, "shareExp", 20, "isGet", 0));
            }
            return Empty(c);
        }

        static Dictionary<string, object> CleanApply(Ctx c)
        {
            D.List(c.Rec, "applies").Clear();
            return Empty(c);
        }

        static Dictionary<string, object> DeleteFriend(Ctx c)
        {
            D.List(c.Rec, "friends").Remove(FriendEntry(c, c.Str("friendId")));
            return Empty(c);
        }

        /// <summary>
        /// A player by name: {playerInfo} or {} when none.
        /// </summary>
        static Dictionary<string, object> SearchFriend(Ctx c)
        {
            foreach (Dictionary<string, object> person in People(c.st))
            {
                if (D.Str(person, "name") == c.Str("name") && D.Str(person, "playerId") != c.session.playerId)
                {
                    return D.Obj("playerInfo", FriendView(person));
                }
            }
            return Empty(c);
        }

        /// <summary>
        /// Takes the exp a friend shares (once; shareExpCount times a day).
        /// </summary>
        static Dictionary<string, object> FriendGetExp(Ctx c)
        {
            Dictionary<string, object> entry = FriendEntry(c, c.Str("friendId"));
            if (D.Int(entry, "isGet") == 1 || D.Int(c.Player, "shareExpCount") <= 0)
            {
                throw new Fail("2", "no exp to take");
            }
            entry["isGet"] = 1;
            D.Add(c.Player, "shareExpCount", -1);
            GameState.AddExp(c.Player, D.Int(entry, "shareExp"), D.Int(c.st.seed, "expPerLevel", 100));
            return D.Obj("playerDto", c.st.PlayerDto(c.Rec));
        }

        #endregion

        #region mail

        static Dictionary<string, object> Mail(Ctx c)
        {
            Dictionary<string, object> mail = D.Find(D.List(c.Rec, "mails"), "id", c.Str("emailId"));
            if (mail == null)
            {
                throw new Fail("1", "no mail " + c.Str("emailId"));
            }
            return mail;
        }

        static Dictionary<string, object> ViewMail(Ctx c)
        {
            return D.Obj("list", Json.Copy(D.List(c.Rec, "mails")));
        }

        static Dictionary<string, object> ReadMail(Ctx c)
        {
            Mail(c)["isRead"] = 1;
            return Empty(c);
        }

        /// <summary>
        /// Deletes one mail, or all of them when emailId is null.
        /// </summary>
        static Dictionary<string, object> DeleteMail(Ctx c)
        {
            if (c.Str("emailId") == null)
            {
                D.List(c.Rec, "mails").Clear();
            }
            else
            {
                D.List(c.Rec, "mails").Remove(Mail(c));
            }
            return Empty(c);
        }

        /// <summary>
        /// Takes a mail's attachments (type 1 money, 2 pet, 3 item, 4 gold, 5 exp); the mail is gone afterwards.
        /// </summary>
        static Dictionary<string, object> GetMailAffix(Ctx c)
        {
            Dictionary<string, object> mail = Mail(c);
            List<Dictionary<string, object>> affixes = D.Dics(D.Get(mail, "affixList"));
            if (affixes.Count == 0)
            {
                throw new Fail("2", "mail has no attachment");
            }
            Dictionary<string, object> reward = D.Obj("items", new List<object>(), "pets", new List<object>());
            foreach (Dictionary<string, object> affix in affixes)
            {
                int value = D.Int(affix, "value");
                switch (D.Int(affix, "type"))
                {
                    case 1: D.Add(reward, "money", value); break;
                    case 2:
                        for (int i = 0; i < Math.Max(1, value); i++)
                        {
                            D.List(reward, "pets").Add(D.Int(affix, "configId"));
                        }
                        break;
                    case 3: D.List(reward, "items").Add(D.Obj("configId", D.Int(affix, "configId"), "count", Math.Max(1, value))); break;
                    case 4: D.Add(reward, "gold", value); break;
                    case 5: D.Add(reward, "exp", value); break;
                }
            }
            Gain gain = new Gain();
            c.st.Give(c.Rec, reward, gain);
            D.List(c.Rec, "mails").Remove(mail);
            return D.Obj("playerDto", c.st.PlayerDto(c.Rec), "addPetList", PetDtos(c, gain.pets),
                "updateItems", c.st.ItemList(gain.updated), "addItems", c.st.ItemList(gain.added));
        }

        #endregion

        #region chat

        /// <summary>
        /// A chat message: answered to the sender and pushed to the receiver (private) or to every other player online.
        /// </summary>
        static Dictionary<string, object> SendChat(Ctx c)
        {
            const int PRIVATE = 1;
            int type = c.Int("type");
            string content = c.Str("content");
            if (string.IsNullOrEmpty(content))
            {
                throw new Fail("1", "empty message");
            }
            string receiverId = c.Str("receiverId");
            string receiverName = string.Empty;
            if (type == PRIVATE)
            {
                receiverName = D.Str(Someone(c, receiverId), "name");
            }
            Dictionary<string, object> player = c.Player;
            Dictionary<string, object> chat = D.Obj("type", type, "content", content, "senderId", player["playerId"],
                "senderName", player["name"], "senderSex", D.Int(player, "sex"), "senderImage", D.Int(player, "figureurl"),
                "senderLv", D.Int(player, "lv"), "receiverId", receiverId, "receiverName", receiverName, "time", GameState.Now());
            foreach (Session session in StandInServer.Sessions())
            {
                if (session == c.session || session.playerId == null)
                {
                    continue;
                }
                if (type != PRIVATE || session.playerId == receiverId)
                {
                    c.Push(session, "chat#msg_send", D.Obj("chatDto", D.CopyOf(chat)));
                }
            }
            return D.Obj("chatDto", chat);
        }

        #endregion

        #region handbook, lottery, activities, VIP

        static Dictionary<string, object> ViewLight(Ctx c)
        {
            return D.Obj("lightDtoList", Json.Copy(D.List(c.Rec, "lights")));
        }

        /// <summary>
        /// Draws count (1 or 10) rewards of the lottery list in turn; type 1 pays with lottery tickets (the item
        /// lotteryTicket, lottery or tenLottery of them), else money.
        /// Type 1 gold, 2 money, 3 item, 4 pet.
        /// </summary>
        static Dictionary<string, object> OpenLottery(Ctx c)
        {
            int count = c.Int("count", 1) >= 10 ? 10 : 1;
            Dictionary<string, object> info = c.st.Table("lotteryInfo");
            Gain gain = new Gain();
            if (c.Int("type") == 1)
            {
                if (!c.st.TakeConfig(c.Rec, D.Int(info, "lotteryTicket"), D.Int(info, count == 10 ? "tenLottery" : "lottery"), gain))
                {
                    throw new Fail("2", "not enough lottery items");
                }
            }
            else
            {
                c.Pay("money", D.Int(info, count == 10 ? "tenMoneyLottery" : "moneyLottey"));
            }
            List<object> pool = D.List(c.st.seed, "lotteryRewards");
            List<object> rewards = new List<object>();
            for (int i = 0; i < count; i++)
            {
                int index = D.Int(c.Rec, "lotteryIndex");
                c.Rec["lotteryIndex"] = (index + 1) % pool.Count;
                Dictionary<string, object> entry = (Dictionary<string, object>)pool[index];
                Dictionary<string, object> dto = D.Obj("type", D.Int(entry, "type"), "gold", D.Int(entry, "gold"), "money", D.Int(entry, "money"),
                    "itemId", D.Int(entry, "itemId"), "petBaseDto", null);
                switch (D.Int(entry, "type"))
                {
                    case 1: c.st.Give(c.Rec, D.Obj("gold", D.Int(entry, "gold")), gain); break;
                    case 2: c.st.Give(c.Rec, D.Obj("money", D.Int(entry, "money")), gain); break;
                    case 3: c.st.AddItem(c.Rec, D.Int(entry, "itemId"), 1, gain); break;
                    case 4:
                        gain.pets.Add(c.st.NewPet(c.Rec, D.Int(entry, "petBaseId"), 1));
                        dto["petBaseDto"] = PetBaseDto(c.st, D.Int(entry, "petBaseId"), i);
                        break;
                }
                rewards.Add(dto);
            }
            return D.Obj("addItems", c.st.ItemList(gain.added), "updateItems", c.st.ItemList(gain.updated), "addPets", PetDtos(c, gain.pets),
                "delItems", gain.Removed(), "rewardDto", rewards);
        }

        static Dictionary<string, object> ViewActivity(Ctx c)
        {
            return D.Obj("notices", Json.Copy(D.List(c.st.seed, "notices")));
        }

        static Dictionary<string, object> ViewVip(Ctx c)
        {
            return D.Obj("vipDto", D.CopyOf(D.Dic(c.Rec, "vip")));
        }

        static Dictionary<string, object> VipRow(Ctx c)
        {
            return D.Find(D.List(c.st.seed, "vip"), "lv", D.Int(D.Dic(c.Rec, "vip"), "lv"));
        }

        /// <summary>
        /// The VIP level's daily reward, once.
        /// </summary>
        static Dictionary<string, object> VipDayReward(Ctx c)
        {
            Dictionary<string, object> vip = D.Dic(c.Rec, "vip");
            if (D.Int(vip, "dayReward") == 1)
            {
                throw new Fail("2", "daily reward taken");
            }
            vip["dayReward"] = 1;
            c.st.Give(c.Rec, D.Get(VipRow(c), "day") as Dictionary<string, object>, new Gain());
            return Empty(c);
        }

        /// <summary>
        /// The VIP level's gift, once: its pets come back in petlist.
        /// </summary>
        static Dictionary<string, object> VipLvReward(Ctx c)
        {
            Dictionary<string, object> vip = D.Dic(c.Rec, "vip");
            if (D.Int(vip, "lvReward") == 1)
            {
                throw new Fail("2", "level gift taken");
            }
            vip["lvReward"] = 1;
            Gain gain = new Gain();
            c.st.Give(c.Rec, D.Get(VipRow(c), "lvReward") as Dictionary<string, object>, gain);
            return D.Obj("petlist", PetDtos(c, gain.pets));
        }

        #endregion

        #region achievements

        static Dictionary<string, object> AchieveDto(Ctx c, Dictionary<string, object> achieve)
        {
            Dictionary<string, object> dto = D.CopyOf(achieve);
            dto["dropDto"] = c.st.DropDto(D.Get(c.st.Table("achieveRewards"), D.Str(achieve, "configId")) as Dictionary<string, object>);
            return dto;
        }

        static Dictionary<string, object> ShowAchieve(Ctx c)
        {
            List<object> list = new List<object>();
            foreach (Dictionary<string, object> achieve in D.Dics(D.List(c.Rec, "achievements")))
            {
                list.Add(AchieveDto(c, achieve));
            }
            return D.Obj("achieveList", list);
        }

        /// <summary>
        /// Takes a finished achievement's reward (status 1 afterwards).
        /// </summary>
        static Dictionary<string, object> SubmitAchieve(Ctx c)
        {
            Dictionary<string, object> achieve = D.Find(D.List(c.Rec, "achievements"), "configId", c.Int("configId"));
            if (achieve == null || D.Int(achieve, "isSuccess") != 1 || D.Int(achieve, "status") == 1)
            {
                throw new Fail("1", "no achievement reward to take for " + c.Int("configId"));
            }
            achieve["status"] = 1;
            Gain gain = new Gain();
            c.st.Give(c.Rec, D.Get(c.st.Table("achieveRewards"), D.Str(achieve, "configId")) as Dictionary<string, object>, gain, false);
            return D.Obj("playerAchieveDto", AchieveDto(c, achieve), "playerDto", c.st.PlayerDto(c.Rec), "addItems", c.st.ItemList(gain.added));
        }

        #endregion
    }
}
