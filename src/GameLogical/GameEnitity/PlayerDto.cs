/*
 * Player data from the server. PlayerDto holds the account's level, currencies, recruit refresh
 * counters, sweep and arena limits, and tutorial progress. PlayerSkillDto describes one hero
 * skill, and PlayerTempDto holds only a playerId from the login role list. Each copies through the
 * inherited parseData only when the dictionary is non-null.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    public class PlayerDto : BassStruct
    {
        public string playerId;
        public string name;
        public int figureurl;           //头像（资源id）
        public int lv;
        public int exp;
        public int maxExp;
        public int vipLv;
        public int gold;                //晶钻
        public int money;               //金币
        public int skillPoint;
        public bool isfriend;           //查看其他玩家时：是否已是好友

        //招募
        public int refreshPetCount;     //已刷新次数
        /// <summary>
        /// Subtracting refreshPetCount from this total gives the refreshes left; for example, 3
        /// used of 10 leaves 7.
        /// </summary>
        public int allRefreshCount;     //可刷新总次数
        /// <summary>
        /// Per its comment it holds two prices, the normal refresh and then the five-pull refresh.
        /// It starts empty, so check Count before indexing.
        /// </summary>
        public List<int> refreshPetMoney = new List<int>();     //普通刷新、五连刷新的费用
        public string nextFreshPetDate; //下次免费刷新时间

        //扫荡、副本
        public int skipPveCount;
        public int buySkipPrice;
        public string nextSkipTime;
        public int buyFightCountMoney;

        //竞技场、怪物入侵
        public int arenaPvpCount;
        public int clearCdTime;
        public int clearCdEventTime;

        //好友
        public int shareExpCount;

        //新手引导
        public int webStep;             //主线引导进行到的步数
        public string optinalStep;      //还没做的可选引导

        public PlayerDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 主角技能
    /// </summary>
    public class PlayerSkillDto : BassStruct
    {
        public int skillConfigId;
        /// <summary>
        /// isOpen and isFight are ints like isUpgradelv, not bools.
        /// </summary>
        public int isOpen;
        public int isFight;
        public int isUpgradelv;         //1可升级

        public PlayerSkillDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 登录返回的角色列表中的一个角色
    /// </summary>
    public class PlayerTempDto : BassStruct
    {
        public string playerId;

        public PlayerTempDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
