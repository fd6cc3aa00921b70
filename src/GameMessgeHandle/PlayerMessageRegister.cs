/*
 * Declares the command strings for player, pet formation, activity, dungeon, sign-in, rank, gift
 * and shop messages, and binds most of them to PlayerMessageHandle methods. MessgeHandle matches
 * these strings exactly, so a constant's name and its string need not agree: SHOW_FUBEN_INFO, for
 * example, is "carbon#show_carbon". RegisterMessage must run, through
 * MessgeHandle.RegisterAllMessage, before these replies arrive. Otherwise each reply is logged as
 * having no handler and is dropped.
 */
namespace GameMessgeHandle
{
    /// <summary>
    /// 玩家相关消息注册类：玩家信息、出战宠物、副本、活跃度、签到、排行、礼包
    /// </summary>
    public class PlayerMessageRegister
    {
        /// <summary>
        /// 金币更新（服务器推送）
        /// </summary>
        public static string COMMON_UPDATE_GOLD = "common#update_gold";

        /// <summary>
        /// 银币更新（服务器推送）
        /// </summary>
        public static string COMMON_UPDATE_MONEY = "common#update_money";

        /// <summary>
        /// 玩家升级（服务器推送）
        /// </summary>
        public static string PLAYER_LEVEL_UP = "player#level_up";

        /// <summary>
        /// 查看其他玩家信息
        /// </summary>
        public static string SHOW_PLAYER_INFO = "player#show_player_info";

        /// <summary>
        /// 角色技能界面
        /// </summary>
        public static string SKILL_PLAYER_VIEW = "skill#player_view";

        /// <summary>
        /// 退出游戏
        /// </summary>
        public static string CLOSE_GAME = "common#close_game";

        /// <summary>
        /// 签到
        /// </summary>
        public static string COMMON_CHECK = "common#check";

        /// <summary>
        /// 排行榜
        /// </summary>
        public static string COMMON_RANK = "common#rank";

        /// <summary>
        /// 礼包码兑换
        /// </summary>
        public static string GIFT_PACKAGE = "gift#package";

        /// <summary>
        /// 设置出战宠物（阵型）
        /// </summary>
        public static string FIGHT_PET_PACK = "fight#pet_pack";

        /// <summary>
        /// 显示出战宠物背包
        /// </summary>
        public static string FIGHT_SHOW_PET_PACK = "fight#show_pet_pack";

        /// <summary>
        /// 所有活跃度信息
        /// </summary>
        public static string ACTIVE_VIEW_ALL_ACTIVE = "active#view_all_active";

        /// <summary>
        /// 领取活跃度奖励
        /// </summary>
        public static string ACTIVE_ACTIVE_REWARD = "active#active_reward";

        /// <summary>
        /// 副本信息
        /// </summary>
        public static string SHOW_FUBEN_INFO = "carbon#show_carbon";

        /// <summary>
        /// 进入副本（副本内的据点）
        /// </summary>
        public static string JOIN_FUBEN_INFO = "carbon#join_carbon";

        /// <summary>
        /// 重置副本
        /// </summary>
        public static string RESET_FUBEN_CARBON = "carbon#reset_carbon";

        /// <summary>
        /// 购买副本关卡攻打次数
        /// </summary>
        public static string CARBON_BUY_FIGHT_COUNT = "carbon#buy_fight_count";

        /// <summary>
        /// 购买副本识破次数
        /// </summary>
        public static string CARBON_BUY_OPEN_COUNT = "carbon#buy_open_count";

        /// <summary>
        /// 出战副本据点
        /// </summary>
        public static string JOIN_FUBEN_POINT = "carbon#join_point";

        /// <summary>
        /// 副本据点战斗结果
        /// </summary>
        public static string CARBON_POINT_RESULT = "carbon#point_result";

        /// <summary>
        /// 商城物品列表
        /// </summary>
        public static string SHOP_VIEW_SHOP = "shop#view_shop";

        /// <summary>
        /// 购买（或赠送）商城物品
        /// </summary>
        public static string SHOP_BUY_ITEM = "shop#buy_item";

