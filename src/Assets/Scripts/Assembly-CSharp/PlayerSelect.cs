/*
 * Finishes the player-select effect. Unless the pet panel is open, it logs in once per run. When
 * the UI reports that the effect has ended, it destroys the effect, rearms the once flag and
 * re-enables clicks.
 */
using UnityEngine;

public class PlayerSelect : MonoBehaviour {
    private bool once;
    
    void effectEnd()
    {
        if (gameGlobal.g_petSelect.gameObject.activeSelf)
        {
            return;
		}
		
		if(!once)
		{
			transform.parent.parent.GetComponent<SelectPlayerButton>().PlayerLogin();
			once = true;
		}
		
        
        if (gameGlobal.g_SelectPlayerUI.m_EffectEnd)
        {
            animation.Stop();
            GameObject.Destroy(transform.parent.gameObject);
            gameGlobal.g_SelectPlayerUI.m_EffectEnd = false;
			once = false;
            gameGlobal.g_SelectPlayerUI.m_CanClick = true;
        }
        gameGlobal.g_petSelect.hide();
    }
}
