// Stand-in for the game's servers (not the real servers): package commands (show, sell, sort, use, boxes, expand)
// and the player's equipment.
using System;
using System.Collections.Generic;

namespace GameServer
{
    static partial class Commands
    {
        static Dictionary<string, object> PackItem(Ctx c, string key)
        {
            Dictionary<string, object> item = c.st.Item(c.Rec, c.Str(key));
            if (item == null)
            {
                throw new Fail("1", "no item " + c.Str(key));
            }
            return item;
        }

        /// <summary>
        /// Reply of sell-like commands: deleteItems (the id) when the item is gone, else updateItems (one item).
        /// </summary>
        static Dictionary<string, object> SoldReply(Ctx c, Dictionary<string, object> item, Gain gain)
        {
            if (gain.removed.Count > 0)
            {
                return D.Obj("deleteItems", gain.removed[0]);
            }
            return D.Obj("updateItems", c.st.ItemDic(item));
        }

        /// <summary>
        /// Reply of use-like commands: optional deleteItems (the used item's id), updateItems, addItems.
        /// </summary>
        static Dictionary<string, object> UsedReply(Ctx c, Gain gain)
        {
            Dictionary<string, object> reply = D.Obj("updateItems", c.st.ItemList(gain.updated), "addItems", c.st.ItemList(gain.added));
            if (gain.removed.Count > 0)
            {
                reply["deleteItems"] = gain.removed[0];
            }
            return reply;
        }

        static Dictionary<string, object> ShowPackItems(Ctx c)
        {
            return D.Obj("playerPackDto", c.st.PackDto(c.Rec));
        }

        /// <summary>
        /// Sells count of an item (all of it when count is missing) for its price in money.
        /// </summary>
        static Dictionary<string, object> SellItem(Ctx c)
        {
            Dictionary<string, object> item = PackItem(c, "itemId");
            int count = c.Int("count", D.Int(item, "count"));
            if (count <= 0 || count > D.Int(item, "count") || D.Int(item, "isEquipment") == 1)
            {
                throw new Fail("2", "cannot sell " + count + " of item " + D.Str(item, "id"));
            }
            Gain gain = new Gain();
            c.st.TakeItem(c.Rec, item, count, gain);
            D.Add(c.Player, "money", D.Int(c.st.ItemRow(D.Int(item, "itemconfigId")), "price") * count);
            return SoldReply(c, item, gain);
        }

        /// <summary>
        /// Sorts the pack by type, config id and quality.
        /// </summary>
        static Dictionary<string, object> SortItems(Ctx c)
        {
            List<Dictionary<string, object>> items = D.Dics(D.List(c.Rec, "items"));
            items.Sort(delegate (Dictionary<string, object> a, Dictionary<string, object> b)
            {
                int diff = D.Int(a, "type").CompareTo(D.Int(b, "type"));
                if (diff == 0) diff = D.Int(a, "itemconfigId").CompareTo(D.Int(b, "itemconfigId"));
                if (diff == 0) diff = D.Int(b, "quality").CompareTo(D.Int(a, "quality"));
                return diff;
            });
            c.Rec["items"] = new List<object>(items);
            return ShowPackItems(c);
        }

        /// <summary>
        /// Uses one of an item: gives its "use" reward of the item table (a box gives its contents).
        /// </summary>
        static Dictionary<string, object> UseItem(Ctx c)
        {
            Dictionary<string, object> item = PackItem(c, "itemId");
            if (D.Int(item, "isUse") != 1)
            {
                throw new Fail("2", "item " + D.Str(item, "id") + " cannot be used");
            }
            Gain gain = new Gain();
            c.st.TakeItem(c.Rec, item, 1, gain);
            if (D.Int(item, "isBox") == 1)
            {
                foreach (Dictionary<string, object> content in D.Dics(D.Get(item, "boxItems")))
                {
                    c.st.AddItem(c.Rec, D.Int(content, "id"), 1, gain);
                }
            }
            else
            {
                c.st.Give(c.Rec, D.Get(c.st.ItemRow(D.Int(item, "itemconfigId")), "use") as Dictionary<string, object>, gain);
            }
            return UsedReply(c, gain);
        }

        static Dictionary<string, object> BoxItem(Ctx c)
        {
            Dictionary<string, object> box = PackItem(c, "itemId");
            if (D.Int(box, "isBox") != 1)
            {
                throw new Fail("2", "item " + D.Str(box, "id") + " is no box");
            }
            return box;
        }

