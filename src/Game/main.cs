/*
 * Keeps one static connection to the game server and pumps it from Update each frame. Update first
 * waits up to WAIT_RETURN_TIME milliseconds for replies still outstanding, then passes every
 * queued message to MessgeHandle.HandleMessage by command, error code and data. InitNetWork opens
 * the connection and falls back to the configured addresses when no server was chosen;
 * SendNetMessage and SendNoReturnNetMessage go through Send, and CloseNetWork drops the client.
 * The static client and the waiting flag are shared by all of these. A successful send that
 * expects a reply shows a loading page, which Update hides once the client stops waiting. A lost
 * connection closes the client and shows the connectLost tip.
 */
using System.Collections.Generic;
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using common;
using NetWork.NetFrame;

/// <summary>
/// 网络主控（挂在开始场景上）：账号登录、连接游戏服务器、收发消息，每帧把服务器的消息交给注册的处理函数
/// </summary>
public class main : MonoBehaviour
{
    /// <summary>
    /// 游戏服务器地址和端口（选服时由服务器列表设置）
    /// </summary>
    public static string stringToEditSeverIP = string.Empty;
    /// <summary>
    /// Taken from the config by InitNetWork only while stringToEditSeverIP is empty, so a server
    /// address that is already set keeps whatever port is stored here.
    /// </summary>
    public static int Gameport;

    /// <summary>
    /// 聊天服务器地址和端口（选服时由服务器列表设置）
    /// </summary>
    public static string chatSeverIP = string.Empty;
    /// <summary>
    /// Filled from the config by InitNetWork only while chatSeverIP is empty.
    /// </summary>
    public static int chatPort;

    /// <summary>
    /// 网络断开时的提示
    /// </summary>
    public static string connectLost = "网络连接已断开，请重新登录";

    /// <summary>
    /// 等待服务器返回的最长时间（毫秒），超过后不再等
    /// </summary>
    public const int WAIT_RETURN_TIME = 5000;

    /// <summary>
    /// Null whenever there is no connection. CloseNetWork resets it, and InitNetWork assigns it
    /// only after Connect succeeds, so every use checks for null first.
    /// </summary>
    private static NetClient m_client = null;

    // 发出了要等返回的消息，正在显示等待界面
    private static bool m_isWaitReturn = false;

    // 服务器时间走时的毫秒余数
    private static double m_timeRemain = 0;

    /// <summary>
    /// Registers the handlers before any message can be received; InitNetWork registers them again
    /// before it connects.
    /// </summary>
    void Awake()
    {
        MessgeHandle.RegisterAllMessage();
    }

    void Update()
    {
        // Server time advances whenever login data exists, even when there is no client.
        UpdateServerTime();

        if (m_client == null)
        {
            return;
        }

        //先等上一帧及以前发出的消息的返回，再处理收到的消息
        m_client.WaitReturn(WAIT_RETURN_TIME);

        NetMessage msg;
        // m_client is checked again for every message, because a handler that ends up in
        // CloseNetWork sets it to null, and the loop must then stop.
        while (m_client != null && m_client.TryGetMessage(out msg))
        {
            // Once the client has no replies outstanding, the loading page is hidden before the
            // message is handled.
            if (m_isWaitReturn && !m_client.IsWaiting)
            {
                m_isWaitReturn = false;
                if (gameGlobal.gLoadingPage != null)
                {
                    gameGlobal.gLoadingPage.hide();
                }
            }
            MessgeHandle.HandleMessage(msg.cmd, msg.errorCode, msg.data);
        }

        // Covers frames where the client stopped waiting but no message was received, so the
        // loading page still gets hidden.
        if (m_client != null && m_isWaitReturn && !m_client.IsWaiting)
        {
            m_isWaitReturn = false;
            if (gameGlobal.gLoadingPage != null)
            {
                gameGlobal.gLoadingPage.hide();
            }
        }

        // Checked last, so any messages already received this frame are still handled before the
        // connection is dropped.
        if (m_client != null && m_client.IsLost)
        {
            OnConnectLost();
        }
    }

    void OnDestroy()
    {
        CloseNetWork();
    }

    /// <summary>
    /// 服务器时间随游戏时间走（倒计时界面用它计算剩余时间）
    /// </summary>
    static void UpdateServerTime()
    {
        UserLoginDataRev loginData = GameDataCenter.GetInstance().userLoginData;
        // Without login data the time is not advanced and no remainder is collected.
        if (loginData == null)
        {
            return;
        }
        // Fractions of a millisecond are carried from frame to frame. For example, a frame of 16.7
        // ms adds 16 and keeps 0.7; the next frame of 16.7 ms makes 17.4, which adds 17 and keeps
        // 0.4.
        m_timeRemain += Time.deltaTime * 1000.0;
        long add = (long)m_timeRemain;
        m_timeRemain -= add;
        loginData.time += add;
    }

