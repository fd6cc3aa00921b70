/*
 * Names the three login command strings and binds each one to its LoginMessageHandle method in the
 * shared MessgeHandle table.
 */
namespace GameMessgeHandle
{
    /// <summary>
    /// 登录消息注册类：账号登录游戏服务器、创建角色、角色登录
    /// </summary>
    public class LoginMessageRegister
    {
        /// <summary>
        /// 账号登录游戏服务器（返回角色列表）
        /// </summary>
        public static string COMMON_USER_LOGIN = "common#user_login";

        /// <summary>
        /// 创建角色
        /// </summary>
        public static string COMMON_CREATE_PLAYER = "common#create_player";

        /// <summary>
        /// 角色登录（返回角色数据，进入主界面）
        /// </summary>
        public static string COMMON_PLAYER_LOGIN = "common#player_login";

        /// <summary>
        /// Called from MessgeHandle.RegisterAllMessage. Running it again only replaces the same
        /// three entries.
        /// </summary>
        public static void RegisterMessage()
        {
            MessgeHandle.RegisterMsgHanle(COMMON_USER_LOGIN, LoginMessageHandle.UserLogin);
            MessgeHandle.RegisterMsgHanle(COMMON_CREATE_PLAYER, LoginMessageHandle.CreatePlayer);
            MessgeHandle.RegisterMsgHanle(COMMON_PLAYER_LOGIN, LoginMessageHandle.PlayerLogin);
        }
    }
}
