/*
 * Sends an attack request for the event currently selected in GameDataCenter, passing its id and
 * its owner's player id. It then plays the click sound and effect. When no event is selected, only
 * the sound and effect run.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.GameEnitity;
using AppUtility;
using GameLogical;
using GameMessgeHandle;

public class AttackButton : MonoBehaviour
{

    void OnClick()
    {
        Dictionary<string, object> _param = new Dictionary<string, object>();
        if (Singleton<GameDataCenter>.GetInstance().cruSelectEvent != null)
        {
            _param["eventId"] = Singleton<GameDataCenter>.GetInstance().cruSelectEvent.id;
            _param["ownerId"] = Singleton<GameDataCenter>.GetInstance().cruSelectEvent.playerId;

            main.SendNetMessage(LevelMessageRegister.EVENT_ATTACK_EVENT, _param);
        }
        Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(gameObject);
    }
}
