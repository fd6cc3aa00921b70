/*
 * Runs the login screen. It chooses between the account-login view and a logged-in summary
 * depending on whether `m_userNameList` is empty, and auto-logs in when a password is stored in
 * PlayerPrefs. Login and register requests go to the user server as blocking HTTP GETs built from
 * `fileMgr` config. The JSON reply's "flag" decides which tip or view is shown, and a successful
 * login fills `GameDataCenter`'s `ServerListData` with the server list, the recent area and the
 * player id. Choosing a server copies its socket and chat endpoints into `main`'s static fields,
 * and `EnterGame` then sends `COMMON_USER_LOGIN`. `Init` must run before `show`, because it finds
 * the child views and wires the buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameMessgeHandle;
using System.Text;
using GameLogical;
using common;
using System.Net;
using System.IO;
using MuscClip;

/// <summary>
/// 玩家登录界面
/// </summary>
public class LoginPanel : UIBass
{
	#region Constant

	#endregion


    #region Field

    //是否自动登录
    public bool m_bIsSave = true;

    /// <summary>
    /// Container for the auto-login view. Like the other view transforms below, it is looked up by
    /// a child path under "scale/" in `Init`, so it is null until `Init` has run.
    /// </summary>
    public Transform AutoLotin;
    //等待界面
    public Transform Loading;
    public Transform LoginAccount;
    public Transform RegisterBtn;
    public Transform ServerList;
    public Transform LoginSuccess;

    //UserName List
    public int m_playerNum = 0;
    /// <summary>
    /// `show` uses the emptiness of this list to pick the first view. `ChangeServer` reads index 0
    /// of the password list.
    /// </summary>
    public List<string> m_userNameList = new List<string>();
    public List<string> m_passWordList = new List<string>();

    //UI UserName List。
    public UIPopupList1 m_UIUserList = null;

    public string userName;   //输入透明的用户名
    public string passWord; //输入透明密码

    public UIToggle MarkPasswordCheckbox;
    public UIToggle XieyiCheckbox;


    //register
    private UIInput registerAccount;
    private UIInput registerPassword;
    public GameObject LoginGo;
    public GameObject RegisGo;

    RegisControl m_register = new RegisControl();

    /// <summary>
    /// These register-form references are filled by `ShowRegister` each time the form opens;
    /// `Register` dereferences them, so the form must have been shown first.
    /// </summary>
    private UIInput UserName;
    private UIInput PassWord;
    private Transform UserNulltips, PassNulltips;
    private Transform UserValidateStringtips, UserBehavetips, PassValidateStringtips;

    /// <summary>
    /// Agreement checkbox on the register form; `Register` refuses to continue while it is
    /// unchecked, and `ToAngreen` ticks it.
    /// </summary>
    private UIToggle m_agreen;

    /// <summary>
    /// Spinner assigned in `ShowAtuoLogin`; `Update` rotates it only while it is non-null and
    /// enabled.
    /// </summary>
    private UISprite loadIcon;

    /// <summary>
    /// Set false at the start of each register request and true as soon as any reply text arrives,
    /// whatever its flag; `Register` reads it right after the request returns.
    /// </summary>
    private bool m_registerOk = false;
    #endregion

    //显示记住密码
    public GameObject m_ShowMark = null;
    public GameObject m_HideMark = null;

    //用户信息下拉
    public Transform m_UserList;

    static TipsShow.Callback co;

    #region UIControl

    #endregion


    #region Public

    /// <summary>
    /// Loads the object.
    /// </summary>
    public void LoadObj()
    {

    }
	
    /// <summary>
    /// 初始化panel面板
    /// </summary>
    public void Init()
    {
        // Each path must exist under this panel; a missing child leaves the field null and the
        // first `SetActive` on it throws.
        AutoLotin = transform.FindChild("scale/AutoLogin");
        Loading = transform.FindChild("scale/Loading");
        LoginAccount = transform.FindChild("scale/LoginAccount");
        RegisterBtn = transform.FindChild("scale/Register");
        ServerList = transform.FindChild("scale/ServerList");
        LoginSuccess = transform.FindChild("scale/LoginSuccess");

        // The popup of remembered accounts sits inside the login view; its change event fills the
        // account and password inputs through `onSelectionChange`.
        m_UserList = LoginAccount.transform.FindChild("Popup Menu");
        m_UIUserList = m_UserList.GetComponent<UIPopupList1>();
        EventDelegate.Add(m_UIUserList.onChange, onSelectionChange);

        LogInStringControl.LoadUserData();

        // Handlers are attached with +=, so calling `Init` a second time would make every button
        // fire its handler twice.
        InitLogin();

        InitRegister();

        InitLoginSuccess();
    }

    /// <summary>
    /// 激活Panel
    /// </summary>
    public override void show()
    {
        base.show();

        // All views are hidden first so that exactly one of the two branches below decides what is
        // visible.
        AutoLotin.gameObject.SetActive(false);
        Loading.gameObject.SetActive(false);
        LoginAccount.gameObject.SetActive(false);
        RegisterBtn.gameObject.SetActive(false);
        ServerList.gameObject.SetActive(false);

        // PlayerPrefs returns an empty string for a missing key, so a first run yields empty name
        // and password and no automatic request.
        string name = PlayerPrefs.GetString("username");
        string pwd = PlayerPrefs.GetString("password");
        GameDataCenter.GetInstance().userName = name;
        GameDataCenter.GetInstance().password = pwd;
        if (m_userNameList == null || m_userNameList.Count == 0)          // 显示登录
        {
            LoginAccount.gameObject.SetActive(true);
            ShowLogin();
        }
        else       // 显示登录成功
        {
            AutoLotin.gameObject.SetActive(true);
            ShowLoginSuccess();
            // The auto-login request blocks the frame until the reply arrives or the 10000 ms
            // timeout expires.
            if (!string.IsNullOrEmpty(pwd))
            {
                HttpServerListTect(name, pwd);
            }
        }
    }

    /// <summary>
    /// Logs in with the given credentials and loads the server list. Both values are
    /// percent-escaped into the query; for example, an account "a b" becomes "a%20b". On success it
    /// stores the area list, the recent area and the player id; on a known error flag it returns to
    /// the login view.
    /// </summary>
    public void HttpServerListTect(string account, string password)
    {
        gameGlobal.g_LoadingPage.show();
        string url = string.Empty;
        // A non-empty configured version selects the loginVersion endpoint and appends that
        // version (unescaped) to the query; otherwise the plain login endpoint is used.
        if (fileMgr.GetInstance().config.version != string.Empty)
        {
            url = "http://" + fileMgr.GetInstance().config.userServerIP + ":" + fileMgr.GetInstance().config.userServerPort + "/" + "LoginServer/webservice/game/loginVersion?username=" + Uri.EscapeDataString(account) + "&password=" + Uri.EscapeDataString(password) + "&version=" + fileMgr.GetInstance().config.version;
        }
        else
        {
            url = "http://" + fileMgr.GetInstance().config.userServerIP + ":" + fileMgr.GetInstance().config.userServerPort + "/" + "LoginServer/webservice/game/login?username=" + Uri.EscapeDataString(account) + "&password=" + Uri.EscapeDataString(password);
        }
        GameDataCenter.GetInstance().userName = account;
        GameDataCenter.GetInstance().password = password;
        // Only the part before '?' is logged, so the credentials in the query are not written out;
        // both URLs always contain '?', so `IndexOf` cannot return -1 here.
        Debug.Log(url.Substring(0, url.IndexOf('?')));
        string serString = CreateServerGetHttpResponse(url, 10000, null);

        // The retry callback re-shows the loading page and calls this method again with the same
        // credentials, so each press of the tip button makes one more attempt.
        TipOneButtom.Callback callback = delegate
        {
            gameGlobal.g_LoadingPage.show();
            HttpServerListTect(account, password);
        };

        // A null body (any network failure) or this exact placeholder page counts as no reply: the
        // loading page is hidden and the retry tip is offered.
        if (serString == null || serString == "  <html></html>")
        {
            gameGlobal.g_LoadingPage.hide();
            gameGlobal.g_tipOneButtom.Show(string.Empty, gameGlobal.GetStr(317), callback);
            return;
        }
        Dictionary<string, object> jsonNode = (Dictionary<string, object>)AppUtility.Json.Deserialize(serString);
        int loginflag = (int)jsonNode["flag"];
        gameGlobal.g_LoadingPage.hide();
        // Only three error flags show a tip and fall back to the login view; any other non-OK flag
        // returns silently and leaves the current view as it is.
        if (loginflag != (int)LOGIN_FLAG.LOGIN_FLAG_OK)
        {
            switch (loginflag)
            {
                case (int)LOGIN_FLAG.LOGIN_FLAG_USERNAME_ERROR:
                    gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(223));
                    AutoLotin.gameObject.SetActive(false);
                    ShowLogin();
                    break;
                case (int)LOGIN_FLAG.LOGIN_FLAG_PASSWORD_ERROR:
                    gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(224));
                    AutoLotin.gameObject.SetActive(false);
                    ShowLogin();
                    break;
                case (int)LOGIN_FLAG.LOGIN_FLAG_OFF_LINE:
                    gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(225));
                    AutoLotin.gameObject.SetActive(false);
                    ShowLogin();
                    break;
            }
            return;
        }

        List<object> serLi = jsonNode["areaList"] as List<object>;
        // The list is cleared before it is refilled, so repeated logins do not duplicate servers;
        // every entry of "areaList" must be a JSON object.
        GameDataCenter.GetInstance().ServerListData.serverList.Clear();
        for (int i = 0; i < serLi.Count; i++)
        {
            ServerDto ser = new ServerDto((Dictionary<string, object>)serLi[i]);
            GameDataCenter.GetInstance().ServerListData.serverList.Add(ser);
        }

        // "recentlyArea" is optional. When it is present, its socket and chat endpoints become the
        // connection targets in `main`, and its id becomes `ServerID`. A non-numeric `charPort`
        // makes `int.Parse` throw.
        if (jsonNode.ContainsKey("recentlyArea"))
        {
            object obj = jsonNode["recentlyArea"];
            GameDataCenter.GetInstance().ServerListData.serverDto = new ServerDto((Dictionary<string, object>)obj);
            main.stringToEditSeverIP = GameDataCenter.GetInstance().ServerListData.serverDto.socketIp;
            main.Gameport = GameDataCenter.GetInstance().ServerListData.serverDto.socketPort;
            main.chatSeverIP = GameDataCenter.GetInstance().ServerListData.serverDto.charIp;
            main.chatPort = int.Parse(GameDataCenter.GetInstance().ServerListData.serverDto.charPort);
            GameDataCenter.GetInstance().ServerListData.ServerID = GameDataCenter.GetInstance().ServerListData.serverDto.id;
        }


        // The player id must be a JSON string; it is kept for the updateArea request sent by
        // `HttpTect(int)` when entering a non-default area.
        string playId = (string)jsonNode["id"];
        GameDataCenter.GetInstance().ServerListData.playId = playId;
        MonoBehaviour.print(serString);
        UILabel u = LoginSuccess.FindChild("History/Account").GetComponent<UILabel>();
        // `serverDto` is only overwritten above, never cleared, so a recent server from an earlier
        // login also counts; with none at all, the player is sent back to the login view.
        if (GameDataCenter.GetInstance().ServerListData.serverDto != null)
        {
            u.text = account;
            UILabel s = LoginSuccess.FindChild("AccountInfo/Server").GetComponent<UILabel>();
            if (GameDataCenter.GetInstance().ServerListData.serverDto != null)
            {
                // The leading hex tag is NGUI colour markup that tints the server name green.
                s.text = "[00ff00]" + GameDataCenter.GetInstance().ServerListData.serverDto.name;
            }
        }
        else
        {
            AutoLotin.gameObject.SetActive(false);
            ShowLogin();
        }
    }

    /// <summary>
    /// Sends a GET and returns the whole body as text, or null if creating, sending or reading
    /// fails, because the catch swallows every exception. Only an empty or null URL throws, and
    /// that check runs before the try.
    /// </summary>
    public static string CreateServerGetHttpResponse(string url, int timeout, string userAgent)
    {
        HttpWebRequest request = null;
        HttpWebResponse response = null;
        StreamReader reader = null;
        Stream responseStream = null;
        string responseValue = null;
        if (string.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException("url");
        }
        try
        {
            request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            // This fixed user-agent string is used unless the caller passes a non-empty one.
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            // A timeout of 0 keeps `HttpWebRequest`'s default; any other value is in milliseconds.
            if (timeout != 0)
            {
                request.Timeout = timeout;
            }
            response = request.GetResponse() as HttpWebResponse;
            responseStream = response.GetResponseStream();
            reader = new StreamReader(responseStream);
            responseValue = reader.ReadToEnd();
        }
        catch
        {
        }
        finally
        {
            // Each resource is closed only if it was created, so a failure part-way still releases
            // what exists; a full garbage collection runs after every call.
            if (response != null)
            {
                response.Close();
            }
            if (responseStream != null)
            {
                responseStream.Close();
            }
            if (reader != null)
            {
                reader.Close();
            }
            if (request != null)
            {
                request.Abort();
            }
            System.GC.Collect();
        }
        return responseValue;
    }
    #endregion


    #region  UnityFunction
    #region Login

    /// <summary>
    /// 初始化登录页面
    /// </summary>
    private void InitLogin()
    {
        // Both buttons share `LoginClick`, which tells them apart by GameObject name, so renaming
        // these children breaks the dispatch.
        UIEventListener.Get(LoginAccount.FindChild("EnterBtn").gameObject).onClick += LoginClick;
        UIEventListener.Get(LoginAccount.FindChild("RegisterBtn").gameObject).onClick += LoginClick;
    }

    public void ShowLogin()
    {
        LoginSuccess.gameObject.SetActive(false);
        LoginAccount.gameObject.SetActive(true);

    }


    private void LoginClick(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
        // The labels are only used to check that both fields are non-empty; the password actually
        // sent is the `UIInput` value. If either field is empty, the click does nothing and shows
        // no tip.
        if (go.name.Equals("EnterBtn"))
        {

            UILabel a = LoginAccount.FindChild("AccountInput/Label").GetComponent<UILabel>();
            UILabel b = LoginAccount.FindChild("PasswordInput/Label").GetComponent<UILabel>();
            UIInput c = LoginAccount.Find("PasswordInput").GetComponent("UIInput") as UIInput;
            if (a.text != string.Empty && b.text != string.Empty)
            {
                UserLoginData userData = new UserLoginData();
                userData.userName = a.text;
                userData.password = c.value;
                gameGlobal.g_LoginUI.userName = userData.userName;
                gameGlobal.g_LoginUI.passWord = userData.password;
                // The credentials are stored on `g_LoginUI` and in `GameDataCenter` as well,
                // because `EnterGame` later reads them from `GameDataCenter`.
                main.HttpTect(userData.userName, userData.password);
                GameDataCenter.GetInstance().userName = userData.userName;
                GameDataCenter.GetInstance().password = userData.password;
            }
        }
        if (go.name.Equals("RegisterBtn"))
        {
            LoginAccount.gameObject.SetActive(false);
            ShowRegister();
        }
    }

    public void onSelectionChange()
    {
        UILabel a = LoginAccount.transform.FindChild("AccountInput/Label").GetComponent<UILabel>();
        a.text = m_UIUserList.value;

        // Remembered passwords are keyed by user name plus "Pw"; for example, selecting "player1"
        // reads the key "player1Pw".
        if (PlayerPrefs.HasKey(m_UIUserList.value + "Pw"))   // 如果此用户名有记住密码
        {
            UIInput passEdit = LoginAccount.transform.FindChild("PasswordInput").GetComponent<UIInput>();
            passEdit.value = PlayerPrefs.GetString(m_UIUserList.value + "Pw");
        }
        else     // 如果此用户名没有记住密码
        {
            // Without a remembered password only the label text is cleared; the input's stored
            // value is not touched.
            UILabel passLabel = LoginAccount.transform.FindChild("PasswordInput/Label").GetComponent<UILabel>();
            passLabel.text = string.Empty;
        }
    }

    #endregion

    #region Register
    private void InitRegister()
    {
        // Both register-form buttons go to `RegiserClick`, which dispatches on the GameObject
        // name.
        UIEventListener.Get(RegisterBtn.FindChild("RegisterBtn").gameObject).onClick += RegiserClick;
        UIEventListener.Get(RegisterBtn.FindChild("Return").gameObject).onClick += RegiserClick;
    }

    public void ShowRegister()
    {

        RegisterBtn.gameObject.SetActive(true);
        UserName = RegisterBtn.FindChild("AccountInput").GetComponent<UIInput>();
        PassWord = RegisterBtn.FindChild("PasswordInput").GetComponent<UIInput>();
        UserNulltips = RegisterBtn.FindChild("tips1");
        PassNulltips = RegisterBtn.FindChild("tips2");
        UserValidateStringtips = RegisterBtn.FindChild("tips3");
        UserBehavetips = RegisterBtn.FindChild("tips4");
        PassValidateStringtips = RegisterBtn.FindChild("tips5");
        m_agreen = RegisterBtn.FindChild("Checkbox").GetComponent<UIToggle>();

    }

    private void RegiserClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("RegisterBtn"))
        {
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
            // The summary view opens only when `Register` returns 0.
            if (Register() == 0)
            {
                ShowLoginSuccess();
            }

        }
        else if (go.name.Equals("Return"))
        {
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
            RegisterBtn.gameObject.SetActive(false);
            ShowLogin();
        }
    }




    /// <summary>
    /// 注册
    /// </summary>
    /// <returns>注册是否成功</returns>
    public int Register()
    {
        // Runs the checks in a fixed order: agreement, user name shorter than 6, password shorter
        // than 6, user name longer than 15, password longer than 15, then `ValidateString` on
        // each. The first failure shows one tip and returns a code. For example, a 3-character
        // user name stops at the second check with the `USERNAME_ERROR` code. Lengths 6 to 15
        // inclusive pass.
        bool b = true;

        // The inline tips are reset before each attempt, so a tip shown by an earlier server reply
        // does not linger.
        UserNulltips.gameObject.SetActive(false);
        PassNulltips.gameObject.SetActive(false);
        UserValidateStringtips.gameObject.SetActive(false);
        PassValidateStringtips.gameObject.SetActive(false);
        UserBehavetips.gameObject.SetActive(false);
        if (!m_agreen.isChecked)
        {
            // With the agreement unticked, the dialog's callback only ticks the box; the player
            // has to press register again.
            gameGlobal.g_Show.ShowByID(1017, 1018, string.Empty, 1019, ToAngreen);
            return (int)AccID_LOGIN.AccID_REGISTER_REFUSED_TO_ANGREE_AGREEMENT;
        }
        else
                if (UserName.text.Length < 6)
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(430));
            b = false;
            return (int)AccID_LOGIN.AccID_REGISTER_USERNAME_ERROR;
        }
        else
                    if (PassWord.text.Length < 6)
        {


            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(431));
            b = false;
            return (int)AccID_LOGIN.AccID_REGISTER_USERNAME_ERROR;
        }
        else
                        if (UserName.text.Length > 15)
        {

            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(435));

            b = false;
            return (int)AccID_LOGIN.AccID_REGISTER_USERNAME_ERROR;
        }
        else
                            if (PassWord.text.Length > 15)
        {

            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(429));
            b = false;
            return (int)AccID_LOGIN.AccID_REGISTER_USERNAME_ERROR;
        }
        else
                                if (!LogInStringControl.ValidateString(UserName.text))
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(435));
            b = false;
            return (int)AccID_LOGIN.AccID_REGISTER_USERNAME_ERROR;
        }
        else
                                    if (!LogInStringControl.ValidateString(PassWord.text))
        {

            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(429));
            b = false;
            return (int)AccID_LOGIN.AccID_REGISTER_USERNAME_ERROR;
        }

        if (b)
        {
            // The request is synchronous, and `m_registerOk` is already decided when it returns.
            // It is true whenever any reply arrived, even one reporting an existing user name, and
            // only a missing reply yields the error code.
            HttpTect(UserName.text, PassWord.text);
            if (!m_registerOk)
            {
                return (int)AccID_LOGIN.AccID_REGISTER_USERNAME_ERROR;
            }
            return (int)AccID_LOGIN.AccID_REGISTER_SUCCESS;
        }
        else
        {
            return 0;
        }
    }

    private void ToAngreen()
    {
        m_agreen.isChecked = true;
    }

    /// <summary>
    /// Registers the account on the user server. A successful registration immediately logs in with
    /// the same credentials through `main.HttpTect`; each failure flag shows its own tip.
    /// </summary>
    public void HttpTect(string account, string password)
    {
        string url = "http://" + fileMgr.GetInstance().config.userServerIP + ":" + fileMgr.GetInstance().config.userServerPort + "/" + "LoginServer/webservice/game/register?username=" + Uri.EscapeDataString(account) + "&password=" + Uri.EscapeDataString(password);
        Debug.Log(url.Substring(0, url.IndexOf('?')));
        m_registerOk = false;
        HttpWebResponse response = null;
        string serString = null;
        try
        {
            // `CreateGetHttpResponse` throws on any network failure; the catch leaves `serString`
            // null, so the no-reply tip is shown and `m_registerOk` stays false.
            response = CreateGetHttpResponse(url, 10000, null);
            Stream responseStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(responseStream);
            serString = reader.ReadToEnd();
            reader.Close();
        }
        catch (Exception)
        {
        }
        finally
        {
            if (response != null)
            {
                response.Close();
            }
        }
        if (serString == null)
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(317));
            return;
        }
        m_registerOk = true;
        Dictionary<string, object> jsonNode = (Dictionary<string, object>)AppUtility.Json.Deserialize(serString);
        int loginflag = (int)jsonNode["flag"];
        // An existing user name returns here, before the other flag checks.
        if (loginflag == (int)LOGIN_FLAG.LOGIN_FLAG_USERNAME_EXIST)
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(427));
            Debug.Log("this ueser is exit");
            return;
        }
        if (loginflag == (int)LOGIN_FLAG.LOGIN_FLAG_USERNAME_ERROR)
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(430));
        }
        else if (loginflag == (int)LOGIN_FLAG.LOGIN_FLAG_PASSWORD_ERROR)
        {
            // A password error from the server is shown with the inline tip rather than a dialog.
            PassNulltips.gameObject.SetActive(true);
        }
        else if (loginflag == (int)LOGIN_FLAG.LOGIN_FLAG_SENSITIVE_WORD)
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(429));
        }
        else if (loginflag == (int)LOGIN_FLAG.LOGIN_FLAG_PASSWORD_TOO_SHIORT)
        {
            gameGlobal.g_tipOneButtom.ShowById(1023);
        }
        // Only the OK flag leads on to login; the error flags above just show their tip.
        if (loginflag == (int)LOGIN_FLAG.LOGIN_FLAG_OK)
        {
            gameGlobal.g_LoginUI.userName = account;
            gameGlobal.g_LoginUI.passWord = password;
            main.HttpTect(account, password);
        }
    }
    /// <summary>
    /// Unlike the other two request helpers, this one returns the open response and lets exceptions
    /// propagate; the caller must read the body and close the response.
    /// </summary>
    public static HttpWebResponse CreateGetHttpResponse(string url, int timeout, string userAgent)
    {
        if (string.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException("url");
        }
        HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
        request.Method = "GET";
        request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        if (!string.IsNullOrEmpty(userAgent))
        {
            request.UserAgent = userAgent;
        }
        if (timeout != 0)
        {
            request.Timeout = timeout;
        }
        return request.GetResponse() as HttpWebResponse;
    }
    #endregion

    #region LoginSuccess

    private void InitLoginSuccess()
    {
        // The change-account, change-server and enter buttons of the summary view each get their
        // own handler.
        UIEventListener.Get(LoginSuccess.FindChild("EnterBtn").gameObject).onClick += EnterGame;
        UIEventListener.Get(LoginSuccess.FindChild("AccountInfo/ServerChange").gameObject).onClick += ChangeServer;

        UIEventListener.Get(LoginSuccess.FindChild("ChangeAccount").gameObject).onClick += ChangeAccount;
    }

    public void ShowLoginSuccess()
    {
        AutoLotin.gameObject.SetActive(false);
        LoginSuccess.gameObject.SetActive(true);

        UILabel u = LoginSuccess.FindChild("History/Account").GetComponent<UILabel>();

        // 账号
        u.text = GameDataCenter.GetInstance().userName;
        UILabel s = LoginSuccess.FindChild("AccountInfo/Server").GetComponent<UILabel>();

        // With no chosen or recent server the label is blanked, so stale text from an earlier
        // account is not left behind.
        if (GameDataCenter.GetInstance().ServerListData.serverDto != null)
        {
            s.text = "[00ff00]" + GameDataCenter.GetInstance().ServerListData.serverDto.name;
        }
        else
        {
            s.text = string.Empty;
        }
    }

    /// <summary>
    /// 切换账户
    /// </summary>
    /// <param name="go"></param>
    private void ChangeAccount(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);

        // The name check keeps this handler from acting if it is ever attached to another button.
        if (go.name.Equals("ChangeAccount"))
        {
            LoginSuccess.gameObject.SetActive(false);
            ShowLogin();
        }
    }

    /// <summary>
    /// 切换服务器
    /// </summary>
    /// <param name="go"></param>
    private void ChangeServer(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);

        string pass = m_passWordList[0].Substring(0, m_passWordList[0].Length - 2);
        // The other four views are hidden before the server list opens, so only the list is
        // visible.
        gameGlobal.g_LoginUI.LoginSuccess.gameObject.SetActive(false);
        gameGlobal.g_LoginUI.LoginAccount.gameObject.SetActive(false);
        gameGlobal.g_LoginUI.RegisterBtn.gameObject.SetActive(false);
        gameGlobal.g_LoginUI.AutoLotin.gameObject.SetActive(false);
        ShowServerList();
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    public void EnterGame(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
        // Nothing is sent unless the game network can be initialised first.
        if (!main.InitNetWork())
        {
            return;
        }
        int areaId = GameDataCenter.GetInstance().ServerListData.ServerID;
        // The sentinel area id means no server has been chosen yet, either by the recent area or
        // by `ServerSelect`.
        if (areaId == (int)SERVERAREAID.NO_SELECTED_SERVER_AERA)
        {
            gameGlobal.g_tipOneButtom.Show("please select server");
            return;
        }
        // For any area other than the default, the choice is first reported to the user server;
        // this request blocks before the game login message is sent.
        if (areaId != (int)SERVERAREAID.SERVERAREA_DEFIUT_ID)      // 如果不是默认服务器IP
        {
            HttpTect(areaId);
        }

        UserLoginData user = new UserLoginData();
        user.userName = GameDataCenter.GetInstance().userName;
        user.password = GameDataCenter.GetInstance().password;
        // The login message carries the credentials last stored in `GameDataCenter`.
        main.SendNetMessage(LoginMessageRegister.COMMON_USER_LOGIN, user.structToDic());
    }

    /// <summary>
    /// Reports the selected area for the stored player id to the user server. The playId comes from
    /// the last successful `HttpServerListTect` call and is inserted unescaped.
    /// </summary>
    public void HttpTect(int areaId)
    {
        gameGlobal.g_LoadingPage.show();
        string playId = GameDataCenter.GetInstance().ServerListData.playId;
        string url = "http://" + fileMgr.GetInstance().config.userServerIP + ":" + fileMgr.GetInstance().config.userServerPort + "/" + "LoginServer/webservice/game/updateArea?id=" + playId + "&areaId=" + areaId;
        string serString = CreateLoginHttpResponse(url, 10000, null);
        gameGlobal.g_LoadingPage.hide();
        Debug.Log("send server: ");
    }

    /// <summary>
    /// Same GET-and-read flow as `CreateServerGetHttpResponse`, except that the empty-URL check
    /// sits inside the try. An empty URL is therefore caught and yields null instead of throwing.
    /// </summary>
    public static string CreateLoginHttpResponse(string url, int timeout, string userAgent)
    {
        HttpWebResponse response = null;
        HttpWebRequest request = null;
        Stream responseStream = null;
        StreamReader reader = null;
        string responseValue = null;
        try
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }
            request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            response = request.GetResponse() as HttpWebResponse;
            responseStream = response.GetResponseStream();
            reader = new StreamReader(responseStream);
            responseValue = reader.ReadToEnd();
        }
        catch
        {
        }
        finally
        {
            if (response != null)
            {
                response.Close();
            }
            if (responseStream != null)
            {
                responseStream.Close();
            }
            if (reader != null)
            {
                reader.Close();
            }
            if (request != null)
            {
                request.Abort();
            }
            System.GC.Collect();
        }
        return responseValue;
    }
    #endregion



    private void Update()
    {
        // The spinner turns 3 degrees per frame about z, so its speed follows the frame rate.
        if (loadIcon != null && loadIcon.enabled)
        {
            loadIcon.transform.Rotate(0, 0, -3);
        }
        // Escape closes the register form back to the login view when that form is open; otherwise
        // it asks for confirmation before quitting.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (NGUITools.GetActive(RegisterBtn.gameObject))
            {
                RegisterBtn.gameObject.SetActive(false);
                ShowLogin();
            }
            else
            {
                gameGlobal.g_Show.Show(string.Empty, gameGlobal.GetStr(221), delegate
                {
                    Application.Quit();
                });
            }
        }
    }

    #endregion



    #region AutoLogin

    public void ShowAtuoLogin()
    {
        AutoLotin.gameObject.SetActive(true);
        // Handlers are added with += on every call, so showing this view repeatedly stacks
        // duplicate `AutoClick` handlers; `AutoClick` acts only on "ChangeAccount".
        UIEventListener.Get(AutoLotin.FindChild("AccountInfo/ServerChange").gameObject).onClick += AutoClick;
        UIEventListener.Get(AutoLotin.FindChild("ChangeAccount").gameObject).onClick += AutoClick;
        UIEventListener.Get(AutoLotin.FindChild("EnterBtn").gameObject).onClick += AutoClick;

        UILabel s = AutoLotin.FindChild("AccountInfo/Server").GetComponent<UILabel>();
        UILabel u = AutoLotin.FindChild("AccountInfo/State").GetComponent<UILabel>();


        if (GameDataCenter.GetInstance().ServerListData.serverDto != null)
        {
            s.text = GameDataCenter.GetInstance().ServerListData.serverDto.name;
        }

        // Any non-null list, even an empty one, shows the current user name in the loading row.
        if (m_userNameList != null)
        {
            AutoLotin.FindChild("Loading/AccountLogin").GetComponent<UILabel>().text = GameDataCenter.GetInstance().userName;
        }
        else
        {
            AutoLotin.FindChild("Loading/AccountLogin").GetComponent<UILabel>().text = string.Empty;
        }

        loadIcon = AutoLotin.FindChild("Loading/loadIcon").gameObject.GetComponent<UISprite>();

        // A new `InvokeAction` component is added on every call and given 5 and
        // `ShowLoginSuccess`, so repeated calls leave several of them on `AutoLotin`.
        AutoLotin.gameObject.AddComponent<InvokeAction>().SetTime(5, ShowLoginSuccess);
    }

    private void AutoClick(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("ChangeAccount"))
        {
            AutoLotin.gameObject.SetActive(false);
            ShowLogin();
        }
    }
    #endregion




    #region ServerList

    /// <summary>
    /// Fills the server list by cloning a template row once per server. Each clone is named with
    /// its list index so that `ServerSelect` can parse the index back. The template is then hidden
    /// and the grid repositioned. Clones are not removed between calls.
    /// </summary>
    public void ShowServerList()
    {
        ServerList.gameObject.SetActive(true);
        Transform grid = ServerList.FindChild("ServerlistPanel/Grid/AccountInfo");

        List<ServerDto> serList = GameDataCenter.GetInstance().ServerListData.serverList;

        for (int i = 0; i < serList.Count; i++)                        // 复制数据项
        {
            GameObject ser = UnityEngine.Object.Instantiate(grid.gameObject) as GameObject;
            ser.transform.parent = grid.parent;
            ser.transform.localScale = grid.localScale;
            ser.transform.localPosition = grid.localPosition;

            ser.transform.FindChild("Server").GetComponent<UILabel>().text = "[00ff00]" + serList[i].name;
            // Any server whose status is not the fluent state gets a grey status label and a
            // disabled collider, so it cannot be clicked.
            if (serList[i].status != (int)SERVERSTATEID.FLUENCY_STATE)
            {
                ser.transform.FindChild("State").GetComponent<UILabel>().color = Color.grey;

                ser.transform.GetComponent<BoxCollider>().enabled = false;
            }

            ser.name = i.ToString();
            UIEventListener.Get(ser).onClick += ServerSelect;
        }

        grid.gameObject.SetActive(false);
        grid.parent.GetComponent<UIGrid>().repositionNow = true;
        ServerDto serDto = null;
        if (GameDataCenter.GetInstance().ServerListData.serverDto != null)
        {
            serDto = GameDataCenter.GetInstance().ServerListData.serverDto;
        }

        // Without a recent server the "Recently" row is left untouched and the method returns.
        if (serDto != null)
        {
            ServerList.FindChild("Recently/AccountInfo/Server").GetComponent<UILabel>().text = "[00ff00]" + serDto.name;
        }
        else
        {
            return;
        }
        // The recent server is matched by id; for example, if it equals entry 2, the State child
        // is renamed "2" and wired to `ServerSelect`.
        for (int i = 0; i < GameDataCenter.GetInstance().ServerListData.serverList.Count; i++)
        {
            if (GameDataCenter.GetInstance().ServerListData.serverList[i].id == serDto.id)
            {
                Transform state = ServerList.FindChild("Recently/AccountInfo/State");
                // Once renamed, this child is no longer found by the "State" path, so later calls
                // skip wiring it again.
                if (state != null)
                {
                    state.name = i.ToString();
                    UIEventListener.Get(state.gameObject).onClick += ServerSelect;
                }
            }
        }
    }

    /// <summary>
    /// Selects the server whose list index is the clicked object's name. It copies that server's
    /// socket and chat endpoints into `main` and sets it as `ServerID` and `serverDto`, then
    /// returns to the summary view. A non-numeric chat port makes `int.Parse` throw.
    /// </summary>
    private void ServerSelect(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        int inex = int.Parse(go.name);
        main.stringToEditSeverIP = GameDataCenter.GetInstance().ServerListData.serverList[inex].socketIp;
        main.Gameport = GameDataCenter.GetInstance().ServerListData.serverList[inex].socketPort;
        main.chatSeverIP = GameDataCenter.GetInstance().ServerListData.serverList[inex].charIp;
        main.chatPort = int.Parse(GameDataCenter.GetInstance().ServerListData.serverList[inex].charPort);
        GameDataCenter.GetInstance().ServerListData.ServerID = GameDataCenter.GetInstance().ServerListData.serverList[inex].id;
        GameDataCenter.GetInstance().ServerListData.serverDto = GameDataCenter.GetInstance().ServerListData.serverList[inex];
        ServerList.gameObject.SetActive(false);
        ShowLoginSuccess();
    }
    #endregion
}
