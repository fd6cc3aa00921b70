/*
 * Hides the parent object when the fight-start animation finishes and, unless the level has ended,
 * switches the level to its playing state and sets the stop button.
 */
using UnityEngine;

public class FightSceneStartAnim : MonoBehaviour {

	void FightStartFinsh () 
    {
        transform.parent.gameObject.SetActive(false);
        if (!AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().m_isEnd)
        {
            AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().m_levelStateMachin.ChangeState(GameLogical.GameLevel.LevelPlayingState.getInstance());
            gameGlobal.g_fightSceneUI.SetStopButton();
        }
	}
	

}
