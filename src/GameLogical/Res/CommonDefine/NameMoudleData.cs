/*
 * Holds one naming record: an ID with strings A and B, set by the inherited parseData when a
 * dictionary is given.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class NameMoudleData : BassStruct
    {
        public int ID;                 // 装备ID
        public string A;              // 前缀命名
        public string B;               // 后缀命名

        /// <summary>
        /// 生成称号数据
        /// </summary>
        /// <param name="dic">称号数据</param>
        public NameMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
