/*
 * Monster invasion screen built on UIBass. LoadObject hides the object and requests the SelectItem
 * bundle, and LoadChildObj stores each loaded object in m_objList by name. The first arrival runs
 * Init and show. Init finds the title, right panel, item container, cooldown label and clear
 * button, then creates one SelectItem copy per event in GameDataCenter's event list and wraps them
 * in MonsterInvasionItems. Each frame, Update refreshes the cooldown text and diamond cost and
 * pushes every event's end time to its item. hide unloads both bundles and slides the panels away.
 */
using UnityEngine;
using common;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;
using MGResouce;
using GameMessgeHandle;
using MuscClip;

public class MonsterInvasionUI : UIBass
{

    private GameObject m_goBoosSelectItems;
    private int m_iEventCount;
    private string m_sEventType;
    private MonsterInvasionItem m_MonsterInvasionItem;
    public MonsterInvasionItems m_MonsterInvasionItems;
    private GameObject m_Prefabs;
    private GameObject m_temp;
    private int index;

    //急袭时间
    private UILabel m_UIlCDTime;
    private string m_sDay;
    private string m_sHour;
    private string m_sMin;
    private string m_sSecond;

    public Transform title;
    public Transform rightObj;

    /// <summary>
    /// Recomputed by SetCDTime every frame. It is the remaining cooldown in minutes, with any
    /// started minute counted whole, and 0 when no cooldown remains.
    /// </summary>
    public int cdMoney;//急袭所用钻石
    public long m_sCDtime;
    private Transform m_CDBtn;

    /// <summary>
    /// Counts bundle callbacks; only the first one triggers Init and show.
    /// </summary>
    private int LoadNum;  //加载个数
    public override void LoadObject()
    {
        // The object stays inactive until the first callback in LoadChildObj calls show.
        this.gameObject.SetActive(false);
        base.LoadObject();
        // Created here if the base left it null, because LoadChildObj adds into it.
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        LoadUIData uiData1 = new LoadUIData();
        uiData1.packName = "MonsterInvasion";
        uiData1.LoadUICallBack = LoadChildObj;
        uiData1.name = "SelectItem";
        BundleMgr.Instance.LoadUI(uiData1);
    }
    public void LoadChildObj(object ob)
    {
        LoadNum++;
        if (LoadNum == 1)
        {
            // Dictionary.Add throws on a duplicate key, so the same bundle name arriving twice
            // fails here.
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
            Init();
            show();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        }
      
    }

