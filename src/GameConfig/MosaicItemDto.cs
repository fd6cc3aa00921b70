/*
 * Pairs a seat with an item config id; the constructor passes a non-null dictionary to the
 * inherited parseData.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class MosaicItemDto : BassStruct
    {
        public int seat;
        public int itemConfigId;

        public MosaicItemDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

}
