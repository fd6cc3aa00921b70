using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 玩家VIP信息
    /// </summary>
    public class VipDto : BassStruct
    {
        public int lv;
        public int money;               //已充值金额
        public int dayReward;           //今日福利 0未领 1已领
        public int lvReward;            //等级礼包 0未领 1已领

        public VipDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
