/*
 * One text entry, an id and its string, filled from a table row through BassStruct.parseData; null
 * leaves defaults.
 */
using AppUtility;
using System.Collections.Generic;

namespace common
{
    /// <summary>
    /// 字典表中的一条文字
    /// </summary>
    public class DictionaryData : BassStruct
    {
        public int id;
        public string str;

        public DictionaryData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
