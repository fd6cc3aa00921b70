/*
 * A single title entry. State 1 shows the name in white and stores this title in
 * GameDataCenter.g_CurSelectTitle when clicked. State 0 greys the name and ignores clicks and
 * highlighting.
 */
using GameLogical;
using UnityEngine;

public class TitleItem : MonoBehaviour
{
    int m_state = 0;
    TitleMoudleData m_data;
    GameObject m_go;
    UILabel m_Name;
    GameObject m_select;

    public void Init(GameObject go, TitleMoudleData data,int state)
    {
        m_state = state;
        m_go = go;
        m_data = data;
        m_Name = this.transform.FindChild("Name").GetComponent<UILabel>();
        if (m_state == 0)
        {
            m_Name.color = new Color(0.49f, 0.49f, 0.49f);
        }
        else
        {
            m_Name.color = new Color(1f, 1f, 1f);  
        }
        m_select = this.transform.FindChild("selected").gameObject;
        m_select.gameObject.SetActive(false);
        m_Name.text = data.name;
    }

    void OnClick()
    {
        // NGUI sends OnClick to this component. AchieveTitle.OnTitleClick then reads the value
        // stored here.
        if (m_state == 1)
        {
            AppUtility.Singleton<GameDataCenter>.GetInstance().g_CurSelectTitle = m_data;

        }
    }


    public void ShowSelect(bool falg)
    {
        // Locked titles never show the selected marker, even when asked to.
        if (m_state == 1)
        {
            m_select.SetActive(falg);
        }
    }

    public int GetId()
    {
        return m_data.id;
    }

}
