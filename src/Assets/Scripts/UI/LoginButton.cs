/*
 * Handles the login button: on click it reads the account and password fields beside it, copies
 * them to the global login UI and sends them with main.HttpTect.
 */
using UnityEngine;

public class LoginButton : MonoBehaviour 
{
    
    public UILabel accountLabel; //actived in editor;
    public UILabel passwordLabel; //actived in editor;
    public UIInput passwordUIInput;//actived in editor;

	// Use this for initialization
	void Start () 
    {


        // Paths are relative to the button's parent, and these lookups replace any references
        // assigned in the editor.
        GameObject tempGameObject = transform.parent.gameObject.transform.Find("AccountInput/Label").gameObject;
        GameObject tempGameObject1 = transform.parent.gameObject.transform.Find("PasswordInput/Label").gameObject;

        accountLabel = tempGameObject.GetComponent("UILabel") as UILabel;
        passwordLabel = tempGameObject1.GetComponent("UILabel") as UILabel;

        passwordUIInput = transform.parent.gameObject.transform.Find("PasswordInput").GetComponent("UIInput") as UIInput;
	}

    void OnClick()
    {
        Login();
    }

    /// <summary>
    /// 用户登陆
    /// </summary>
    private void Login()
    {
        //ui account/password input convert to string;
        if (accountLabel.text != string.Empty && passwordLabel.processedText != string.Empty)
        {
            GameMessgeHandle.UserLoginData userLoginData = new GameMessgeHandle.UserLoginData();
            userLoginData.userName = accountLabel.text;
            userLoginData.password = passwordUIInput.value;
            gameGlobal.g_LoginUI.userName = userLoginData.userName;
            gameGlobal.g_LoginUI.passWord = userLoginData.password;
            main.HttpTect(userLoginData.userName, userLoginData.password);
        }
    }
}
