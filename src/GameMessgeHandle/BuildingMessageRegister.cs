/*
 * Maps the building, pet, friend, mail, guide, lottery, activity and VIP command keys to methods
 * of BuildingMessageHandle. Each constant is a "module#action" string, and RegisterMessage passes
 * each one, with its handler, to MessgeHandle.RegisterMsgHanle, so both replies and server pushes
 * with that key reach the handler. The fields are static strings read when RegisterMessage runs,
 * so each key is registered with whatever value it holds at that moment.
 */
namespace GameMessgeHandle
{
    /// <summary>
    /// 建筑、宠物、好友、邮件、引导、抽奖、活动、VIP 消息注册类
    /// </summary>
    public class BuildingMessageRegister
    {
        #region 建筑

        /// <summary>
        /// 升级建筑
        /// </summary>
        public static string UPGRADE_BUILD = "build#upgrade_build";

        /// <summary>
        /// 清除建筑升级CD
        /// </summary>
        public static string CLEAR_BUILD_CD = "build#clear_build_cd";

        /// <summary>
        /// 解锁建筑（服务器推送）
        /// </summary>
        public static string BUILD_UNLOCK_BUILD = "build#unlock_build";

        #endregion

        #region 宠物

        /// <summary>
        /// 显示所有宠物基本信息
        /// </summary>
        public static string PET_SHOW_BUILD_PET = "pet#show_build_pet";

        /// <summary>
        /// 显示招募宠物
        /// </summary>
        public static string PET_SHOW_BUILD_RECRUIT_PET = "pet#show_build_recruit_pet";

        /// <summary>
        /// 刷新（招募）宠物
        /// </summary>
        public static string PET_REFRESH_PET = "pet#refresh_pet";

        /// <summary>
        /// 显示一只宠物的详细信息
        /// </summary>
        public static string PET_SHOW_PET = "pet#show_pet";

        /// <summary>
        /// 宠物吞噬升级
        /// </summary>
        public static string PET_EAT_PET = "pet#eat_pet";

        /// <summary>
        /// 宠物进化
        /// </summary>
        public static string PET_CHANGE_PET = "pet#change_pet";

        /// <summary>
        /// 宠物进化结果预览
        /// </summary>
        public static string PET_CHANGE_PET_RESULT = "pet#change_pet_result";

        /// <summary>
        /// 宠物洗练属性
        /// </summary>
        public static string PET_WASH_PET_PROPERTY = "pet#wash_pet_property";

        /// <summary>
        /// 宠物技能升级
        /// </summary>
        public static string UPGRADE_PET_SKILL = "pet#upgrade_pet_skill";

        /// <summary>
        /// 宠物装备强化
        /// </summary>
        public static string PET_EQUIPMENT_STRONG = "pet#equipment_strong";

        /// <summary>
        /// 宠物装备升品质
        /// </summary>
        public static string PET_UPGRADEEQUIPMENT_QUALITY = "pet#upgrade_equipment_quality";

        /// <summary>
        /// 宠物装备镶嵌宝石
        /// </summary>
        public static string PET_EQUIPEMNT_MOSAIC = "pet#equipment_mosaic";

        /// <summary>
        /// 出售宠物
        /// </summary>
        public static string PET_SOLD = "pet#sold";

        /// <summary>
        /// 角色装备镶嵌宝石
        /// </summary>
        public static string PLAYER_EQUIPEMNT_MOSAIC = "player#equipment_mosaic";

        #endregion

        #region 好友

        /// <summary>
        /// 好友列表
        /// </summary>
        public static string FRIEND_VIEW_FRIEND = "friend#view_friend";

        /// <summary>
        /// 推荐好友
        /// </summary>
        public static string FRIEND_RECOMMEND_FRIEND = "friend#recommend_friend";

        /// <summary>
        /// 申请加好友
        /// </summary>
        public static string FRIEND_APPLY_ADD_FRIEND = "friend#apply_add_friend";

        /// <summary>
        /// 好友申请列表
        /// </summary>
        public static string FRIEND_VIEW_APPLY = "friend#view_apply";

        /// <summary>
        /// 同意加好友
        /// </summary>
        public static string FRIEND_AGREE_ADD_FRIEND = "friend#agree_add_friend";

        /// <summary>
        /// 清空好友申请
        /// </summary>
        public static string FRIEND_CLEAN = "friend#clean";

        /// <summary>
        /// 删除好友
        /// </summary>
        public static string FRIEND_DELETE = "friend#delete";

        /// <summary>
        /// 搜索玩家
        /// </summary>
        public static string FRIEND_SEARCH = "friend#search";

        /// <summary>
        /// 领取好友经验
        /// </summary>
        public static string FRIEND_GET_EXP = "friend#get_exp";

