/*
 * On click, logs in as a trial user: once network setup succeeds, it sends a common-login message
 * whose user name is this machine's host name.
 */
using GameLogical;
using GameMessgeHandle;
using UnityEngine;
using System.Net;
using System.Net.Sockets;

public class TryPlayButton : MonoBehaviour
{
    void OnClick()
    {
        Login();
    }

    void Login()
    {
        // If network setup fails, no login message is sent.
        if (!main.InitNetWork())
        {
            return;
        }

        
        UserLoginData userLogin = new UserLoginData();
        userLogin.userName = Dns.GetHostName();

        main.SendNetMessage(LoginMessageRegister.COMMON_USER_LOGIN, userLogin.structToDic());
    }
}
