/*
 * Hides the parent object, advances the level manager's wave counter, then posts a monster-point
 * creation event carrying that wave's point data.
 */
using UnityEngine;

public class FightSceneWaveAnim : MonoBehaviour {

	void WaveShowFinish () 
    {
        transform.parent.gameObject.SetActive(false);
        System.Collections.Generic.List<GameLogical.GameLevel.PointNpcDto> npcs = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().levelData.npcs;
        // After this increment the counter is one-based, so wave 1 reads npcs[0].
        AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().m_curWave++;
        GameLogical.GameLevel.MonsterPointCreateMessage msg = new GameLogical.GameLevel.MonsterPointCreateMessage();
        // With 3 entries, a counter of 4 gives 3 >= 3, so an error is logged and no event is sent.
        if (AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().m_curWave - 1 >= npcs.Count)
        {
            AppUtility.Singleton<common.debug>.GetInstance().Error("level out of range");
            return;
        }
        msg.pointData = npcs[AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().m_curWave - 1];
        AppUtility.Singleton<GameEvent.EventMgr>.GetInstance().OnEventMgr(msg);
    }
}
