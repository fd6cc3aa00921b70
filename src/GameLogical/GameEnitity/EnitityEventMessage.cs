/*
 * Message types that animation events send to EnitityMgr. Each constructor tags the message with
 * the entity model and its action code. EnitityMgr.OnMessage switches on that code and then casts
 * to the concrete class. The ob field carries the animated GameObject, which is mapped back to a
 * creature by walking up its parents. The pet-swap message carries entity ids instead.
 */
using GameEvent;
using UnityEngine;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 攻击动作打中的一帧(动作事件)
    /// </summary>
    public class EventMessageFightStart : EventMessageBase
    {
        public EventMessageFightStart()
        {
            // Model and action must match this class, since the receiver casts on the action value
            // alone.
            eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
            eventMessageAction = (int)EnitityMessageAction.fightStart;
        }
        // 生物的节点
        public GameObject ob;
        public string audioName;
        public string beEffectName;
    }

    /// <summary>
    /// 攻击动作结束
    /// </summary>
    public class EventMessageFightEnd : EventMessageBase
    {
        public EventMessageFightEnd()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
            eventMessageAction = (int)EnitityMessageAction.fightEnd;
        }
        /// <summary>
        /// EnitityMgr.OnMessage has no case for fightEnd, so it does not act on this message.
        /// </summary>
        public GameObject ob;
    }

    /// <summary>
    /// 死亡动作结束
    /// </summary>
    public class EventMessageDeathEnd : EventMessageBase
    {
        public EventMessageDeathEnd()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
            eventMessageAction = (int)EnitityMessageAction.deathEnd;
        }
        public GameObject ob;
    }

    /// <summary>
    /// 技能动作开始
    /// </summary>
    public class EventMessageSkillStart : EventMessageBase
    {
        public EventMessageSkillStart()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
            eventMessageAction = (int)EnitityMessageAction.skillStart;
        }
        /// <summary>
        /// skillStart likewise has no case in EnitityMgr.OnMessage.
        /// </summary>
        public GameObject ob;
    }

    /// <summary>
    /// 技能动作放出技能的一帧
    /// </summary>
    public class EventMessageSkill : EventMessageBase
    {
        public EventMessageSkill()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
            eventMessageAction = (int)EnitityMessageAction.skill;
        }
        public GameObject ob;
    }

    /// <summary>
    /// 技能动作结束
    /// </summary>
    public class EventMessageSkillEnd : EventMessageBase
    {
        public EventMessageSkillEnd()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
            eventMessageAction = (int)EnitityMessageAction.skillEnd;
        }
        public GameObject ob;
    }

    /// <summary>
    /// 换宠：出战宠物与替补宠物交换(宠物的实体ID)
    /// </summary>
    public class EventMessageChangePet : EventMessageBase
    {
        public EventMessageChangePet()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
            eventMessageAction = (int)EnitityMessageAction.changePet;
        }
        /// <summary>
        /// Entity id of the backup pet that goes in; destIndex is the fighting pet it replaces.
        /// </summary>
        public int scrIndex;
        public int destIndex;
    }
}
