using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面基类：加载界面用到的资源，显示与隐藏
/// </summary>
public class UIBass : MonoBehaviour
{
    /// <summary>
    /// 界面加载的资源，按名字存放
    /// </summary>
    public Dictionary<string, Object> m_objList;

    public virtual void LoadObject()
    {
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, Object>();
        }
    }

    public virtual void show()
    {
        gameObject.SetActive(true);
    }

    public virtual void hide()
    {
        gameObject.SetActive(false);
    }
}
