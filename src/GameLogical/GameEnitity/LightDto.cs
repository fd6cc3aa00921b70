/*
 * One lit entry in the collection book, parsed from a server dictionary; type says whether
 * configId names a pet or a skill.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 图鉴中点亮的一项
    /// </summary>
    public class LightDto : BassStruct
    {
        public int type;                //1宠物 2技能
        public int configId;

        public LightDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