    /// <summary>
    /// 获取预制体
    /// </summary>
    /// <returns></returns>
    public GameObject GetBoosSelectItemsObject()
    {
        // Unity's object truth test is false for a missing or destroyed object. The container is
        // deactivated before it is returned.
        if (m_goBoosSelectItems)
        {
            m_goBoosSelectItems.SetActive(false);//设置物体失活
            return m_goBoosSelectItems;
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Reads the SelectItem prefab from m_objList, so this must run after LoadChildObj has stored
    /// it; a missing key makes the indexer throw.
    /// </summary>
    public void Init()
    {

        title = transform.FindChild("NGUIPixelFix/title");
        Transform _panel = transform.FindChild("PVXSelectUI/Panel");
        rightObj = transform.FindChild("NGUIPixelFix/Background1");
        UIEventListener.Get(title.FindChild("Return").gameObject).onClick += BackClick;

        m_goBoosSelectItems = _panel.FindChild("table/item").gameObject;
        m_CDBtn = transform.FindChild("NGUIPixelFix/ClearButton");
        if (!m_goBoosSelectItems)
        {
            Debug.Log("BoosSelectItems is null");
        }

        m_iEventCount = 0;

        //预制体
        m_Prefabs = m_objList["SelectItem"] as GameObject;

        //急袭时间
        m_UIlCDTime = transform.FindChild("NGUIPixelFix/CdTime").GetComponent<UILabel>();
        m_CDBtn = transform.FindChild("NGUIPixelFix/ClearButton");

        if (!m_UIlCDTime)
        {
            Singleton<debug>.GetInstance().Error("m_UIlCDTime is null");
        }
        m_sDay = "0";
        m_sHour = "0";
        m_sMin = "0";
        m_sSecond = "0";

        InitMonsterInvasionItem(Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList.Count);
    }

    //初始化怪兽请仙item
    public void InitMonsterInvasionItem(int count)
    {
        // When there are events and a previous MonsterInvasionItems exists, the old children are
        // destroyed first. With a count of 0, nothing is created and m_iEventCount stays 0, which
        // also keeps Update away from the item list.
        m_iEventCount = count;
        for (int i = 0; i < count; i++)
        {
            if (m_MonsterInvasionItems != null)
            {
                DestroyMonsterInvasionItems();
            }
        }

        if (m_iEventCount != 0)
        {
            // 载入数据
            for (index = 0; index < m_iEventCount; index++)
            {
                // Each copy goes under the container, named SelectItem plus its index:
                // SelectItem0, SelectItem1 and so on.
                m_temp = NGUITools.AddChild(m_goBoosSelectItems, m_Prefabs);
                m_temp.gameObject.name = "SelectItem" + index;
            }

            if (m_Prefabs)
            {
                m_MonsterInvasionItems = new MonsterInvasionItems(m_goBoosSelectItems, m_iEventCount);
            }

            m_MonsterInvasionItems.InitEventDto(m_goBoosSelectItems, Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList, m_iEventCount);
        }

    }

    private void BackClick(GameObject go)
    {
        
        // Goes back to where the player came from: the main page when BackPage is menu, otherwise
        // the level points view, hiding the main UI if it exists.
        if (Singleton<GameDataCenter>.GetInstance().BackPage == GameDataCenter.enter_where.menu)   
        {
            gameGlobal.GameMainShow();
        }
        else
        {
            gameGlobal.gLevelPoints();
            if (gameGlobal.g_mainUI != null)
            {
                gameGlobal.g_mainUI.hide();
            }
           
        }

        

        Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);
    }


    void Update()
    {
        SetCDTime();

        // Event i maps to item i, so the event list must keep the length used at init. For
        // example, an event removed since then makes the last index throw.
        if (m_iEventCount != 0)
        {
            //怪兽结束时间
            for (int i = 0; i < m_iEventCount; i++)
            {
                m_MonsterInvasionItems.m_ListMonsterInvasionItem[i].SetEndTime(Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList[i].endTime);
            }
        }
        gameGlobal.ExitToMainPage(this);
    }

    public void showAndAni()
    {
        // Spawns InvasionEffect under the scene object named UI at a fixed local offset and scale,
        // plays its creature animation, and turns on the MonsterInvasion marker in the level
        // points view.
        GameObject ui = GameObject.Find("UI");
        GameObject go = gameGlobal.g_rescoureMgr.GetGameObjectResource("InvasionEffect");
        GameObject ios = (Instantiate(go) as GameObject);
        ios.transform.parent = ui.transform;
        ios.transform.localPosition = new Vector3(60f, 40f, -1f);
        ios.transform.localScale = new Vector3(0.125f, .125f, 1);
        ios.transform.FindChild("creature").gameObject.animation.Play("effect");

        gameGlobal.g_LevelPoints.transform.FindChild("MonsterInvasion").gameObject.SetActive(true);
    }

    public override void show()
    {
        base.show();
        // Showing the screen clears isShowLevelMsInv in the data center.
        Singleton<GameDataCenter>.GetInstance().isShowLevelMsInv = false;
    }

    public override void hide()
    {


        BundleMgr.Instance.UnloadBundle("MonsterInvasion", "SelectItem");
        BundleMgr.Instance.UnloadBundle("MonsterInvasion", "MonsterInvasionUI");


        // title stays null until Init assigns it; in that case the tweens are skipped.
        if (title == null)
        {
            base.hide();
            return;
        }
        // The title slides to local y 100 over 0.2 s and then calls Hide on this object. The right
        // panel jumps to x 880 and moves back to x 20.
        iTween.MoveTo(title.gameObject, iTween.Hash(
          "y", 100f,
          "islocal", true,
          "time", 0.2f,
          "easetype", iTween.EaseType.linear,
          "oncompletetarget", gameObject,
          "oncomplete", "Hide"
          ));
        rightObj.localPosition = new Vector3(880f, -45f, 0f);
        ObjMove(rightObj, new Vector3(20f, -45f, 0f), 0.2f, false);
        base.hide();
    }

    //设置急袭CD时间
    private void SetCDTime()
    {
        // Remaining cooldown is MonsterCDtime minus userLoginData.time. TimeToDataFont splits it
        // into day, hour, minute and second strings.
        long time = Singleton<GameDataCenter>.GetInstance().MonsterCDtime - Singleton<GameDataCenter>.GetInstance().userLoginData.time;

        if (time>0)
        {
            UICommon.TimeToDataFont((long)time, out m_sDay, out m_sHour, out m_sMin, out m_sSecond);

            // Only hours, minutes and seconds are shown; the day part is not displayed.
            m_UIlCDTime.text = m_sHour+":" + m_sMin+":" + m_sSecond;
            m_UIlCDTime.gameObject.SetActive(true);
            m_CDBtn.gameObject.SetActive(true);

            // Cost rounds up to whole minutes: 01:05:30 gives 60+5+1 = 66, while 01:05:00 gives
            // 65. The test compares with "00", so it relies on two-digit second strings.
            if (m_sSecond!="00")
            {
                cdMoney = int.Parse(m_sHour)*60 + int.Parse(m_sMin) + 1;
            }
            else
            {
                cdMoney = int.Parse(m_sHour) * 60 + int.Parse(m_sMin);
            }
        }
        else
        {
            UICommon.TimeToDataFont((long)time, out m_sDay, out m_sHour, out m_sMin, out m_sSecond);
            // With no cooldown, the label shows 00:00:00 behind an NGUI colour tag, the clear
            // button is hidden, and the cost is 0.
            m_UIlCDTime.text ="[4eff18]00:00:00";
            m_UIlCDTime.gameObject.SetActive(true);
            m_CDBtn.gameObject.SetActive(false);
            cdMoney = 0;
        }
    }
    /// <summary>
    /// 清除bossitem
    /// </summary>
    public void DestroyMonsterInvasionItems()
    {
        // Destroy is deferred to the end of the frame, so childCount stays steady through the
        // loop. DetachChildren then removes the children from the container at once, so items
        // added in the same frame start from an empty container.
        if (m_goBoosSelectItems.transform.childCount != 0)
        {
            for (int i = 0; i < m_goBoosSelectItems.transform.childCount; i++)
            {
                if (m_goBoosSelectItems.transform.GetChild(i).gameObject)
                {
                    Destroy(m_goBoosSelectItems.transform.GetChild(i).gameObject);
                }
            }
            m_goBoosSelectItems.transform.DetachChildren();
        }
    }



}
