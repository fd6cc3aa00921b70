/*
 * Data types for buildings. BuildDto holds one building's state, built from a key-value dictionary
 * handed to parseData; its per-type fields pair the current value with the value at the next
 * level. UpgradeBuilding and ShowBuilding are the request types for upgrading and viewing
 * buildings.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.Building
{
    /// <summary>
    /// 建筑类型，与 BuildDto.type 相同
    /// </summary>
    public enum BuildingType
    {
        /// <summary>
        /// Values start at 1 and match the int stored in BuildDto.type.
        /// </summary>
        BUILDING_TYPE_CITY = 1,     //城墙
        BUILDING_TYPE_ARROW = 2,    //箭塔
        BUILDING_TYPE_PET = 3,      //宠物馆
    }

    /// <summary>
    /// 建筑信息
    /// </summary>
    public class BuildDto : BassStruct
    {
        public int id;
        public int buildConfigId;
        public int type;
        public string name;
        public int imageId;
        public int lv;
        /// <summary>
        /// Kept as the string received; nothing here parses it.
        /// </summary>
        public string cdEndTime;        //升级冷却结束时间
        public int money;               //立即完成冷却需要的晶钻
        public int upgradeRequestlv;    //升级需要的玩家等级
        public int upgradeRequestGold;  //升级需要的游戏币
        //城墙
        public int hp;
        public int nextHp;
        //箭塔
        public int jiantaAttack;
        public int nextAttack;
        //宠物馆
        public int maxPetCount;
        public int nextPetCount;
        public int addExp;              //经验加成%
        public int nextaddExp;

        public BuildDto(Dictionary<string, object> dic)
        {
            // A null dictionary leaves every field at its default.
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 升级建筑请求
    /// </summary>
    public class UpgradeBuilding : BassStruct
    {
        public int buildId;
    }

    /// <summary>
    /// 查看建筑请求
    /// </summary>
    public class ShowBuilding : BassStruct
    {
    }
}
