/*
 * Lets a monster, or an enemy pet in PVP, cast skills in two steps. TryUseSkill picks the first
 * ready skill, stores it with the target and plays the skill2 animation. When that animation's
 * release frame comes back through EnitityMgr, ReleaseSkill fires the stored skill. Movement is a
 * plain flag.
 */
using System.Collections.Generic;
using GameLogical.GameSkill;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 战斗中的怪物(PVP里也是对方的宠物)：向城门走，遇到宠物就打，技能好了就放技能
    /// </summary>
    public class CMonster : CCreature
    {
        // 怪物的技能
        public List<CSkillBass> m_skillList = new List<CSkillBass>();

        // 正在放的技能
        public CSkillBass m_curUsingSkill;

        // 是否会走
        public bool m_isMove = true;

        /// <summary>
        /// Target chosen in TryUseSkill and held until the release frame; it is cleared after every
        /// release.
        /// </summary>
        protected CCreature m_skillTarget;

        public AI.AIState aiState
        {
            get { return m_ai.m_state; }
        }

        public override bool CanMove()
        {
            return m_isMove;
        }

        public override bool TryUseSkill(CCreature target)
        {
            if (target == null)
            {
                return false;
            }
            // Skills are checked in list order, so the first usable one wins even if a later one
            // is also ready.
            for (int i = 0; i < m_skillList.Count; i++)
            {
                if (m_skillList[i].canUse())
                {
                    m_curUsingSkill = m_skillList[i];
                    m_skillTarget = target;
                    Play("skill2", UnityEngine.WrapMode.Once);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 技能放出：对目标(没有目标时对最近的敌人)使用当前技能
        /// </summary>
        public override void ReleaseSkill()
        {
            if (m_curUsingSkill != null)
            {
                // If the target died during the wind-up, the nearest living enemy at any distance
                // takes its place. With no enemy, the skill is dropped but the stored skill and
                // target are still cleared.
                if (m_skillTarget == null || !m_skillTarget.IsAlive())
                {
                    m_skillTarget = AppUtility.Singleton<EnitityMgr>.GetInstance().FindNearEnemy(this, float.MaxValue);
                }
                if (m_skillTarget != null)
                {
                    m_curUsingSkill.useSkill(m_skillTarget.GetId());
                }
                m_curUsingSkill = null;
                m_skillTarget = null;
            }
            base.ReleaseSkill();
        }
    }
}
