/*
 * Holds a level's id and name, filled by parseData from a table row; a null row leaves id 0 and
 * name null.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class LevelMoudleData : BassStruct
    {
        public int id;
        public string name;             // 关卡名称

        /// <summary>
        /// 生成关卡数据
        /// </summary>
        /// <param name="dic">关卡数据</param>
        public LevelMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
