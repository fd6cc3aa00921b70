/*
 * While an action is pending, counts m_time down each frame and invokes the action once when it
 * reaches zero or below.
 */
using UnityEngine;

/// <summary>
/// 定时回调：SetTime 之后过 time 秒调用一次 action，再次 SetTime 会替换未到时的回调
/// </summary>
public class InvokeAction : MonoBehaviour
{
    public delegate void Action();

    private float m_time;
    private Action m_action;

    public void SetTime(float time, Action action)
    {
        m_time = time;
        m_action = action;
    }

    void Update()
    {
        if (m_action == null)
        {
            return;
        }
        m_time -= Time.deltaTime;
        if (m_time <= 0)
        {
            // The action is cleared before it is invoked, so a callback can call SetTime to
            // schedule another without that being wiped.
            Action action = m_action;
            m_action = null;
            action();
        }
    }
}
