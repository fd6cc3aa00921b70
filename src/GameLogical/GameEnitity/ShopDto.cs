/*
 * Holds one shop item with its type, discount, sale window, purchase limit and per-currency
 * prices, copied in by the inherited parseData.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 商店商品
    /// </summary>
    public class ShopDto : BassStruct
    {
        public string id;
        public int itemConfigId;
        public string itemName;
        public int shopType;            //1商品 2打折 3兑换
        public int type;
        public int isSell;
        public int discount;            //-1不打折
        public string endTime;
        public int limitCount;
        //价格，-1表示不用此货币
        public int money;
        public int gold;
        public int point;

        public ShopDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
