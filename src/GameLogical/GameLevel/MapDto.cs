/*
 * Data holders for world maps: MapDto is built from a key-value dictionary through the base
 * parseData, and MapShow carries the map ID for an enter-map request.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 世界地图上的一张地图
    /// </summary>
    public class MapDto : BassStruct
    {
        public int ID;
        public int fightID;             //战斗场景资源
        public int lvLimit;
        public int isLock;              //0未解锁
        public int firstOpen;           //1刚开启
        public double completeRate;     //完成度 0~1

        /// <summary>
        /// A null dictionary skips parsing and leaves every field at zero.
        /// </summary>
        public MapDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 进入地图请求
    /// </summary>
    public class MapShow : BassStruct
    {
        public int mapId;
    }
}
