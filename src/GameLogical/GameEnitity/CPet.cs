/*
 * Player-side pet that moves only in PVP levels. When it dies it turns weak instead of being
 * removed, and it is put back on its seat at each new wave.
 */
namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 战斗中的宠物：站在阵位上攻击进入范围的敌人(竞技场里走向视野里的敌人)，没血后虚弱
    /// </summary>
    public class CPet : CCreature
    {
        public override bool CanMove()
        {
            return AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().m_levelType == GameLogical.GameLevel.LevelType.LEVEL_TYPE_PVP;
        }

        public EffectData effectData
        {
            get { return m_effectData; }
        }

        protected override void OnDeath()
        {
            m_ai.ChangeState(AI.AIState.AI_STATE_WEAK);
        }

        /// <summary>
        /// 新一波开始：回到阵位待机
        /// </summary>
        public void Reset(UnityEngine.Vector3 seatPos)
        {
            SetPosition(seatPos);
            m_data.curAttackCD = m_data.attackCD;
            // Weak pets keep their state; only living ones drop their target and go idle.
            if (IsAlive())
            {
                m_ai.m_target = null;
                m_ai.ChangeState(AI.AIState.AI_STATE_IDLE);
            }
        }
    }
}
