/*
 * Holds one stage inside a dungeon: its star rating, whether it can be fought, and how many
 * attempts remain.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 副本中的一个关卡
    /// </summary>
    public class CarbonPointDto : BassStruct
    {
        public int id;
        public int type;
        public int star;
        public int fight;               //1可以打 2已打过
        public int fightCount;          //剩余挑战次数
        /// <summary>
        /// Initialized empty, so endtime is not null when the constructor gets no dictionary.
        /// </summary>
        public string endtime = string.Empty;

        public CarbonPointDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
