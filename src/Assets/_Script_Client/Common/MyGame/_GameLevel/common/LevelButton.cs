/*
 * On click, asks the server to enter the level point at index, but only when that point's isAttack
 * equals 1.
 */
using UnityEngine;
using GameLogical;
using GameLevel = GameLogical.GameLevel;
using GameMessgeHandle;
public class LevelButton : MonoBehaviour 
{
    public int index;
	void OnClick(){
        // index must be a valid position in pointsList, or this lookup throws.
        if (GameDataCenter.GetInstance().pointsList[index].isAttack == 1)
        {
            GameLevel.PoinEnter levelInfoMessage = new GameLevel.PoinEnter();
            levelInfoMessage.pointId = GameDataCenter.GetInstance().pointsList[index].id;
            // The selected index is stored before the request is sent.
            GameDataCenter.GetInstance().m_CurSelectAttack = index;
            main.SendNetMessage(LevelMessageRegister.LEVEL_ENTER, levelInfoMessage.structToDic());
        }

    }
}
