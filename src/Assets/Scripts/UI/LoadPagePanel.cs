/*
 * Drives a loading overlay with two views: a small page with a spinning icon for short waits, and
 * a scene view with rotating hint text and a progress bar for scene or fight loads. Init must run
 * first, since it looks up the child transforms that every other method uses. The type field
 * records which view is up, and show and hide check it so that a short-wait call does not cover or
 * close a scene load; hideScene bypasses that guard. Timers go through one InvokeAction component
 * on this object. Progress lives in the shared GameDataCenter progressBar value, which
 * SetProgressBar adds to and EnterGameLoadingFinish resets.
 */
using UnityEngine;
using MGResouce;

public class LoadPagePanel : UIBassStaticPage 
{
    private Transform LoadPage;
    private Transform LoadScene;
    private Transform loadIcon; // 加载页面中会旋转的图标

    private Transform text; // 加载页面中会随机出现的文字

    private UILabel percent;
	
    public enum LoadType
    {
        LoadPage,
        LoadScene,
        LoadFight,
    };
    /// <summary>
    /// Which view is up: show returns early for LoadScene and LoadFight, while hide returns early
    /// only for LoadScene.
    /// </summary>
    LoadType type;

    // 显示水平加载条标记
    bool showBar;

    /// <summary>
    /// Must be called before any other method, because it resolves every child path used later; it
    /// also keeps the progress bar hidden until AppearSceneIcon turns it on.
    /// </summary>
    public void Init()
    {
        type = LoadType.LoadPage;
        LoadPage = this.transform.FindChild("LoadPage");
        LoadScene = this.transform.FindChild("LoadScene");
        loadIcon = this.transform.FindChild("LoadPage/loading");
        text = this.transform.FindChild("LoadScene/text");

        percent = this.transform.FindChild("LoadScene/Percent").GetComponent<UILabel>();

        this.transform.FindChild("LoadScene/Progress Bar").gameObject.SetActive(false);
    }
	
	public override void show () 
    {
        // A scene or fight screen that is already up takes priority, so the short-wait page is not
        // shown over it.
        if (type == LoadType.LoadScene || type == LoadType.LoadFight)
        {
            return;
        }
        base.show();
        LoadPage.gameObject.SetActive(true);
        loadIcon.gameObject.SetActive(false);
        if (LoadScene != null)
        {
            LoadScene.gameObject.SetActive(false);
        }

        AppearLoadIcon();
	}

    public void ShowFight()
    {
        // LoadFight is set before AppearSceneIcon runs; that method sees the type, switches it
        // back to LoadPage and hides the panel after one second.
        type = LoadType.LoadFight;
        base.gameObject.SetActive(true);
        SetText();
        if (LoadScene != null)
        {
            LoadScene.gameObject.SetActive(true);
        }
        LoadPage.gameObject.SetActive(false);
        AppearSceneIcon();
    }
	
	/// <summary>
	///	设置文字说明 
	/// </summary>
	public void SetText()
    {
		text.gameObject.SetActive(true);

		UILabel lab = text.gameObject.GetComponent<UILabel>();
		// Unity's int Random.Range excludes its upper bound, so one of the 27 string ids from
		// 20001 to 20027 is picked.
		int index = Random.Range(20001, 20028);
		lab.text = gameGlobal.GetStr(index);

		// The component is added on first use. The same component also carries the 30-second
		// timeout from AppearLoadIcon and the BlinkShow delay.
		if (base.gameObject.GetComponent<InvokeAction>() == null)
		{
			base.gameObject.AddComponent<InvokeAction>();
		}

		// 注册个回调每三秒钟换页面显示
		base.gameObject.GetComponent<InvokeAction>().SetTime(3.0f, SetText);

    }

    public void ShowScene()
    {
        type = LoadType.LoadScene;
        base.gameObject.SetActive(true);
        SetText();
        // 显示场景加载页面，运行场景加载模块
        LoadScene.gameObject.SetActive(true);
        LoadPage.gameObject.SetActive(false);

        type = LoadType.LoadScene;
        AppearSceneIcon();

        // 依次加载资源 
        // 加载事件
        AppUtility.Singleton<GameEvent.EventMgr>.GetInstance().InitEventMgr();

		AppUtility.Singleton<GameLogical.GameEnitity.EnitityMgr>.GetInstance().Init();
		AppUtility.Singleton<GameLogical.GameLevel.GameLevelMgr>.GetInstance().Init();
		AppUtility.Singleton<GameLogical.GameSkill.Skill.SkillMgr>.GetInstance().Init();
		AppUtility.Singleton<GameLogical.GameSkill.Effect.EffectMgr>.GetInstance().Init();
		AppUtility.Singleton<GameLogical.GameSkill.Buff.CBuffMgr>.GetInstance().Init();
		// fileMgr.Init has to come before the isLocalData check below, which reads its config.
		AppUtility.Singleton<common.fileMgr>.GetInstance().Init();


        // Passed by ref to LoadRescoure and not read again here.
        int nProgressBar = 0;

        // When isLocalData is 1, the monster table is read from the csv data held by the common
        // component on the GameMain object. Any other value loads the file named by
        // config.monsterCsv through the resource loader, which hands it to LoadMonsterCsv.
        if (AppUtility.Singleton<common.fileMgr>.GetInstance().config.isLocalData == 1)
        {
            common.common commonObj = GameObject.Find("GameMain").GetComponent<common.common>();
            
            AppUtility.Singleton<common.fileMgr>.GetInstance().LoadMonsterCsv(commonObj.GetCsvData("monster"));
        }
        else
        {
            gameGlobal.g_rescoureLoader.LoadRescoure(AppUtility.Singleton<common.fileMgr>.GetInstance().config.monsterCsv, new RescoureLoader.CallBack(AppUtility.Singleton<common.fileMgr>.GetInstance().LoadMonsterCsv), ref nProgressBar);
		}
    }

