/*
 * Switches the PVE/PVP tab pair on the formation screen to match the formation UI's current state.
 * Init must store both button objects before ShowButton runs. ShowButton highlights the tab for
 * the active state, dims the other, and toggles the skill panel's overlay and tip.
 */
using UnityEngine;

/// <summary>
/// 上阵类型
/// </summary>
public class FormTypeButton  
{
    private GameObject     m_pveButton;
    private GameObject     m_pvpButton;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init( GameObject pve, GameObject pvp )
    {
        m_pveButton = pve;
        m_pvpButton = pvp;

    }

    /// <summary>
    /// Each button has three children: SharpSelect and Select are shown when the tab is active, and
    /// RoundButton is shown when it is not. Any state other than PVE counts as PVP here.
    /// </summary>
    public void ShowButton()
    {
        if (gameGlobal.g_FormationUI.GetState() == FormationState.PVE )
        {
            // In PVE the skill panel's dark overlay and tip are hidden; in the other branch both
            // are shown.
            gameGlobal.g_FormationUI.transform.FindChild("Mainfram/skill/BlackBack").gameObject.SetActive( false );
            gameGlobal.g_FormationUI.transform.FindChild("Mainfram/skill/Tips").gameObject.SetActive( false );
            m_pveButton.transform.FindChild("SharpSelect").gameObject.SetActive( true );
            m_pveButton.transform.FindChild("Select").gameObject.SetActive(true);
            m_pveButton.transform.FindChild("RoundButton").gameObject.SetActive(false);

            m_pvpButton.transform.FindChild("SharpSelect").gameObject.SetActive(false);
            m_pvpButton.transform.FindChild("Select").gameObject.SetActive(false);
            m_pvpButton.transform.FindChild("RoundButton").gameObject.SetActive(true);
        }
        else
        {
            gameGlobal.g_FormationUI.transform.FindChild("Mainfram/skill/BlackBack").gameObject.SetActive(true);
            gameGlobal.g_FormationUI.transform.FindChild("Mainfram/skill/Tips").gameObject.SetActive(true);
            m_pveButton.transform.FindChild("SharpSelect").gameObject.SetActive(false);
            m_pveButton.transform.FindChild("Select").gameObject.SetActive(false);
            m_pveButton.transform.FindChild("RoundButton").gameObject.SetActive(true);

            m_pvpButton.transform.FindChild("SharpSelect").gameObject.SetActive(true);
            m_pvpButton.transform.FindChild("Select").gameObject.SetActive(true);
            m_pvpButton.transform.FindChild("RoundButton").gameObject.SetActive(false);
        }
    }
    
}
