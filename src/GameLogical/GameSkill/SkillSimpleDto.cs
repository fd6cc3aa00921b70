/*
 * Parses a skill configuration ID from a key-value dictionary through the base parseData; with a
 * null dictionary the ID stays 0.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameSkill
{
    /// <summary>
    /// 玩家的一个技能
    /// </summary>
    public class SkillSimpleDto : BassStruct
    {
        public int skillConfigId;

        public SkillSimpleDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
