/*
 * Holds one skill level record: an ID plus skillLvList. The list is created before parsing, so it
 * is empty, not null, for a null dictionary.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class SkillLvMoudleData : BassStruct
    {
        public int ID;              // 怪物技能ID
        public List<int> skillLvList;    // 怪物技能LV列表

        /// <summary>
        /// 生成技能升级数据
        /// </summary>
        /// <param name="dic">技能升级数据</param>
        public SkillLvMoudleData(Dictionary<string, object> dic)
        {
            skillLvList = new List<int>();
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
