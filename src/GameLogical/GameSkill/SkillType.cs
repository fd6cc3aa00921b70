/*
 * Shared skill types: the pet-or-monster choice, the per-instance SkillData that SkillMgr fills
 * in, and two skill event messages whose constructors set the model and action that
 * SkillMgr.OnMessage switches on.
 */
using GameEvent;
using GameLogical.GameSkill.Buff;

namespace GameLogical.GameSkill
{
    /// <summary>
    /// 技能类型
    /// </summary>
    public enum SkillType
    {
        SKILL_TYPE_PET = 0,
        SKILL_TYPE_MONSTER,
    }

    /// <summary>
    /// 战斗中一个技能的数据
    /// </summary>
    public class SkillData
    {
        // 技能实例ID
        public int id;

        // 技能配置ID
        public int moudleID;

        // 携带者(实体ID)
        public int carryID;

        // 作用半径
        public float range;

        // 是否范围技能
        public bool isRange;
    }

    /// <summary>
    /// 技能冷却结束
    /// </summary>
    public class EventMessageFreezeTimeOut : EventMessageBase
    {
        public EventMessageFreezeTimeOut()
        {
            // Fixed here so any listener can route the message by model and action and then cast
            // it to this type.
            eventMessageModel = EventMessageModel.eEventMessageModel_Skill;
            eventMessageAction = (int)SkillMessageAction.freezeTimeOut;
        }
        public int skillID;
    }

    /// <summary>
    /// 范围特效落地后加buff
    /// </summary>
    public class EventMessageSkillBuff : EventMessageBase
    {
        public EventMessageSkillBuff()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Skill;
            eventMessageAction = (int)SkillMessageAction.skillBuff;
        }
        /// <summary>
        /// Handed unchanged to CBuffMgr.CreateBuff by SkillMgr.
        /// </summary>
        public RangeBuffCreateData rangeBuffCreatureData;
    }
}
