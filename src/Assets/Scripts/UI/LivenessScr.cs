/*
 * Drives the liveness panel. LoadObject requests the row prefab from the "liveness" bundle, and
 * the first load callback runs Init to cache labels and hook the five box clicks before it calls
 * show. show sends ACTIVE_VIEW_ALL_ACTIVE. UpdateUI then redraws the totals, the progress bar, the
 * reward boxes and the activity rows from the livenessDto held in GameDataCenter. Clicking a
 * claimable box removes its glow and sends a reward request for that box's threshold. hide unloads
 * both bundles and destroys every row.
 */
using UnityEngine;
using System.Collections.Generic;
using MGResouce;
using GameLogical;
using AppUtility;
using MuscClip;

public class LivenessScr : UIBass
{
    UILabel m_CurActive;
   
    UILabel m_Box1Active;
    
    UILabel m_Box2Active;
    UILabel m_Box3Active;
    UILabel m_Box4Active;
    UILabel m_Box5Active;
    UISlider m_ActiveNum;
    GameObject ItemGo;
    /// <summary>
    /// Counts load callbacks; only the first triggers Init and show, and the count is never reset.
    /// </summary>
    int LoadNum;
    /// <summary>
    /// Rows currently on screen; every one is destroyed and removed before a rebuild and on hide.
    /// </summary>
    List<LivenessItem> m_LivenessList=new List<LivenessItem>();

