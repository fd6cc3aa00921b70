/*
 * OnClick hides the current level task held by the GameDataCenter singleton.
 */
using UnityEngine;
using AppUtility;
using GameLogical;

public class CloseButton :MonoBehaviour
{

    public CloseButton()
    {
    }



    void OnClick(GameObject go)
    {
        GameDataCenter.GetInstance().task.m_CurLevelTask.Hide();
    }

}
