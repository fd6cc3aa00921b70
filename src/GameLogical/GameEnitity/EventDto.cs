/*
 * Monster-invasion event record filled from a server dictionary by parseData; a null dictionary
 * leaves strings null and numbers 0.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 怪物入侵事件
    /// </summary>
    public class EventDto : BassStruct
    {
        public string id;
        public string playerId;         //事件所属玩家
        public string name;             //所属玩家名
        public int playerLv;
        public int bossId;
        public int image;
        public int type;
        /// <summary>
        /// endTime is kept as the string received.
        /// </summary>
        public string endTime;
        public int maxHp;
        public int lastHp;
        public int attackCount;
        public int result;              //0未击败

        public EventDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
