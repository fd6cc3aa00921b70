/*
 * Item base record built from a key/value dictionary; the constructor calls the inherited
 * parseData only when the dictionary is non-null.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class ItemBaseDto : BassStruct
    {
        public int id;
        public string name;
        public int imageId;
        public int quality;
        public int professionId;

        public ItemBaseDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

}
