/*
 * Defines the message shape for the event system. A message names its module in eventMessageModel
 * and carries an action code as a plain int, which the receiver reads as one of that module's
 * action enums. Listeners implement IEvent and receive every message, so each must check the
 * module before interpreting the action. Every action enum starts at 0, so the same number means
 * different actions in different modules.
 */
namespace GameEvent
{
    /// <summary>
    /// 事件所属模块
    /// </summary>
    public enum EventMessageModel
    {
        /// <summary>
        /// Zero marks a message with no module set; it is also the default value of a new
        /// EventMessageBase.
        /// </summary>
        eEventMessageModel_NULL = 0,
        // 消除盘
        eEVentMessageModel_Smooth,
        // 生物(实体)
        eEventMessageModel_Enitity,
        // 技能
        eEventMessageModel_Skill,
        // 关卡
        eEventMessageModel_Level,
        // 暂停/继续战斗
        eEventMessageModel_PLAY_STATE,
        // 新手引导
        eEventMessageModel_Guide,
    }

    /// <summary>
    /// 消除盘事件
    /// </summary>
    public enum SmoothAction
    {
        SMOOTH_ACTION_SCELECT = 0,
        SMOOTH_ACTION_SUM,
        SMOOTH_CREATE_NEW,
        SMOOTH_FINISH_CREATE_NEW,
        SMOOTH_SELECTED_BOX,
        SMOOTH_CHANGE_BOX,
        SMOOTH_DESTROY,
    }

    /// <summary>
    /// 生物事件
    /// </summary>
    public enum EnitityMessageAction
    {
        createEnitity = 0,
        monsterAttack,
        enterCollider,
        exitCollider,
        monsterEscape,
        enititySelect,
        selectSkill,
        cancelSelectSkill,
        EnitityStartAngrySkill,
        // 以下由动作事件发出
        fightStart,
        fightEnd,
        deathEnd,
        skillStart,
        skill,
        skillEnd,
        changePet,
    }

    /// <summary>
    /// 技能事件
    /// </summary>
    public enum SkillMessageAction
    {
        freezeTimeOut = 0,
        skillBuff,
    }

    /// <summary>
    /// 关卡事件
    /// </summary>
    public enum LevelMessageAction
    {
        monsterPointCreate = 0,
        autoSkillChange,
        guideStop,
    }

    /// <summary>
    /// 新手引导事件
    /// </summary>
    public enum GuideMessageAction
    {
        guideInist = 0,
        guideSet,
        guideCheck,
        guideCheck2,
        guideOne,
        guideSendTimeCount,
    }

    /// <summary>
    /// 事件消息基类
    /// </summary>
    public class EventMessageBase
    {
        public EventMessageModel eventMessageModel;

        /// <summary>
        /// Stored as an int so one field can hold any module's action; cast it back with the enum
        /// that matches eventMessageModel.
        /// </summary>
        public int eventMessageAction;
    }

    /// <summary>
    /// 事件接收者
    /// </summary>
    public interface IEvent
    {
        void OnMessage(EventMessageBase message);
    }
}
