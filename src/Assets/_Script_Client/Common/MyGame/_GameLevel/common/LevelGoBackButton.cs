/*
 * On click, sends MAP_SHOW with no payload, then plays the click effect and the back-button sound.
 */
using UnityEngine;
using GameMessgeHandle;
public class LevelGoBackButton : MonoBehaviour {

    void OnClick()
    {
        main.SendNetMessage(LevelMessageRegister.MAP_SHOW, null );
        gameGlobal.ClickEffect(gameObject);
        MuscClip.MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
    }
}
