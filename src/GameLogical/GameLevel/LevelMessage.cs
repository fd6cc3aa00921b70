/*
 * Event messages for the level model. Each constructor fixes the model and action so receivers can
 * switch on the action. GameLevelMgr.OnMessage acts on the wave-created and guide-stop actions.
 */
using GameEvent;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 刷出一波怪物
    /// </summary>
    public class MonsterPointCreateMessage : EventMessageBase
    {
        public MonsterPointCreateMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Level;
            eventMessageAction = (int)LevelMessageAction.monsterPointCreate;
        }
        /// <summary>
        /// Left null by the constructor; the sender assigns the wave.
        /// </summary>
        public PointNpcDto pointData;
    }

    /// <summary>
    /// 自动战斗开关改变(开关在GameDataCenter.autoSkill)
    /// </summary>
    public class AutoSkillChangeMessage : EventMessageBase
    {
        public AutoSkillChangeMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Level;
            // GameLevelMgr.OnMessage has no case for this action.
            eventMessageAction = (int)LevelMessageAction.autoSkillChange;
        }
    }

    /// <summary>
    /// 新手引导让战斗停住的一步完成了，战斗继续
    /// </summary>
    public class GuideStopMessage : EventMessageBase
    {
        public GuideStopMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Level;
            eventMessageAction = (int)LevelMessageAction.guideStop;
        }
    }
}
