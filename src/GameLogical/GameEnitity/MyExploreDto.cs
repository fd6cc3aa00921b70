/*
 * Holds one exploration the player has under way, copied from a server dictionary by the inherited
 * parseData. A null dictionary leaves id and state at 0 and cd null.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 玩家正在进行的探索
    /// </summary>
    public class MyExploreDto : BassStruct
    {
        public int id;                  //探索配置id
        public int state;               //1探索完成
        public string cd;               //剩余时间

        public MyExploreDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
