/*
 * One buff on one creature. The constructor reads the numeric value and converts the table's
 * millisecond times to seconds; Start applies the stat change and attaches an effect, Update
 * counts down and fires damage or healing ticks, and End reverses the stat change and destroys the
 * effect. CBuffMgr keeps the instances and calls them in this order.
 */
using UnityEngine;
using GameLogical.GameEnitity;
using GameLogical.GameSkill.Effect;

namespace GameLogical.GameSkill.Buff
{
    /// <summary>
    /// 生物身上的一个buff：加上时改变效果数据，到时去掉；持续伤害/回血按间隔生效
    /// </summary>
    public class CBuff
    {
        public BuffMoudleData m_moudleData;

        public int m_srcCreatureID;

        public int m_destCreatureID;

        // 剩余时间(秒)
        public float m_lastTime;

        // 距下次生效的时间(秒)
        public float m_deltaTime;

        // 身上的特效
        public GameObject m_effect;

        // buff的数值(argument的第一个数)
        public int m_value;

        public CBuff(BuffMoudleData moudleData, int srcCreatureID, int destCreatureID)
        {
            m_moudleData = moudleData;
            // Only the part before the first '#' is used: argument "10#3" gives 10, and text that
            // is not a number gives 0.
            int.TryParse(moudleData.argument.Split('#')[0], out m_value);
            m_srcCreatureID = srcCreatureID;
            m_destCreatureID = destCreatureID;
            // Table times are in milliseconds, so lastTime 5000 becomes 5 seconds; the first tick
            // comes one full interval after Start.
            m_lastTime = moudleData.lastTime / 1000.0f;
            m_deltaTime = moudleData.deltaTime / 1000.0f;
        }

        public void Start(CCreature dest)
        {
            Apply(dest, 1);
            if (m_moudleData.effectID != -1 && dest.GetRenderObject() != null)
            {
                Transform trans = dest.GetRenderObject().transform;
                // The effect lives for the buff's starting duration and follows the creature as a
                // child of its transform.
                m_effect = AppUtility.Singleton<EffectMgr>.GetInstance().PlayEffect(m_moudleData.effectID, trans, trans.position, m_lastTime);
            }
        }

        /// <summary>
        /// 同一个buff再次加上，重新计时
        /// </summary>
        public void Refresh()
        {
            // Only the remaining time resets; the tick countdown and the stat change from Start
            // are kept, so a repeated buff does not stack.
            m_lastTime = m_moudleData.lastTime / 1000.0f;
        }

        /// <summary>
        /// 返回false表示buff结束
        /// </summary>
        public bool Update(CCreature dest, float deltaTime)
        {
            m_lastTime -= deltaTime;
            if (m_moudleData.deltaTime > 0)
            {
                m_deltaTime -= deltaTime;
                if (m_deltaTime <= 0)
                {
                    // Adding the interval instead of resetting it keeps the leftover time; at most
                    // one tick fires per call.
                    m_deltaTime += m_moudleData.deltaTime / 1000.0f;
                    Tick(dest);
                }
            }
            // The tick runs before this check, so a tick landing on the last frame still applies;
            // the target's death also ends the buff.
            return m_lastTime > 0 && dest.IsAlive();
        }

        public void End(CCreature dest)
        {
            // A null creature skips the reversal, and only the effect is destroyed.
            if (dest != null)
            {
                Apply(dest, -1);
            }
            if (m_effect != null)
            {
                GameObject.Destroy(m_effect);
                m_effect = null;
            }
        }

        /// <summary>
        /// 持续伤害、回血
        /// </summary>
        protected void Tick(CCreature dest)
        {
            // Only damage and healing tick; the other types act through Apply.
            switch ((BuffType)m_moudleData.type)
            {
                case BuffType.BUFF_TYPE_HURT:
                    {
                        dest.Hurt(m_value);
                        break;
                    }
                case BuffType.BUFF_TYPE_ADD_BLOOD:
                    {
                        dest.AddBlood(m_value);
                        break;
                    }
            }
        }

        /// <summary>
        /// sign为1时加上效果，-1时去掉
        /// </summary>
        protected void Apply(CCreature dest, int sign)
        {
            EffectData effect = dest.m_effectData;
            switch ((BuffType)m_moudleData.type)
            {
                case BuffType.BUFF_TYPE_HP_PERCENT:
                    effect.hpPercent += sign * m_value;
                    break;
                case BuffType.BUFF_TYPE_HP_MAX:
                    effect.hpMax += sign * m_value;
                    break;
                case BuffType.BUFF_TYPE_CUT_COOL_DOWN:
                    effect.cutCoolDownTime += sign * m_value;
                    break;
                case BuffType.BUFF_TYPE_CANT_SKILL:
                    // Sign 1 sets the flag and -1 clears it, while the numeric cases add or
                    // subtract m_value, e.g. +20 then -20 to attackPercent.
                    effect.cantSkill = sign > 0;
                    break;
                case BuffType.BUFF_TYPE_ATTACK_PERCENT:
                    effect.attackPercent += sign * m_value;
                    break;
                case BuffType.BUFF_TYPE_DIZZY:
                    effect.cantMove = sign > 0;
                    break;
            }
        }
    }
}
