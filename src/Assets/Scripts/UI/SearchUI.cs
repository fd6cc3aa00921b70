/*
 * Runs the point-selection strip of the search screen. MovePointEffect slides the strip one entry
 * at a time with a TweenPosition, keeping a four-entry window, and toggles the left and right
 * buttons at the ends. Each SPonitItem holds one point's data and a state from 0 to 3; on click it
 * shows its description, and its PointState switches the shared MainFrame panels under
 * gameGlobal.g_Search. Server explore data enters through SetReturnData, and polling CdTimeListen
 * with the current time moves an exploring point to explored once its cd time passes. SRewardItem
 * opens a material tip for its item id.
 */
using UnityEngine;
using common;
using System;
using GameLogical;
using GameLogical.GameEnitity;

public class MovePointEffect
{
    private int m_firstIndex = 0;
    private int m_lastIndex = 0;
    private int m_pointCount = 0;
    private TweenPosition m_twPosition;
    private Transform m_transform;
    private GameObject m_leftButton;
    private GameObject m_rightButton;
    /// <summary>
    /// Horizontal distance the strip moves for one entry; each Play call shifts by exactly this
    /// much.
    /// </summary>
    private const int OFFECTX = 200;
    private Vector3 from = new Vector3(-300, 63, 0);
    private Vector3 to = new Vector3(-500, 63, 0);
    public MovePointEffect()
    {

    }
    public void Init(Transform tra)
    {
        // The window starts on entries 1 to 4; both indices always move together, so lastIndex -
        // firstIndex stays 3.
        m_firstIndex = 1;
        m_lastIndex = 4;
        m_transform = tra;
        m_twPosition = m_transform.GetComponent<TweenPosition>();
        // The transform's grandparent must have LeftButton and RightButton children, or reading
        // .gameObject on the null lookup result throws.
        m_leftButton = (m_transform.parent.parent.FindChild("LeftButton")).gameObject;
        m_rightButton = (m_transform.parent.parent.FindChild("RightButton")).gameObject;
    }
    public void Play(bool toLeft)
    {
        if (toLeft)
        {
            if (m_firstIndex > 1)
            {
                m_twPosition.Reset();
                // Moving left from firstIndex k reverses the rightward move made from k-1: for k=3
                // it tweens from -700 to -500, while the right move from k=2 went from -500 to
                // -700.
                from = new Vector3(-(m_firstIndex - 2) * OFFECTX - 500, 63, 0);
                to = new Vector3(-(m_firstIndex - 2) * OFFECTX - 300, 63, 0);
                m_twPosition.from = from;
                m_twPosition.to = to;
                m_twPosition.Play(true);
                m_firstIndex--;
                m_lastIndex--;
            }

        }
        else
        {
            // With a point count of 4 or less, lastIndex 4 already reaches the count, so the strip
            // never moves right.
            if (m_lastIndex < m_pointCount)
            {
                m_twPosition.Reset();
                // Moving right from firstIndex k tweens x from -300-(k-1)*200 to -500-(k-1)*200;
                // for k=1 that is -300 to -500.
                from = new Vector3(-300 - (m_firstIndex - 1) * OFFECTX, 63, 0);
                to = new Vector3(-500 - (m_firstIndex - 1) * OFFECTX, 63, 0);
                m_twPosition.from = from;
                m_twPosition.to = to;
                m_twPosition.Play(true);
                m_firstIndex++;
                m_lastIndex++;
            }
        }


        ShowControlButton();
    }
    /// <summary>
    /// Resets the window to entries 1 to 4 for a new list of count points and refreshes the
    /// buttons.
    /// </summary>
    public void SetEffectCount(int count)
    {
        m_firstIndex = 1;
        m_lastIndex = 4;
        m_pointCount = count;
        from = new Vector3(-300 - (m_firstIndex - 1) * OFFECTX, 63, 0);
        to = new Vector3(-500 - (m_firstIndex - 1) * OFFECTX, 63, 0);
        ShowControlButton();
    }

