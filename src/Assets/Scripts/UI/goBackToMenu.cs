/*
 * NGUI click handler on the level result screen. It tears down the finished level and returns
 * either to the monster invasion screen or to the map point view.
 */
using UnityEngine;
using GameLogical;



public class goBackToMenu : MonoBehaviour {

	private void OnClick()
	{
        // The invasion path is taken when the PVE result opened an event or the result is marked
        // as a monster invasion; pveResultData may be null, so it is checked first.
        if ((AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData != null && AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.openEvent == 1) || AppUtility.Singleton<GameDataCenter>.GetInstance().m_resultData.m_bIsMonsterInvasion)
        {
            gameGlobal.g_LevelResultUI.hide();
            AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().DestroyLevel();
            main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.EVENT_VIEW_EVENTS, null);
            gameGlobal.g_MonsterInvasionUI.show();
            return;
        }
        else
        {
            // Only this branch restores normal game speed.
            Time.timeScale = 1f;

            GameLogical.GameLevel.MapShow data = new GameLogical.GameLevel.MapShow();

            // Asks the server to show the map of the level point indexed by g_iLevelPointIndex.
            data.mapId = AppUtility.Singleton<GameDataCenter>.GetInstance().mapList[AppUtility.Singleton<GameDataCenter>.GetInstance().g_iLevelPointIndex].ID;

            main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.POIN_SHOW, data.structToDic());  

            gameGlobal.g_LevelResultUI.hide();
            AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().DestroyLevel();
        }
	}
}
