/*
 * Holds a drag flag and a target object. DragItem returns at once while the flag is DRAG_LOCK, and
 * turns DRAG_UNLOCK back into DRAG_LOCK, so one call uses up an unlock.
 */
using UnityEngine;
using common;
using GameLogical.GameEnitity;

public class ItemDrag : MonoBehaviour
{
    public DragFlag m_dragFlag;
    private GameObject m_CurGo;

    private void Star()
    {
        m_dragFlag = DragFlag.DRAG_LOCK;
        
    }

	public void Init(GameObject go)
	{
		m_CurGo = go;
	}

    public void DragItem()
    {
        if (m_dragFlag == DragFlag.DRAG_LOCK)
        {
            return;
        }
        if (m_dragFlag == DragFlag.DRAG_UNLOCK)
        {
            m_dragFlag = DragFlag.DRAG_LOCK;
            return;
        }

        
    }
}
