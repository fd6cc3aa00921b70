/*
 * Models an achievement and its reward: PlayerAchieveDto nests a DropDto, which nests a list of
 * DropGoodsDto items. Each class copies through the inherited parseData only when handed a
 * non-null dictionary, so a missing dictionary leaves numbers at 0.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 玩家的一个成就
    /// </summary>
    public class PlayerAchieveDto : BassStruct
    {
        public int configId;
        public int curCount;
        public int requestCount;
        public int isSuccess;           //1已达成
        public int status;              //1已领奖
        /// <summary>
        /// Stays null unless parseData sets it, so check for null before reading the reward.
        /// </summary>
        public DropDto dropDto;         //奖励

        public PlayerAchieveDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 掉落（任务、成就的奖励）
    /// </summary>
    public class DropDto : BassStruct
    {
        public int gold;
        public int money;
        public int playerExp;
        /// <summary>
        /// Starts empty, so a drop with no goods can be iterated without a null check.
        /// </summary>
        public List<DropGoodsDto> dropGoodsList = new List<DropGoodsDto>();

        public DropDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 掉落的一件物品或宠物
    /// </summary>
    public class DropGoodsDto : BassStruct
    {
        public int id;
        public string name;
        public int type;                //1宠物 2装备

        public DropGoodsDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