        /// <summary>
        /// 充值下订单（返回订单号，交给平台支付）
        /// </summary>
        public static string SHOP_PAY = "shop#pay";

        /// <summary>
        /// The constants are public static fields that are read when this method runs. The table is
        /// therefore keyed by whatever values the fields hold at that moment.
        /// </summary>
        public static void RegisterMessage()
        {
            // These three handlers serve updates pushed by the server, so they can arrive at any
            // time after login, without a matching request.
            MessgeHandle.RegisterMsgHanle(COMMON_UPDATE_GOLD, PlayerMessageHandle.CommonUpdateGold);
            MessgeHandle.RegisterMsgHanle(COMMON_UPDATE_MONEY, PlayerMessageHandle.CommonUpdateMoney);
            MessgeHandle.RegisterMsgHanle(PLAYER_LEVEL_UP, PlayerMessageHandle.PlayerLevelUp);
            MessgeHandle.RegisterMsgHanle(SHOW_PLAYER_INFO, PlayerMessageHandle.ShowPlayerInfo);
            MessgeHandle.RegisterMsgHanle(SKILL_PLAYER_VIEW, PlayerMessageHandle.SkillPlayerView);
            MessgeHandle.RegisterMsgHanle(COMMON_CHECK, PlayerMessageHandle.SignIn);
            MessgeHandle.RegisterMsgHanle(COMMON_RANK, PlayerMessageHandle.RankMessageHandle);
            MessgeHandle.RegisterMsgHanle(GIFT_PACKAGE, PlayerMessageHandle.ReceiveGift);
            // Setting the fighting pets and showing the pet pack use separate commands and
            // separate handlers.
            MessgeHandle.RegisterMsgHanle(FIGHT_PET_PACK, PlayerMessageHandle.FightPetPack);
            MessgeHandle.RegisterMsgHanle(FIGHT_SHOW_PET_PACK, PlayerMessageHandle.ShowPetPack);
            // The activity list and the activity reward claim are answered by two different
            // handlers.
            MessgeHandle.RegisterMsgHanle(ACTIVE_VIEW_ALL_ACTIVE, PlayerMessageHandle.GetAllLiveness);
            MessgeHandle.RegisterMsgHanle(ACTIVE_ACTIVE_REWARD, PlayerMessageHandle.GetLivenessReward);
            // The dungeon commands all share the carbon# prefix, but each one has its own handler.
            // A battle result at a point arrives as carbon#point_result and is handled by
            // LevelEndResult.
            MessgeHandle.RegisterMsgHanle(SHOW_FUBEN_INFO, PlayerMessageHandle.ShowFuBenInfo);
            MessgeHandle.RegisterMsgHanle(JOIN_FUBEN_INFO, PlayerMessageHandle.JoinuBenInfo);
            MessgeHandle.RegisterMsgHanle(RESET_FUBEN_CARBON, PlayerMessageHandle.RestBenInfo);
            MessgeHandle.RegisterMsgHanle(CARBON_BUY_FIGHT_COUNT, PlayerMessageHandle.BuyFightCount);
            MessgeHandle.RegisterMsgHanle(CARBON_BUY_OPEN_COUNT, PlayerMessageHandle.BuyOpenCount);
            MessgeHandle.RegisterMsgHanle(JOIN_FUBEN_POINT, PlayerMessageHandle.JoinuBenPoint);
            MessgeHandle.RegisterMsgHanle(CARBON_POINT_RESULT, PlayerMessageHandle.LevelEndResult);
            // The shop listing, a purchase and a pay order each map to a separate handler.
            MessgeHandle.RegisterMsgHanle(SHOP_VIEW_SHOP, PlayerMessageHandle.GetShopInfo);
            MessgeHandle.RegisterMsgHanle(SHOP_BUY_ITEM, PlayerMessageHandle.BuyGetInfo);
            MessgeHandle.RegisterMsgHanle(SHOP_PAY, PlayerMessageHandle.ShowPay);
        }
    }
}
