/*
 * Account drop-down. Init rebuilds one child item per saved name under the List child, stacked
 * downward, and picks the starting name. Clicking the control toggles the list; clicking an item
 * hides the list and assigns value, which updates the label and runs the onChange delegates only
 * when the name actually changes. Init writes mValue directly, so the starting name does not fire
 * onChange.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 记住的账号下拉列表：点开显示保存过的账号，选中一个后通知 onChange
/// </summary>
public class UIPopupList1 : MonoBehaviour
{
    //保存过的账号
    public List<string> items = new List<string>();
    //选择改变时的回调
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue = string.Empty;
    private UILabel m_label;
    private Transform m_list;
    private List<GameObject> m_itemList = new List<GameObject>();

    /// <summary>
    /// 当前选中的账号，改变时通知 onChange
    /// </summary>
    public string value
    {
        get { return mValue; }
        set
        {
            // null is treated as empty, so value never returns null.
            if (value == null)
            {
                value = string.Empty;
            }
            // Assigning the current name again is ignored and raises no onChange.
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            label.text = mValue;
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>
    /// Looks up the Label child on first use, so value works even before Init.
    /// </summary>
    private UILabel label
    {
        get
        {
            if (m_label == null)
            {
                m_label = transform.FindChild("Label").GetComponent<UILabel>();
            }
            return m_label;
        }
    }

    /// <summary>
    /// 用保存过的账号生成列表，当前账号为上次登录的账号，没有则为最近保存的账号
    /// </summary>
    public void Init(List<string> userNameList)
    {
        m_list = transform.FindChild("List");
        for (int i = 0; i < m_itemList.Count; i++)
        {
            // Detaching first removes the old item from the list at once, since Destroy only takes
            // effect later in the frame.
            m_itemList[i].transform.parent = null;
            Destroy(m_itemList[i]);
        }
        m_itemList.Clear();
        items.Clear();
        if (userNameList != null)
        {
            items.AddRange(userNameList);
        }

        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = NGUITools.AddChild(m_list.gameObject);
            item.name = "Item" + i;
            // Items are spaced 30 units apart downward, so item 2 sits at y -60.
            item.transform.localPosition = new Vector3(0f, -30f * i, 0f);
            item.transform.FindChild("Label").GetComponent<UILabel>().text = items[i];
            UIEventListener.Get(item).onClick += OnSelectItem;
            m_itemList.Add(item);
        }
        m_list.gameObject.SetActive(false);

        // Prefers the name stored under the username PlayerPrefs key if it is in the list, then
        // the first saved name, and otherwise empty.
        string lastName = PlayerPrefs.GetString("username");
        if (items.Contains(lastName))
        {
            mValue = lastName;
        }
        else if (items.Count > 0)
        {
            mValue = items[0];
        }
        else
        {
            mValue = string.Empty;
        }
        label.text = mValue;
    }

    /// <summary>
    /// 当前账号名
    /// </summary>
    public string GetCurUserName()
    {
        return mValue;
    }

    //点击下拉框，展开或收起列表
    void OnClick()
    {
        // There is nothing to open before Init or when no accounts are saved.
        if (m_list == null || items.Count == 0)
        {
            return;
        }
        m_list.gameObject.SetActive(!m_list.gameObject.activeSelf);
    }

    private void OnSelectItem(GameObject go)
    {
        // Positions in m_itemList match items, because both are filled in the same loop.
        int index = m_itemList.IndexOf(go);
        m_list.gameObject.SetActive(false);
        if (index >= 0)
        {
            value = items[index];
        }
    }
}