    /// <summary>
    /// Both buttons are shown first and then at most one is hidden; because of the else-if, the
    /// right button stays visible when the window sits at entry 1, even if lastIndex equals the
    /// count.
    /// </summary>
    public void ShowControlButton()
    {
        m_leftButton.SetActive(true);
        m_rightButton.SetActive(true);
        if (m_firstIndex == 1)
        {
            m_leftButton.SetActive(false);
        }
        else if (m_lastIndex == m_pointCount)
        {
            m_rightButton.SetActive(false);
        }

    }

}
public class PointState
{
    SreachingMoudleData m_data = null;
    public PointState()
    {
    }
    public void Init(SreachingMoudleData data)
    {
        m_data = data;
    }
    /// <summary>
    /// 0 未解锁  1 解锁未探索 2 正在探索  3 已探索
    /// </summary>
    public void ShowPoint(int state)
    {
        // All three panels are hidden first so only the one for the new state ends visible; a
        // state outside 0 to 3 leaves all three hidden.
        gameGlobal.g_Search.transform.FindChild("MainFrame/Begin").gameObject.SetActive(false);
        gameGlobal.g_Search.transform.FindChild("MainFrame/Begined").gameObject.SetActive(false);
        gameGlobal.g_Search.transform.FindChild("MainFrame/Begining").gameObject.SetActive(false);
        if (state == 0)
        {
            ShowLockBegin();
        }
        if (state == 1)
        {
            ShowBegin();
        }
        if (state == 2)
        {
            ShowBegining();
        }
        if (state == 3)
        {
            ShowBegined();
        }
    }
    //未解锁状态
    private void ShowLockBegin()
    {
        GameObject lockBegin = gameGlobal.g_Search.transform.FindChild("MainFrame/Begin").gameObject;
        UILabel showNeedNum = gameGlobal.g_Search.transform.FindChild("MainFrame/Begin/MapIndex").GetComponent<UILabel>();
        UILabel showNeedName = gameGlobal.g_Search.transform.FindChild("MainFrame/Begin/MapName").GetComponent<UILabel>();
        lockBegin.SetActive(true);
        gameGlobal.g_Search.transform.FindChild("MainFrame/Begin/SearchButton").gameObject.SetActive(false);
        // A negative costItemId means there is no cost item, so both labels are hidden; otherwise
        // the item name comes from the item CSV table and the count label reads "0/" followed by
        // the required count.
        if (m_data.costItemId < 0)
        {
            showNeedNum.gameObject.SetActive(false);
            showNeedName.gameObject.SetActive(false);
        }
        else
        {
            showNeedNum.gameObject.SetActive(true);
            showNeedName.gameObject.SetActive(true);
            ItemMoudleData dataitem = fileMgr.GetInstance().GetData(m_data.costItemId, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            showNeedName.text = dataitem.name;
            showNeedNum.text = "0/" + m_data.coustItemCout;
        }
    }
    //解锁状态
    private void ShowBegin()
    {
        GameObject begin = gameGlobal.g_Search.transform.FindChild("MainFrame/Begin").gameObject;
        UILabel showNeedNum = gameGlobal.g_Search.transform.FindChild("MainFrame/Begin/MapIndex").GetComponent<UILabel>();
        UILabel showNeedName = gameGlobal.g_Search.transform.FindChild("MainFrame/Begin/MapName").GetComponent<UILabel>();
        begin.SetActive(true);
        // Same layout as the locked view, except that SearchButton is visible, so an unlocked
        // point can start a search.
        gameGlobal.g_Search.transform.FindChild("MainFrame/Begin/SearchButton").gameObject.SetActive(true);
        if (m_data.costItemId < 0)
        {
            showNeedNum.gameObject.SetActive(false);
            showNeedName.gameObject.SetActive(false);
        }
        else
        {
            showNeedNum.gameObject.SetActive(true);
            showNeedName.gameObject.SetActive(true);
            ItemMoudleData dataitem = fileMgr.GetInstance().GetData(m_data.costItemId, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            showNeedName.text = dataitem.name;
            showNeedNum.text = "0/" + m_data.coustItemCout;
        }
    }
    //正在探索中
    private void ShowBegining()
    {
        gameGlobal.g_Search.transform.FindChild("MainFrame/Begining").gameObject.SetActive(true);
        UILabel pro_lab = gameGlobal.g_Search.transform.FindChild("MainFrame/Begining/Ljindu").GetComponent<UILabel>();
        UISlider pro_slid = gameGlobal.g_Search.transform.FindChild("MainFrame/Begining/Progress Bar").GetComponent<UISlider>();

    }
    //已探索
    private void ShowBegined()
    {
        gameGlobal.g_Search.transform.FindChild("MainFrame/Begined").gameObject.SetActive(true);
    }
}
public class SPonitItem : MonoBehaviour
{
    private GameObject m_transform;
    private SreachingMoudleData m_data;
    private UISprite m_lock;
    private UILabel m_OpenLv;
    private UILabel m_PointName;
    private UISprite m_TypeSprite;
    private bool isOpen = false;
    private PointState m_pointState;
    private int m_state;//探索区域状态    0 未解锁    1 解锁未探索    2 正在探索    3 已探索   
    private string m_cd;
    private UILabel m_Label;
    public SPonitItem()
    {
    }
    public void Init(SreachingMoudleData data, GameObject _transform)
    {
        // This placeholder is replaced by the passed data a few lines below.
        m_data = new SreachingMoudleData(null);
        m_pointState = new PointState();
        isOpen = false;
        m_data = data;
        m_transform = _transform;
        m_lock = m_transform.transform.FindChild("lock").GetComponent<UISprite>();
        m_OpenLv = m_transform.transform.FindChild("OpenLv").GetComponent<UILabel>();
        m_PointName = m_transform.transform.FindChild("PointName").GetComponent<UILabel>();
        m_TypeSprite = m_transform.transform.FindChild("TypeBack").GetComponent<UISprite>();
        m_Label = m_transform.transform.FindChild("Label").GetComponent<UILabel>();
        // The player's level against openLv decides whether the point starts locked (state 0) or
        // unlocked (state 1).
        if (GameDataCenter.GetInstance().playerData.lv < m_data.openLv)
        {
            m_lock.gameObject.SetActive(true);
            m_OpenLv.gameObject.SetActive(true);
            // The text is "lv", then the level, then whatever text the Label child already holds.
            m_OpenLv.text = "lv" + m_data.openLv + m_Label.text;
            m_state = 0;
        }
        else
        {
            isOpen = true;
            m_lock.gameObject.SetActive(false);
            m_OpenLv.gameObject.SetActive(false);
            m_state = 1;
        }
        m_PointName.text = m_data.name;
        m_TypeSprite.spriteName = m_data.imageId.ToString();
        m_pointState.Init(data);
    }
    public void ClearData()
    {
        Destroy(m_transform);
    }
    public void OnClick()
    {
        // Only unlocked points raise their type sprite, but the description and state panel are
        // shown for every click.
        if (isOpen)
        {
            OpenAnimation();
        }

        gameGlobal.g_Search.ShowDescribe(m_data);
        m_pointState.ShowPoint(m_state);
    }
    public void OpenAnimation()
    {
        // y 27 is the raised position; CloseAnimation returns it to the resting y of 13.
        m_TypeSprite.transform.localPosition = new Vector3(0, 27, 0);
    }
    public void CloseAnimation()
    {
        m_TypeSprite.transform.localPosition = new Vector3(0, 13, 0);
    }
    public void SetId(int id)
    {
        // Lets an id be set before Init by creating empty data first.
        if (m_data == null)
        {
            m_data = new SreachingMoudleData(null);
        }
        m_data.id = id;
    }
    public int GetId()
    {

        return m_data.id;
    }
    /// <summary>
    /// Returns this point's data only when the id matches, otherwise null.
    /// </summary>
    public SreachingMoudleData GetCurData(int id)
    {
        if (m_data.id == id)
        {
            return m_data;
        }
        return null;
    }
    public int GetState()
    {
        return m_state;
    }
    public void SetState(int state)
    {
        m_state = state;
    }
    /// <summary>
    /// Both curTime and m_cd are in milliseconds. A progress percentage is computed only while a cd
    /// is set and the point's cdTime is under 60; in every other case the method returns 0.
    /// </summary>
    public float CdTimeListen(long curTime)
    {
        float progress_last_value = 0;
        if (m_cd != null)
        {
            long cd_time = (Convert.ToInt64(m_cd) / 1000);//秒
            DateTime new_cd = new DateTime(cd_time * TimeSpan.TicksPerSecond + DateTime.Parse("1970-1-1").Ticks);
            cd_time = (Convert.ToInt64(curTime) / 1000);//秒
            DateTime new_cur = new DateTime(cd_time * TimeSpan.TicksPerSecond + DateTime.Parse("1970-1-1").Ticks);
            if (m_data.cdTime < 60)
            {
                if (curTime >= Convert.ToInt64(m_cd))
                {
                    // Once the cd time is reached, the point becomes explored, progress is
                    // reported as 100, and clearing m_cd makes later calls return 0.
                    m_state = 3;
                    progress_last_value = 100;
                    m_cd = null;
                    m_pointState.ShowPoint(m_state);
                }
                else
                {
                    // The remaining time is cut to whole seconds before the ratio is taken: with
                    // cdTime 30 and 12500 ms left, 12500/1000 = 12, so progress is 100 - 12/30*100
                    // = 60.
                    progress_last_value = 100 - ((float)((Convert.ToInt64(m_cd) - curTime) / 1000)) / ((float)m_data.cdTime) * 100;
                }
            }

        }
        // Cuts the value to at most two decimals through its string form, so 66.666664 becomes
        // 66.66; if the text has no ".", the value is returned unchanged.
        string temp = progress_last_value.ToString();
        int indexs = temp.LastIndexOf(".");
        float return_value = 0;
        if (indexs == -1)
        {
            return_value = progress_last_value;
        }
        else
        {
            return_value = float.Parse(temp.Substring(0, Math.Min(indexs + 3, temp.Length)));
        }
        return return_value;
    }
    public void SetReturnData(int first, MyExploreDto data)
    {
        // The data is stored globally even when it belongs to a different point.
        GameDataCenter.GetInstance().loginExploreData = data;
        if (m_data.id == data.id)
        {
            if (data.cd != null)
            {
                m_cd = data.cd;
            }
            else
            {
                // A missing cd is kept as "0", so the later conversion to a number still works.
                m_cd = "0";
            }
            // State 1 from the server means the point is unlocked and not exploring, so the local
            // cd is cleared and the global explore data is reset to state 0 with no cd.
            if (data.state == 1)
            {
                m_cd = null;
                m_state = 1;
                GameDataCenter.GetInstance().loginExploreData.state = 0;
                GameDataCenter.GetInstance().loginExploreData.cd = null;

            }
            else//正在探索中
            {
                // Any other server state counts as exploring, so the search screen is told to show
                // a countdown and is given the cd value parsed as a number.
                m_state = 2;

                gameGlobal.g_Search.m_iSShowCdTime = true;
                if(!long.TryParse(m_cd, out gameGlobal.g_Search.m_sCDtime))
                {
                    debug.GetInstance().Warmming("Get CDTime is error" + gameGlobal.g_Search.m_sCDtime);
                }
                
            }
            // Convert.ToInt64 returns 0 for a null string, so the state-1 path, where m_cd is
            // null, still gets through this conversion.
            long cd_time = Convert.ToInt64(m_cd) / 1000;//秒
            DateTime new_cd = new DateTime(cd_time * TimeSpan.TicksPerSecond + DateTime.Parse("1970-1-1").Ticks);
            cd_time = Convert.ToInt64(GameDataCenter.GetInstance().userLoginData.time) / 1000;//秒
            DateTime new_cur = new DateTime(cd_time * TimeSpan.TicksPerSecond + DateTime.Parse("1970-1-1").Ticks);
            // For short cd times, a login time already at or past the cd moves the point straight
            // to explored.
            if (m_data.cdTime < 60)
            {
                if (m_cd != null && GameDataCenter.GetInstance().userLoginData.time >= Convert.ToInt64(m_cd))
                {
                    m_state = 3;

                }
            }
            // With first equal to 2, this point is selected and its panel is shown at once, as if
            // it had been clicked.
            if (first == 2)
            {
                OpenAnimation();
                gameGlobal.g_Search.ShowDescribe(m_data);
                m_pointState.ShowPoint(m_state);
            };
        }

    }
}

public class SRewardItem : MonoBehaviour
{
    private int m_ItemId;
    private GameObject m_go;
    public SRewardItem()
    {

    }
    /// <summary>
    /// go is the object that ClearData later destroys; id is the item shown in the tip.
    /// </summary>
    public void Init(GameObject go, int id)
    {
        m_ItemId = id;
        m_go = go;
    }
    public void ClearData()
    {
        Destroy(m_go);
    }
    private void OnClick()
    {
        // Opens the material tip panel for the stored item id.
        gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, m_ItemId);
        gameGlobal.g_tipPanelUI.show();
    }
}
