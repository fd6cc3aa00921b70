using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    /// <summary>
    /// Achievement table row. With a null dic every field keeps its default: numbers 0, strings
    /// null.
    /// </summary>
    public class AchieveMoudleData : BassStruct
    {
        public int id;
        public string name;             // 成就名称
        public string describe;         // 成就描述
        public int imageId;             // 图标资源ID
        public int achieveNum;          // 成就点数
        public int tittleId;            // 奖励的称号ID，0 为没有
        public int type;                // 分类：1 角色 2 宠物 3 闯关(PVE) 4 竞技(PVP)

        /// <summary>
        /// 生成成就数据
        /// </summary>
        /// <param name="dic">成就数据</param>
        public AchieveMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
