/*
 * Holds one pet as shown in a list, copied from a server dictionary by the inherited parseData
 * only when the dictionary is non-null, so a null dictionary leaves every number at 0.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 宠物基本信息（列表中显示用）
    /// </summary>
    public class PetBaseInfoDto : BassStruct
    {
        public string id;
        public int petBaseId;           //宠物配置id
        public string name;
        public int imageId;
        public int professionId;
        public int camp;
        public int quality;
        public int starLv;
        public int lv;
        public int curExp;
        public int attack;
        public int fightPower;
        public float growFactor;
        public int refineryCount;
        public int maxRefineryCount;
        public int isFight;             //1上阵 0后备
        public int seat;
        /// <summary>
        /// Starts as an empty list, so callers can iterate it even when the constructor got a null
        /// dictionary.
        /// </summary>
        public List<int> skillIdList = new List<int>();

        public PetBaseInfoDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
