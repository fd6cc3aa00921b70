/*
 * Monster skill: canUse checks that the carrier is alive, not silenced and that the skill is not
 * cooling down. useSkill starts the cooldown, then either spawns a bullet entity that carries the
 * buff data, or hits the target at once, rolls the buffs on it and plays the cast and hit effects.
 */
using System.Collections.Generic;
using UnityEngine;
using common;
using GameEvent;
using GameLogical.GameEnitity;
using GameLogical.GameSkill.Buff;

namespace GameLogical.GameSkill
{
    /// <summary>
    /// 怪物技能：冷却好了由怪物AI放出，子弹技能发子弹，其他直接对目标加buff
    /// </summary>
    public class CMonsterSkill : CSkillBass
    {
        public override bool canUse()
        {
            CCreature monster = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID);
            if (monster == null || !monster.IsAlive())
            {
                return false;
            }
            // Set by a BUFF_TYPE_CANT_SKILL buff through CBuff.Apply.
            if (monster.m_effectData.cantSkill)
            {
                return false;
            }
            return !isFreezed;
        }

        public override void useSkill(System.Object destObject)
        {
            SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_data.moudleID, CsvType.CSV_TYPE_SKILL);
            EnitityMgr enitityMgr = AppUtility.Singleton<EnitityMgr>.GetInstance();
            CCreature src = enitityMgr.GetEnitity(m_data.carryID);
            // destObject must be a boxed int entity ID; any other type throws here.
            int destId = (int)destObject;

            // The skill is frozen at once, and SkillMgr clears the flag when the timed
            // freezeTimeOut message arrives, e.g. after 3 seconds for coolDown 3000.
            isFreezed = true;
            EventMessageFreezeTimeOut message = new EventMessageFreezeTimeOut();
            message.skillID = m_data.id;
            AppUtility.Singleton<EventMgr>.GetInstance().AddTimeEvent(moudleData.coolDown / 1000.0f, message);

            // A bullet skill whose caster has no render object falls through to the direct path
            // below.
            if (moudleData.isBullet == 1 && src != null && src.GetRenderObject() != null)
            {
                BulletData data = new BulletData();
                data.scrID = m_data.carryID;
                data.destID = destId;
                // Index 1 is the flying effect and index 2 the impact effect; index 0, the cast
                // effect, is not played on this path.
                data.effectID = moudleData.effectID[1];
                data.effectEndID = moudleData.effectID[2];
                data.buffID = moudleData.buffer;
                data.buffRate = moudleData.buffRate;
                data.pos = src.GetRenderObject().transform.position;
                enitityMgr.CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
            }
            else
            {
                CCreature dest = enitityMgr.GetEnitity(destId);
                // Damage only lands on an enemy, but the buffs below are tried on any live target.
                if (dest != null && src != null && src.IsEnemy(dest))
                {
                    dest.BeAttack(src.GetAttack(), src);
                }
                SingleBuffCreateData buffData = new SingleBuffCreateData();
                buffData.buffModuleID = moudleData.buffer;
                buffData.buffRate = moudleData.buffRate;
                buffData.srcCreatureID = m_data.carryID;
                buffData.destCreatureID = destId;
                buffData.rangeType = BuffRangeType.BUFF_RANGE_SINGLE;
                AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(buffData);
                PlayEffect(destId);
            }
        }
    }
}
