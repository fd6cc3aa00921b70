/*
 * Loads the level map prefab for the selected carbon, parents it under this UI, then binds its
 * buttons and draws each point's state from the shared GameDataCenter data. Calls run in order:
 * LoadObject, then the bundle callback LoadChild, then Init, which calls show, which refreshes
 * CarBonPoints. Update draws the countdown only once Init has found the time label. Clicking a
 * point with fight flag 1 sends a join request while attack counts remain, or offers to buy more
 * when the count is zero; CarBonPoints pairs each child named "pointN" with CarbonPointList entry
 * N-1.
 */
using UnityEngine;
using System.Collections.Generic;
using GameMessgeHandle;
using System;
using GameLogical;
using GameLogical.GameLevel;
using MGResouce;

public class FuBenLevelScr : UIBass
{
    private CarBonPoints m_cardBonPoints;
    public UILabel m_attackCount;
    private UILabel m_Time;

    public override void LoadObject()
    {
        base.LoadObject();
        LoadUIData data = new LoadUIData();
        // The name and the pack name are both the selected carbon's mapID, so the prefab and its
        // bundle share that id.
        data.name = AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.carbon[AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].mapID.ToString();
        data.packName = AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.carbon[AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].mapID.ToString();
        // LoadChild runs once the bundle load completes; until then m_Time stays null and Update
        // draws nothing.
        data.LoadUICallBack = LoadChild;
        data.isMask = false;
		data.isDispose = false;
        BundleMgr.Instance.LoadUI(data);
    }
    private void LoadChild(LoadUIData data)
    {
        GameObject go = Instantiate(data.ob as GameObject) as GameObject;
        go.transform.parent = transform;
        // Init's lookups under "LevelPoints/Points" depend on this exact name.
        go.name = "LevelPoints";
        go.transform.localScale = new Vector3(1, 1, 1);
        Init();
    }
 
	void Update()
	{
		// Skips frames that run before Init has found the time label.
		if (m_Time!=null)
		{
			ShowCdTime();
		}
	}
    
    /// <summary>
    /// 显示CDTime
    /// </summary>
    private void ShowCdTime()
    {
        string day = string.Empty;
        string hour = string.Empty;
        string min = string.Empty;
        string sec = string.Empty;
        // The countdown for the whole carbon comes from the first point's endtime; an empty value
        // shows zeros.
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[0].endtime != string.Empty)
        {
            // Remaining time is endtime minus the stored login time. Dividing by 3600000 later
            // gives whole hours when this is in milliseconds, e.g. 5400000 gives an hour part of
            // 1.
            long num = long.Parse(AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[0].endtime) - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;

            if (num > 0)
            {
                UICommon.TimeToDataFont(num, out day, out hour, out min, out sec);
                // The hour part is the total hour count taken from num, not the hour output of
                // TimeToDataFont.
                m_Time.text = (num / 3600000) + ":" + min + ":" + sec;
            }
            else
            {
                UICommon.TimeToDataFont(num, out day, out hour, out min, out sec);
                m_Time.text = hour + ":" + min + ":" + sec;
                m_Time.text = "00:00:00";
            }

        }
        else
        {
            m_Time.text = "00:00:00";
        }
    }
    
    /// <summary>
    /// 初始化（按钮事件绑定等等）
    /// </summary>
    public void Init()
    {
        // Each path must exist under this UI; a missing child makes FindChild return null, and the
        // following GetComponent call then throws.
        m_attackCount = transform.FindChild("Detitle/count").GetComponent<UILabel>();
        m_Time = transform.FindChild("Detitle/time").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("anginButton").gameObject).onClick += ButtonClick;
        UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += ButtonClick;
        // Buttons are named point1 to pointN, so the loop is 1-based and every child of Points
        // must follow that naming.
        for (int i = 1; i <= transform.FindChild("LevelPoints/Points").childCount; i++)
        {
            UIEventListener.Get(transform.FindChild("LevelPoints/Points/point" + i.ToString()).gameObject).onClick += ButtonClick;
        }
        // Built after the handlers are bound, and show runs next so the points are drawn at once.
        m_cardBonPoints = new CarBonPoints(transform.FindChild("LevelPoints/Points"));
        show();
    }
    
    public override void show()
    {
        base.show();
        // The scene background is destroyed every time this UI is shown.
        AppUtility.Singleton<GameLevelMgr>.GetInstance().DestroySceneBG();
        UIUpdate();
    }
    
    public override void hide()
    {
        base.hide();
    }
    
    public void UIUpdate()
    {
        m_cardBonPoints.Update();
    }
    
    private void ButtonClick(GameObject go)
    {
        // Names shorter than five characters would make Substring throw; every button bound in
        // Init has a longer name.
        if (go.name.Substring(0, 5).Equals("point"))
        {
            // "point3" gives index 2, matching CarbonPointList[2].
            int index = int.Parse(go.name.Substring(5)) - 1;
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[index].fight == 1)
            {
                // The attack count is read from entry 0 for the whole carbon, the same value
                // CarBonPoints shows. A negative count matches neither branch, so nothing happens.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[0].fightCount > 0)
                {
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    data.Add("pointId", AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[index].id);
                    main.SendNetMessage(PlayerMessageRegister.JOIN_FUBEN_POINT, data);
                    // Records the point just joined in the shared data center.
                    AppUtility.Singleton<GameDataCenter>.GetInstance().CurAtCarBonPoint = AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[index];
                }
                else if(AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[0].fightCount ==0)
                {
                    // BuyFightCount is passed as the dialog's callback, and the buy price comes
                    // from the selected carbon.
                    gameGlobal.g_Show.Show(string.Empty, string.Format("攻打次数已用完，是否花费{0}晶钻增加5个攻打次数？", AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.carbon[AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].buyFightCountMoney.ToString()), BuyFightCount);
                }   
            }
        }
        else if (go.name.Equals("anginButton"))
        {
            // The message is built from string table entries 149 and 150 around the buy price,
            // with ResetCarBon as the callback.
            gameGlobal.g_Show.Show(string.Empty, gameGlobal.GetStr(149) + AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.carbon[AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].buyFightCountMoney.ToString() + gameGlobal.GetStr(150), ResetCarBon);
        }
        else if (go.name.Equals("ReturnButton"))
        {
            main.SendNetMessage(PlayerMessageRegister.SHOW_FUBEN_INFO, null);
        }
    }

    public void BuyFightCount()
    {
        Dictionary<string ,object> data = new Dictionary<string , object>();
        // The carbon is identified by the ID of the currently selected entry.
        data.Add("carbonId", AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.carbon[AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].ID);
        main.SendNetMessage(PlayerMessageRegister.CARBON_BUY_FIGHT_COUNT, data);
    }
    public void ResetCarBon()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("carbonId", AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.carbon[AppUtility.Singleton<GameDataCenter>.GetInstance().carbonData.curSelect].ID);
        main.SendNetMessage(PlayerMessageRegister.RESET_FUBEN_CARBON, data);
    }
}


