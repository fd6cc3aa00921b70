/*
 * The running state of a battle, a lazily created singleton. Each Execute checks for a loss first.
 * Then, once the current wave exists and every monster is dead, it either records a win when the
 * wave counter has reached the total, or clears the wave flag and refreshes the wave number for
 * the next wave. Both endings hand over to LevelEndState.
 */
using GameLogical.GameEnitity;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 战斗进行中：一波打完刷下一波，怪物全灭胜利，城门被破或宠物全倒失败
    /// </summary>
    public class LevelPlayingState : LevelState
    {
        private static LevelPlayingState s_instance;

        public static LevelPlayingState getInstance()
        {
            if (s_instance == null)
            {
                s_instance = new LevelPlayingState();
            }
            return s_instance;
        }

        public override void Enter()
        {
            GameLevelMgr levelMgr = AppUtility.Singleton<GameLevelMgr>.GetInstance();
            if (levelMgr.m_levelType != LevelType.LEVEL_TYPE_PVP && gameGlobal.g_fightSceneUI != null)
            {
                // 第一波(波数动画放完刷怪)
                gameGlobal.g_fightSceneUI.SetWaveNumText(levelMgr.m_curWave);
            }
        }

        public override void Execute(float deltaTime)
        {
            GameLevelMgr levelMgr = AppUtility.Singleton<GameLevelMgr>.GetInstance();
            EnitityMgr enitityMgr = AppUtility.Singleton<EnitityMgr>.GetInstance();

            bool isLose = enitityMgr.IsAllPetWeak();
            // The city counts only outside PvP, where LoadPvP builds it with 0 hp.
            if (levelMgr.m_levelType != LevelType.LEVEL_TYPE_PVP && enitityMgr.city.blood <= 0)
            {
                isLose = true;
            }
            if (isLose)
            {
                levelMgr.m_isWin = false;
                levelMgr.m_levelStateMachin.ChangeState(LevelEndState.getInstance());
                return;
            }

            // While waiting for a wave, m_isWaveCreated stays false until a monsterPointCreate
            // message arrives, so an empty field is not mistaken for a cleared wave.
            if (!levelMgr.m_isWaveCreated || !enitityMgr.IsAllMonsterDead())
            {
                return;
            }
            if (levelMgr.m_curWave >= levelMgr.m_maxWave)
            {
                levelMgr.m_isWin = true;
                levelMgr.m_levelStateMachin.ChangeState(LevelEndState.getInstance());
                return;
            }
            // 下一波
            levelMgr.m_isWaveCreated = false;
            gameGlobal.g_fightSceneUI.SetWaveNumText(levelMgr.m_curWave);
        }
    }
}
