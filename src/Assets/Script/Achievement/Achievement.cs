/*
 * Fills one row of the achievement list from a player achievement and its config row in the
 * achievement table. It hands the row's RewardList and state children to AchievementReward and
 * AchieveState. Its claim button sends a submit message carrying the achievement's configId, and
 * ClearData destroys the row.
 */
using UnityEngine;
using common;
using GameLogical;
using GameMessgeHandle;
using GameLogical.GameEnitity;
using System.Collections.Generic;

public class Achievement : MonoBehaviour 
{
    private PlayerAchieveDto m_curdata;
    private GameObject m_prefab;
    private UILabel m_achieveName;
    private UILabel m_describe;
    private UILabel m_jindu;
    private UILabel m_achieveNum;
    private UISprite m_icon;
    private AchievementReward m_Reward;
    public AchieveState m_State;
    
    public  int GetId()
    {
        return m_curdata.configId;
    }

    /// <summary>
    /// Labels are looked up under this component's transform, but the reward, state and button
    /// objects under go. go is also kept as m_prefab, which ClearData destroys.
    /// </summary>
    public void  Init(GameObject go, PlayerAchieveDto Achievedata)
    {
        m_Reward = new AchievementReward();
        m_State = new AchieveState();
        m_prefab = go;
        m_curdata = Achievedata;
        AchieveMoudleData data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(Achievedata.configId, CsvType.CSV_TYPE_ACHIEVE) as AchieveMoudleData;
        m_achieveName = this.transform.FindChild("achieveName").GetComponent<UILabel>();
        m_describe = this.transform.FindChild("describe").GetComponent<UILabel>();
        m_jindu = this.transform.FindChild("jindu").GetComponent<UILabel>();
        m_achieveNum = this.transform.FindChild("achievenum").GetComponent<UILabel>();
        m_icon = this.transform.FindChild("icon").GetComponent<UISprite>();
        ResourceMoudleData da = AppUtility.Singleton<fileMgr>.GetInstance().GetData(data.imageId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
        // Every lowercase 's' is stripped before the name is used as a sprite, so "icons1" would
        // become "icon1".
        da.headName = da.headName.Replace("s", string.Empty);
        m_icon.spriteName = da.headName; 
        m_achieveName.text = data.name;
        m_describe.text = data.describe;
        m_achieveNum.text = data.achieveNum.ToString();
        // A completed achievement gets a single color tag on the whole "cur/request" text.
        // Otherwise the current count gets one color and the rest another.
        if (Achievedata.isSuccess == 1)
        {
            m_jindu.text = "[4eff18]" + Achievedata.curCount.ToString() + "/" + Achievedata.requestCount.ToString();
        }
        else
        {
            m_jindu.text = "[e51212]" + Achievedata.curCount.ToString() + "[ffffff]/" + Achievedata.requestCount.ToString();
        }

        m_Reward.GetData(go.transform.FindChild("RewardList").gameObject, Achievedata);
        m_State.GetData(go.transform.FindChild("state").gameObject, Achievedata);
        m_Reward.ShowReward();
        // Each Init adds another listener, so running Init again on the same go would send the
        // submit message twice per click.
        UIEventListener.Get(go.transform.FindChild("state/GetButton").gameObject).onClick += this.GetReward;
    }

    public void ClearData()
    {
        if (m_prefab!=null)
        {
            // Unparenting first removes the row from its parent right away, because Destroy only
            // takes effect at the end of the frame.
            m_prefab.transform.parent = null;
            UnityEngine.Object.Destroy(m_prefab);
        }

    }

    public void GetReward(GameObject go)
    {
        // Only the button named "GetButton" submits. The row's state is not changed here;
        // AchieveState.GetReward is a separate call.
        if (go.name.Equals("GetButton"))
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("configId", m_curdata.configId);
            main.SendNetMessage(AchieveMessageRegister.ACHIEVE_SUBMIT_ACHIEVE, data);
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.PinkSound);
            gameGlobal.ShowButtonEffect(gameGlobal.g_Achieve.ResObj,go);
        }
    }


}
