/*
 * Drives the login screen. Init finds child widgets by hierarchy path, hooks the account popup's
 * change event and four buttons to handlers, loads saved user data, and starts with the login
 * panel shown and the registration panel hidden. Click switches between the two panels by the
 * clicked object's name, or passes on to registration or a tip. show creates three looping effect
 * objects from loaded resources once each, and hide destroys them before the base hide. Init must
 * run first, because the other handlers use the fields it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILogin : UIBass
{
    public int m_playerNum;//角色个数
    public List<string> m_userNameList;//账户名数组
    public List<string> m_passWordList;//密码数组
    public UIPopupList1 m_UIUserList;//role list
    public string userName;
    public string passWord;
    public UIToggle MarkPasswordCheckbox;//标记密码
    public UIToggle XieyiCheckbox;//是否同意协议
    public GameObject LoginGo;
    public GameObject RegisGo;
    public GameObject m_ShowMark;
    public GameObject m_HideMark;
    public Transform m_UserList;
    public EventDelegate OnSelectionChange;
    GameObject createSceneOb;
    GameObject createSceneOb1;
    GameObject createSceneOb2;
    public bool m_bIsSave = true;
    /// <summary>
    /// Does the actual registration when RegisterButton is clicked.
    /// </summary>
    private RegisControl m_register = new RegisControl();
    void Start()
    {
    }
    static TipsShow.Callback cs;
    //对界面初始化
    public void Init()
    {
        //角色名（账户名）
        m_UserList = this.transform.FindChild("Panel/Popup Menu");
        m_UIUserList = m_UserList.GetComponent<UIPopupList1>();
        // onSelectionChange then runs each time the popup's value changes.
        EventDelegate.Add(m_UIUserList.onChange, onSelectionChange);
        MarkPasswordCheckbox = this.transform.FindChild("Panel/MarkPasswordCheckbox").GetComponent<UIToggle>();
        //界面切换
        RegisGo = this.transform.FindChild("RegisUI").gameObject;
        LoginGo = this.transform.FindChild("Panel").gameObject;

        m_ShowMark = this.transform.FindChild("Panel/Label").gameObject;
        m_HideMark = this.transform.FindChild("Panel/Label1").gameObject;
        UIEventListener.Get(this.transform.FindChild("Panel/RegisButton").gameObject).onClick += Click;
        UIEventListener.Get(this.transform.FindChild("RegisUI/RegisterButton").gameObject).onClick += Click;
        UIEventListener.Get(this.transform.FindChild("RegisUI/ReturnButton").gameObject).onClick += Click;
        UIEventListener.Get(this.transform.FindChild("Panel/phoneRegisButton").gameObject).onClick += Click;

        // Saved user data is loaded before the login panel is made visible below.
        LogInStringControl.LoadUserData();
        m_ShowMark.SetActive(false);
        m_HideMark.SetActive(true);
        LoginGo.SetActive(true);
        RegisGo.SetActive(false);
    }
    void OnGUI()
    {
        return;
    }

     

    //下拉事件,显示密码
    public void onSelectionChange()
    {
        // The popup value is the account name and also builds the PlayerPrefs key: a value of
        // "abc" looks up "abc" + "Pw", which is "abcPw".
        this.transform.FindChild("scale/LoginAccount/AccountInput/Label").GetComponent<UILabel>().text = m_UIUserList.value;

        if (PlayerPrefs.HasKey(m_UIUserList.value + "Pw"))
        {
            this.transform.FindChild("scale/LoginAccount/PasswordInput").GetComponent<UIInput>().value = PlayerPrefs.GetString(m_UIUserList.value+"Pw");
        }
        else
        {
            // With no stored password only the label text is cleared, and the input's own value
            // stays as it was.
            this.transform.FindChild("scale/LoginAccount/PasswordInput/Label").GetComponent<UILabel>().text = string.Empty;
        }
    }

    //改变密码标记
    public void OnShowMark(bool isShow)
    {

        // The two marks are always set opposite, so exactly one of them is active.
        if (isShow)
        {
            m_ShowMark.SetActive(true);
            m_HideMark.SetActive(false);
        }
        else
        {
            m_ShowMark.SetActive(false);
            m_HideMark.SetActive(true);
        }
    }
    public  void Click(GameObject go)
    {//点注册进入注册界面
        // Buttons are told apart by GameObject name, so renaming one in the hierarchy stops its
        // branch from running, and unknown names do nothing.
        if (go.name.Equals("RegisButton"))
        {
            LoginGo.SetActive(false);
            RegisGo.SetActive(true);
        }//注册
        else if (go.name.Equals("RegisterButton"))
        {
            m_register.Register();
        }
        else if (go.name.Equals("phoneRegisButton"))
        {
            gameGlobal.g_tipOneButtom.ShowById(1020);
        }
        else if (go.name.Equals("ReturnButton"))//注册界面退出到登录
        {
            RegisGo.SetActive(false);
            LoginGo.SetActive(true);
        }
    }
    public override void show()
    {
        base.show();
        // No network only shows tip 1024, and the setup below goes on anyway.
        if(Application.internetReachability == NetworkReachability.NotReachable){
            gameGlobal.g_tipOneButtom.ShowById(1024);
        }
        GameObject go= gameGlobal.g_rescoureMgr.GetGameObjectResource ("logintext");

        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull (go);

        GameObject go1= gameGlobal.g_rescoureMgr.GetGameObjectResource ("loginfire");
        AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull (go1);

        // The null checks let repeated show calls reuse existing effects. Unity's overloaded null
        // comparison treats destroyed objects as null, so a show after hide creates them again.
        if (createSceneOb == null)
        {

            createSceneOb = Instantiate(go) as GameObject;
            createSceneOb.transform.localScale = new Vector3(0.102166283f, 0.094964063f, 1);
            createSceneOb.transform.localPosition = new Vector3(61.6f, 68.6f,-0.5f);

            // Each effect prefab must have a child named "creature" with an "effect" animation,
            // which is set to loop.
            Transform pos = createSceneOb.transform.FindChild("creature");
            pos.animation.wrapMode = WrapMode.Loop;
            pos.animation.Play("effect");
        }

        if (createSceneOb1 == null)
        {
            createSceneOb1 = Instantiate(go1) as GameObject;

            createSceneOb1.transform.localScale = new Vector3(0.1023561f, 0.08836498f, 1);
            createSceneOb1.transform.localPosition = new Vector3(78.7266f, 60.2f, -0.5f);
            Transform pos = createSceneOb1.transform.FindChild("creature");
            pos.animation.wrapMode = WrapMode.Loop;
            pos.animation.Play("effect");
        }

        if (createSceneOb2 == null)
        {
            // Uses the same "loginfire" prefab as createSceneOb1 but faces it along Vector3.back,
            // which turns it 180 degrees about the Y axis.
            createSceneOb2 = Instantiate(go1) as GameObject;

            createSceneOb2.transform.localScale = new Vector3(0.102135281f, 0.11124f, 1);

            createSceneOb2.transform.localRotation = Quaternion.LookRotation(Vector3.back);
            createSceneOb2.transform.localPosition = new Vector3(42.36995f, 59.76995f, -0.5f);

            Transform pos = createSceneOb2.transform.FindChild("creature");
            pos.animation.wrapMode = WrapMode.Loop;
            pos.animation.Play("effect");
        }
    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens a dialog with string 221, and only its callback quits the application.
            gameGlobal.g_Show.Show(string.Empty, gameGlobal.GetStr(221), () =>
            {
                Application.Quit();
            });
        }
    }
    public override void hide()
    {
        // Only the effect objects are destroyed, and the fields keep their references.
        if (createSceneOb != null)
        {
            Destroy(createSceneOb);
        }
        if (createSceneOb1 != null)
        {
            Destroy(createSceneOb1);
        }
        if (createSceneOb2 != null)
        {
            Destroy(createSceneOb2);
        }
        // The base hide runs after the effects are removed.
        base.hide();
    }
}
