/*
 * Three arena data holders, each built from a string-keyed dictionary that its constructor passes
 * straight to the inherited parseData. One describes a possible opponent, one the player's own
 * arena state, and one a fight result.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class FigthPlayerDto : BassStruct
    {
        public int lv;
        public string playerId;
        public string name;
        public int rank;
        public int sex;
        public double winRate;
        public int pvpAllCount;
        public int imageId;

        public FigthPlayerDto(Dictionary<string, object> dic)
        {
            parseData(dic);
        }
    }

    public class PlayerArenaDto : BassStruct
    {
        public int pvpAllValue;
        public string pvpCdTime;
        public int pvpRank;
        public int pvpCount;
        /// <summary>
        /// Field initializers run before the constructor body, so this default of 15 stays unless
        /// parseData sets the field afterwards.
        /// </summary>
        public int maxCount = 15;
        /// <summary>
        /// Every field except maxCount has no initializer, so one parseData leaves unset keeps the
        /// type's default, such as 0 or null.
        /// </summary>
        public PlayerArenaDto(Dictionary<string, object> dic)
        {
            parseData(dic);
        }
    }

    public class ArenaResultDto:BassStruct
    {
        public string playerId;
        public string fightPlayerName;
        public int fightPlayerImage;
        public int fightPlayerSex;
        public int fightPlayerLv;
        public int fightPlayerWinCount;
        public int fightPlayerLoseCount;
        public int fightStatus;
        public int fightPlayerRank;
        public string statisticDate;

        public ArenaResultDto(Dictionary<string, object> dic)
        {
            parseData(dic);
        }
    }
}
