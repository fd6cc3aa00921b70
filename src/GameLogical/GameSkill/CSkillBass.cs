/*
 * Base for skills: holds the SkillData and the cooldown flag, gives a default canUse and empty
 * useSkill and OnMessage for subclasses, and plays a skill's cast and hit effects.
 */
using UnityEngine;
using common;
using GameEvent;
using GameLogical.GameEnitity;
using GameLogical.GameSkill.Effect;

namespace GameLogical.GameSkill
{
    /// <summary>
    /// 技能基类
    /// </summary>
    public class CSkillBass
    {
        // 单体技能选目标的半径
        public const float SINGLE_RANGE = 20f;

        // 范围技能的半径
        public const float AREA_RANGE = 30f;

        /// <summary>
        /// Set by SkillMgr.CreateSkill right after construction; the methods here read it without a
        /// null check.
        /// </summary>
        public SkillData m_data;

        // 冷却中
        public bool isFreezed;

        public SkillData GetSkillData()
        {
            return m_data;
        }

        public virtual bool canUse()
        {
            // The base check looks only at the cooldown; CMonsterSkill also checks its carrier.
            return !isFreezed;
        }

        public virtual void useSkill(System.Object destObject)
        {
        }

        public virtual void OnMessage(EventMessageBase message)
        {
        }

        /// <summary>
        /// 放技能的特效：施放者身上的释放特效和目标身上的击中特效
        /// </summary>
        public void PlayEffect(System.Object destObject)
        {
            SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_data.moudleID, CsvType.CSV_TYPE_SKILL);
            EnitityMgr enitityMgr = AppUtility.Singleton<EnitityMgr>.GetInstance();
            EffectMgr effectMgr = AppUtility.Singleton<EffectMgr>.GetInstance();

            CCreature src = enitityMgr.GetEnitity(m_data.carryID);
            // effectID[0] is the cast effect on the caster, and -1 means none; it uses EffectMgr's
            // default one-second lifetime.
            if (moudleData.effectID[0] != -1 && src != null && src.GetRenderObject() != null)
            {
                Transform srcTrans = src.GetRenderObject().transform;
                effectMgr.PlayEffect(moudleData.effectID[0], srcTrans, srcTrans.position);
            }

            // destObject must be a boxed int entity ID.
            CCreature dest = enitityMgr.GetEnitity((int)destObject);
            if (moudleData.effectID[2] != -1 && dest != null && dest.GetRenderObject() != null)
            {
                Transform destTrans = dest.GetRenderObject().transform;
                effectMgr.PlayEffect(moudleData.effectID[2], destTrans, destTrans.position);
            }
        }
    }
}
