/*
 * Shows lines of text in one label that drifts upward from its starting spot, and hides itself
 * after m_showTime seconds. The task overload formats each task as its name, current value and
 * required value, such as "name 3/10".
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogical.GameEnitity;

/// <summary>
/// 飘字提示：显示一组信息（获得的奖励、任务进度），向上飘动一段时间后消失
/// </summary>
public class TipsInfoList : MonoBehaviour
{
    //显示时间（秒）
    public float m_showTime = 2f;
    //每秒上飘距离
    public float m_speed = 20f;

    private UILabel m_label;
    private Vector3 m_startPos;
    private float m_time;

    /// <summary>
    /// 显示一组文字
    /// </summary>
    public void Init(List<string> infoList)
    {
        if (m_label == null)
        {
            m_label = transform.FindChild("Label").GetComponent<UILabel>();
            // The start position is captured only on the first call, so later calls reset the
            // label to its original spot rather than where it drifted to.
            m_startPos = m_label.transform.localPosition;
        }
        m_label.text = string.Join("\n", infoList.ToArray());
        m_label.transform.localPosition = m_startPos;
        m_time = 0f;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示任务的完成进度
    /// </summary>
    public void Init(List<TaskDto> taskList)
    {
        List<string> infoList = new List<string>();
        for (int i = 0; i < taskList.Count; i++)
        {
            infoList.Add(taskList[i].taskName + " " + taskList[i].curValue + "/" + taskList[i].requestValue);
        }
        Init(infoList);
    }

    void Update()
    {
        if (m_label == null)
        {
            return;
        }
        m_time += Time.deltaTime;
        // With the default values, the label rises 20 units per second and is 40 units up when it
        // hides at 2 s.
        m_label.transform.localPosition = m_startPos + new Vector3(0f, m_speed * m_time, 0f);
        if (m_time >= m_showTime)
        {
            gameObject.SetActive(false);
        }
    }
}
