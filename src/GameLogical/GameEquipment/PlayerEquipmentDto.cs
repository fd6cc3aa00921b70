/*
 * Builds an equipped-item record from a parsed dictionary: it runs the inherited parseData, then
 * turns a nested "itemDto" dictionary into an ItemDto. A null dictionary leaves every field at its
 * default.
 */
using System;
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class PlayerEquipmentDto : BassStruct
    {
        public String id;
        public ItemDto itemDto;
        public int seat;
        public PlayerEquipmentDto(Dictionary<string, object> dic)
        {
            if (null != dic)
            {
                parseData(dic);
                if (dic.ContainsKey("itemDto"))
                {
                    itemDto = new ItemDto((Dictionary<string, object>)dic["itemDto"]);
                }
            }
        }
    }
}
