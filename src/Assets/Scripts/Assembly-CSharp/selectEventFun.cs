/*
 * Reports a release on this object as an entity-select event through the event manager.
 */
using UnityEngine;
using GameLogical.GameEnitity;
using GameEvent;

public class selectEventFun : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    void OnMouseDown(GameObject ob, bool isPress)
    {
        // Acts only on release. If no entity matches the parent object, the event is still sent
        // with its default id.
        if (isPress)
        {
            return;
        }
        EventMessageEnititySelect eventData = new EventMessageEnititySelect();
        CCreature enitity = EnitityMgr.GetInstance().FindEnitity(transform.parent.gameObject);
        if (enitity != null)
        {
            eventData.id = enitity.GetId();
        }
        EventMgr.GetInstance().OnEventMgr(eventData);
    }
}
