/*
 * Holds the route strings for inventory and player-equipment replies and binds each one to a
 * PackageMessageHandle method through MessgeHandle.RegisterMsgHanle. The isLoding flag is shared
 * with ShowPackage: setting it true makes the next show or sort reply refresh the data without
 * opening the panel, and ShowPackage then clears it. The routes are mutable static fields whose
 * values are read when RegisterMessage runs, so reassigning one later does not change a route that
 * is already registered.
 */
using UnityEngine;
using NetWork.NetFrame;
using MGResouce;

namespace GameMessgeHandle
{
    /// <summary>
    /// 背包消息注册类
    /// </summary>
    public class PackageMessageRegister
    {
        /// <summary>
        /// 背包是否加载
        /// </summary>
        public static bool isLoding = false;

        /// <summary>
        /// 显示背包
        /// </summary>
        public static string SHOW_PACK_ITEMS = "item#show_pack_items";

        /// <summary>
        /// 出售物品
        /// </summary>
        public static string SELL_ITEM = "item#sell_item";

        /// <summary>
        /// 物品整理
        /// </summary>
        public static string ITEN_SORT = "item#item_sort";

        /// <summary>
        /// 使用道具物品
        /// </summary>
        public static string USE_ITEM = "item#use_item";

        /// <summary>
        /// 领取道具盒的装备
        /// </summary>
        public static string RECEIVE_BOX_ITEM = "item#receive_box_item";

        /// <summary>
        /// 出售道具盒的装备
        /// </summary>
        public static string SELL_BOX_ITEM = "item#sell_box_item";

        /// <summary>
        /// 背包扩容
        /// </summary>
        public static string EXPAND_PACK = "item#expand_pack";

        /// <summary>
        /// 领取背包道具盒
        /// </summary>
        public static string BOX_INTO_PACK = "item#box_into_pack";

        /// <summary>
        /// 出售不来
        /// </summary>
        public static string SELL_NO_PACK_BOX = "item#sell_no_pack_box";

        /// <summary> 
        /// 装备装备(人物添加装备)
        /// </summary>
        public static string PLAYER_ADD_EQUIPMENT = "player#player_add_equipment";

        /// <summary>
        /// 卸下装备(人物卸下装备)
        /// </summary>
        public static string PLAYER_OFF_EQUIPMENT = "player#player_off_equipment";

        /// <summary>
        /// Registers eleven routes, one per handler: nine with the "item#" prefix and two with
        /// "player#".
        /// </summary>
        public static void RegisterMessage()
        {
            // ITEN_SORT also ends in ShowPackage, so isLoding affects sort replies as well as show
            // replies.
            MessgeHandle.RegisterMsgHanle(SHOW_PACK_ITEMS, PackageMessageHandle.ShowPackage);
            MessgeHandle.RegisterMsgHanle(SELL_ITEM, PackageMessageHandle.SellItem);
            MessgeHandle.RegisterMsgHanle(ITEN_SORT, PackageMessageHandle.ItemSort);
            MessgeHandle.RegisterMsgHanle(USE_ITEM, PackageMessageHandle.UseItem);
            MessgeHandle.RegisterMsgHanle(RECEIVE_BOX_ITEM, PackageMessageHandle.ReceiveBoxItem);
            MessgeHandle.RegisterMsgHanle(SELL_BOX_ITEM, PackageMessageHandle.SellBoxItem);
            MessgeHandle.RegisterMsgHanle(EXPAND_PACK, PackageMessageHandle.ExpandPack);
            MessgeHandle.RegisterMsgHanle(BOX_INTO_PACK, PackageMessageHandle.BoxIntoPack);
            MessgeHandle.RegisterMsgHanle(SELL_NO_PACK_BOX, PackageMessageHandle.SellNoPackBox);
            MessgeHandle.RegisterMsgHanle(PLAYER_ADD_EQUIPMENT, PackageMessageHandle.PlayerAddEquipment);
            MessgeHandle.RegisterMsgHanle(PLAYER_OFF_EQUIPMENT, PackageMessageHandle.PlayerOffEquipment);
        }
    }
}