internal class CarBonPoints
{
    private List<CarBonPoint> m_carbonList;
    public CarBonPoints(Transform parent)
    {
        m_carbonList = new List<CarBonPoint>();
        for (int i = 0; i < parent.childCount; i++)
        {
            // Points are looked up by name, so list position i pairs with CarbonPointList[i].
            CarBonPoint cardbon = new CarBonPoint(parent.FindChild("point" + (i + 1).ToString()));
            m_carbonList.Add(cardbon);
        }

    }
    public void Update()
    {
        // Writes through the global g_FuBenLevel, not through the UI that owns this object.
        gameGlobal.g_FuBenLevel.m_attackCount.text = AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[0].fightCount.ToString();
        // Iterates over the data count; more data entries than point children would index past
        // m_carbonList.
        for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList.Count; i++)
        {
            m_carbonList[i].Update(AppUtility.Singleton<GameDataCenter>.GetInstance().CarbonPointList[i]);
        }
    }
}
internal class CarBonPoint
{
    private UISprite m_icon;
    private UISprite m_icon1;
    private Transform m_trans;


    public CarBonPoint(Transform trans)
    {
        m_trans = trans;
        m_icon = trans.FindChild("Background").GetComponent<UISprite>();
        m_icon1 = trans.FindChild("Background1").GetComponent<UISprite>();
    }
    public void Update(CarbonPointDto data)
    {
        // Types 1 to 3 choose a sprite pair; any other value keeps the previous sprites.
        if (data.type == 1)
        {
            m_icon.spriteName = "battles-2";
            m_icon1.spriteName = "battles-1";
        }
        else if (data.type == 2)
        {
            m_icon.spriteName = "goldbox-1";
            m_icon1.spriteName = "goldbox";
        }else if (data.type==3)
        {
            m_icon.spriteName = "boss-1";
            m_icon1.spriteName = "boss";
        }

        // A positive star hides the whole point; a negative star changes no visibility.
        if (data.star > 0)
        {
            m_trans.gameObject.SetActive(false);
        }
        else if (data.star == 0)
        {
            m_trans.gameObject.SetActive(true);
            m_icon.gameObject.SetActive(true);
            m_icon1.gameObject.SetActive(false);
        }

        // The fight flag is applied after the star check, so it overrides the icon choice. For
        // example, star 0 with fight 1 shows only m_icon1.
        if (data.fight == 1)
        {
            m_icon.gameObject.SetActive(false);
            m_icon1.gameObject.SetActive(true);
        }
        else if (data.fight == 2)
        {
            m_icon.gameObject.SetActive(true);
            m_icon1.gameObject.SetActive(false);
        }
        // Resizes both sprites to their new images after the names change.
        m_icon.MakePixelPerfect();
        m_icon1.MakePixelPerfect();
    }
}
