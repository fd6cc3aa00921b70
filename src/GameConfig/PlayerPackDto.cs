/*
 * Pack record whose constructor, for a non-null dictionary, creates an empty itemDtoList and calls
 * the inherited parseData; otherwise itemDtoList stays null.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class PlayerPackDto : BassStruct
    {
        public int packCount;
        public List<ItemDto> itemDtoList;

        public PlayerPackDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                itemDtoList = new List<ItemDto>();
                parseData(dic);
            }
        }
    }

}
