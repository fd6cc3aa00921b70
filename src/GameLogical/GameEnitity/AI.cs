/*
 * Per-creature battle state machine. Idle or moving creatures look for the nearest enemy in sight
 * and attack once it is in range; otherwise they walk toward it, or toward the city x if their
 * camp is non-zero. An attack plays its animation and lands after HIT_TIME unless Hit is called
 * earlier by an animation event. While attacking, the creature tries a skill first and otherwise
 * swings again once its cooldown fills. A skill waits SKILL_TIME, calls ReleaseSkill, and returns
 * to attacking through SkillEnd.
 */
using UnityEngine;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 生物的战斗AI：找目标、走近、普通攻击、放技能
    /// </summary>
    public class AI
    {
        public enum AIState
        {
            AI_STATE_NULL = 0,
            // 待机
            AI_STATE_IDLE,
            // 移动
            AI_STATE_MOVE,
            // 普通攻击
            AI_STATE_ATTACK,
            // 放技能
            AI_STATE_SKILL,
            // 虚弱(宠物没血了，不能行动)
            AI_STATE_WEAK,
            // 死亡
            AI_STATE_DEATH,
        }

        // 攻击动作从开始到打中的时间
        public const float HIT_TIME = 0.3f;

        // 技能动作从开始到放出的时间
        public const float SKILL_TIME = 0.5f;

        /// <summary>
        /// ChangeState also plays the matching animation. StartAttack and the skill path set
        /// m_state directly and handle animation on their own.
        /// </summary>
        public AIState m_state = AIState.AI_STATE_IDLE;

        // 当前攻击目标，为空且m_attackCity时攻击城门
        public CCreature m_target;

        /// <summary>
        /// Set by FindTarget when an enemy-camp creature that can move has reached the city x.
        /// While it is set, attacks hit the city instead of m_target.
        /// </summary>
        public bool m_attackCity;

        protected CCreature m_owner;

        // 本次攻击动作已进行的时间
        protected float m_actionTime;

        // 本次攻击是否已打中
        protected bool m_isHit = true;

        public AI(CCreature owner)
        {
            m_owner = owner;
        }

        public void ChangeState(AIState state)
        {
            // WEAK and DEATH also drop the target. ATTACK, SKILL and NULL have no case, so they
            // only set the state and play nothing.
            m_state = state;
            switch (state)
            {
                case AIState.AI_STATE_IDLE:
                    m_owner.Play("stand", WrapMode.Loop);
                    break;
                case AIState.AI_STATE_MOVE:
                    m_owner.Play("walk", WrapMode.Loop);
                    break;
                case AIState.AI_STATE_WEAK:
                    m_target = null;
                    m_owner.Play("weak", WrapMode.Loop);
                    break;
                case AIState.AI_STATE_DEATH:
                    m_target = null;
                    m_actionTime = 0;
                    m_owner.Play("death", WrapMode.Once);
                    break;
            }
        }

        public void Update(float deltaTime)
        {
            // Weak, dead and null-state creatures do nothing, and their attack cooldown stops
            // filling.
            if (m_state == AIState.AI_STATE_WEAK || m_state == AIState.AI_STATE_DEATH || m_state == AIState.AI_STATE_NULL)
            {
                return;
            }
            // While cantMove is set, the whole AI pauses, including the cooldown and any pending
            // hit.
            if (m_owner.m_effectData.cantMove)
            {
                return;
            }

            FightCreatureData data = m_owner.GetFightCreatureData();
            // The cooldown fills every active frame in every state, so time spent walking also
            // charges the next attack.
            data.curAttackCD += deltaTime;

            switch (m_state)
            {
                case AIState.AI_STATE_IDLE:
                case AIState.AI_STATE_MOVE:
                    FindTarget();
                    // An attack starts as soon as FindTarget has set a target in attack range, or
                    // m_attackCity.
                    if (m_target != null || m_attackCity)
                    {
                        StartAttack();
                    }
                    else if (m_owner.CanMove() && (m_moveTarget != null || m_owner.m_camp != 0))
                    {
                        // Camp 0 creatures move only toward a seen enemy; others with no target
                        // walk toward the city x.
                        Move(deltaTime);
                    }
                    else if (m_state != AIState.AI_STATE_IDLE)
                    {
                        // Switches only when not already idle, so the stand animation is not
                        // restarted every frame.
                        ChangeState(AIState.AI_STATE_IDLE);
                    }
                    break;

                case AIState.AI_STATE_ATTACK:
                    // While a swing is pending, nothing else is checked. The hit lands once
                    // HIT_TIME has passed, which is 0.3 s or about 18 frames at 60 fps.
                    if (!m_isHit)
                    {
                        m_actionTime += deltaTime;
                        if (m_actionTime >= HIT_TIME)
                        {
                            Hit();
                        }
                        break;
                    }
                    // After a swing, a lost, dead or out-of-range target sends the creature back
                    // to idle, where it searches again. City attacks skip this check.
                    if (!m_attackCity && (m_target == null || !m_target.IsAlive() || !InRange(m_target, data.attackArea)))
                    {
                        m_target = null;
                        ChangeState(AIState.AI_STATE_IDLE);
                        break;
                    }
                    // A skill takes priority over a normal swing, and TryUseSkill decides whether
                    // one is used. The state is set directly, so this class plays no skill
                    // animation.
                    if (m_owner.TryUseSkill(m_target))
                    {
                        m_actionTime = 0;
                        m_state = AIState.AI_STATE_SKILL;
                        break;
                    }
                    // With attackCD 1.0, the next swing starts once curAttackCD reaches 1.0, and
                    // StartAttack then resets it to 0.
                    if (data.curAttackCD >= data.attackCD)
                    {
                        StartAttack();
                    }
                    break;

                case AIState.AI_STATE_SKILL:
                    m_actionTime += deltaTime;
                    // m_state stays SKILL until SkillEnd or ChangeState changes it, and until then
                    // this branch runs every frame.
                    if (m_actionTime >= SKILL_TIME)
                    {
                        m_owner.ReleaseSkill();
                    }
                    break;
            }
        }

        /// <summary>
        /// 视野里最近的敌人；会走的怪物走到城门就攻击城门
        /// </summary>
        protected void FindTarget()
        {
            FightCreatureData data = m_owner.GetFightCreatureData();
            // The nearest enemy in sight becomes the target only if it is also within attackArea.
            // Each search replaces the old target, so a nearer enemy takes over.
            CCreature nearest = AppUtility.Singleton<EnitityMgr>.GetInstance().FindNearEnemy(m_owner, data.eyeShotArea);
            if (nearest != null && InRange(nearest, data.attackArea))
            {
                m_target = nearest;
                return;
            }
            m_target = null;
            // 只有敌方(怪物)走到城门会攻击城门；我方宠物没有目标就站着
            m_attackCity = m_owner.m_camp != 0 && m_owner.CanMove() && m_owner.GetPosition().x <= EnitityMgr.CITY_X;
            // A creature that attacks the city or cannot move gets no move target; if it moves at
            // all, Move heads for the city x.
            if (!m_attackCity && nearest != null && m_owner.CanMove())
            {
                m_moveTarget = nearest;
            }
            else
            {
                m_moveTarget = null;
            }
        }

        protected CCreature m_moveTarget;

        protected void Move(float deltaTime)
        {
            if (m_state != AIState.AI_STATE_MOVE)
            {
                // Switches only on entry, so the walk animation is not restarted every frame.
                ChangeState(AIState.AI_STATE_MOVE);
            }
            Vector3 pos = m_owner.GetPosition();
            Vector3 dest;
            if (m_moveTarget != null)
            {
                dest = m_moveTarget.GetPosition();
            }
            else
            {
                // Without a target, the creature walks along x to the city line and keeps its y.
                dest = new Vector3(EnitityMgr.CITY_X, pos.y, pos.z);
            }
            Vector3 dir = dest - pos;
            // Depth is ignored, so distance and speed are measured in the x-y plane.
            dir.z = 0;
            float step = m_owner.GetFightCreatureData().moveSpeed * deltaTime;
            // Snaps onto the destination instead of overshooting. At speed 60 and 0.02 s the step
            // is 1.2, so a destination 1.0 away is reached this frame with z kept.
            if (dir.magnitude <= step)
            {
                m_owner.SetPosition(new Vector3(dest.x, dest.y, pos.z));
            }
            else
            {
                m_owner.SetPosition(pos + dir.normalized * step);
            }
        }

        protected void StartAttack()
        {
            FightCreatureData data = m_owner.GetFightCreatureData();
            if (m_state != AIState.AI_STATE_ATTACK)
            {
                m_state = AIState.AI_STATE_ATTACK;
                m_owner.Play("stand", WrapMode.Loop);
            }
            // If the cooldown is not yet full, the creature waits in stand, and the attack state
            // retries every frame.
            if (data.curAttackCD < data.attackCD)
            {
                return;
            }
            // Resetting at swing start spaces swings by attackCD: with 1.5, swings start 1.5 s
            // apart.
            data.curAttackCD = 0;
            m_actionTime = 0;
            m_isHit = false;
            m_owner.Play("attack", WrapMode.Once);
        }

        /// <summary>
        /// 攻击打中(动作事件或到时)
        /// </summary>
        public void Hit()
        {
            // Prevents a double hit when both the animation event and the HIT_TIME timer fire for
            // the same swing.
            if (m_isHit)
            {
                return;
            }
            m_isHit = true;
            // The attack value is read when the hit lands, not when the swing starts.
            if (m_attackCity)
            {
                AppUtility.Singleton<EnitityMgr>.GetInstance().AttackCity(m_owner.GetAttack());
            }
            else if (m_target != null && m_target.IsAlive())
            {
                // A target that died during the swing takes no damage, but the swing still counts
                // as done.
                m_target.BeAttack(m_owner.GetAttack(), m_owner);
            }
        }

        /// <summary>
        /// 技能放完回到攻击
        /// </summary>
        public void SkillEnd()
        {
            // Ignored in every other state. Setting m_isHit keeps the attack branch from treating
            // a swing as pending.
            if (m_state == AIState.AI_STATE_SKILL)
            {
                m_state = AIState.AI_STATE_ATTACK;
                m_isHit = true;
            }
        }

        protected bool InRange(CCreature other, float range)
        {
            Vector3 d = other.GetPosition() - m_owner.GetPosition();
            d.z = 0;
            // Compares squared lengths to avoid a square root: a range of 3 accepts a planar
            // distance up to 3, compared as 9.
            return d.sqrMagnitude <= range * range;
        }
    }
}
