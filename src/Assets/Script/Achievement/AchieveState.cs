/*
 * Shows one of three markers under an achievement's state object, chosen from the achievement's
 * status and success flags. GetReward later switches the same object to the claimed marker.
 */
using GameLogical;
using GameLogical.GameEnitity;
using UnityEngine;

public class AchieveState
{
    private int state = 0;
    private GameObject m_go;

    public void GetData(GameObject go, PlayerAchieveDto Achievedata)
    {
        m_go = go;
        // status 1 is tested first, so it shows "ed" whatever isSuccess holds. Otherwise isSuccess
        // 0 shows "ing" and any other value shows the claim button. GetData only turns a child on
        // and never turns one off.
        if (Achievedata.status == 1)
        {
            state = 0;
        }
        else if (Achievedata.isSuccess == 0)
        {
            state = 2;
        }
        else
        {
            state = 1;
        }

        if (state == 0)
        {
            go.transform.Find("ed").gameObject.SetActive(true);
        }
        else if (state== 1)
        {
            go.transform.Find("GetButton").gameObject.SetActive(true);
        }
        else if (state == 2)
        {
            go.transform.Find("ing").gameObject.SetActive(true);
        }
    }

    public void GetReward()
    {
        state = 0;
        m_go.transform.Find("ed").gameObject.SetActive(true);
        m_go.transform.Find("GetButton").gameObject.SetActive(false);
    }

}
