/*
 * Validates the registration form on the login UI, sends a GET request to the user server, and
 * maps the JSON "flag" in the reply onto tip objects under RegisUI. Register hides every tip, then
 * checks agreement, length and characters in a fixed order, stopping at the first failure. Only
 * when all checks pass does it call HttpTect, which gets the reply through CreateGetHttpResponse
 * and, on success, passes the credentials to main.HttpTect for automatic login. Every UI node is
 * looked up again by path on each property read.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using AppUtility;
using MGResouce;
using common;
using GameLogical;
using GameMessgeHandle;

public class RegisControl
{
    #region 用户注册界面

    //用户名
    string UserName { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/AccountInput/Label").GetComponent<UILabel>().text; } }
    //密码
    string PassWord { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/PasswordInput/Label").GetComponent<UILabel>().text; } }


    //用户名为空提示
    static Transform UserNulltips   { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/tips1"); } }
    //密码
    static Transform PassNulltips   { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/tips2"); } }
    //用户名有效性提示
    static Transform UserValidateStringtips   { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/tips3"); } }
    //用户名行为检查提示
    static Transform UserBehavetips   { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/tips4"); } }
    //密码有效性提示
    static Transform PassValidateStringtips   { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/tips5"); } }


    //是否同意服务协议
    UIToggle m_agreen { get { return gameGlobal.g_LoginUI.transform.FindChild("RegisUI/Checkbox").GetComponent<UIToggle>(); } }


    /// <summary>
    /// 注册
    /// </summary>
    /// <returns>错误码</returns>
    public int Register()
    {
        bool IsTrue = true;


        //关闭所有提示
        UserNulltips.gameObject.SetActive(false);
        PassNulltips.gameObject.SetActive(false);
        UserValidateStringtips.gameObject.SetActive(false);
        PassValidateStringtips.gameObject.SetActive(false);
        UserBehavetips.gameObject.SetActive(false);

        //提示必须同意服务协议
        if (!m_agreen.isChecked)
        {
            gameGlobal.g_Show.ShowByID(1017, 1018, string.Empty, 1019, ToAngreen);
            return (int)ErrorCode.Error_UserRegis_NoAgreen;
        }


        //名字长度不够
        if (UserName.Length < 6)
        {
           
            UserNulltips.gameObject.SetActive(true);
            IsTrue = false;
            return (int)ErrorCode.Error_Default;
        }
        //密码长度不够
        if (PassWord.Length < 6)
        {
            
            PassNulltips.gameObject.SetActive(true);
            IsTrue = false;
            return (int)ErrorCode.Error_Default;
        }
        //名字长度过长
        if (UserName.Length > 15)
        {
            UserValidateStringtips.gameObject.SetActive(true);
            IsTrue = false;
            return (int)ErrorCode.Error_Default;

        }
        //密码长度过长
        if (PassWord.Length > 15)
        {
            PassValidateStringtips.gameObject.SetActive(true);
            IsTrue = false;
            return (int)ErrorCode.Error_Default;
        }
        //名字不合法
        if (!LogInStringControl.ValidateString(UserName))
        {
            UserValidateStringtips.gameObject.SetActive(true);
            IsTrue = false;
            return (int)ErrorCode.Error_Default;
        }
        //密码不合法
        if (!LogInStringControl.ValidateString(PassWord))
        {
            PassValidateStringtips.gameObject.SetActive(true);
            IsTrue = false;
            return (int)ErrorCode.Error_Default;
        }

        

        //允许注册
        if (IsTrue)
        {
            HttpTect(UserName, PassWord);
          
        }

        // Error_OK means the request was made and its reply handled, not that the server accepted
        // the account; that outcome shows only in the tips or the login.
        return (int)ErrorCode.Error_OK;
    }


    /// <summary>
    /// http注册请求
    /// </summary>
    public static void HttpTect(string account, string password)
    {
      
        // In milliseconds, passed on to HttpWebRequest.Timeout.
        int timeout = 10000;

        // Both values are URL-escaped so characters such as & or = cannot split the query.
        string url =  "http://" + fileMgr.GetInstance().config.userServerIP + ":" + fileMgr.GetInstance().config.userServerPort + "/LoginServer/webservice/game/register?username=" + Uri.EscapeDataString(account) + "&password=" + Uri.EscapeDataString(password);
        // The password's escaped query part is replaced so the log never holds it.
        Debug.Log(url.Replace("&password=" + Uri.EscapeDataString(password), "&password=***"));

        // Synchronous: the calling thread waits until the reply arrives or the timeout passes.
        HttpWebResponse response = CreateGetHttpResponse(url, timeout, null);
 
        //从响应消息中读取响应字符串信息  
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream);
        string retString = myStreamReader.ReadToEnd();

        

        //判断返回JSON信息
        Dictionary<string, object> dic = Json.Deserialize(retString) as Dictionary<string, object>;
        int state = (int)dic["flag"];

        // Each known server flag turns on one tip, and any other non-OK flag shows nothing.
        if (state == (int)ErrorCode.Error_UserRegis_Exit)
        {
            UserBehavetips.gameObject.SetActive(true);
            Debug.Log("this ueser is exit");
        }
        else if (state == (int)ErrorCode.Error_UserRegis_NoNameString)
        {
            UserNulltips.gameObject.SetActive(true);
        }
        else if (state == (int)ErrorCode.Error_UserRegis_NoPassString)
        {
            PassNulltips.gameObject.SetActive(true);
        }
        else if (state == (int)ErrorCode.Error_UserRegis_NameValidString)
        {
            PassValidateStringtips.gameObject.SetActive(true);
        }
        else if (state == (int)ErrorCode.Error_UserRegis_VeryQuickly)
        {
            gameGlobal.g_tipOneButtom.ShowById(1023);
        }

        //注册成功进行自动登录
        if (state == (int)ErrorCode.Error_OK)
        {
            
            gameGlobal.g_LoginUI.userName = account;
            gameGlobal.g_LoginUI.passWord = password;
            main.HttpTect(account, password);
        }
    }



    /// <summary>
	/// 创建GET方式的HTTP请求
	/// </summary>
	public static HttpWebResponse CreateGetHttpResponse(string url, int timeout, string userAgent)
    {
        // A null or empty url throws before any request is built.
        if (string.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException("url");
        }
        var request = WebRequest.Create(url) as HttpWebRequest;
        request.Method = "GET";
        request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        // A non-empty userAgent replaces the fixed default string.
        if (!string.IsNullOrEmpty(userAgent))
        {
            request.UserAgent = userAgent;
        }

        // Zero keeps the request's default timeout.
        if (timeout != 0)
        {
            request.Timeout = timeout;
        }
        return request.GetResponse() as HttpWebResponse;
    }

    //同意服务协议
    void ToAngreen()
    {
        m_agreen.isChecked = true;
    }

    #endregion

}
