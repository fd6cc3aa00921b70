/*
 * One title row giving its name, icon, the achievement points it needs and an item id for its
 * attribute bonus, filled by parseData when the row is not null.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class TitleMoudleData : BassStruct
    {
        public int id;
        public string name;             // 称号名称
        public int image;               // 图标资源ID
        public int point;               // 所需成就点数
        public int attribute;           // 属性加成(物品ID)

        /// <summary>
        /// 生成称号数据
        /// </summary>
        /// <param name="dic">称号数据</param>
        public TitleMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
