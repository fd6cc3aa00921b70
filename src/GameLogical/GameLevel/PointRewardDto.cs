/*
 * Rewards and challenge count of one point, read from a key-value dictionary through the base
 * parseData; with a null dictionary the numbers stay zero and both ID lists stay empty.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 一个据点的产出和挑战次数
    /// </summary>
    public class PointRewardDto : BassStruct
    {
        public int exp;
        public int gold;
        public int camp;
        public int attackCount;         //剩余次数，-1不限
        public int maxAttackCount;
        public List<int> itemList = new List<int>();    //物品配置id
        public List<int> petList = new List<int>();     //宠物配置id

        public PointRewardDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
