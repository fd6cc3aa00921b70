/*
 * The final state of a battle. On Enter it marks the level ended, which stops GameLevelMgr.Update
 * from ticking, then builds a results dictionary and sends it over the network. The message id and
 * keys depend on m_isSkip and m_levelType, and the star and damage values come from helpers that
 * read EnitityMgr. One shared instance is created lazily by getInstance.
 */
using System.Collections.Generic;
using GameLogical.GameEnitity;
using GameMessgeHandle;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 战斗结束：把结果发给服务器，服务器回复后显示结算界面
    /// </summary>
    public class LevelEndState : LevelState
    {
        private static LevelEndState s_instance;

        public static LevelEndState getInstance()
        {
            if (s_instance == null)
            {
                s_instance = new LevelEndState();
            }
            return s_instance;
        }

        public override void Enter()
        {
            GameLevelMgr levelMgr = AppUtility.Singleton<GameLevelMgr>.GetInstance();
            GameDataCenter dataCenter = AppUtility.Singleton<GameDataCenter>.GetInstance();
            // Set before anything is sent, so later frames can't change the city blood or pet
            // state the result is built from.
            levelMgr.m_isEnd = true;

            Dictionary<string, object> data = new Dictionary<string, object>();
            // The win flag is sent as an int, 1 or 0.
            int isWin = levelMgr.m_isWin ? 1 : 0;
            // A skipped fight reports only the point id and returns, whatever the level type or
            // win flag.
            if (levelMgr.m_isSkip)
            {
                // 跳过战斗
                data.Add("pointId", dataCenter.levelData.id);
                main.SendNetMessage(LevelMessageRegister.SKIP_LEVEL_RESULT, data);
                return;
            }

            switch (levelMgr.m_levelType)
            {
                case LevelType.LEVEL_TYPE_PVP:
                    data.Add("type", dataCenter.pvpType);
                    data.Add("isWin", isWin);
                    main.SendNetMessage(LevelMessageRegister.FIGHT_PVP_RESULT, data);
                    break;
                case LevelType.LEVEL_TYPE_PVE_MONSTER_INVASION:
                    data.Add("eventId", dataCenter.cruSelectEvent.id);
                    data.Add("ownerId", dataCenter.cruSelectEvent.playerId);
                    data.Add("isWin", isWin);
                    data.Add("hurt", GetMonsterHurt());
                    main.SendNetMessage(LevelMessageRegister.EVENT_RESULT, data);
                    break;
                case LevelType.LEVEL_TYPE_PVE_TASK_NPC:
                    data.Add("taskId", dataCenter.levelData.taskId);
                    data.Add("isWin", isWin);
                    main.SendNetMessage(LevelMessageRegister.TASK_NPC_RESULT, data);
                    break;
                case LevelType.LEVEL_TYPE_PVE_CARBON_POINT:
                    // The dungeon id comes from the currently selected carbon entry, so curSelect
                    // must still index the dungeon that was entered.
                    data.Add("carbonId", dataCenter.carbonData.carbon[dataCenter.carbonData.curSelect].ID);
                    data.Add("pointId", dataCenter.levelData.id);
                    data.Add("isWin", isWin);
                    data.Add("star", GetStar());
                    main.SendNetMessage(PlayerMessageRegister.CARBON_POINT_RESULT, data);
                    break;
                // Any other level type reports a plain level result with a star score.
                default:
                    data.Add("pointId", dataCenter.levelData.id);
                    data.Add("isWin", isWin);
                    data.Add("star", GetStar());
                    main.SendNetMessage(LevelMessageRegister.LEVEL_RESULT, data);
                    break;
            }
        }

        /// <summary>
        /// 胜利时按城门剩下的血评星：满血3星，一半以上2星，否则1星
        /// </summary>
        protected int GetStar()
        {
            // A loss always scores 0, before the city is looked at.
            if (!AppUtility.Singleton<GameLevelMgr>.GetInstance().m_isWin)
            {
                return 0;
            }
            FightCreatureData city = AppUtility.Singleton<EnitityMgr>.GetInstance().city;
            if (city.blood >= city.maxBlood)
            {
                return 3;
            }
            // An integer test for at least half. With maxBlood 1000, blood 1000 gives 3 stars;
            // blood 600 gives 1200 >= 1000, so 2 stars; blood 499 gives 998, so 1 star.
            if (city.blood * 2 >= city.maxBlood)
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// 怪物入侵：本次对怪物造成的伤害
        /// </summary>
        protected int GetMonsterHurt()
        {
            return AppUtility.Singleton<EnitityMgr>.GetInstance().m_monsterHurt;
        }
    }
}