    public override void LoadObject()
    {
        // Kept inactive until the row prefab arrives; show is what activates it.
        gameObject.SetActive(false);
        base.LoadObject();


        // Created only when missing, so entries already stored are kept.
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, Object>();
        }
        LoadUIData ldata = new LoadUIData();
        ldata.packName = "liveness";
        ldata.LoadUICallBack = new LoadUIData.LoadUIObj(LoadChildObj);
        ldata.name = "LivenessItem";
        // The loaded prefab arrives through LoadChildObj, not as a return value.
        BundleMgr.Instance.LoadUI(ldata);
       
    }
    public void LoadChildObj(object ob)
    {
        LoadNum++;
        // Every callback stores its object under its name; Dictionary.Add throws if the same name
        // arrives twice.
        if (LoadNum==1)
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
            // Init runs before show so the labels and prefab are cached before the panel becomes
            // active.
            Init();
            show();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        }
      
    }

    public override void show()
    {
        // Hides the achievement tips while the panel is open; hide later calls gAchieveTips.
        if (gameGlobal.g_AchieveTips != null)
        {
            gameGlobal.g_AchieveTips.hide();
        }
       
        
        gameObject.SetActive(true);
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("playerId",AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.playerId);
        // Only the request goes out here; rows and boxes are drawn by UpdateUI.
        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.ACTIVE_VIEW_ALL_ACTIVE, dic);
    }
    public override void hide()
    {

        // Unloads the row bundle and the panel bundle before the rows are torn down.
        BundleMgr.Instance.UnloadBundle("liveness","LivenessItem");
        BundleMgr.Instance.UnloadBundle("liveness","liveness");
        
        gameGlobal.gAchieveTips();
        gameObject.SetActive(false);
        foreach (LivenessItem item in m_LivenessList)
        {
            item.Destroy();
        }
        m_LivenessList.Clear();
        
    }

    public void Init()
    {
        // Reads the prefab from g_activitys's m_objList, not from this panel's own; a null prefab
        // is only logged, and setup continues.
        ItemGo = gameGlobal.g_activitys.m_objList["LivenessItem"] as GameObject;
        if (ItemGo == null)
        {
            Singleton<common.debug>.GetInstance().Error("LivenessItem load is null!");
        }
        // Clears rows left over from an earlier pass.
        if (m_LivenessList.Count!=0)
        {
            foreach (LivenessItem item in m_LivenessList)
            {
                item.Destroy();
            }
            m_LivenessList.Clear();
        }
        
        // Each call adds another handler, so Init is run only once, from the first load callback.
        UIEventListener.Get(transform.FindChild("Right/Box1").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("Right/Box2").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("Right/Box3").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("Right/Box4").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("Right/Box5").gameObject).onClick += Click;
        m_CurActive = transform.FindChild("Right/huoyue").GetComponent<UILabel>();
        m_Box1Active = transform.FindChild("Right/Box1/Label").GetComponent<UILabel>();
        m_Box2Active = transform.FindChild("Right/Box2/Label").GetComponent<UILabel>();
        m_Box3Active = transform.FindChild("Right/Box3/Label").GetComponent<UILabel>();
        m_Box4Active = transform.FindChild("Right/Box4/Label").GetComponent<UILabel>();
        m_Box5Active = transform.FindChild("Right/Box5/Label").GetComponent<UILabel>();
        m_ActiveNum = transform.FindChild("Right/Progress Bar").GetComponent<UISlider>();
    }
    public void UpdateUI()
    {
        // Puts the list camera back at a fixed start position before the rows are rebuilt.
        transform.FindChild("Main/Camer").localPosition = new Vector3(6.755859f, 6.396881f, -2.5f);
        //current data
        m_CurActive.text = Singleton<GameDataCenter>.GetInstance().livenessDto.currentActive.ToString() + "/" + Singleton<GameDataCenter>.GetInstance().livenessDto.totalActive.ToString();
        //active number
        if (Singleton<GameDataCenter>.GetInstance().livenessDto.currentActive == 0)
        {
            // With no activity, the bar gets a tiny positive value and the threshold search is
            // skipped.
            m_ActiveNum.value = 0.000001f;
        }
        else
        {
            // Finds the first reward threshold (rewardType) at or above currentActive. Landing
            // exactly on threshold i gives 2i-1, and falling short of it gives 2i. With thresholds
            // 20, 40, 60, 80, 100 and currentActive 50, i is 2 and 50 < 60, so num is 4 and the
            // bar shows 0.4.
            int num = 0;
            for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList.Count; i++)
            {
                if (Singleton<GameDataCenter>.GetInstance().livenessDto.currentActive <= Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].rewardType)
                {
                    if (Singleton<GameDataCenter>.GetInstance().livenessDto.currentActive == Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].rewardType)
                    {
                        num = i * 2 - 1;
                    }
                    else
                    {
                        num = i * 2;
                    }
                    break;
                }
            }
            // Maps the step number to a fixed fill; any value outside 0 to 9 matches no case and
            // leaves the bar as it was.
            switch (num)
            {
                case 0:
                    m_ActiveNum.value = 0;
                    break;
                case 1:
                    m_ActiveNum.value = 0;
                    break;
                case 2:
                    m_ActiveNum.value = 0.182f;
                    break;
                case 3:
                    m_ActiveNum.value = 0.25f;
                    break;
                case 4:
                    m_ActiveNum.value = 0.4f;
                    break;
                case 5:
                    m_ActiveNum.value = 0.5f;
                    break;
                case 6:
                    m_ActiveNum.value = 0.62f;
                    break;
                case 7:
                    m_ActiveNum.value = 0.7f;
                    break;
                case 8:
                    m_ActiveNum.value = 0.85f;
                    break;
                case 9:
                    m_ActiveNum.value = 1f;
                    break;
            }
        }
        //gift 
        BoxUpdate();
        //list
        ShowItem();
        // Lays out the rows that ShowItem just created.
        transform.FindChild("Main/LivenessList").GetComponent<UITable>().Reposition();
    }
    void BoxUpdate()
    {
        // Needs at least five entries in rewardList, one per box, or the indexing throws.
        m_Box1Active.text = Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[0].rewardType.ToString();
        m_Box2Active.text = Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[1].rewardType.ToString();
        m_Box3Active.text = Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[2].rewardType.ToString();
        m_Box4Active.text = Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[3].rewardType.ToString();
        m_Box5Active.text = Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[4].rewardType.ToString();

        SetBoxState();
    }


    /// <summary>
    /// Redraws each box from rewardList: the Count label, the chest sprite chosen by type, and the
    /// frame chosen by state.
    /// </summary>
    void SetBoxState()
    {
        // Box paths come from i+1, so rewardList must not hold more entries than there are Box
        // children, or FindChild returns null and the line throws.
        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList.Count; i++)
        {
            // This value displays as a count of 1 instead of its own digits.
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].value == 4002006)
            {
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/Count").GetComponent<UILabel>().text = "1";
            }
            else
            {
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/Count").GetComponent<UILabel>().text = Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].value.ToString();
            }


            // Types 1 and 2 pick their own chest sprites; any other type uses UI_huodong_030.
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].type == 1)
            {
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/box").GetComponent<UISprite>().spriteName = "UI_huodong_029";
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].type == 2)
            {
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/box").GetComponent<UISprite>().spriteName = "UI_huodong_028";
            }
            else
            {
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/box").GetComponent<UISprite>().spriteName = "UI_huodong_030";
            }


            // States 0 and 1 share the orange frame and state 2 uses WriteFram; any other value
            // leaves the frame unchanged.
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].state == 0)
            {
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/huibox").GetComponent<UISprite>().spriteName = "OrangeFrame";
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].state == 1)
            {
                
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/huibox").GetComponent<UISprite>().spriteName = "OrangeFrame";

               
                // State 1 also spawns a glow effect under the box's "sun" child; Click destroys
                // sun's first child when the reward is claimed.
                GameObject effect = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect 1");
                GameObject temp = Instantiate(effect) as GameObject;
                temp.transform.parent = transform.FindChild("Right/Box" + (i + 1).ToString() + "/sun");
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                temp.transform.FindChild("creature").animation.Play("effect");
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[i].state == 2)
            {
                transform.FindChild("Right/Box" + (i + 1).ToString() + "/huibox").GetComponent<UISprite>().spriteName = "WriteFram";
            }
        }
    }

    void ShowItem()
    {
        foreach (LivenessItem item in m_LivenessList)
        {
            item.Destroy();
        }
        m_LivenessList.Clear();
        // Creates one row per ActiveDto. The index passed is Count - i, so with three entries the
        // rows are numbered 3, 2, 1 in list order.
        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().livenessDto.activeDtoList.Count; i++)
        {
            LivenessItem item = new LivenessItem(transform.FindChild("Main/LivenessList").gameObject, ItemGo, Singleton<GameDataCenter>.GetInstance().livenessDto.activeDtoList[i], Singleton<GameDataCenter>.GetInstance().livenessDto.activeDtoList.Count - i);
            m_LivenessList.Add(item);
        }
    }
    /// <summary>
    /// Each box branch claims when its reward state is 1 and shows tip 175 when it is 2. For any
    /// other state it does nothing extra, and it always plays the sound and the click effect.
    /// </summary>
    void Click(GameObject go)
    {

        if (go.name.Equals("ReturnButton"))
        {
            gameGlobal.GameMainShow();
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
            gameGlobal.ClickEffect(go);
        }

        else if (go.name.Equals("Box1"))
        {
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[0].state == 1)
            {
                // Removes the glow spawned by SetBoxState before the claim request goes out; this
                // relies on sun having at least one child.
                Destroy(go.transform.FindChild("sun").GetChild(0).gameObject);
                GetRewardToServer(Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[0].rewardType);
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[0].state == 2)
            {
                gameGlobal.g_tipOneButtom.ShowById(175);
            }
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
            gameGlobal.ClickEffect(go);

        }
        else if (go.name.Equals("Box2"))
        {
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[1].state == 1)
            {
                Destroy(go.transform.FindChild("sun").GetChild(0).gameObject);
                GetRewardToServer(Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[1].rewardType);
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[1].state == 2)
            {
                gameGlobal.g_tipOneButtom.ShowById(175);
            }
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
            gameGlobal.ClickEffect(go);

        }
        else if (go.name.Equals("Box3"))
        {
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[2].state == 1)
            {
                Destroy(go.transform.FindChild("sun").GetChild(0).gameObject);
                GetRewardToServer(Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[2].rewardType);
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[2].state == 2)
            {
                gameGlobal.g_tipOneButtom.ShowById(175); 
            }
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
            gameGlobal.ClickEffect(go);

        }
        else if (go.name.Equals("Box4"))
        {
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[3].state == 1)
            {
                Destroy(go.transform.FindChild("sun").GetChild(0).gameObject);
                GetRewardToServer(Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[3].rewardType);
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[3].state == 2)
            {
                gameGlobal.g_tipOneButtom.ShowById(175);
            }
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
            gameGlobal.ClickEffect(go);

        }
        else if (go.name.Equals("Box5"))
        {
            if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[4].state == 1)
            {
                Destroy(go.transform.FindChild("sun").GetChild(0).gameObject);
                GetRewardToServer(Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[4].rewardType);
            }
            else if (Singleton<GameDataCenter>.GetInstance().livenessDto.rewardList[4].state == 2)
            {
                gameGlobal.g_tipOneButtom.ShowById(175);
            }
            Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
            gameGlobal.ClickEffect(go);

        }
    }
    void Update()
    {
        // Runs every frame while the panel is active.
        gameGlobal.ExitToMainPage(this);
    }

    /// <summary>
    /// Sends the box's threshold as needActive together with the player id.
    /// </summary>
    void GetRewardToServer(int rewardType)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("playerId", Singleton<GameDataCenter>.GetInstance().playerData.playerId);
        dic.Add("needActive", rewardType);
        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.ACTIVE_ACTIVE_REWARD, dic);
    }
   
    
}
