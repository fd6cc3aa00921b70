/*
 * Guide event messages: each constructor fixes the guide model and its own action so listeners can
 * tell them apart, and only GuideCheck2Message carries data.
 */
using GameEvent;

namespace GameLogical.Guide
{
    /// <summary>
    /// 开始新手引导(开场介绍放完或第一次进主城)
    /// </summary>
    public class GuideInistMessage : EventMessageBase
    {
        public GuideInistMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Guide;
            eventMessageAction = (int)GuideMessageAction.guideInist;
        }
    }

    /// <summary>
    /// 按服务器记录的进度设置引导
    /// </summary>
    public class GuideSetMessage : EventMessageBase
    {
        public GuideSetMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Guide;
            eventMessageAction = (int)GuideMessageAction.guideSet;
        }
    }

    /// <summary>
    /// 检查引导：当前这步还没显示就显示，已显示说明玩家做完了，进入下一步
    /// </summary>
    public class GuideCheckMessage : EventMessageBase
    {
        public GuideCheckMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Guide;
            eventMessageAction = (int)GuideMessageAction.guideCheck;
        }
    }

    /// <summary>
    /// 跳到指定的引导步骤并显示
    /// </summary>
    public class GuideCheck2Message : EventMessageBase
    {
        public GuideCheck2Message()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Guide;
            eventMessageAction = (int)GuideMessageAction.guideCheck2;
        }
        /// <summary>
        /// The step to jump to, read by whichever listener handles guideCheck2.
        /// </summary>
        public int guideStep;
    }

    /// <summary>
    /// 只有一步的可选引导做完了
    /// </summary>
    public class GuideOneMessage : EventMessageBase
    {
        public GuideOneMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Guide;
            eventMessageAction = (int)GuideMessageAction.guideOne;
        }
    }

    /// <summary>
    /// 定时的引导步骤到时间了
    /// </summary>
    public class GuideSendTimeCountMessage : EventMessageBase
    {
        public GuideSendTimeCountMessage()
        {
            eventMessageModel = EventMessageModel.eEventMessageModel_Guide;
            eventMessageAction = (int)GuideMessageAction.guideSendTimeCount;
        }
    }
}
