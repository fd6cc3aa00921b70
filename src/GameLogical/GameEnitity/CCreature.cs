/*
 * A battle creature joins its FightCreatureData, the buff totals in EffectData and an AI that the
 * constructor creates; IsAlive reads the AI's state. CreateRender makes the prefab named in the
 * resource table, places it under the parent at m_data.pos and starts the AI idle. Until then,
 * position reads and writes use only the data. Damage flows from BeAttack (dodge and crit rolls)
 * into Hurt (blood lost, with damage to the non-zero camp added to EnitityMgr's total) and into
 * OnDeath when blood reaches zero. Update drives the AI and counts the time spent in death until
 * IsDeathEnd reports that EnitityMgr.DEATH_TIME is reached.
 */
using System.Collections.Generic;
using UnityEngine;
using common;
using GameLogical.GameSkill;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 战斗中的生物：数据、表现节点、AI
    /// </summary>
    public class CCreature
    {
        // 实体ID(EnitityMgr分配)
        public int id;

        // 0 我方 1 敌方
        public int m_camp;

        /// <summary>
        /// Must be set before CreateRender, GetEnitityType or any combat call, because the
        /// constructor leaves it null.
        /// </summary>
        public FightCreatureData m_data;

        /// <summary>
        /// Percent fields are whole percents: 20 means plus 20%.
        /// </summary>
        public EffectData m_effectData = new EffectData();

        public AI m_ai;

        // 死亡动作已播放的时间
        protected float m_deathTime;

        /// <summary>
        /// Null before CreateRender and after Destroy; every method that uses it checks for null.
        /// </summary>
        protected GameObject m_renderObject;

        public CCreature()
        {
            m_ai = new AI(this);
        }

        public int GetId()
        {
            return id;
        }

        public FightCreatureData GetFightCreatureData()
        {
            return m_data;
        }

        public GameObject GetRenderObject()
        {
            return m_renderObject;
        }

        public AI.AIState GetEnitityAiState()
        {
            return m_ai.m_state;
        }

        public EnitityType GetEnitityType()
        {
            return m_data.enitityType;
        }

        /// <summary>
        /// 创建表现节点(按资源表的路径)
        /// </summary>
        public virtual void CreateRender(Transform parent)
        {
            // res.path is the resource-table path of the prefab for this creature's resourceID.
            ResourceMoudleData res = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_data.resourceID, CsvType.CSV_TYPE_RESOUCE);
            GameObject prefab = gameGlobal.g_rescoureMgr.GetGameObjectResource(res.path);
            m_renderObject = GameObject.Instantiate(prefab) as GameObject;
            m_renderObject.name = id.ToString();
            m_renderObject.transform.parent = parent;
            m_renderObject.transform.localScale = Vector3.one;
            // Uses local space, the same space that GetPosition and SetPosition use.
            m_renderObject.transform.localPosition = m_data.pos;
            // The AI starts idle only once the creature has a render object.
            m_ai.ChangeState(AI.AIState.AI_STATE_IDLE);
        }

        public Vector3 GetPosition()
        {
            if (m_renderObject == null)
            {
                return m_data.pos;
            }
            return m_renderObject.transform.localPosition;
        }

        public void SetPosition(Vector3 pos)
        {
            // The data is updated even when a render object exists, so both stay in step;
            // GetPosition reads the transform when there is one.
            m_data.pos = pos;
            if (m_renderObject != null)
            {
                m_renderObject.transform.localPosition = pos;
            }
        }

        /// <summary>
        /// 选中技能目标时变色
        /// </summary>
        public void SetColor(Color color)
        {
            if (m_renderObject == null)
            {
                return;
            }
            // Colour and animation both live on the CREATURE child, not on the root object.
            Transform creature = m_renderObject.transform.FindChild(gameGlobal.CREATURE);
            creature.gameObject.renderer.material.color = color;
        }

        public void Play(string animName, WrapMode mode)
        {
            if (m_renderObject == null)
            {
                return;
            }
            Animation anim = m_renderObject.transform.FindChild(gameGlobal.CREATURE).animation;
            // The wrap mode is set before Play so that it applies to the clip being started.
            anim.wrapMode = mode;
            anim.Play(animName);
        }

        public virtual bool CanMove()
        {
            return false;
        }

        public bool IsAlive()
        {
            // Both WEAK and DEATH count as not alive, so BeAttack, Hurt and AddBlood do nothing in
            // those states.
            return m_ai.m_state != AI.AIState.AI_STATE_WEAK && m_ai.m_state != AI.AIState.AI_STATE_DEATH;
        }

        public bool IsEnemy(CCreature other)
        {
            return m_camp != other.m_camp;
        }

        /// <summary>
        /// 加上buff后的攻击
        /// </summary>
        public int GetAttack()
        {
            // The buff percent is added and the result truncated. For example, attack 101 with
            // attackPercent 15 gives 101 + 15.15 = 116.15, which becomes 116.
            return (int)(m_data.attack + m_data.attack * m_effectData.attackPercent * 0.01f);
        }

        /// <summary>
        /// 加上buff后的气血上限
        /// </summary>
        public int GetMaxBlood()
        {
            // Percent first, then the flat bonus. For example, maxBlood 1000, hpPercent 10 and
            // hpMax 50 give 1000 + 100 + 50 = 1150.
            return (int)(m_data.maxBlood + m_data.maxBlood * m_effectData.hpPercent * 0.01f + m_effectData.hpMax);
        }

        /// <summary>
        /// 受到攻击
        /// </summary>
        public virtual void BeAttack(int hurt, CCreature src)
        {
            if (!IsAlive())
            {
                return;
            }
            // Random.Range(0, 100) returns 0 to 99, so duck 30 dodges 30% of hits and duck 100 or
            // more dodges them all. A dodged hit is never rolled for crit.
            if (Random.Range(0, 100) < m_data.duck)
            {
                return;
            }
            // With no source there is no crit; a crit doubles the damage.
            if (src != null && Random.Range(0, 100) < src.m_data.crit)
            {
                hurt = hurt * 2;
            }
            Hurt(hurt);
        }

        /// <summary>
        /// 扣血(不计闪避暴击)，没血就死亡/虚弱
        /// </summary>
        public void Hurt(int hurt)
        {
            if (!IsAlive())
            {
                return;
            }
            if (m_camp != 0)
            {
                // Only damage to the non-zero camp is counted, capped at the blood that was left.
                // For example, blood 30 and hurt 50 add 30.
                AppUtility.Singleton<EnitityMgr>.GetInstance().m_monsterHurt += Mathf.Min(hurt, m_data.blood);
            }
            m_data.blood -= hurt;
            // Blood is clamped to 0 before OnDeath, so it is never negative.
            if (m_data.blood <= 0)
            {
                m_data.blood = 0;
                OnDeath();
            }
        }

        /// <summary>
        /// 回血
        /// </summary>
        public void AddBlood(int blood)
        {
            if (!IsAlive())
            {
                return;
            }
            m_data.blood += blood;
            // The cap is GetMaxBlood, so buffs that raise the maximum also raise how far healing
            // can go.
            if (m_data.blood > GetMaxBlood())
            {
                m_data.blood = GetMaxBlood();
            }
        }

        protected virtual void OnDeath()
        {
            // The death timer restarts each time the creature dies, and Update adds to it while in
            // DEATH.
            m_deathTime = 0;
            m_ai.ChangeState(AI.AIState.AI_STATE_DEATH);
        }

        /// <summary>
        /// 普通攻击的目标里是否有可放的技能，有则开始放
        /// </summary>
        public virtual bool TryUseSkill(CCreature target)
        {
            return false;
        }

        /// <summary>
        /// 技能动作放出技能
        /// </summary>
        public virtual void ReleaseSkill()
        {
            // The base creature has no skill to release and only tells the AI that the skill has
            // ended.
            m_ai.SkillEnd();
        }

        public virtual void Update(float deltaTime)
        {
            m_ai.Update(deltaTime);
            // Death time is counted after the AI update, and only while the state is DEATH.
            if (m_ai.m_state == AI.AIState.AI_STATE_DEATH)
            {
                m_deathTime += deltaTime;
            }
        }

        /// <summary>
        /// 死亡动作是否放完(可以移除)
        /// </summary>
        public bool IsDeathEnd()
        {
            return m_ai.m_state == AI.AIState.AI_STATE_DEATH && m_deathTime >= EnitityMgr.DEATH_TIME;
        }

        public void SetDeathEnd()
        {
            // IsDeathEnd becomes true at once, but only if the AI is already in DEATH.
            m_deathTime = EnitityMgr.DEATH_TIME;
        }

        public virtual void Destroy()
        {
            // Only the render object is removed; the data and the AI stay on the creature.
            if (m_renderObject != null)
            {
                GameObject.Destroy(m_renderObject);
                m_renderObject = null;
            }
        }
    }
}
