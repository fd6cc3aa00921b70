/*
 * Clicking raises a PLAY_STATE event message through the EventMgr singleton, whose listeners
 * decide what it does.
 */
using UnityEngine;
using GameEvent;

public class PauseButtonScript : MonoBehaviour 
{
    void OnClick()
    {
        EventMessageBase msg = new EventMessageBase();
        msg.eventMessageModel = EventMessageModel.eEventMessageModel_PLAY_STATE;
        AppUtility.Singleton<EventMgr>.GetInstance().OnEventMgr(msg);
    }
}
