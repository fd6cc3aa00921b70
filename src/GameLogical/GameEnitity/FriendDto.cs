/*
 * Friend and player-search records parsed from server dictionaries by parseData.
 * RecommendFriendDto holds only identity, level, rank and win rate, without gold, guild, login or
 * shared-experience data. A null dictionary leaves defaults.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 好友
    /// </summary>
    public class FriendDto : BassStruct
    {
        public string friendId;
        public string friendName;
        public int friendImage;
        public int friendLv;
        public int rank;
        public double winRate;
        public int gold;
        public string guildName;
        public string loginDate;
        public int shareExp;            //可领取的经验
        public int isGet;               //1已领取

        public FriendDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 推荐、申请、搜索到的玩家
    /// </summary>
    public class RecommendFriendDto : BassStruct
    {
        /// <summary>
        /// These six fields have the same names and types as the first six of FriendDto.
        /// </summary>
        public string friendId;
        public string friendName;
        public int friendImage;
        public int friendLv;
        public int rank;
        public double winRate;

        public RecommendFriendDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
