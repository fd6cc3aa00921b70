using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 据点类型，与 LevelPointDto.type 相同（1 为普通PvE点）
    /// </summary>
    public enum PointType
    {
        POINT_TYPE_EVENT = 2,   //活动点
        POINT_TYPE_MAP = 3,     //地图场景
    }

    /// <summary>
    /// 地图上的一个据点
    /// </summary>
    public class LevelPointDto : BassStruct
    {
        public int id;
        public string name;
        public int type;
        public int lv;
        public int isAttack;            //1已开启
        public int isHaveAttack;        //1已打过
        public int starAssess;          //评星
        public int unlockItemId = -1;   //解锁需要的物品，-1不需要

        public LevelPointDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 进入据点请求
    /// </summary>
    public class PoinEnter : BassStruct
    {
        public int pointId;
    }
}
