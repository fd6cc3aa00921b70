/*
 * On click, requests the event list from the server, plays the click sound and shows the click
 * effect.
 */
using UnityEngine;

public class RefreshButton : MonoBehaviour {

	void OnClick()
	{
		main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.EVENT_VIEW_EVENTS,null);
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect(this.gameObject);
	}
}
