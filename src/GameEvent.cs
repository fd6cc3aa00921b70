/*
 * Message types for the smooth event model, posted through GameEvent.EventMgr. Each constructor
 * sets eventMessageModel to the smooth model and eventMessageAction to one SmoothAction cast to
 * int, which is what tells the kinds apart besides their payload fields. CSmoothElement fills
 * EventMessageScelectCommand with its row and col.
 */
namespace GameLogical
{
    using UnityEngine;
    using GameEvent;

    /// <summary>
    ///  选择消例信息(参数上下左右判断用)
    /// </summary>
    public class EventMessageScelectCommand : EventMessageBase
    {
        // 行
        public int row;

        // 列
        public int col;

        public EventMessageScelectCommand()
        {
            eventMessageModel = EventMessageModel.eEVentMessageModel_Smooth;
            eventMessageAction = (int)SmoothAction.SMOOTH_ACTION_SCELECT;
        }

    }

    /// <summary>
    /// ** 消珠结束(外部消例可以通过获取该事件开始运行后续流程)
    /// </summary>
    public class EventMessageSmoothFinish : EventMessageBase
    {
        public EventMessageSmoothFinish()
        {
            eventMessageModel = EventMessageModel.eEVentMessageModel_Smooth;
            eventMessageAction = (int)SmoothAction.SMOOTH_FINISH_CREATE_NEW;
        }
    }

    /// <summary>
    /// 选择了宝箱
    /// </summary>
    public class EventMessageSmoothChangeBox : EventMessageBase
    {
        public int rewardID;

        public EventMessageSmoothChangeBox()
        {
            eventMessageModel = EventMessageModel.eEVentMessageModel_Smooth;
            eventMessageAction = (int)SmoothAction.SMOOTH_SELECTED_BOX;

            // -1 here matches the value CSmoothElement.rewardID has before SetBox, so it reads as
            // no reward until the sender sets it.
            rewardID = -1;
        }
    }

    /// <summary>
    /// ** 重新生成(如果有增加消例需要判定新的盘版的言，外部可以注册该事件并且运行（会导致重新盘版生成)
    /// </summary>
    public class EventMessageSmoothCreateNew : EventMessageBase
    {
        /// <summary>
        /// The constructor leaves this null, so the sender must set it.
        /// </summary>
        public Transform parent;

        public EventMessageSmoothCreateNew()
        {
            eventMessageModel = EventMessageModel.eEVentMessageModel_Smooth;
            eventMessageAction = (int)SmoothAction.SMOOTH_CREATE_NEW;
        }

    }


    /// <summary>
    /// 当前消除总和
    /// </summary>
    public class EventMessageSmoothSum : EventMessageBase
    {
        /// <summary>
        /// Not set by the constructor, so each count starts at 0 until the sender fills it in.
        /// </summary>
        public int red;
        public int blue;
        public int green;

        public EventMessageSmoothSum()
        {
            eventMessageModel = EventMessageModel.eEVentMessageModel_Smooth;
            eventMessageAction = (int)SmoothAction.SMOOTH_ACTION_SUM;
        }
    }

}
