/*
 * Maps a feature id to its opening level, filled by parseData from a table row; with a null row
 * both fields stay 0.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class MinLevelMoudleData : BassStruct
    {
        public int id;                  // 功能ID
        public int level;               // 开放等级

        /// <summary>
        /// 生成功能开放等级数据
        /// </summary>
        /// <param name="dic">功能开放等级数据</param>
        public MinLevelMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
