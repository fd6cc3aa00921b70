/*
 * One row of the level-up experience table, filled by parseData from the row dictionary unless
 * that dictionary is null.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class ExpUpGradeMoudleData : BassStruct
    {
        /// <summary>
        /// For example, level 25 with type 3 gives id 253.
        /// </summary>
        public int id;                  // 等级*10+类型
        public int expNeed;             // 升到下一级所需经验

        /// <summary>
        /// 生成升级经验数据
        /// </summary>
        /// <param name="dic">升级经验数据</param>
        public ExpUpGradeMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
