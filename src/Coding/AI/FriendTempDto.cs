/*
 * Holds one friend's id, name, sex, level and other numeric fields, filled from a dictionary by
 * the inherited parseData.
 */
using System.Collections.Generic;

namespace GameLogical.GameEnitity
{
    public class FriendTempDto : AppUtility.BassStruct
    {
        public string m_FriendId;
        public int m_sex;
        public string m_name;
        public int m_igureurl;
        public int m_professionId;
        public int m_lv;
        public FriendTempDto(Dictionary<string, object> dic)
        {
            // A null dictionary leaves every field at its default value.
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
