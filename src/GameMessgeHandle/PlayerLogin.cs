/*
 * Request body carrying the id of the character to log in as.
 */
using AppUtility;

namespace GameMessgeHandle
{
    /// <summary>
    /// 选择角色进入游戏请求
    /// </summary>
    public class PlayerLogin : BassStruct
    {
        public string playerId;
    }
}