    /// <summary>
    /// 连接选择的游戏服务器；已连上同一个服务器时直接返回 true，连接失败时提示并返回 false
    /// </summary>
    public static bool InitNetWork()
    {
        MessgeHandle.RegisterAllMessage();

        //还没有选服务器时用配置里的默认服务器
        if (string.IsNullOrEmpty(stringToEditSeverIP))
        {
            stringToEditSeverIP = fileMgr.GetInstance().config.gameServerIP;
            Gameport = fileMgr.GetInstance().config.gameServerPort;
        }
        if (string.IsNullOrEmpty(chatSeverIP))
        {
            chatSeverIP = fileMgr.GetInstance().config.chatServerIP;
            chatPort = fileMgr.GetInstance().config.chatServerPort;
        }

        // An open connection to the same host and port is reused. Any other client is closed
        // before a new one is made.
        if (m_client != null && m_client.IsConnected && m_client.Host == stringToEditSeverIP && m_client.Port == Gameport)
        {
            return true;
        }
        CloseNetWork();

        // Both the chosen address and the configured address are empty.
        if (string.IsNullOrEmpty(stringToEditSeverIP))
        {
            Debug.LogError("game server ip is empty");
            gameGlobal.g_tipOneButtom.Show(connectLost);
            return false;
        }

        NetClient client = new NetClient();
        // On failure m_client stays null, because CloseNetWork has already cleared it.
        if (!client.Connect(stringToEditSeverIP, Gameport))
        {
            gameGlobal.g_tipOneButtom.Show(connectLost);
            return false;
        }
        m_client = client;
        return true;
    }

    /// <summary>
    /// 断开游戏服务器
    /// </summary>
    public static void CloseNetWork()
    {
        if (m_client != null)
        {
            m_client.Close();
            m_client = null;
        }
        // The flag is reset so that the next client does not start out waiting.
        m_isWaitReturn = false;
    }

    /// <summary>
    /// 发消息给游戏服务器，显示等待界面直到服务器返回
    /// </summary>
    public static void SendNetMessage(string cmd, Dictionary<string, object> data = null)
    {
        // The loading page is shown only when Send returned true; an unconnected send shows
        // nothing and only logs a warning.
        if (Send(cmd, data))
        {
            m_isWaitReturn = true;
            gameGlobal.g_LoadingPage.show();
        }
    }

    /// <summary>
    /// 发消息给游戏服务器，不显示等待界面（服务器的返回照样会交给处理函数）
    /// </summary>
    public static void SendNoReturnNetMessage(string cmd, Dictionary<string, object> data)
    {
        Send(cmd, data);
    }

    static bool Send(string cmd, Dictionary<string, object> data)
    {
        if (m_client == null || !m_client.IsConnected)
        {
            Debug.LogWarning("network is not connected, message not sent: " + cmd);
            return false;
        }
        Debug.Log("send message: " + cmd);
        // Returns NetClient.Send's own result, which decides whether the caller shows the loading
        // page.
        return m_client.Send(cmd, data, true);
    }

    /// <summary>
    /// 与游戏服务器的连接断开
    /// </summary>
    static void OnConnectLost()
    {
        // Host and port are logged before CloseNetWork, which sets m_client to null.
        Debug.LogError("connect lost: " + m_client.Host + ":" + m_client.Port);
        CloseNetWork();
        if (gameGlobal.gLoadingPage != null)
        {
            gameGlobal.gLoadingPage.hide();
        }
        gameGlobal.g_tipOneButtom.Show(connectLost);
    }

    /// <summary>
    /// 登录服务器验证账号并取服务器列表；成功时记住账号，显示登录成功（选服、进入游戏）界面
    /// </summary>
    public static void HttpTect(string account, string password)
    {
        GameDataCenter.GetInstance().userName = account;
        GameDataCenter.GetInstance().password = password;
        // playId is cleared first, so the check after HttpServerListTect sees only an id that was
        // set during this call.
        GameDataCenter.GetInstance().ServerListData.playId = null;

        LoginPanel loginUI = gameGlobal.g_LoginUI;
        loginUI.gameObject.SetActive(true);
        loginUI.LoginAccount.gameObject.SetActive(false);
        loginUI.RegisterBtn.gameObject.SetActive(false);
        loginUI.ServerList.gameObject.SetActive(false);
        loginUI.ShowLoginSuccess();
        loginUI.HttpServerListTect(account, password);

        //登录服务器返回了账号id，登录成功：记住账号，刷新账号下拉列表
        if (!string.IsNullOrEmpty(GameDataCenter.GetInstance().ServerListData.playId))
        {
            // The account lists are cleared before LoadUserData so that they are refilled from the
            // data just saved.
            LogInStringControl.SaveUserData();
            loginUI.m_userNameList.Clear();
            loginUI.m_passWordList.Clear();
            LogInStringControl.LoadUserData();
        }
    }

    /// <summary>
    /// 平台账号注销：断开游戏服务器，回到登录入口
    /// </summary>
    public static void ReChangeAccount()
    {
        // The connection is closed before the pages are hidden; each page is hidden only if it
        // exists, and then the login panel is shown.
        CloseNetWork();
        if (gameGlobal.g_curPage != null)
        {
            gameGlobal.g_curPage.hide();
        }
        if (gameGlobal.g_mainUI != null)
        {
            gameGlobal.g_mainUI.hide();
        }
        if (gameGlobal.g_SelectPlayerUI != null)
        {
            gameGlobal.g_SelectPlayerUI.hide();
        }
        if (gameGlobal.g_CreatePlayerUI != null)
        {
            gameGlobal.g_CreatePlayerUI.hide();
        }
        if (gameGlobal.gLoginUI != null)
        {
            gameGlobal.gLoginUI.hide();
        }
        gameGlobal.g_loginUIPanel.show();
    }
}
