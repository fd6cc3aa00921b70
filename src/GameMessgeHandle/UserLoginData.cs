/*
 * Request body carrying the account name and password for login.
 */
using AppUtility;

namespace GameMessgeHandle
{
    /// <summary>
    /// 账号登录游戏服务器请求
    /// </summary>
    public class UserLoginData : BassStruct
    {
        public string userName;
        public string password;
    }
}
