/*
 * Turns a platform SDK session id into a game login over HTTP. SetUsrId stores the id in UserId,
 * builds a request URL from one of the static login addresses and passes it to SendSDKMessage,
 * which performs a blocking GET and returns the body text. The one-argument overload parses that
 * body as JSON and continues only when the state code allows it. The two-argument overload already
 * has the login id and just sends a request. Both end by calling main.HttpTect with the account id
 * and hiding the login panel if one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using AppUtility;
using SDKMGR;
using common;

namespace SDKMGR
{
    public class SDKNetHttp : MonoBehaviour
    {
        #region Attribute
        public static string IP = "203.0.113.10";
        public static string ShopUrl = "http://203.0.113.10/LoginServer/TestOrder";
        public static string Login = "http://" + IP + "/LoginServer/User?sid=";
        /// <summary>
        /// Request timeout in milliseconds for HttpWebRequest; a value of 0 leaves the framework
        /// default in place.
        /// </summary>
        private static int timeout = 5000;
        /// <summary>
        /// These URLs read the config's LoginIP when the class's static fields are initialised,
        /// before the first use of any static member. The config must be loaded by then, and a
        /// later change to LoginIP is not picked up.
        /// </summary>
        static string ppurl = "http://" + fileMgr.GetInstance().config.LoginIP + "/LoginServer/User?sid=";
        static string badidurl = "http://" + fileMgr.GetInstance().config.LoginIP + "/LoginServer/NdUser?SessionId=";
        static string tongburul = "http://" + fileMgr.GetInstance().config.LoginIP + "/LoginServer/TbUser?tokenKey=";
        static string i4rul = "http://" + fileMgr.GetInstance().config.LoginIP + "/LoginServer/I4User?token=";
        static string kuaiyongurl = "http://" + fileMgr.GetInstance().config.LoginIP + "/LoginServer/KyUser?tokenKey=";

        private static string UserId
        { set; get; }

        #endregion

        #region Function

        /// <summary>
        /// Performs a blocking GET to URL and returns the response body, or an empty string when
        /// URL or UserId is empty, so UserId must be set before calling. The loop repeats the
        /// request after a WebException or a status other than OK and leaves through break once a
        /// body has been read; other exceptions propagate to the caller.
        /// </summary>
        public static string SendSDKMessage(string URL)
        {
            string robj = string.Empty;
            HttpWebRequest webReq = null;
            HttpWebResponse webRes = null;
            StreamReader sr = null;
            Stream reStream = null;


            if (string.IsNullOrEmpty(URL) || string.IsNullOrEmpty(SDKNetHttp.UserId))
            {
                Debug.LogError("URL is null");
            }
            else
            {

                while (true)
                {
                    try
                    {
                        Debug.Log("sendmessage url=" + URL);
                        webReq = WebRequest.Create(URL) as HttpWebRequest;
                        if (null == webReq)
                        {
                            Debug.LogError("the request create faild!");
                        }
                        webReq.Method = "GET";
                        webReq.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
                        if (0 != timeout)
                            webReq.Timeout = timeout;


                        webRes = webReq.GetResponse() as HttpWebResponse;
                        if (webRes.StatusCode != HttpStatusCode.OK)
                        {
                            // continue still runs the finally block below, so this attempt's
                            // response is closed before the next request.
                            continue;
                        }
                        reStream = webRes.GetResponseStream();
                        sr = new StreamReader(reStream);
                        robj = sr.ReadToEnd();
                        Debug.Log(robj);
                        if (!robj.Equals(string.Empty))
                        {
                            if (null != webRes)
                                webRes.Close();
                            if (null != reStream)
                                reStream.Close();
                            if (null != sr)
                                sr.Close();
                            if (null != webReq)
                                webReq.Abort();
                        }
                        break;
                    }
                    catch (WebException e)
                    {
                        e.StackTrace.ToString();
                        Debug.LogError(e.Message);
                        continue;
                    }
                    finally
                    {
                        // Runs on every exit from the try, including continue and break, releasing
                        // the response, stream, reader and request of the current attempt.
                        if (null != webRes)
                            webRes.Close();
                        if (null != reStream)
                            reStream.Close();
                        if (null != sr)
                            sr.Close();
                        if (null != webReq)
                            webReq.Abort();
                    }
                }

            }
            Debug.Log("Message return" + robj);
            return robj;
        }

        /// <summary>
        /// accoutId first holds the raw response text and, on state code 1, data.accountId. Code 11
        /// resets the code and calls this method again with the same id, which sends a fresh
        /// request; any other code is logged and the method returns without logging in.
        /// </summary>
        public static void SetUsrId(string id)
        {
            UserId = id;
            Debug.Log("Login=" + ppurl);

            Debug.Log("UserId=" + UserId);
            accoutId = SendSDKMessage(ppurl + UserId);

            SDKNetType.PPSDK_Login ppLogin = new SDKNetType.PPSDK_Login((Dictionary<string, object>)Json.Deserialize(accoutId));

            if (ppLogin.state.code == 11)
            {
                ppLogin.state.code = 0;
                SetUsrId(id);
                return;
            }
            else if (ppLogin.state.code == 1)
            {
                accoutId = ppLogin.data.accountId;
            }
            else
            {
                Debug.LogError("login state code=" + ppLogin.state.code);
                return;
            }
            Debug.Log("accoutId=" + accoutId);

            main.HttpTect(accoutId, accoutId);
            if (gameGlobal.g_loginUIPanel != null)
            {
                Debug.Log("close loginUIPanel");
                gameGlobal.g_loginUIPanel.hide();
            }
        }

        /// <summary>
        /// Skips the state check: loginId is used as the account id as it is, and the response to
        /// the badidurl request is not read.
        /// </summary>
        public static void SetUsrId(string id, string loginId)
        {
            UserId = id;
            Debug.Log("Login=" + loginId);
    
            Debug.Log("UserId=" + UserId);
            accoutId = loginId;

            SendSDKMessage(badidurl + UserId + "&LoginId=" + loginId);

            main.HttpTect(accoutId, accoutId);
            if (gameGlobal.g_loginUIPanel != null)
            {
                gameGlobal.g_loginUIPanel.hide();
            }
        }

        public static string GetUsrId()
        {
            return SDKNetHttp.UserId;
        }

        static string accoutId;
        static string billNo;

        #endregion
    }
}
