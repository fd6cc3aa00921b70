/*
 * Runs one battle at a time as a singleton. LoadLevel or LoadPvP first tears down the previous
 * fight through DestroyLevel, resets the outcome flags, and builds a new scene root, the city and
 * the pets from GameDataCenter, then shows or loads the fight UI. Init must run first, since it
 * registers for events and creates the persistent object whose GameLevelUpdate calls Update each
 * frame. Update ticks the event, entity, skill, buff and effect managers and then the state
 * machine, but only while a level is loaded and neither stopped nor ended. LevelPlayingState and
 * LevelEndState read and set the flags here.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEvent;
using GameLogical.GameEnitity;
using GameLogical.GameSkill.Skill;
using GameLogical.GameSkill.Buff;
using GameLogical.GameSkill.Effect;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 关卡管理：载入关卡(场景、城门、宠物、战斗界面)，每帧驱动战斗，暂停，结束后清理
    /// </summary>
    public class GameLevelMgr : AppUtility.Singleton<GameLevelMgr>, IEvent
    {
        /// <summary>
        /// Within this class only LoadPvP assigns it. LevelPlayingState and LevelEndState branch on
        /// it to pick the loss rules and the result message.
        /// </summary>
        public LevelType m_levelType;

        public LevelStateMachine m_levelStateMachin = new LevelStateMachine();

        // 暂停(暂停按钮或引导停住)
        public bool m_isStop;

        // 战斗已结束
        public bool m_isEnd;

        // 跳过战斗(直接出结果)
        public bool m_isSkip;

        // 胜利
        public bool m_isWin;

        // 已刷出的波数
        public int m_curWave;

        // 总波数
        public int m_maxWave;

        // 当前这一波怪物已刷出
        public bool m_isWaveCreated;

        public int m_levelId;

        // 战斗场景(生物都挂在下面)
        protected GameObject m_sceneBG;

        // 关卡已载入，战斗逻辑在跑
        protected bool m_isLoad;

        protected GameObject m_updateObject;

        // 竞技场界面加载中，加载完(m_finishLoad)再显示
        protected bool m_isWaitPvPUI;

        public void Init()
        {
            AppUtility.Singleton<EventMgr>.GetInstance().AddLinsener(this);
            if (m_updateObject == null)
            {
                m_updateObject = new GameObject("GameLevelMgr");
                // DontDestroyOnLoad keeps the per-frame driver alive when Unity switches scenes.
                Object.DontDestroyOnLoad(m_updateObject);
                m_updateObject.AddComponent<GameLevelUpdate>();
            }
        }

        /// <summary>
        /// 载入PVE关卡：关卡数据在GameDataCenter.levelData，出战宠物在petFightPackData
        /// </summary>
        public void LoadLevel(int levelId)
        {
            // Clears any previous fight first, so its entities, skills and pending timed events
            // can't leak into this one.
            DestroyLevel();
            GameDataCenter dataCenter = AppUtility.Singleton<GameDataCenter>.GetInstance();

            m_levelId = levelId;
            m_isStop = false;
            m_isEnd = false;
            m_isSkip = false;
            m_isWin = false;
            m_curWave = 0;
            m_isWaveCreated = false;
            // The wave count is read now, so every PointNpcDto must already be in levelData.npcs.
            // A wave added later would not raise m_maxWave.
            m_maxWave = dataCenter.levelData.npcs.Count;
            FightScenePanelUI.fightType = FightScenePanelUI.FightType.PVE;

            CreateScene();
            EnitityMgr enitityMgr = AppUtility.Singleton<EnitityMgr>.GetInstance();
            enitityMgr.CreateCity(dataCenter.levelData.cityHp);
            List<PetDto> petList = dataCenter.petFightPackData.petDtoList;
            for (int i = 0; i < petList.Count; i++)
            {
                enitityMgr.CreateEnitity(EnitityType.ENITITY_TYPE_PET, petList[i]);
            }
            List<PetDto> spareList = dataCenter.petFightPackData.sparePetList;
            for (int i = 0; i < spareList.Count; i++)
            {
                enitityMgr.CreateEnitity(EnitityType.ENITITY_TYPE_PET, spareList[i]);
            }
            // Set as soon as the scene is built, so Update starts ticking the fight on the next
            // frame even while the UI bundle is still loading.
            m_isLoad = true;

            if (gameGlobal.g_fightSceneUI == null)
            {
                MGResouce.LoadUIData data = new MGResouce.LoadUIData("FightSceneUI", "FightSceneUI", "FightScenePanelUI", gameGlobal.ShowFightScenePanelUI);
                MGResouce.BundleMgr.Instance.LoadUI(data);
            }
            else
            {
                gameGlobal.g_fightSceneUI.show();
            }
        }

        /// <summary>
        /// 载入竞技场对战：双方宠物同时上场
        /// </summary>
        public void LoadPvP()
        {
            DestroyLevel();
            GameDataCenter dataCenter = AppUtility.Singleton<GameDataCenter>.GetInstance();

            m_levelType = LevelType.LEVEL_TYPE_PVP;
            m_levelId = 0;
            m_isStop = false;
            m_isEnd = false;
            m_isSkip = false;
            m_isWin = false;
            m_curWave = 0;
            m_maxWave = 0;
            // PvP has no waves, so the wave flag starts true and both counters stay 0.
            // LevelPlayingState then declares a win as soon as IsAllMonsterDead returns true.
            m_isWaveCreated = true;

            CreateScene();
            EnitityMgr enitityMgr = AppUtility.Singleton<EnitityMgr>.GetInstance();
            // The city gets 0 hp, but LevelPlayingState skips the city check in PvP, so this does
            // not end the fight.
            enitityMgr.CreateCity(0);
            List<PetDto> myList = dataCenter.pvpMyFightPackData.petDtoList;
            for (int i = 0; i < myList.Count; i++)
            {
                enitityMgr.CreatePet(myList[i], 0);
            }
            List<PetDto> otherList = dataCenter.pvpOtherFightPackData.petDtoList;
            for (int i = 0; i < otherList.Count; i++)
            {
                enitityMgr.CreatePet(otherList[i], 1);
            }
            m_isLoad = true;

            if (gameGlobal.g_PvPFightSceneUI == null)
            {
                // The UI bundle loads asynchronously. Update polls m_finishLoad and calls show
                // once the panel is ready.
                m_isWaitPvPUI = true;
                MGResouce.LoadUIData data = new MGResouce.LoadUIData("PVPFightSceneUI", "PVPFightSceneUI", "PVPFightScenePanelUI", gameGlobal.ShowPVPFightScenePanelUI);
                MGResouce.BundleMgr.Instance.LoadUI(data);
            }
            else
            {
                gameGlobal.g_PvPFightSceneUI.show();
            }
            m_levelStateMachin.ChangeState(LevelPlayingState.getInstance());
        }

        protected void CreateScene()
        {
            // A new root is made on each load. DestroySceneBG destroys the previous root, and
            // Unity destroys every creature parented under it along with it.
            m_sceneBG = new GameObject("FightScene");
            AppUtility.Singleton<EnitityMgr>.GetInstance().SetScene(m_sceneBG.transform);
        }

        /// <summary>
        /// 去掉战斗场景
        /// </summary>
        public void DestroySceneBG()
        {
            if (m_sceneBG != null)
            {
                GameObject.Destroy(m_sceneBG);
                m_sceneBG = null;
            }
        }

        /// <summary>
        /// 离开关卡：清掉实体、技能、buff、特效、未到时的事件和场景
        /// </summary>
        public void DestroyLevel()
        {
            // Cleared first, so Update skips the battle until a loader sets it again.
            m_isLoad = false;
            // Drops the current state without entering LevelEndState, so leaving this way sends no
            // result.
            m_levelStateMachin.ChangeState(null);
            AppUtility.Singleton<EnitityMgr>.GetInstance().DestroyAll();
            AppUtility.Singleton<SkillMgr>.GetInstance().DestroyAll();
            AppUtility.Singleton<CBuffMgr>.GetInstance().DestroyAll();
            AppUtility.Singleton<EffectMgr>.GetInstance().DestroyAll();
            AppUtility.Singleton<EventMgr>.GetInstance().ClearTimeEvent();
            DestroySceneBG();
        }

        /// <summary>
        /// 停住或继续战斗
        /// </summary>
        public void SetStop(bool isStop)
        {
            m_isStop = isStop;
            AppUtility.Singleton<EnitityMgr>.GetInstance().m_staticScene = isStop ? 1 : 0;
        }

        public void OnMessage(EventMessageBase message)
        {
            if (message.eventMessageModel == EventMessageModel.eEventMessageModel_PLAY_STATE)
            {
                SetStop(!m_isStop);
            }
            else if (message.eventMessageModel == EventMessageModel.eEventMessageModel_Level)
            {
                switch ((LevelMessageAction)message.eventMessageAction)
                {
                    case LevelMessageAction.monsterPointCreate:
                        m_isWaveCreated = true;
                        break;
                    case LevelMessageAction.guideStop:
                        // A guide stop always resumes rather than toggling, so a finished guide
                        // step can't pause the fight.
                        SetStop(false);
                        break;
                }
            }
        }

        public void Update(float deltaTime)
        {
            // Runs before the pause check, so the PvP panel still appears while the fight is
            // stopped or ended.
            if (m_isWaitPvPUI && gameGlobal.g_PvPFightSceneUI != null && gameGlobal.g_PvPFightSceneUI.m_finishLoad)
            {
                m_isWaitPvPUI = false;
                gameGlobal.g_PvPFightSceneUI.show();
            }
            // Nothing in the battle advances while unloaded, paused or ended. LevelEndState sets
            // m_isEnd, which freezes the fight once the result goes out.
            if (!m_isLoad || m_isStop || m_isEnd)
            {
                return;
            }
            // Timed events fire first, then entities, skills, buffs and effects move. The state
            // machine runs last, so its win and loss checks see this frame's results.
            AppUtility.Singleton<EventMgr>.GetInstance().Update(deltaTime);
            AppUtility.Singleton<EnitityMgr>.GetInstance().Update(deltaTime);
            AppUtility.Singleton<SkillMgr>.GetInstance().Update(deltaTime);
            AppUtility.Singleton<CBuffMgr>.GetInstance().Update(deltaTime);
            AppUtility.Singleton<EffectMgr>.GetInstance().Update(deltaTime);
            m_levelStateMachin.Update(deltaTime);
        }
    }
}