	/// <summary>
	/// Enters the game loading finish.
	/// </summary>
    public void EnterGameLoadingFinish()
    {
        MGResouce.LoadUIData ui = new MGResouce.LoadUIData();
        ui.name = "SelectPlayerUI";
        ui.packName = "SelectPlayerUI";
        ui.scriptName = "UISelectPlayer";
        ui.LoadUICallBack = new MGResouce.LoadUIData.LoadUIObj(gameGlobal.ShowSelectPlayer);
        MGResouce.BundleMgr.Instance.LoadUI(ui);
        UICommon.SetStringData();

        // SetProgressBar adds to the stored value, so with it at 100 the sum is 200, which is
        // capped to 100: the bar fills and shows 100%. The value is then reset to 0 so the next
        // load starts from an empty bar.
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar = 100;
        SetProgressBar(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar);
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar = 0; 
        showBar = false;  
    }

    /// <summary>
    /// Runs the same steps as the overload above, then hides the panel.
    /// </summary>
    public void EnterGameLoadingFinish(TextAsset asset)
    {
        MGResouce.LoadUIData ui = new MGResouce.LoadUIData();
        ui.name = "SelectPlayerUI";
        ui.packName = "SelectPlayerUI";
        ui.scriptName = "UISelectPlayer";
        ui.LoadUICallBack = new MGResouce.LoadUIData.LoadUIObj(gameGlobal.ShowSelectPlayer);
        MGResouce.BundleMgr.Instance.LoadUI(ui);
        UICommon.SetStringData();

        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar = 100;
        SetProgressBar(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar);
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar = 0; 
        showBar = false;
        this.hide();
    }

    /// <summary>
    /// Shows the panel without the spinning icon and schedules hide after the given number of
    /// seconds.
    /// </summary>
    public void BlinkShow(float time)
    {
        base.show();
        loadIcon.gameObject.SetActive(false);
        InvokeAction action = base.gameObject.GetComponent<InvokeAction>();
        if (action == null)
        {
            base.gameObject.AddComponent<InvokeAction>().SetTime(time, this.hide);
        }
        else
        {
            action.SetTime(time, this.hide);
        }
    }

    /// <summary>
    /// Shows the panel without the icon and sets no timer, so it stays up until something hides it.
    /// </summary>
    public void BlinkShowAlpha()
    {
        base.show();
        loadIcon.gameObject.SetActive(false);
    }

    public void BlinkShow()
    {
        base.show();
        loadIcon.gameObject.SetActive(false);
    }

    public override void hide()
    {

        // A scene load can only be closed through hideScene; any other type is reset to LoadPage
        // so the next show is not blocked.
        if (type == LoadType.LoadScene)
        {
            return;
        }
        type = LoadType.LoadPage;
        base.hide();
    }

    /// <summary>
    /// Clears the type unconditionally, which makes this the way to close a scene load.
    /// </summary>
    public void hideScene()
    {
        Debug.Log("hide loadpage");
        type = LoadType.LoadPage;
        base.hide();
    }

    private void AppearLoadIcon()
    {
        // 加载页面中会旋转的图标出现
        loadIcon.gameObject.SetActive(true);
        // Plays the effect animation on the LoadingIcon child of the loading object.
        loadIcon.transform.FindChild("LoadingIcon").gameObject.animation.Play("effect");

        // If the page is still up after 30 seconds, NetWorkLose closes it and shows the
        // lost-connection message.
        InvokeAction action = base.gameObject.GetComponent<InvokeAction>();
        if (action == null)
        {
            base.gameObject.AddComponent<InvokeAction>().SetTime(30, NetWorkLose);
        }
        else
        {
            action.SetTime(30, NetWorkLose);
        }
    }

    private void NetWorkLose()
    {
        this.hide();
        gameGlobal.g_tipOneButtom.Show(main.connectLost);
    }

    private void AppearSceneIcon()
    {
        showBar = true;
        // 进度条出现
        this.transform.FindChild("LoadScene/Progress Bar").gameObject.SetActive(true);
        // A fight screen is shown only briefly. The type is reset first so that the hide call,
        // invoked by name after one second, gets past the guard in hide.
        if (type == LoadType.LoadFight)
        {
            type = LoadType.LoadPage;
            base.Invoke("hide",1);
            return;
        }
    }

    /// <summary>
    /// Adds present to the shared value rather than setting it, and caps the result at 100. For
    /// example, 70 plus 40 gives 110, which is stored as 100, giving a bar value of 1.0 and the
    /// label 100%. There is no lower bound.
    /// </summary>
    public void SetProgressBar(int present)
    {
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar += present;
        if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar>100)
        {
            AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar = 100;
        }
        UIProgressBar localProgressBar = transform.FindChild("LoadScene/Progress Bar").GetComponent<UIProgressBar>();
        // Dividing by 100f turns the integer percent into a 0 to 1 fraction.
        localProgressBar.value = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar / 100f;
        percent.text = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().progressBar.ToString() + "%";
    }
}
