/*
 * Handles the two achievement replies; any errorCode other than "0" is ignored. ShowAchieve
 * replaces the shared achievement list in GameDataCenter with the server's list, then opens or
 * reshows the achievement UI. SubmitAchieve puts the updated entry in place, stores new player
 * data and reward items, and refreshes the UI when it exists. Both then rebuild the four category
 * lists through SortAchieve, which has to follow every change to playerAchieveData, because those
 * lists hold the same objects grouped by type.
 */
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;

namespace GameMessgeHandle
{
    /// <summary>
    /// 成就协议处理类
    /// </summary>
    public class AchieveMessageHandle
    {
        /// <summary>
        /// 成就列表：保存后打开成就界面
        /// </summary>
        public static void ShowAchieve(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                List<PlayerAchieveDto> achieveList = GameDataCenter.GetInstance().playerAchieveData;
                // Clearing first makes each reply a full replacement; an empty achieveList leaves
                // all four categories empty after sorting.
                achieveList.Clear();
                List<object> objList = dict["achieveList"] as List<object>;
                for (int i = 0; i < objList.Count; i++)
                {
                    achieveList.Add(new PlayerAchieveDto(objList[i] as Dictionary<string, object>));
                }
                SortAchieve();
                // While no achievement UI exists, gAchieve is called; otherwise show is called on
                // the existing instance.
                if (gameGlobal.g_Achieve == null)
                {
                    gameGlobal.gAchieve();
                }
                else
                {
                    gameGlobal.g_Achieve.show();
                }
            }
        }

        /// <summary>
        /// 领取成就奖励：更新这条成就、玩家数据和背包，刷新成就界面
        /// </summary>
        public static void SubmitAchieve(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                PlayerAchieveDto achieve = new PlayerAchieveDto(dict["playerAchieveDto"] as Dictionary<string, object>);
                List<PlayerAchieveDto> achieveList = GameDataCenter.GetInstance().playerAchieveData;
                // Entries are matched by configId. Only the first match is replaced, and an entry
                // with no match is not added to the list.
                for (int i = 0; i < achieveList.Count; i++)
                {
                    if (achieveList[i].configId == achieve.configId)
                    {
                        achieveList[i] = achieve;
                        break;
                    }
                }
                // The category lists still point to the replaced object, so they are rebuilt to
                // pick up the new one.
                SortAchieve();
                if (dict.ContainsKey("playerDto"))
                {
                    GameDataCenter.GetInstance().playerData = new PlayerDto(dict["playerDto"] as Dictionary<string, object>);
                }
                if (dict.ContainsKey("addItems"))
                {
                    List<object> itemList = dict["addItems"] as List<object>;
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        // Reward items are appended to the pack list as new entries; nothing here
                        // merges them with items the player already has.
                        GameDataCenter.GetInstance().playerPackDto.itemDtoList.Add(new ItemDto(itemList[i] as Dictionary<string, object>));
                    }
                }
                // Data is updated whether or not the UI is open, so the refresh is skipped only
                // when the UI or its controller is missing.
                if (gameGlobal.g_Achieve != null && gameGlobal.g_Achieve.m_ctronl != null)
                {
                    gameGlobal.g_Achieve.m_ctronl.ShowPlayerData();
                }
            }
        }

        /// <summary>
        /// 按成就表的分类把成就分到角色、宠物、闯关、竞技四个列表
        /// </summary>
        static void SortAchieve()
        {
            GameDataCenter center = GameDataCenter.GetInstance();
            // All four lists are cleared before grouping, so repeated calls do not add an
            // achievement twice.
            center.AchieveHeroQData.Clear();
            center.AchievePetData.Clear();
            center.AchievePVEData.Clear();
            center.AchievePVPData.Clear();
            foreach (PlayerAchieveDto achieve in center.playerAchieveData)
            {
                AchieveMoudleData data = common.fileMgr.GetInstance().GetData(achieve.configId, common.CsvType.CSV_TYPE_ACHIEVE) as AchieveMoudleData;
                // A missing config row falls back to type 1, and every type except 2, 3 and 4 goes
                // to the hero list; for example, type 3 goes to PVE.
                switch (data == null ? 1 : data.type)
                {
                    case 2:
                        center.AchievePetData.Add(achieve);
                        break;
                    case 3:
                        center.AchievePVEData.Add(achieve);
                        break;
                    case 4:
                        center.AchievePVPData.Add(achieve);
                        break;
                    default:
                        center.AchieveHeroQData.Add(achieve);
                        break;
                }
            }
        }
    }
}
