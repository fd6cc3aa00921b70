/*
 * A Unity UI panel that runs after account login and sends the player on: on show it reads the
 * logged-in user's character list from the game data singleton, then either loads the
 * character-creation UI bundle or sends a login message for the first character. Both branches
 * hide the panel again. Hiding unloads the select and creation bundles and destroys any
 * "ShowEffect" objects under the first three Panel children. Escape asks for confirmation before
 * returning to the login UI, and Back redoes the HTTP login.
 */
using UnityEngine;
using System.Collections.Generic;
using MGResouce;
using System;
using GameMessgeHandle;
using GameLogical;
using GameLogical.GameEnitity;

public class UISelectPlayer : UIBass
{
    public GameObject[] playerObjectList;

    // 当前选择的角色索引
    public int m_curSelectIndex = 0;

    private UISprite m_newPlayer;
    private UILabel m_playerName;
    private UILabel m_Lv;
    private UISprite m_sprite;

    private UISprite m_Pre_icon;
    private UISprite m_iconNeme;
    private UILabel m_pro;
    private UISprite m_magCircle;

    private Transform m_NewLabel;
    private Transform m_Vip;
    private Transform m_SpritLv;
    public bool m_EffectEnd = false;
    private Transform m_Back;
    public bool m_CanClick = true;

    void Start()
    {
        InvokeRepeating("UpdateTime", 0, 0.05f);
        m_Back = this.transform.FindChild("Back");
        UIEventListener.Get(m_Back.gameObject).onClick += BackOnClick;
    }

    void UpdateTime()
    {

    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The callback given to the dialog hides this panel and reopens the login UI.
            gameGlobal.g_Show.Show ("",(gameGlobal.GetStr (222)),() => 
            {
				hide();
				gameGlobal.g_LoginUI.show();
			});
        }
    }
    /// <summary>
    /// 读取UI界面
    /// </summary>
    public override void LoadObject()
    {
        Debug.Log("Load selectplayer object");
        // The object is deactivated before base loading, and show() then routes on and hides it
        // straight away.
        gameObject.SetActive(false);
        base.LoadObject();

        // The object dictionary is created here if base.LoadObject left it null.
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        show();
    }

    public override void show()
    {
        // 如果角色列表为空，则直接创建
        List<PlayerTempDto> playerList = AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.playerList;
        // A null list and an empty list both lead to character creation, with
        // gameGlobal.ShowcreatPlayer as the load callback.
        if (playerList == null || playerList.Count == 0)
        {
			LoadUIData Data = new LoadUIData ();
			Data.name = "NewPlayerCreat";
			Data.packName = "NewPlayerCreat";
			Data.scriptName = "NewCreatPlayer";
			Data.LoadUICallBack = gameGlobal.ShowcreatPlayer;
			MGResouce.BundleMgr.Instance.LoadUI(Data);
            this.hide();
            Debug.Log("NewPlayerCreat load");
        }
        else // 直接登陆
        {
            Debug.Log("send mainshow");

            GameMessgeHandle.PlayerLogin param = new GameMessgeHandle.PlayerLogin();
            // This path logs in with entry 0 and ignores m_curSelectIndex.
            param.playerId = AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.playerList[0].playerId;
            Debug.Log("send mainshow2");
            main.SendNoReturnNetMessage(LoginMessageRegister.COMMON_PLAYER_LOGIN, param.structToDic());

            this.hide();
        }
    }

    public override void hide()
    {
        MGResouce.BundleMgr.Instance.UnloadBundle("SelectPlayerUI", "SelectPlayerUI");
        MGResouce.BundleMgr.Instance.UnloadBundle("NewPlayerCreat", "NewPlayerCreat");
        base.hide();
        // GetChild(i) needs Panel to have at least three children, or it throws.
        for (int i = 0; i < 3; i++)
        {
            if (this.transform.FindChild("Panel").GetChild(i).FindChild("ShowEffect") != null)
            {
                GameObject.Destroy(this.transform.FindChild("Panel").GetChild(i).FindChild("ShowEffect").gameObject);
            }
        }
        Debug.Log("select player hide");
    }

    // 职业选择界面
    void ProfessionSelect(int ID,int PrefabNum)
    {
        // Children are looked up by the names "1" to "3". For ID 2, the first loop hides "1", "2"
        // is shown, then i moves to 3 and "3" is hidden.
        int i = 1;
        for (; i < ID; i++)
        {
            playerObjectList[PrefabNum].transform.Find(i.ToString()).gameObject.SetActive(false);
        }

        if (ID!=0)
        {
            playerObjectList[PrefabNum].transform.Find(ID.ToString()).gameObject.SetActive(true);
        }

        for (i++; i < 4; i++)
        {
            playerObjectList[PrefabNum].transform.Find(i.ToString()).gameObject.SetActive(false);
        }
    }


    public void ShowEffect()
    {
    }
    void BackOnClick(GameObject go)
    {
		// The username and password stored on the login UI are sent again before this panel hides.
		main.HttpTect(gameGlobal.g_LoginUI.userName,gameGlobal.g_LoginUI.passWord);
        hide();
    }
    // 登录游戏
    public void PlayerLogin() 
    {
        GameMessgeHandle.PlayerLogin param = new GameMessgeHandle.PlayerLogin();
        List<PlayerTempDto> playerList = AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.playerList;
        foreach (PlayerTempDto p in playerList)
        {
            print(p.playerId);
        }
        // m_curSelectIndex must be a valid index into playerList, or the lookup throws.
        param.playerId = AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.playerList[m_curSelectIndex].playerId;

        main.SendNetMessage(LoginMessageRegister.COMMON_PLAYER_LOGIN, param.structToDic());
    }

}
