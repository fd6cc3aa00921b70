/*
 * Two PVP data holders, the opponent's profile and a fight result, each filled from a key-value
 * dictionary through the base parseData when that dictionary is not null.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// PVP对手
    /// </summary>
    public class FightPlayerDto : BassStruct
    {
        public string name;
        public int lv;
        public int imageId;

        public FightPlayerDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// PVP战斗结果
    /// </summary>
    public class PvPFightResult : BassStruct
    {
        public int win;                 //1胜 2负
        public int exp;
        public int gold;
        public int curRank;
        public int num;                 //排名变化

        /// <summary>
        /// With a null dictionary win stays 0, which matches neither 1 nor 2.
        /// </summary>
        public PvPFightResult(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
