/*
 * Event reward and result record whose constructor hands a non-null key/value dictionary to the
 * inherited parseData; a null dictionary skips parsing.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class EventInfoDto : BassStruct
    {
        public int rewardGold;
        public int rewardPlayeExp;
        public int rewardPetExp;
        public int rank;
        public int win;
        public int hp;
        public EventInfoDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
