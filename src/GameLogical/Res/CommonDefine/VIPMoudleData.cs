using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class VIPMoudleData : BassStruct
    {
        public int vipLv;           //VIP等级
        public int AllMoney;        //升一级所需充值金额
        public string Type1;        //VIP类型一
        public string Type2;        //VIP类型二
        public string Type3;        //VIP类型三
        public string Type4;        //VIP类型四
        public string Type5;        //VIP类型五
        public string Type6;        //VIP类型六
        public string Type7;        //VIP类型七
        public string Type8;        //VIP类型八
        public string Type9;        //VIP类型九
        public string Type10;       //VIP类型十
        public string Type11;       //VIP类型十一
        public string DayReward;    //每日VIP福利
        public string DayCount;     //每日购买次数
        public string LvReward;     //等级VIP福利
        public string LvCount;      //等级购买次数

        /// <summary>
        /// 生成VIP数据
        /// </summary>
        /// <param name="dic">VIP数据</param>
        public VIPMoudleData(Dictionary<string, object> dic)
        {
            // A null dic skips parsing, so vipLv and AllMoney stay 0. Type1 to Type11 and the four
            // reward and count strings stay null.
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
