/*
 * Toggles a fight skill button. A click on the index that is already selected restores the white
 * Background tint and clears the player's selection to -1. Any other click is passed to the fight
 * UI's SelectButton. Select tints the button blue and records its index on the player.
 */
using UnityEngine;
using GameLogical.GameEnitity;

public class SelectSkillButton : MonoBehaviour
{
    public int index; 
    void OnClick()
    {
        if (AppUtility.Singleton<EnitityMgr>.GetInstance().palyer.m_curSelectSkillIndex == index)
        {
            CancelSelect();
            AppUtility.Singleton<EnitityMgr>.GetInstance().palyer.m_curSelectSkillIndex = -1;
        }
        else
        {
            gameGlobal.g_fightSceneUI.SelectButton(index);
        }
    }
    public void CancelSelect()
    {
        UISprite sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
        sprite.color = new Color32(255,255,255,255);
    }
    public void Select()
    {
        UISprite sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
        sprite.color = new Color32(125,125,255,240);
        AppUtility.Singleton<EnitityMgr>.GetInstance().palyer.m_curSelectSkillIndex = index;
    }
}