        /// <summary>
        /// 有新的好友申请（服务器推送）
        /// </summary>
        public static string FRIEND_REQUEST = "friend#request";

        #endregion

        #region 邮件

        /// <summary>
        /// 邮件列表
        /// </summary>
        public static string MAIL_VIEW = "mail#view";

        /// <summary>
        /// 读邮件
        /// </summary>
        public static string MAIL_READ = "mail#read";

        /// <summary>
        /// 删除邮件
        /// </summary>
        public static string MAIL_DELETE = "mail#delete";

        /// <summary>
        /// 领取邮件附件
        /// </summary>
        public static string MAIL_GET = "mail#get";

        /// <summary>
        /// 有新邮件（服务器推送）
        /// </summary>
        public static string MAIL_NEW_MAIL = "mail#new_mail";

        #endregion

        #region 其他

        /// <summary>
        /// 图鉴（点亮的宠物）
        /// </summary>
        public static string COMMON_VIEW_LIGHT = "common#view_light";

        /// <summary>
        /// 新手引导下一步
        /// </summary>
        public static string GUIDE_NEXTSTEP = "guide#next_step";

        /// <summary>
        /// 新手引导选择宠物
        /// </summary>
        public static string GUIDE_SELECT = "guide#select";

        /// <summary>
        /// 新手引导可选的宠物列表
        /// </summary>
        public static string GUIDE_SELECT_PET_LIST = "guide#select_pet_list";

        /// <summary>
        /// 抽奖
        /// </summary>
        public static string LOTTERY_OPEN = "lottery#open";

        /// <summary>
        /// 活动公告
        /// </summary>
        public static string ACTIVITY_VIEW = "activity#view";

        /// <summary>
        /// VIP 信息
        /// </summary>
        public static string VIP_VIEW = "vip#view";

        /// <summary>
        /// 领取 VIP 每日福利
        /// </summary>
        public static string VIP_DAY_REWARD = "vip#day_reward";

        /// <summary>
        /// 领取 VIP 等级礼包
        /// </summary>
        public static string VIP_LV_REWARD = "vip#lv_reward";

        #endregion

