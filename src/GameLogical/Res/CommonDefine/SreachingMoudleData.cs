/*
 * One exploration area row: its name, icon, opening level, item cost and exploration time, copied
 * from the row dictionary by parseData unless the row is null.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class SreachingMoudleData : BassStruct
    {
        public int id;
        public string name;             // 区域名称
        public int imageId;             // 区域图标
        public int openLv;              // 开放等级
        public int costItemId;          // 消耗物品ID，小于0为不消耗
        public int coustItemCout;       // 消耗物品数量
        /// <summary>
        /// For example, 3600 means one hour of exploring.
        /// </summary>
        public int cdTime;              // 探索时间(秒)

        /// <summary>
        /// 生成探索区域数据
        /// </summary>
        /// <param name="dic">探索区域数据</param>
        public SreachingMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
