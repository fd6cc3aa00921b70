/*
 * Shows a server-selection panel. On show it copies the server list, last-used server, player id
 * and server id from the shared GameDataCenter, fills one child widget of "Serverlist" per server
 * and hides leftover widgets. Choosing an entry, or preloading the last server, writes that
 * server's game and chat addresses into static fields on main and records ServerID. Entering the
 * game needs main.InitNetWork to succeed and ServerID other than -1. A coroutine then runs an HTTP
 * GET reporting the chosen area on a thread-pool thread while a loading page shows, and sends the
 * login message only after it finishes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MGResouce;
using NetWork;
using GameMessgeHandle;
using GameLogical;
using System.IO;
using System.Net;

public class ServerListPanel : UIBass {

    /// <summary>
    /// Index i matches the i-th child of "Serverlist", whose name show sets to i so ServerSelect
    /// can map a click back to its entry.
    /// </summary>
    public List<ServerDto> serverList = new List<ServerDto> ();
    /// <summary>
    /// Server used last; null means none, and the summary item's status widgets are hidden until a
    /// pick.
    /// </summary>
    public ServerDto serverDto;
    public string playId;
    /// <summary>
    /// -1 means no server chosen, and EnterGame stops with a tip in that case.
    /// </summary>
    int ServerID; 
    public int OnlineNum ;
    
    public override void LoadObject()
    {
        gameObject.SetActive(false);
        base.LoadObject();
        show();
    }

    public override void hide()
    {
        base.hide();
        // After hiding, the bundle named for this panel is unloaded through BundleMgr.
        BundleMgr.Instance.UnloadBundle("ServerListPanel", "ServerListPanel");
    }


    public void Init()
    {
        // Runs on every show, so a ServerID picked earlier is replaced by the stored value.
        serverList = AppUtility.Singleton<GameDataCenter>.GetInstance().ServerListData.serverList;
        serverDto = AppUtility.Singleton<GameDataCenter>.GetInstance().ServerListData.serverDto;
        playId = AppUtility.Singleton<GameDataCenter>.GetInstance().ServerListData.playId;
        ServerID = AppUtility.Singleton<GameDataCenter>.GetInstance().ServerListData.ServerID;
    }
    public override void show()
    {
        base.show();
        Init();
        //显示所有可选的服务器
        Transform serverPanl = this.transform.FindChild("Serverlist");

        // Iterates widgets, not servers: with 5 widgets and 3 servers, children 0–2 get data and
        // 3–4 are deactivated, and servers beyond the widget count are never shown.
        for (int i = 0; i < serverPanl.GetChildCount(); i++)
        {
            if (i < serverList.Count)
            {
                serverPanl.GetChild(i).FindChild("name").GetComponent<UILabel>().text = serverList[i].name;
                // Any status other than 1 greys the state label and disables the collider so the
                // entry cannot be clicked, though it still gets the handler below.
                if (serverList[i].status != 1)
                {
                    serverPanl.GetChild(i).FindChild("state").GetComponent<UILabel>().color = Color.grey;
                    serverPanl.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                }
                serverPanl.GetChild(i).name = i.ToString();
                UIEventListener.Get(serverPanl.GetChild(i).gameObject).onClick += ServerSelect;
            }
            else
            {
                serverPanl.GetChild(i).gameObject.SetActive(false);
            }
        }


        //上次所登录的服务器
        if (serverDto != null)
        {
            // Fills main's addresses just as ServerSelect would, so EnterGame works without a
            // click; int.Parse throws if charPort is not an integer.
            ServerID = serverDto.id;
            main.stringToEditSeverIP = serverDto.socketIp;
            main.Gameport = serverDto.socketPort;

            main.chatSeverIP = serverDto.charIp;
            main.chatPort = int.Parse(serverDto.charPort);

            //设置服务器信息
            Transform serverItem = this.transform.FindChild("operate/ServerItem");
            serverItem.FindChild("name").GetComponent<UILabel>().text = serverDto.name;
            for (int i = 0; i < serverPanl.childCount; i++)
            {
                if (i < serverList.Count)
                {
                    if (serverList[i].status == 1)
                    {
                        // Matched by displayed name rather than id, and only among servers with
                        // status 1.
                        if (serverPanl.GetChild(i).FindChild("name").GetComponent<UILabel>().text.Equals(serverDto.name))
                        {
                            serverPanl.GetChild(i).GetComponent<UIToggle>().startsChecked = true;
                        }
                    }

                }
            }

        }
        else
        {
            // With no last server the status parts stay hidden until ServerSelect turns them back
            // on.
            Transform serverItem = this.transform.FindChild("operate/ServerItem");
            serverItem.FindChild("serverstatue").gameObject.SetActive(false);
            serverItem.FindChild("Sprite (UI_fuwuqi_007)").gameObject.SetActive(false);
            serverItem.FindChild("state").gameObject.SetActive(false);
        }

        //操作按钮
        UIEventListener.Get(this.transform.FindChild("operate/EnterBtn").gameObject).onClick += EnterGame;
        UIEventListener.Get(this.transform.FindChild("operate/Back").gameObject).onClick += Back;
    }

    void ServerSelect(GameObject go)
    {
        // go.name holds the index set in show, e.g. a click on the child named "2" reads
        // serverList[2].
        int selectIndex =  int.Parse(go.name);
        main.stringToEditSeverIP = serverList[selectIndex].socketIp;
        main.Gameport = serverList[selectIndex].socketPort;

        main.chatSeverIP = serverList[selectIndex].charIp;
        main.chatPort = int.Parse(serverList[selectIndex].charPort);
        ServerID = serverList[selectIndex].id;

        Transform serverItem = this.transform.FindChild("operate/ServerItem");
        serverItem.FindChild("name").GetComponent<UILabel>().text = serverList[selectIndex].name;
        serverItem.FindChild("serverstatue").gameObject.SetActive(true);
        serverItem.FindChild("Sprite (UI_fuwuqi_007)").gameObject.SetActive(true);
        serverItem.FindChild("state").gameObject.SetActive(true);
    }



    void Back(GameObject go)
    {
        gameGlobal.g_LoginUI.show();
    }

    public void EnterGame(GameObject go)
    {

        if (!main.InitNetWork())
        {
            return;

        }

        //未选择服务器
        if(ServerID == -1)
        {
            gameGlobal.g_tipOneButtom.Show("please select server");
            return;
        }

        // The login message is sent only from the coroutine's callback, after the area request has
        // returned.
        StartCoroutine(HttpTectRoutine(ServerID, () =>
        {
            UserLoginData userLogin = new UserLoginData();
            userLogin.userName = AppUtility.Singleton<GameDataCenter>.GetInstance().userName;
            userLogin.password = AppUtility.Singleton<GameDataCenter>.GetInstance().password;
            main.SendNetMessage(LoginMessageRegister.COMMON_USER_LOGIN, userLogin.structToDic());
        }));
    }



    public  void HttpTect(int areaId)
    {
        // Same area request as EnterGame, with no follow-up action.
        StartCoroutine(HttpTectRoutine(areaId, null));
    }

    private IEnumerator HttpTectRoutine(int areaId, Action onDone)
    {
        gameGlobal.g_LoadingPage.show();
        // Host and port come from the config; the query carries id=playId and areaId.
        string url = "http://" + common.fileMgr.GetInstance().config.userServerIP + ":" + common.fileMgr.GetInstance().config.userServerPort + "/LoginServer/webservice/game/updateArea"
         + "?id=" + playId + "&areaId=" + areaId;
        // Stored in GameDataCenter before the request is made, whatever its outcome.
        AppUtility.Singleton<GameDataCenter>.GetInstance().areaId = areaId;
        bool done = false;
        // The blocking GET runs off the main thread, and the loop below checks done once per frame
        // so rendering continues while waiting.
        System.Threading.ThreadPool.QueueUserWorkItem(s =>
        {
            string retString = CreateGetHttpResponse(url, 10000, null);
            done = true;
        });
        while (!done)
            yield return null;

        // Reached whether the request succeeded or not, since CreateGetHttpResponse catches every
        // exception.
        gameGlobal.g_LoadingPage.hide();
        Debug.Log("send server: ");
        if (onDone != null)
            onDone();
    }

    /// <summary>
    /// 创建GET方式的HTTP请求  
    /// </summary>  
    /// <param name="url">请求的URL</param>  
    /// <param name="timeout">请求的超时时间</param>  
    /// <param name="userAgent">请求的客户端浏览器信息，可以为空</param>  
    /// <returns></returns>  
    public static string CreateGetHttpResponse(string url, int timeout, string userAgent)
    {
        HttpWebResponse response = null;
        HttpWebRequest request = null;
        Stream myResponseStream = null;
        StreamReader myStreamReader = null;

        string retString = null;

        try
        {

            // The thrown exception is caught below, so an empty URL yields null.
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }
            request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
            // A caller-supplied user agent replaces the default one set above.
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }

            response = request.GetResponse() as HttpWebResponse;
            //从响应消息中读取响应字符串信息  
            myResponseStream = response.GetResponseStream();
            myStreamReader = new StreamReader(myResponseStream);
            retString = myStreamReader.ReadToEnd();
        }
        catch {
        }
        finally
        {
            // Each object that was created is closed whether the request succeeded or failed, then
            // the request is aborted and a garbage collection is forced.
            if (response != null)
                response.Close();
            if (myResponseStream != null)
                myResponseStream.Close();
            if (myStreamReader != null)
                myStreamReader.Close();

            if (request != null)
                request.Abort();

            System.GC.Collect();
        }
        // Null when the URL was empty or any step failed; otherwise the whole response body.
        return retString;
    }


    public void Update()
    {

        // Escape opens a confirmation dialog with text from GetStr(222); only confirming hides
        // this panel and shows the login UI.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            gameGlobal.g_Show.Show(string.Empty, gameGlobal.GetStr(222), () => { 
                this.hide();
            gameGlobal.g_LoginUI.show();
            });
            
        }
    }


}
