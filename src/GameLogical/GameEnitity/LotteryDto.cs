/*
 * Lottery cost and reward records parsed from server dictionaries. Costs give ticket and diamond
 * prices for single and ten-draw pulls, and a reward carries gold, money, an item id or a pet
 * record.
 */
using System.Collections.Generic;
using AppUtility;
using GameLogical.Building;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 抽奖的花费
    /// </summary>
    public class LotteryInfoDto : BassStruct
    {
        public int lottery;             //单抽需要的兑换券
        public int tenLottery;          //十连需要的兑换券
        public int lotteryItem;         //单抽需要的钻石券
        public int moneyLottey;         //单抽需要的钻石
        public int tenMoneyLottery;     //十连需要的钻石

        public LotteryInfoDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 抽到的奖励
    /// </summary>
    public class LotteryRewardDto : BassStruct
    {
        public int type;
        public int gold;
        public int money;
        public int itemId;
        /// <summary>
        /// This field has no initializer, so it stays null when the dictionary is null.
        /// </summary>
        public PetBaseDto petBaseDto;

        public LotteryRewardDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
