/*
 * Shows a popup that either lists the rewards of a finished sweep (type 0) or asks the player to
 * confirm a purchase (types 1 to 4). Init must run before Show, because Show and ShowRewardList
 * use the child objects and labels that Init caches. Update rebuilds a countdown string every
 * frame from playerData.nextSkipTime, and the type-1 prompt inserts that string. The confirm paths
 * end in main.SendNetMessage, sent either from a dialog callback or from EnsureButton, and the
 * message depends on m_type. Hide resets the countdown and deactivates the panel.
 */
using UnityEngine;
using GameLogical;
using common;
using System.Collections.Generic;
using MuscClip;
using GameMessgeHandle;

public class MopUp : MonoBehaviour {
    UILabel m_gold;
    UILabel m_exp;
    UILabel m_Ltips;
    UILabel m_tittle;
    List<GameObject> m_RewardData;
    /// <summary>
    /// Icon objects created by ShowRewardList, kept so the next call can destroy them before it
    /// builds new ones.
    /// </summary>
    List<GameObject> m_Go;
    GameObject m_Reward;
    GameObject m_Result;
    GameObject m_tips;
    /// <summary>
    /// Mode last passed to Show, read by OnClick and ShowTips to pick the text and the network
    /// message.
    /// </summary>
    int m_type;
    long m_CdTime;
    /// <summary>
    /// Countdown text last built by Update. Update only runs while this component is active, so the
    /// value can be from an earlier frame.
    /// </summary>
    string m_textTime;
    /// <summary>
    /// Fixed to 50 by Init and only inserted into the type-3 prompt text.
    /// </summary>
    int m_money;
    int m_attackCount;
    /// <summary>
    /// Builds m_textTime as hour:minute:second from the gap between nextSkipTime and
    /// userLoginData.time. The day part from the formatter is dropped.
    /// </summary>
    void Update()
    {
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.nextSkipTime != null)
        {
            // On a parse failure TryParse sets m_CdTime to 0, so the text falls through to
            // "00:00:00".
            if (!long.TryParse(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.nextSkipTime,out m_CdTime))
            {

            }
            if (m_CdTime > 0)
            {
                string strDay, strHour, strMin, strSec;
                // Example: a nextSkipTime of 5000 and a login time of 4000 give 1000, which is
                // split into parts by TimeToDataFont.
                long time = m_CdTime - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
                if (time > 0)
                {
                    UICommon.TimeToDataFont(time, out strDay, out strHour, out strMin, out strSec);
                    m_textTime = strHour + ":" + strMin + ":" + strSec;
                }
                else
                {
                    // When the target has passed, the formatter's output is ignored and the text
                    // is forced to zeros.
                    UICommon.TimeToDataFont(time, out strDay, out strHour, out strMin, out strSec);
                    m_textTime = "00:00:00";
                }
            }
            else
            {
                m_textTime = "00:00:00";
            }
        }
    }
	/// <summary>
	/// Caches child objects by path and resets the collections and the fixed price and count
	/// values.
	/// </summary>
	public void Init () {
        m_money = 50;
        m_attackCount = 10;
        m_RewardData = new List<GameObject>();
        m_Go = new List<GameObject>();
        m_Result = transform.FindChild("Result").gameObject;
        m_tips = transform.FindChild("Tips").gameObject;
        m_tittle = transform.FindChild("Tittle").GetComponent<UILabel>();
        m_Reward = transform.FindChild("Result/List/RewardList/Table").gameObject;
        m_Ltips = transform.FindChild("Tips/Text").GetComponent<UILabel>();
        m_gold = transform.FindChild("Result/LGold").GetComponent<UILabel>();
        m_exp = transform.FindChild("Result/LExp").GetComponent<UILabel>();
        // All three buttons share OnClick, which tells them apart by GameObject name, so renaming
        // a button breaks its handling.
        UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("Tips/CancelButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("Tips/EnsureButton").gameObject).onClick += OnClick;
	}

    /// <summary>
    /// Every call hides the current level task and records the type. Values outside 0 to 4 do
    /// nothing else.
    /// </summary>
    public void Show(int type)
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.Hide();
        // Removes a leftover ChoiceEffect child before the panel is shown again.
        Transform go = transform.FindChild("ChoiceEffect");
        if (go != null)
        {
            Destroy(go.gameObject);
        }
        m_type = type;
        if (type == 0)
        {
            m_gold.text = AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.rewardGold.ToString();
            m_exp.text  = AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.rewardPlayeExp.ToString();
            m_tips.SetActive(false);
            m_Result.SetActive(true);
            ShowRewardList();
            // Only type 0 activates this panel. Types 1 to 4 show their message through global
            // dialogs from ShowTips.
            this.gameObject.SetActive(true);
        }
        else if (type == 1)
        {
            m_Result.SetActive(false);
            ShowTips();
        }
        else if (type == 2)
        {
            m_Result.SetActive(false);
            ShowTips();
        }
        else if (type == 3)
        {
            m_Result.SetActive(false);
            ShowTips();
        }
        else if (type == 4)
        {
            m_Result.SetActive(false);
            ShowTips();
        }
         
    }

    /// <summary>
    /// Replays the level-points animation when isShowLevelMsInv is set, then clears the countdown
    /// and deactivates the panel.
    /// </summary>
    public void Hide()
    {
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().isShowLevelMsInv)
        {
            gameGlobal.g_LevelPoints.showAndAni();
        }
        // Update parses nextSkipTime into m_CdTime again the next time it runs.
        m_CdTime = 0;
        this.gameObject.SetActive(false);
    }

    //回调
    void OnClick(GameObject go)
    {
        if (go.name.Equals("ReturnButton"))
        {
            this.Hide();
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        }
        else if (go.name.Equals("CancelButton"))
        {
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
            this.Hide();
        }
        else if (go.name.Equals("EnsureButton"))
        {
            // Types 1 and 3 send the same skip-count purchase with no parameters. Type 2 sends the
            // attack purchase with the current level id. Type 4 sends nothing but still plays the
            // sound and hides.
            if (m_type == 1)
            {
                main.SendNetMessage(LevelMessageRegister.POINT_BUY_SKIP_COUNT, null);
            }
            else if (m_type == 2)
            {
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add("pointId", AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.GetLevelId());
                main.SendNetMessage(LevelMessageRegister.POINT_BUY_POINY_ATTACK, parms);
            }
            else if (m_type == 3)
            {
                main.SendNetMessage(LevelMessageRegister.POINT_BUY_SKIP_COUNT, null);
            }
            AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
            this.Hide();
        }
            // Runs for every click, including names that match no branch.
            gameGlobal.ClickEffect(go);
    }

    /// <summary>
    /// Confirm callback given to g_Show.Show for type 1. It sends the same message as EnsureButton
    /// does for that type.
    /// </summary>
    void Tips1CallBack()
    {
        main.SendNetMessage(LevelMessageRegister.POINT_BUY_SKIP_COUNT, null);
    }

    void Tips2CallBack()
    {
        Dictionary<string, object> parms = new Dictionary<string, object>();
        parms.Add("pointId", AppUtility.Singleton<GameDataCenter>.GetInstance().task.m_CurLevelTask.GetLevelId());
        main.SendNetMessage(LevelMessageRegister.POINT_BUY_POINY_ATTACK, parms);
    }

    void Tips3CallBack()
    {
        main.SendNetMessage(LevelMessageRegister.POINT_BUY_SKIP_COUNT, null);
    }

    //显示领取宠物列表
    void ShowRewardList()
    {
        m_tittle.text = gameGlobal.GetStr(415);
        m_RewardData.Clear();
        foreach (GameObject go in m_Go)
        {
            Destroy(go);
        }
        m_Go.Clear();
        // Destroy only takes effect at the end of the frame, so detaching the children here keeps
        // the old icons out of this call's Reposition.
        m_Reward.transform.DetachChildren();
        UIAtlas atlas;
        string spriteName;
        for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().g_DropPetId.Count; i++)
        {
            GameObject go1 = gameGlobal.g_IconData.GetData(IconType.Pet, AppUtility.Singleton<GameDataCenter>.GetInstance().g_DropPetId[i], out atlas, out spriteName);
            // Clones the icon prefab returned by GetData under the table.
            GameObject go = NGUITools.AddChild(m_Reward, go1);
            Destroy(go.GetComponent<UIPanel>());
            // The drag forwarder and the 100x100 collider let a drag that starts on an icon scroll
            // the parent UIScrollView.
            go.AddComponent<UIDragScrollView>().draggablePanel = m_Reward.transform.parent.GetComponent<UIScrollView>(); ;
            go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            go.name = "pet" + i.ToString();
            go.transform.FindChild("Out/lv").gameObject.SetActive(false);
            go.transform.FindChild("Out/quality").gameObject.SetActive(false);
            // All five stars are hidden first, then the first grade stars are shown again. For
            // example, grade 3 shows star1 to star3.
            for (int j = 1; j <= 5; j++)
            {
                go.transform.FindChild("Out/Star/star" + j.ToString()).gameObject.SetActive(false);
            }
            go.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = atlas;
            go.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = spriteName;
            go.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().depth = 8;
            
            go.transform.FindChild("Inside/Frame").gameObject.SetActive(true);
            UISprite sprite1 = go.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
            sprite1.depth = 9;
            PetMoudleData temp = (AppUtility.Singleton<fileMgr>.GetInstance().GetData(AppUtility.Singleton<GameDataCenter>.GetInstance().g_DropPetId[i], CsvType.CSV_TYPE_PET)) as PetMoudleData;
            for (int j = 1; j <= temp.grade; j++)
            {
                go.transform.FindChild("Out/Star/star" + j.ToString()).GetComponent<UISprite>().depth = 10;
                go.transform.FindChild("Out/Star/star" + j.ToString()).gameObject.SetActive(true);
            }
            // Quality 0 and 1 share the same frame. Values outside 0 to 5 keep whatever sprite the
            // prefab already has.
            if (temp.quality == 0)
            {
                sprite1.spriteName = "WriteFram";
            }
            else if (temp.quality == 1)
            {
                sprite1.spriteName = "WriteFram";
            }
            else if (temp.quality == 2)
            {
                sprite1.spriteName = "GreemFrame";
            }
            else if (temp.quality == 3)
            {
                sprite1.spriteName = "BlueFrame";
            }
            else if (temp.quality == 4)
            {
                sprite1.spriteName = "PurpleFrame";
            }
            else if (temp.quality == 5)
            {
                sprite1.spriteName = "OrangeFrame";
            }
            m_Go.Add(go);
        }

        for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward.itemList.Count; i++)
        {
            GameObject go1 = gameGlobal.g_IconData.GetData(IconType.Item, AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward.itemList[i], out atlas, out spriteName);
            GameObject go = NGUITools.AddChild(m_Reward, go1);
            Destroy(go.GetComponent<UIPanel>());
            go.AddComponent<UIDragScrollView>().draggablePanel = m_Reward.transform.parent.GetComponent<UIScrollView>(); ;
            go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            go.name = "Item" + i.ToString();
            go.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;
            go.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = spriteName;
            go.transform.FindChild("Sprite").GetComponent<UISprite>().depth = 8;
            UISprite sprite1 = go.transform.FindChild("Frame").GetComponent<UISprite>();
            sprite1.depth = 9;
            // Item frames start at quality 1, and qualities 5 and 6 share one sprite. Quality 0 or
            // an unlisted value keeps the prefab sprite.
            ItemMoudleData temp = (AppUtility.Singleton<fileMgr>.GetInstance().GetData(AppUtility.Singleton<GameDataCenter>.GetInstance().g_PointReward.itemList[i], CsvType.CSV_TYPE_ITEM)) as ItemMoudleData;
            if (temp.quality == 1)
            {
                sprite1.spriteName = "WriteFram";
            }
            else if (temp.quality == 2)
            {
                sprite1.spriteName = "GreemFrame";
            }
            else if (temp.quality == 3)
            {
                sprite1.spriteName = "BlueFrame";
            }
            else if (temp.quality == 4)
            {
                sprite1.spriteName = "PurpleFrame";
            }
            else if (temp.quality == 5)
            {
                sprite1.spriteName = "OrangeFrame";
            }
            else if (temp.quality == 6)
            {
                sprite1.spriteName = "OrangeFrame";
            }
            m_Go.Add(go);
        }

        // With hideInactive false, inactive children still take a slot, and Reposition lays out
        // the new icons immediately.
        m_Reward.transform.GetComponent<UITable>().hideInactive = false;
        m_Reward.transform.GetComponent<UITable>().Reposition();
        
    } 
    //显示提示信息
    void ShowTips()
    {
        m_tittle.text = gameGlobal.GetStr(410);
        if (m_type == 1)
        {
            // The cooldown text comes from m_textTime, so it reflects Update's last run.
            m_Ltips.text = gameGlobal.GetStr(404) + m_textTime + gameGlobal.GetStr(405) + AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.buySkipPrice + gameGlobal.GetStr(406) + m_attackCount.ToString() + gameGlobal.GetStr(407) + ".";
            gameGlobal.g_Show.Show("",m_Ltips.text, Tips1CallBack);
        }
        else if (m_type == 2)
        {
            m_Ltips.text = gameGlobal.GetStr(408) + AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.buyFightCountMoney + gameGlobal.GetStr(409);
            gameGlobal.g_Show.Show("", m_Ltips.text, Tips2CallBack);
        }
        else if (m_type == 3)
        {
            m_Ltips.text = gameGlobal.GetStr(412)  + m_money.ToString()  + gameGlobal.GetStr(413)+  m_attackCount.ToString()  + gameGlobal.GetStr(407);
            gameGlobal.g_Show.Show("", m_Ltips.text, Tips3CallBack);
        }
        else if(m_type ==4)
        {
            m_Ltips.text = gameGlobal.GetStr(414);
            gameGlobal.g_tipOneButtom.ShowById(414);
        }
    }
}
