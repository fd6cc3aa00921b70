/*
 * The login entry panel. Init must run to wire its two buttons. The SDK button starts the platform
 * login, and the other button swaps this panel for the account login UI.
 */
using UnityEngine;
using SDKMGR;

/// <summary>
/// 登录入口界面：用平台SDK登录，或进入账号登录界面
/// </summary>
public class LoginUIPanel : UIBass
{
    /// <summary>
    /// 初始化按钮
    /// </summary>
    public void Init()
    {
        UIEventListener.Get(transform.FindChild("SDKLoginButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("LoginButton").gameObject).onClick += OnClick;
    }

    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("SDKLoginButton"))
        {
            //SDK登录成功后由SDKNetHttp关闭本界面
            ViewControl.Login();
        }
        else if (go.name.Equals("LoginButton"))
        {
            // This panel hides itself before the account login UI is shown.
            hide();
            gameGlobal.g_LoginUI.show();
        }
    }
}
