/*
 * Runs a building upgrade screen built on an NGUI panel. LoadObject prepares m_objList and then
 * calls Init, which finds child labels, sprites and buttons by path and hooks all three buttons to
 * BtnClick, so Init must run before anything writes a label. UpdateBuildDate fills the labels from
 * a BuildDto and stores it, which lets Update redraw the upgrade countdown every frame from
 * cdEndTime. hide slides the panels away, and Hide then unloads the bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.Building;
using GameMessgeHandle;
using GameLogical;
using common;
using MGResouce;
using AppUtility;
using MuscClip;

/// <summary>
/// 构建页面
/// </summary>
public class BuildingTowerUp : UIBass
{
    private Transform title;                    // title
    private Transform right;
    private Transform left;
    private Transform bottom;
    private UILabel m_totalGold;                // 显示全部金币
    private UILabel m_totalMoney;               // 显示全部money
    private UILabel m_costGold;                 // 升级所耗的金币
    private UILabel m_defense;
    private UILabel m_attack;
    private UILabel m_nextDefense;
    private UILabel m_nextAttack;
    private UILabel m_heroLevel;                // 升级需要的主角的等级
    private UILabel m_buildLevel;               // 建筑物的等级
    private UILabel m_time;
    private UISprite m_hero;                    // 建筑物的头像	
    private UISprite m_map;                     // 建筑物的头像
    private Transform m_closeBtn;               // 关闭按钮	
    private Transform m_upgradeBtn;             // 升级按钮	
    private Transform m_clearTimeBtn;           // 清空升级时间	

    /// <summary>
    /// 当前选择Build
    /// </summary>
    public BuildDto m_CurBuildDto;

    /// <summary>
    /// Counts LoadChildObj calls and is never reset, so only the second call in this object's
    /// lifetime triggers show.
    /// </summary>
    private int LoadNum = 0;

    //建筑剩余升级时间
    private long m_ilTime;
    /// <summary>
    /// Out targets for UICommon.TimeToDataFont, overwritten on each countdown refresh; the day part
    /// is filled but m_time only shows hours, minutes and seconds.
    /// </summary>
    private string m_sEndHour;
    private string m_sEndMin;
    private string m_sEndSecond;
    private string m_sEndDay;

    public BuildingTowerUp()
    { 
    }

    public override void LoadObject()
    {
        // Base loading runs first, and m_objList is created only if it is still null, so
        // LoadChildObj has a dictionary to add to.
        base.LoadObject();
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, Object>();
        }
        Init();
        show();
    }

	public void LoadChildObj(object ob)
	{
        // Both branches add the loaded object under its name, and Dictionary.Add throws
        // ArgumentException if that name was already added. Call 1 only adds, call 2 adds and
        // shows again, and call 3 and later only add.
        LoadNum++;
        if (LoadNum == 2)
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
            show();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        }
	}

    public void Init()
    {
        title = transform.FindChild("Top");
        right = transform.FindChild("Right");
        left = transform.FindChild("Left");
        bottom = transform.FindChild("Bottom");
        m_totalGold = transform.FindChild("Top/Gold").GetComponent<UILabel>();
        m_totalMoney = transform.FindChild("Top/Money").GetComponent<UILabel>();
        m_costGold = transform.FindChild("Right/MoneyNum").GetComponent<UILabel>();
        m_defense = transform.FindChild("Bottom/defense").GetComponent<UILabel>();
        m_attack = transform.FindChild("Bottom/attack").GetComponent<UILabel>();
        m_nextDefense = transform.FindChild("Bottom/nextDefense").GetComponent<UILabel>();
        m_nextAttack = transform.FindChild("Bottom/nextAttack").GetComponent<UILabel>();
        m_heroLevel = transform.FindChild("Right/heroLv").GetComponent<UILabel>();
        m_buildLevel = transform.FindChild("Left/Lv").GetComponent<UILabel>();
        m_time = transform.FindChild("Right/Time").GetComponent<UILabel>();
        m_hero = transform.FindChild("Right/hero").GetComponent<UISprite>();
        m_map = transform.FindChild("Left/Icon").GetComponent<UISprite>();
        m_closeBtn = transform.FindChild("Top/goBack");
        m_upgradeBtn = transform.FindChild("Bottom/Button");
        m_clearTimeBtn = transform.FindChild("Right/ClearButton");

        // All three buttons share BtnClick, which tells them apart by GameObject name, so renaming
        // a child in the prefab breaks its action.
        UIEventListener.Get(m_closeBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(m_upgradeBtn.gameObject).onClick += BtnClick;
        UIEventListener.Get(m_clearTimeBtn.gameObject).onClick += BtnClick;
    }

    public override void show()
    {
        base.show();
    }

    public void Update()
    {
        // The countdown is redrawn only once UpdateBuildDate has set a build; ExitToMainPage is
        // called on every frame either way.
        if (m_CurBuildDto!=null)
        {
            UpdateUI(m_CurBuildDto);
        }

		gameGlobal.ExitToMainPage(this);
    }

    /// <summary>
    /// 更新建筑物
    /// </summary>
    public void UpdateBuildDate(BuildDto buildInfo)
    { 
        // Storing the dto here is what enables the per-frame countdown in Update; hp fills the
        // defense labels and jiantaAttack the current attack label.
        m_CurBuildDto = buildInfo;
        m_buildLevel.text = "lv." + buildInfo.lv;
        m_costGold.text = buildInfo.upgradeRequestGold.ToString();
        m_heroLevel.text = "lv." + buildInfo.upgradeRequestlv;
        m_defense.text = buildInfo.hp.ToString();
        m_nextDefense.text = buildInfo.nextHp.ToString();
        m_attack.text = buildInfo.jiantaAttack.ToString();
        m_nextAttack.text = buildInfo.nextAttack.ToString();
        UpdateMoney();
    }

    public void UpdateUI(BuildDto buildDto)
    {
        // Remaining time is cdEndTime minus the login time held in GameDataCenter. For example,
        // 5000 − 4200 gives 800, which TimeToDataFont splits into parts for display; zero or a
        // negative result shows 00:00:00 and hides the label.
        m_ilTime = System.Convert.ToInt64(buildDto.cdEndTime);

        long endTime = m_ilTime - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
        if (endTime > 0)
        {
            
            UICommon.TimeToDataFont(endTime, out m_sEndDay, out m_sEndHour, out m_sEndMin, out m_sEndSecond);
            m_time.text = "[ff0033]" + m_sEndHour + ":" + m_sEndMin + ":" + m_sEndSecond;
            m_time.gameObject.SetActive(true);
        }
        else
        {
            UICommon.TimeToDataFont(endTime, out m_sEndDay, out m_sEndHour, out m_sEndMin, out m_sEndSecond);
            m_time.text = "[ff0033]00:00:00";
            m_time.gameObject.SetActive(false);
        }
    }

    public void UpdateMoney()
    { 
        m_totalGold.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.gold.ToString();
        m_totalMoney.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.money.ToString();
    }

    private void BtnClick(GameObject go)
    {
        // goBack does not return, but the later name checks cannot match it, so it only shows the
        // main page.
        if (go.name.Equals("goBack"))
        {
            gameGlobal.GameMainShow();
        }

        if (go.name.Equals("Button"))
        {
            // Upgrade sends a null payload and returns at once.
            main.SendNetMessage(BuildingMessageRegister.UPGRADE_BUILD, null);
            return;
        }

        if (go.name.Equals("ClearButton"))
        {
            Dictionary<string, object> data = new Dictionary<string,object>();
            data.Add("buildId",null);
            main.SendNetMessage(BuildingMessageRegister.CLEAR_BUILD_CD, data);
        }

    }

    public override void hide()
    {
        // The right, left and bottom panels and the title move to fixed local positions over 0.2
        // s. Only the title tween names Hide as its oncomplete, so the bundle unload waits for
        // that tween.
        iTween.MoveTo(right.gameObject, iTween.Hash("x", 320, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.2f));
        iTween.MoveTo(left.gameObject, iTween.Hash("x", -660, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.2f));
        iTween.MoveTo(bottom.gameObject, iTween.Hash("y", -150, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.2f));
        iTween.MoveTo(title.gameObject, iTween.Hash("y", 100f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "Hide"));
    }
    public void Hide()
    {
		// Unloads the buildingTower bundle before the base hide runs.
		BundleMgr.Instance.UnloadBundle("buildingTower", "buildingTower");
        base.hide();
    }
}
