/*
 * Runs the achievement screen. LoadObject hides the panel and requests two item prefabs from the
 * Achievement bundle. Each callback stores its prefab in m_objList and counts it, and once both
 * have arrived Init builds the list controller and the title panel and wires the buttons, then
 * shows the screen. show does nothing until then. The title button swaps the list for the title
 * panel, and the return button goes back to the main screen.
 */
using UnityEngine;
using MGResouce;

/// <summary>
/// 成就界面：成就列表和称号
/// </summary>
public class Achieve : UIBass
{
    //领取奖励时的按钮特效
    public GameObject ResObj;
    //成就列表
    public AchieveCtronl m_ctronl;
    //称号界面
    public AchieveTitle m_title;
    /// <summary>
    /// Counts the child prefabs that have loaded. Init runs when this reaches 2, matching the two
    /// LoadChild calls.
    /// </summary>
    private int LoadNum = 0;

    /// <summary>
    /// 读取界面，加载成就格子和称号格子
    /// </summary>
    public override void LoadObject()
    {
        base.LoadObject();
        gameObject.SetActive(false);
        ResObj = gameGlobal.g_rescoureMgr.GetGameObjectResource("MainManuCircle");
        LoadChild("AchieveItem");
        LoadChild("TittleItem");
    }

    private void LoadChild(string name)
    {
        LoadUIData data = new LoadUIData();
        data.packName = "Achievement";
        data.name = name;
        data.isMask = false;
        data.LoadUICallBack = LoadChildObj;
        BundleMgr.Instance.LoadUI(data);
    }

    public void LoadChildObj(LoadUIData data)
    {
        // The prefabs are keyed by name so that Init can fetch the AchieveItem prefab.
        m_objList[data.name] = data.ob;
        LoadNum++;
        if (LoadNum == 2)
        {
            Init();
            show();
        }
    }

    private void Init()
    {
        m_ctronl = new AchieveCtronl();
        m_ctronl.Init(transform, m_objList["AchieveItem"] as GameObject);
        m_title = transform.FindChild("Title").GetComponent<AchieveTitle>();
        m_title.Init();
        m_title.gameObject.SetActive(false);

        UIEventListener.Get(transform.FindChild("Achievement/TitleButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("Achievement/ReturnButton").gameObject).onClick += OnClick;
    }

    public override void show()
    {
        if (m_ctronl == null)
        {
            //格子还没加载完，加载完后显示
            return;
        }
        base.show();
        if (gameGlobal.g_mainUI != null)
        {
            // The main UI stays hidden while this screen is open, and the return button restores
            // it through GameMainShow.
            gameGlobal.g_mainUI.hide();
        }
        transform.FindChild("Achievement").gameObject.SetActive(true);
        m_ctronl.ShowPlayerData();
    }

    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("TitleButton"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
            // Hides only the list part, so the title panel takes its place inside the same screen.
            transform.FindChild("Achievement").gameObject.SetActive(false);
            m_title.gameObject.SetActive(true);
            m_title.show();
        }
        else if (go.name.Equals("ReturnButton"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
            hide();
            gameGlobal.GameMainShow();
        }
    }
}
