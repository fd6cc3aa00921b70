/*
 * Main game screen. show switches to the "BG_play" background track, sets the main game state,
 * initializes buildings and activates the screen. AddBroadCast shows a broadcast chat message and
 * plays a tween on it.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameLevel;

public class UIMain : UIBass 
{
	public int playerIndex;
	public MainUIPanelControl mainUIPanelControl;
	public UIMain()
	{ 
	}
	public override void show()
	{
		AppUtility.Singleton<GameLevelMgr>.GetInstance().DestroySceneBG();
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("BG_play", null, true);
		// The panel control is looked up once and cached.
		if(mainUIPanelControl == null){mainUIPanelControl = transform.FindChild("Panel").GetComponent<MainUIPanelControl>();}
		gameGlobal.g_gameState = GameState.GAME_STATE_MAIN_GAME;
		AppUtility.Singleton<GameLogical.Building.BuildingMgr>.GetInstance().Init();
        gameObject.SetActive(true);
	}

    public void AddBroadCast(ChatDto msg)
	{
		Transform parent = transform.FindChild("Panel/Input/broadCast/broadItem1");
		parent.gameObject.SetActive(true);
		// Same local position that Reset gives "Panel/Input".
		parent.localPosition = new Vector3(501.9386f,-197f,-1);
		gameGlobal.g_ChatUI.BroadCast(msg,transform.FindChild("Panel/Input"),new Vector3(265.3937f,-104.2418f,0),new Vector3(5,5,0),parent);

		iTweenEvent.GetEvent(transform.FindChild("Panel/Input/broadCast/broadItem1").gameObject,"broadcast").Play();
	}

	/// <summary>
	/// Moves "Panel/Input" back to the fixed position that AddBroadCast uses for broadItem1.
	/// </summary>
	void Reset(GameObject obj)
	{
		transform.FindChild("Panel/Input").localPosition = new Vector3(501.9386f,-197f,-1);
	}

}
