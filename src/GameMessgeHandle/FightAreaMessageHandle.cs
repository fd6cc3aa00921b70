/*
 * Handles the arena replies and passes their data to the arena panel held in gameGlobal.
 * ShowPlayer and ShowRank turn fightPlayerList into FigthPlayerDto objects for the panel's list,
 * using mode 1 for challenge and 2 for rank. ShowResult builds the battle report list, and
 * UpdateArena stores a new player snapshot before refreshing the arena info. The first three do
 * nothing while the panel is closed or errorCode is not "0"; UpdateArena still saves player data
 * when the panel is closed.
 */
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;

namespace GameMessgeHandle
{
    /// <summary>
    /// 竞技场协议处理类
    /// </summary>
    public class FightAreaMessageHandle
    {
        /// <summary>
        /// 我的竞技场信息和可挑战的玩家（挑战）
        /// </summary>
        public static void ShowPlayer(string errorCode, object data)
        {
            if (errorCode == "0" && gameGlobal.g_fightAreaPanel != null)
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                UpdateArenaInfo(dict);
                // Arena info is set before the list is built, and mode 1 matches the challenge
                // view.
                gameGlobal.g_fightAreaPanel.fightListPanel.CreatePlayerList(GetPlayerList(dict), 1);
            }
        }

        /// <summary>
        /// 排名列表（切磋）
        /// </summary>
        public static void ShowRank(string errorCode, object data)
        {
            if (errorCode == "0" && gameGlobal.g_fightAreaPanel != null)
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                // Both the top-100 and the nearby-100 replies arrive here and fill the same list
                // with mode 2.
                gameGlobal.g_fightAreaPanel.fightListPanel.CreatePlayerList(GetPlayerList(dict), 2);
            }
        }

        /// <summary>
        /// 战报
        /// </summary>
        public static void ShowResult(string errorCode, object data)
        {
            if (errorCode == "0" && gameGlobal.g_fightAreaPanel != null)
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                List<ArenaResultDto> resultList = new List<ArenaResultDto>();
                // resultList must be present, and reports keep the order the server sent them in.
                List<object> objList = dict["resultList"] as List<object>;
                for (int i = 0; i < objList.Count; i++)
                {
                    resultList.Add(new ArenaResultDto(objList[i] as Dictionary<string, object>));
                }
                gameGlobal.g_fightAreaPanel.fightListPanel.CreateResultList(resultList);
            }
        }

        /// <summary>
        /// 清CD、加次数后更新竞技场信息和玩家数据
        /// </summary>
        public static void UpdateArena(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                if (dict.ContainsKey("playerDto"))
                {
                    GameDataCenter.GetInstance().playerData = new PlayerDto(dict["playerDto"] as Dictionary<string, object>);
                }
                // Only the info refresh needs the panel, because UpdateArenaInfo uses
                // g_fightAreaPanel without checking it for null.
                if (gameGlobal.g_fightAreaPanel != null)
                {
                    UpdateArenaInfo(dict);
                }
            }
        }

        static void UpdateArenaInfo(Dictionary<string, object> dict)
        {
            // A reply without playerArenaDto leaves the panel's info unchanged.
            if (dict.ContainsKey("playerArenaDto"))
            {
                gameGlobal.g_fightAreaPanel.SetInfo(new PlayerArenaDto(dict["playerArenaDto"] as Dictionary<string, object>));
            }
        }

        static List<FigthPlayerDto> GetPlayerList(Dictionary<string, object> dict)
        {
            List<FigthPlayerDto> playerList = new List<FigthPlayerDto>();
            // fightPlayerList must be present, and players keep the order the server sent them in.
            List<object> objList = dict["fightPlayerList"] as List<object>;
            for (int i = 0; i < objList.Count; i++)
            {
                playerList.Add(new FigthPlayerDto(objList[i] as Dictionary<string, object>));
            }
            return playerList;
        }
    }
}
