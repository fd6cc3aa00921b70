/*
 * Drives a two-button tip dialog. Init caches the child widgets and wires both buttons to one
 * click handler. The Show variants fill in the text, store a single pending callback and activate
 * the dialog, and ShowInput layers input mode on top of Show. On OK, the stored callback is taken
 * and cleared, the dialog hides, and then the callback runs; in input mode the typed text is first
 * written to the data center's giftNumber. Init must run before any Show call, since every method
 * uses the widgets it caches.
 */
using UnityEngine;
using GameLogical;

/// <summary>
/// 两个按钮的提示框：显示标题和内容，点确定回调，点取消关闭
/// </summary>
public class TipsShow : MonoBehaviour
{
    public delegate void Callback();

    private UILabel m_title;
    private UILabel m_text;
    private UILabel m_okLabel;
    private GameObject m_okButton;
    private GameObject m_cancelButton;
    private UIInput m_input;
    /// <summary>
    /// OK label text as found at Init. Show restores it, so a custom label set by the five-argument
    /// ShowByID does not carry over to later dialogs.
    /// </summary>
    private string m_okText;
    /// <summary>
    /// Only one callback is held, so a new Show replaces any earlier pending one.
    /// </summary>
    private Callback m_callback;
    //输入框模式：确定时把输入内容存入礼包码
    private bool m_isInput;

    /// <summary>
    /// 初始化控件
    /// </summary>
    public void Init()
    {
        m_title = transform.FindChild("Title").GetComponent<UILabel>();
        m_text = transform.FindChild("Label").GetComponent<UILabel>();
        m_okButton = transform.FindChild("OkButton").gameObject;
        m_cancelButton = transform.FindChild("CancelButton").gameObject;
        m_okLabel = transform.FindChild("OkButton/Label").GetComponent<UILabel>();
        m_input = transform.FindChild("Input").GetComponent<UIInput>();
        m_okText = m_okLabel.text;

        UIEventListener.Get(m_okButton).onClick += OnClick;
        UIEventListener.Get(m_cancelButton).onClick += OnClick;
        // The input box starts hidden and only ShowInput turns it on.
        m_input.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="title">标题，空则不显示</param>
    /// <param name="text">内容</param>
    /// <param name="callback">点确定时的回调</param>
    public void Show(string title, string text, Callback callback)
    {
        m_isInput = false;
        m_input.gameObject.SetActive(false);
        // Restores the default OK text before anything else, so a caller can override it right
        // after Show returns.
        m_okLabel.text = m_okText;
        SetText(title, text);
        m_callback = callback;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 按字典id显示内容
    /// </summary>
    public void ShowByID(int id, Callback callback)
    {
        Show(string.Empty, gameGlobal.GetStr(id), callback);
    }

    /// <summary>
    /// 按字典id显示标题、内容（后接附加文字）和确定按钮文字
    /// </summary>
    public void ShowByID(int titleId, int textId, string addText, int okTextId, Callback callback)
    {
        Show(gameGlobal.GetStr(titleId), gameGlobal.GetStr(textId) + addText, callback);
        // Set after Show, because Show resets the OK label to the saved default.
        m_okLabel.text = gameGlobal.GetStr(okTextId);
    }

    /// <summary>
    /// 显示输入框，确定后输入的内容作为礼包码
    /// </summary>
    public void ShowInput(int id, Callback callback)
    {
        Show(string.Empty, gameGlobal.GetStr(id), callback);
        // Set after Show, which always clears input mode.
        m_isInput = true;
        m_input.value = string.Empty;
        m_input.gameObject.SetActive(true);
    }

    private void SetText(string title, string text)
    {
        // A null or empty title hides the title label; its old text stays but is not visible.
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
    }

    public void Hide()
    {
        // The input box is hidden too, so a plain Show after ShowInput does not show it.
        m_input.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    private void OnClick(GameObject go)
    {
        // The callback is taken and cleared first, so a click on either button drops it and a
        // second OK click cannot run it again. If the callback calls Show, the new callback it
        // stores survives.
        Callback callback = m_callback;
        m_callback = null;
        // Buttons are told apart by GameObject name, which must match the names looked up in Init.
        if (go.name.Equals("OkButton"))
        {
            if (m_isInput)
            {
                // Stored before Hide and the callback run, so the callback can already read the
                // entered code.
                AppUtility.Singleton<GameDataCenter>.GetInstance().giftNumber = m_input.value;
            }
            Hide();
            if (callback != null)
            {
                callback();
            }
        }
        else if (go.name.Equals("CancelButton"))
        {
            Hide();
        }
    }
}
