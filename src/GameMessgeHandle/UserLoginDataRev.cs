/*
 * Holds the account login reply. Its fields are filled from the server's dictionary by parseData.
 */
using System.Collections.Generic;
using AppUtility;
using GameLogical;
using GameLogical.GameEnitity;

namespace GameMessgeHandle
{
    /// <summary>
    /// 账号登录游戏服务器的返回：角色列表和服务器时间
    /// </summary>
    public class UserLoginDataRev : BassStruct
    {
        /// <summary>
        /// 账号下的角色
        /// </summary>
        public List<PlayerTempDto> playerList = new List<PlayerTempDto>();

        /// <summary>
        /// 服务器当前时间（毫秒），登录后随游戏时间走
        /// </summary>
        public long time;

        /// <summary>
        /// 登录时的服务器时间（毫秒）
        /// </summary>
        public long loginTime;

        /// <summary>
        /// 清除一次怪物入侵CD所抵的时间（毫秒）
        /// </summary>
        public long clearCdTime;

        /// <summary>
        /// With a null dictionary, parseData is skipped and every field keeps its default value.
        /// </summary>
        public UserLoginDataRev(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
