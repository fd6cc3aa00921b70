/*
 * Singleton dispatcher. Listeners register once, and each message passed to OnEventMgr goes to
 * every listener in registration order. Delayed messages wait in a list whose timers Update counts
 * down by the frame time, and due ones are sent in the order they were queued. Update must be
 * called every frame for delayed messages to arrive. InitEventMgr also drops all listeners, while
 * ClearTimeEvent only drops pending messages.
 */
using System.Collections.Generic;

namespace GameEvent
{
    /// <summary>
    /// 事件管理：把消息分发给所有监听者，延时消息到时再分发
    /// </summary>
    public class EventMgr : AppUtility.Singleton<EventMgr>
    {
        class TimeEvent
        {
            /// <summary>
            /// Seconds left before dispatch; it may fall below zero by one frame's overshoot before
            /// the message is sent.
            /// </summary>
            public float time;
            public EventMessageBase message;
        }

        protected List<IEvent> m_linsenerList = new List<IEvent>();

        private List<TimeEvent> m_timeEventList = new List<TimeEvent>();

        public void InitEventMgr()
        {
            m_linsenerList.Clear();
            m_timeEventList.Clear();
        }

        public void AddLinsener(IEvent linsener)
        {
            // Duplicates are ignored, so a listener receives each message once.
            if (!m_linsenerList.Contains(linsener))
            {
                m_linsenerList.Add(linsener);
            }
        }

        public void RemoveLinsener(IEvent linsener)
        {
            m_linsenerList.Remove(linsener);
        }

        /// <summary>
        /// 立即分发
        /// </summary>
        public void OnEventMgr(EventMessageBase message)
        {
            // 处理中可能有监听者加入或退出
            IEvent[] linseners = m_linsenerList.ToArray();
            for (int i = 0; i < linseners.Length; i++)
            {
                // Iterates a snapshot, so a listener added during dispatch only sees later
                // messages, and one removed during dispatch still receives this one.
                linseners[i].OnMessage(message);
            }
        }

        /// <summary>
        /// time秒后分发
        /// </summary>
        public void AddTimeEvent(float time, EventMessageBase message)
        {
            TimeEvent e = new TimeEvent();
            e.time = time;
            e.message = message;
            m_timeEventList.Add(e);
        }

        /// <summary>
        /// 清掉未到时的消息(离开关卡)
        /// </summary>
        public void ClearTimeEvent()
        {
            m_timeEventList.Clear();
        }

        public void Update(float deltaTime)
        {
            List<EventMessageBase> dueList = null;
            // Walks backward so RemoveAt does not shift entries still to be visited. Insert(0)
            // restores queue order: due entries at indexes 1 and 3 are sent 1 first, then 3.
            for (int i = m_timeEventList.Count - 1; i >= 0; i--)
            {
                m_timeEventList[i].time -= deltaTime;
                if (m_timeEventList[i].time <= 0)
                {
                    if (dueList == null)
                    {
                        dueList = new List<EventMessageBase>();
                    }
                    dueList.Insert(0, m_timeEventList[i].message);
                    m_timeEventList.RemoveAt(i);
                }
            }
            // Messages are sent only after the scan finishes, so a listener that queues a new
            // delayed message does not disturb the loop. Such a message is first counted down on
            // the next Update.
            if (dueList != null)
            {
                for (int i = 0; i < dueList.Count; i++)
                {
                    OnEventMgr(dueList[i]);
                }
            }
        }
    }
}
