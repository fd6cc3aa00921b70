/*
 * Shows a message box with an optional title and one Ok button. Init must run first to find the
 * labels and hook the button. Show stores a callback that the Ok click runs once, after the box
 * closes.
 */
using UnityEngine;

/// <summary>
/// 一个按钮的提示框：显示内容，点确定关闭（有回调时回调）
/// </summary>
public class TipOneButtom : MonoBehaviour
{
    public delegate void Callback();

    private UILabel m_title;
    private UILabel m_text;
    private Callback m_callback;

    /// <summary>
    /// 初始化控件
    /// </summary>
    public void Init()
    {
        m_title = transform.FindChild("Title").GetComponent<UILabel>();
        m_text = transform.FindChild("Label").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("OkButton").gameObject).onClick += OnClick;
    }

    /// <summary>
    /// 显示提示内容
    /// </summary>
    public void Show(string text)
    {
        Show(string.Empty, text, null);
    }

    /// <summary>
    /// 显示标题和内容，点确定时回调
    /// </summary>
    public void Show(string title, string text, Callback callback)
    {
        // An empty or null title hides the title label, which is what the one-argument Show always
        // passes.
        if (string.IsNullOrEmpty(title))
        {
            m_title.gameObject.SetActive(false);
        }
        else
        {
            m_title.gameObject.SetActive(true);
            m_title.text = title;
        }
        m_text.text = text;
        m_callback = callback;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 按字典id显示内容
    /// </summary>
    public void ShowById(int id)
    {
        Show(gameGlobal.GetStr(id));
    }

    private void OnClick(GameObject go)
    {
        // The callback is cleared before it runs, so a callback that calls Show again keeps its
        // new callback instead of having it wiped.
        Callback callback = m_callback;
        m_callback = null;
        gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }
}