        /// <summary>
        /// Registrations follow the regions above, one handler per key: 3 building, 14 pet, 10
        /// friend, 5 mail and 9 other keys, 41 in total, each constant used exactly once.
        /// </summary>
        public static void RegisterMessage()
        {
            // Upgrade and CD clearing are replies to client requests; the unlock key is a server
            // push registered the same way, so it goes through the same dispatch.
            MessgeHandle.RegisterMsgHanle(UPGRADE_BUILD, BuildingMessageHandle.UpgradeBuilding);
            MessgeHandle.RegisterMsgHanle(CLEAR_BUILD_CD, BuildingMessageHandle.ClearBuildCd);
            MessgeHandle.RegisterMsgHanle(BUILD_UNLOCK_BUILD, BuildingMessageHandle.UnLockBuilding);

            // Viewing all pets and viewing the recruit building are separate keys with separate
            // handlers, and refreshing recruits has its own handler as well.
            MessgeHandle.RegisterMsgHanle(PET_SHOW_BUILD_PET, BuildingMessageHandle.ShowAllPet);
            MessgeHandle.RegisterMsgHanle(PET_SHOW_BUILD_RECRUIT_PET, BuildingMessageHandle.ShowPetBuilding);
            MessgeHandle.RegisterMsgHanle(PET_REFRESH_PET, BuildingMessageHandle.RefreshPet);
            MessgeHandle.RegisterMsgHanle(PET_SHOW_PET, BuildingMessageHandle.ShowPet);
            MessgeHandle.RegisterMsgHanle(PET_EAT_PET, BuildingMessageHandle.EatPet);
            // Evolving a pet and previewing the evolution result are different keys, handled by
            // ChangePet and ChangePetResult.
            MessgeHandle.RegisterMsgHanle(PET_CHANGE_PET, BuildingMessageHandle.ChangePet);
            MessgeHandle.RegisterMsgHanle(PET_CHANGE_PET_RESULT, BuildingMessageHandle.ChangePetResult);
            // The property-wash key is routed to PetSkillUp, not to UpgradePetSkill, so any change
            // to washing behavior starts in PetSkillUp.
            MessgeHandle.RegisterMsgHanle(PET_WASH_PET_PROPERTY, BuildingMessageHandle.PetSkillUp);
            // The constant has no PET_ prefix, but its key still belongs to the "pet#" module.
            MessgeHandle.RegisterMsgHanle(UPGRADE_PET_SKILL, BuildingMessageHandle.UpgradePetSkill);
            MessgeHandle.RegisterMsgHanle(PET_EQUIPMENT_STRONG, BuildingMessageHandle.EquipmentStrong);
            MessgeHandle.RegisterMsgHanle(PET_UPGRADEEQUIPMENT_QUALITY, BuildingMessageHandle.UpgradeEquipmentQuality);
            // Pet and player gem inlay use different modules, "pet#" and "player#", and different
            // handlers.
            MessgeHandle.RegisterMsgHanle(PET_EQUIPEMNT_MOSAIC, BuildingMessageHandle.PetEquipmentMosaic);
            MessgeHandle.RegisterMsgHanle(PET_SOLD, BuildingMessageHandle.SoldPet);
            // This key sits in the pet region but uses the "player#" module.
            MessgeHandle.RegisterMsgHanle(PLAYER_EQUIPEMNT_MOSAIC, BuildingMessageHandle.PlayerEquipmentMosaic);

            // The friend list view is handled by FriendDefalt.
            MessgeHandle.RegisterMsgHanle(FRIEND_VIEW_FRIEND, BuildingMessageHandle.FriendDefalt);
            MessgeHandle.RegisterMsgHanle(FRIEND_RECOMMEND_FRIEND, BuildingMessageHandle.FriendRecommend);
            MessgeHandle.RegisterMsgHanle(FRIEND_APPLY_ADD_FRIEND, BuildingMessageHandle.FriendAdd);
            MessgeHandle.RegisterMsgHanle(FRIEND_VIEW_APPLY, BuildingMessageHandle.FriendApplication);
            // Agreeing to a request, clearing requests and deleting a friend each have their own
            // handler.
            MessgeHandle.RegisterMsgHanle(FRIEND_AGREE_ADD_FRIEND, BuildingMessageHandle.FriendAgree);
            MessgeHandle.RegisterMsgHanle(FRIEND_CLEAN, BuildingMessageHandle.FriendClean);
            MessgeHandle.RegisterMsgHanle(FRIEND_DELETE, BuildingMessageHandle.FriendDel);
            MessgeHandle.RegisterMsgHanle(FRIEND_SEARCH, BuildingMessageHandle.FriendSearch);
            MessgeHandle.RegisterMsgHanle(FRIEND_GET_EXP, BuildingMessageHandle.FriendGetExp);
            // The new-request key is a server push, so FriendRequest can run without a matching
            // client request.
            MessgeHandle.RegisterMsgHanle(FRIEND_REQUEST, BuildingMessageHandle.FriendRequest);

            // The four mail keys that answer client actions come first, followed by the new-mail
            // push.
            MessgeHandle.RegisterMsgHanle(MAIL_VIEW, BuildingMessageHandle.ViewMail);
            MessgeHandle.RegisterMsgHanle(MAIL_READ, BuildingMessageHandle.ReadMail);
            MessgeHandle.RegisterMsgHanle(MAIL_DELETE, BuildingMessageHandle.DeleteMail);
            MessgeHandle.RegisterMsgHanle(MAIL_GET, BuildingMessageHandle.GetAffix);
            // NewMail runs when the server announces mail, not in reply to a client request.
            MessgeHandle.RegisterMsgHanle(MAIL_NEW_MAIL, BuildingMessageHandle.NewMail);

            // The handbook view uses a "common#" key but is registered here;
            // CommonMessageRegister.RegisterMessage binds nothing.
            MessgeHandle.RegisterMsgHanle(COMMON_VIEW_LIGHT, BuildingMessageHandle.HandbookShow);
            // The names cross over: "guide#select" goes to SelectOver, and the selectable pet list
            // "guide#select_pet_list" goes to SelectPet.
            MessgeHandle.RegisterMsgHanle(GUIDE_NEXTSTEP, BuildingMessageHandle.GuideStep);
            MessgeHandle.RegisterMsgHanle(GUIDE_SELECT, BuildingMessageHandle.SelectOver);
            MessgeHandle.RegisterMsgHanle(GUIDE_SELECT_PET_LIST, BuildingMessageHandle.SelectPet);
            // Lottery and activity each have one key and one handler.
            MessgeHandle.RegisterMsgHanle(LOTTERY_OPEN, BuildingMessageHandle.LotteryOpen);
            MessgeHandle.RegisterMsgHanle(ACTIVITY_VIEW, BuildingMessageHandle.ActivityShow);
            // The VIP view is followed by the two rewards: the daily benefit goes to DayReward and
            // the level pack goes to LvReward.
            MessgeHandle.RegisterMsgHanle(VIP_VIEW, BuildingMessageHandle.VipView);
            MessgeHandle.RegisterMsgHanle(VIP_DAY_REWARD, BuildingMessageHandle.DayReward);
            MessgeHandle.RegisterMsgHanle(VIP_LV_REWARD, BuildingMessageHandle.LvReward);
        }
    }
}
