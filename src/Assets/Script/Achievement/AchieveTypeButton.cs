/*
 * Makes m_buttonCount category tabs by cloning a tab that already exists in the scene.
 * ShowButtonSelect then marks one tab as selected by matching names.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveTypeButton
{
    private GameObject m_buttonPrefab;
    private List<string> m_buttonName;
    public List<GameObject> m_button;
    /// <summary>
    /// This is public, so changing it before Init changes both the number of tabs and which text
    /// ids are read.
    /// </summary>
    public int m_buttonCount = 4;

    public void Init(Transform parent)
    {
        m_buttonName = new List<string>();
        m_button = new List<GameObject>();
        // With the default count of 4, the text ids read are 301 through 304.
        for (int i = 1; i <= m_buttonCount; ++i)
        {
            m_buttonName.Add(gameGlobal.GetStr(300 + i));
        }
       
        // The template itself becomes tab 1, and its label is not rewritten here.
        m_buttonPrefab = parent.FindChild("Achievement/TypeButton/TypeButton").gameObject;
        m_button.Add(m_buttonPrefab);
        for (int i = 2; i <= m_buttonCount;++i )
        {
            GameObject temp = NGUITools.AddChild(parent.FindChild("Achievement/TypeButton").gameObject, m_buttonPrefab);
            temp.name = "TypeButton" + i.ToString();
            // Clone i sits at y = -81 * (i - 1): tab 2 at -81 and tab 3 at -162, all on the same
            // x.
            temp.transform.localPosition = new Vector3(16.76273f, -81 * (i - 1), 0);
            temp.transform.FindChild("Label").GetComponent<UILabel>().text = m_buttonName[i - 1];
            m_button.Add(temp);
            if (i > 1)
            {
                // Clones start unselected, and the template keeps its own Select state.
                temp.transform.FindChild("Select").gameObject.SetActive(false);
            }
        }
    }

    public void ShowButtonSelect(GameObject go)
    {
        for(int i =0;i < m_button.Count;++i)
        {
            m_button[i].transform.FindChild("Select").gameObject.SetActive(false);
            // Names are unique ("TypeButton", "TypeButton2", …), so at most one tab ends up
            // selected.
            if (m_button[i].name.Equals(go.name))
            {
                m_button[i].transform.FindChild("Select").gameObject.SetActive(true);
            }
        }
    }

}
