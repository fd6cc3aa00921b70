/*
 * Builds a drop box record from a key/value dictionary, converting each nested dictionary under
 * itemBaseDtoList into an ItemBaseDto, then passing the dictionary to the inherited parseData.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class DropBoxDto : BassStruct
    {
        public int id;
        public string name;
        public List<ItemBaseDto> itemBaseDtoList;
        public DropBoxDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                itemBaseDtoList = new List<ItemBaseDto>();
                // The indexer requires the itemBaseDtoList key; if its value is not a
                // List<object>, the list stays empty.
                List<object> boxItemDtoList = dic["itemBaseDtoList"] as List<object>;
                if (boxItemDtoList != null)
                {
                    for (int i = 0; i < boxItemDtoList.Count; i++)
                    {
                        ItemBaseDto itemBaseDto = new ItemBaseDto((Dictionary<string, object>)boxItemDtoList[i]);
                        itemBaseDtoList.Add(itemBaseDto);
                    }
                }
                parseData(dic);
            }
        }
    }
}