        /// <summary>
        /// Opens one box and takes the chosen contents {itemConfigIds, itemId}.
        /// </summary>
        static Dictionary<string, object> ReceiveBoxItem(Ctx c)
        {
            Dictionary<string, object> box = BoxItem(c);
            List<string> chosen = D.Strs(D.Get(c.req, "itemConfigIds"));
            foreach (string configId in chosen)
            {
                if (D.Find(D.Get(box, "boxItems"), "id", configId) == null)
                {
                    throw new Fail("3", "item " + configId + " is not in the box");
                }
            }
            Gain gain = new Gain();
            c.st.TakeItem(c.Rec, box, 1, gain);
            foreach (string configId in chosen)
            {
                c.st.AddItem(c.Rec, D.Int(configId), 1, gain);
            }
            return UsedReply(c, gain);
        }

        /// <summary>
        /// Sells one box for its price in money.
        /// </summary>
        static Dictionary<string, object> SellBoxItem(Ctx c)
        {
            Dictionary<string, object> box = BoxItem(c);
            Gain gain = new Gain();
            c.st.TakeItem(c.Rec, box, 1, gain);
            D.Add(c.Player, "money", D.Int(c.st.ItemRow(D.Int(box, "itemconfigId")), "price"));
            return SoldReply(c, box, gain);
        }

        static Dictionary<string, object> ExpandPack(Ctx c)
        {
            D.Add(c.Rec, "packCount", Math.Max(0, c.Int("count", 10)));
            return Empty(c);
        }

        /// <summary>
        /// The box the player got outside the pack (noPackBox) goes into the pack as a new item.
        /// </summary>
        static Dictionary<string, object> BoxIntoPack(Ctx c)
        {
            int configId = D.Int(c.Rec, "noPackBox");
            if (configId == 0)
            {
                throw new Fail("1", "no box outside the pack");
            }
            c.Rec["noPackBox"] = 0;
            Dictionary<string, object> item = c.st.NewItem(c.Rec, configId, 1);
            return D.Obj("addItems", c.st.ItemDic(item));
        }

        static Dictionary<string, object> SellNoPackBox(Ctx c)
        {
            int configId = D.Int(c.Rec, "noPackBox");
            if (configId == 0)
            {
                throw new Fail("1", "no box outside the pack");
            }
            c.Rec["noPackBox"] = 0;
            int sellGold = D.Int(c.st.ItemRow(configId), "price");
            D.Add(c.Player, "money", sellGold);
            return D.Obj("sellGold", sellGold);
        }

        static Dictionary<string, object> PlayerEquipment(Ctx c, string key)
        {
            Dictionary<string, object> item = PackItem(c, key);
            if (D.Int(item, "type") != 1)
            {
                throw new Fail("2", "item " + D.Str(item, "id") + " is no player equipment");
            }
            return item;
        }

        /// <summary>
        /// Wears an equipment (the one worn in the same place comes off).
        /// </summary>
        static Dictionary<string, object> PlayerAddEquipment(Ctx c)
        {
            Dictionary<string, object> item = PlayerEquipment(c, "itemId");
            foreach (Dictionary<string, object> other in D.Dics(D.List(c.Rec, "items")))
            {
                if (D.Int(other, "type") == 1 && D.Int(other, "detailType") == D.Int(item, "detailType"))
                {
                    other["isEquipment"] = 0;
                }
            }
            item["isEquipment"] = 1;
            return Empty(c);
        }

        static Dictionary<string, object> PlayerOffEquipment(Ctx c)
        {
            PlayerEquipment(c, "itemId")["isEquipment"] = 0;
            return Empty(c);
        }

        /// <summary>
        /// Sets a gem (item) in a hole (seat 1..hole) of an equipment; the gem leaves the pack.
        /// </summary>
        static Dictionary<string, object> Mosaic(Ctx c, Dictionary<string, object> equipment, int gemType, out Dictionary<string, object> gemReply)
        {
            Dictionary<string, object> gem = PackItem(c, "itemId");
            int seat = c.Int("seat");
            if (D.Int(gem, "type") != gemType || seat < 1 || seat > D.Int(equipment, "hole"))
            {
                throw new Fail("2", "cannot set item " + D.Str(gem, "id") + " in hole " + seat);
            }
            List<object> holes = D.List(equipment, "mosaicItemList");
            holes.Remove(D.Find(holes, "seat", seat));
            holes.Add(D.Obj("seat", seat, "itemConfigId", D.Int(gem, "itemconfigId")));
            Gain gain = new Gain();
            c.st.TakeItem(c.Rec, gem, 1, gain);
            gemReply = gain.removed.Count > 0 ? D.Obj("delItem", gain.removed[0]) : D.Obj("updateItem", c.st.ItemDic(gem));
            return gem;
        }

        static Dictionary<string, object> PlayerEquipmentMosaic(Ctx c)
        {
            Dictionary<string, object> equipment = PlayerEquipment(c, "equipmentId");
            Dictionary<string, object> reply;
            Mosaic(c, equipment, 7, out reply);
            reply["playerEquipmentDto"] = D.Obj("id", equipment["id"], "itemDto", c.st.ItemDic(equipment), "seat", D.Int(equipment, "detailType") % 1000);
            return reply;
        }
    }
}
