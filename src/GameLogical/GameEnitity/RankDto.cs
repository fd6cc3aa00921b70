/*
 * Leaderboard data. RankTpye numbers the kinds of board, RankDtoInfo is one row of a board, and
 * myRankDto is the player's own entry, which adds a society field. Rows fill through the inherited
 * parseData when a dictionary is given.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 排行榜类型，与请求中的 type 相同
    /// </summary>
    public enum RankTpye
    {
        /// <summary>
        /// These are fixed numbers sent as the request type, so renumbering them changes which
        /// board is asked for.
        /// </summary>
        LEVEL = 1,          //等级
        PETFIGHT = 2,       //宠物战力
        MONEY = 3,          //财富
        UNION = 4,          //公会
        ACHIEVE = 5,        //成就
    }

    /// <summary>
    /// 排行榜中的一行
    /// </summary>
    public class RankDtoInfo : BassStruct
    {
        public int rank;
        public string name;
        public string petName;
        public int lv;
        public int fightPower;
        public int gold;

        public RankDtoInfo(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 自己在排行榜中的数据，不在榜上时为 -1
    /// </summary>
    public class myRankDto : BassStruct
    {
        /// <summary>
        /// With a null dictionary rank stays 0, not -1, so a default-built entry is not the
        /// off-board marker.
        /// </summary>
        public int rank;
        public string name;
        public string petName;
        public string society;
        public int lv;
        public int fightPower;
        public int gold;

        public myRankDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
