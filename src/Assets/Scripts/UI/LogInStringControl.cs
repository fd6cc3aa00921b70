/*
 * Stores and restores login accounts in Unity PlayerPrefs and fills the login screen from them.
 * Keys username and password hold the last login, username0 to username4 hold up to five
 * remembered names, each name's password sits under the name plus Pw, and userNum holds the count.
 * SaveUserData writes these after a login and appends names it has not seen. LoadUserData first
 * clears the data if the stored device id differs, then rebuilds the login UI's name and
 * password-key lists, newest name first. Both methods read and write the counters and lists on
 * gameGlobal.g_LoginUI.
 */
using UnityEngine;
using System;
using GameLogical;

public class LogInStringControl
{
    /// <summary>
    /// Accepts ASCII A to Z, a to z, 0 to 9 and the code range 0x1e to 0x27.
    /// </summary>
    private static bool ValidateChar(char ch)
    {
        int intValue = (int)ch;
        return (intValue >= 0x41 && intValue <= 0x5a)
            || (intValue >= 0x61 && intValue <= 0x7a)
            || (intValue >= 0x1e && intValue <= 0x27)
            || (intValue >= 0x30 && intValue <= 0x39);
    }
    /// <summary>
    /// Returns true for an empty string; a null string throws when Length is read.
    /// </summary>
    public static bool ValidateString( string inputString)
    {
        int length = inputString.Length;
        for (int loopCounter = 0; loopCounter < length; loopCounter++)
        {
            if (!ValidateChar(inputString[loopCounter]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 存储数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value0"></param>
    public static void SaveData(string key, string value0)
    {
        PlayerPrefs.SetString(key, value0);
    }

    /// <summary>
    /// 保存账户信息
    /// </summary>
    public static void SaveUserData()
    {
        //首先清除可能存在的测试数据
        if (PlayerPrefs.HasKey("username"))
        {
            PlayerPrefs.DeleteKey("username");
        }
        if (PlayerPrefs.HasKey("password"))
        {
            PlayerPrefs.DeleteKey("password");
        }

        // The fixed keys are rewritten with the current account on every save, whether or not the
        // name is new.
        SaveData("password", AppUtility.Singleton<GameDataCenter>.GetInstance().password);
        SaveData("username", AppUtility.Singleton<GameDataCenter>.GetInstance().userName);

        // A name is added to the remembered list only if it is not already in m_userNameList; a
        // null list counts as no match.
        gameGlobal.g_LoginUI.m_bIsSave = true;

        if (gameGlobal.g_LoginUI.m_userNameList != null)
        {
            int userNum = gameGlobal.g_LoginUI.m_userNameList.Count;
            for (int i = 0; i < userNum; ++i)
            {
                if (gameGlobal.g_LoginUI.m_userNameList[i].Equals(AppUtility.Singleton<GameDataCenter>.GetInstance().userName))
                {
                    gameGlobal.g_LoginUI.m_bIsSave = false;
                    break;
                }
            }
        }

        if (gameGlobal.g_LoginUI.m_bIsSave)
        {
            try
            {
                // The count is raised before the check, so the sixth distinct name brings it to 6
                // and triggers the shift.
                gameGlobal.g_LoginUI.m_playerNum++;
                string name = string.Empty;
                //最多保存5位账号
                if (gameGlobal.g_LoginUI.m_playerNum > 5)
                {
                    // The oldest entry, username0, loses its password key; names 1 to 4 move down
                    // one slot and the new name takes username4.
                    PlayerPrefs.DeleteKey(PlayerPrefs.GetString("username0") + "Pw");

                    for (int i = 1; i < 5; i++)
                    {
                        name = PlayerPrefs.GetString("username" + i);
                        SaveData("username" + (i - 1), name);
                    }

                    SaveData("username" + (5 - 1), AppUtility.Singleton<GameDataCenter>.GetInstance().userName);
                    PlayerPrefs.SetString(AppUtility.Singleton<GameDataCenter>.GetInstance().userName + "Pw", AppUtility.Singleton<GameDataCenter>.GetInstance().password);
                }
                else
                {
                    // Otherwise the new name goes in the next slot: with m_playerNum raised from 2
                    // to 3, it is written to username2 and userNum becomes 3.
                    if (PlayerPrefs.HasKey("username" + (gameGlobal.g_LoginUI.m_playerNum - 1)))
                    {
                        PlayerPrefs.DeleteKey("username" + (gameGlobal.g_LoginUI.m_playerNum - 1));
                        SaveData("username" + (gameGlobal.g_LoginUI.m_playerNum - 1), AppUtility.Singleton<GameDataCenter>.GetInstance().userName);
                    }
                    else
                    {
                        SaveData("username" + (gameGlobal.g_LoginUI.m_playerNum - 1), AppUtility.Singleton<GameDataCenter>.GetInstance().userName);
                    }

                    if (PlayerPrefs.HasKey(AppUtility.Singleton<GameDataCenter>.GetInstance().userName + "Pw"))
                    {
                        PlayerPrefs.DeleteKey(AppUtility.Singleton<GameDataCenter>.GetInstance().userName + "Pw");
                    }

                    PlayerPrefs.SetString(AppUtility.Singleton<GameDataCenter>.GetInstance().userName + "Pw", AppUtility.Singleton<GameDataCenter>.GetInstance().password);
                    PlayerPrefs.SetInt("userNum", gameGlobal.g_LoginUI.m_playerNum);
                }

            }
            catch (UnityException e)
            {
                AppUtility.Singleton<common.debug>.GetInstance().Error(e.ToString());
            }

        }

        // Covers a name that was already listed but has no stored password key, by writing that
        // key here.
        if (!PlayerPrefs.HasKey(AppUtility.Singleton<GameDataCenter>.GetInstance().userName + "Pw"))
        {
            try
            {
                SaveData(AppUtility.Singleton<GameDataCenter>.GetInstance().userName + "Pw", AppUtility.Singleton<GameDataCenter>.GetInstance().password);
            }
            catch (UnityException e)
            {
                AppUtility.Singleton<common.debug>.GetInstance().Error(e.ToString());
            }            
        }
    }

    /// <summary>
    /// 得到账户信息
    /// </summary>
    public static void LoadUserData()
    {
        // The stored imei is compared with Unity's device identifier. If it is missing or
        // different, the saved accounts are cleared and the current id is stored.
        if (PlayerPrefs.HasKey("imei"))
        {
            if (!SystemInfo.deviceUniqueIdentifier.Equals(PlayerPrefs.GetString("imei")))
            {
                ClearTestData();
                PlayerPrefs.SetString("imei", SystemInfo.deviceUniqueIdentifier);
            }
        }
        else
        {
            ClearTestData();
            PlayerPrefs.SetString("imei", SystemInfo.deviceUniqueIdentifier);
        }

        //userNum
        if (PlayerPrefs.HasKey("userNum"))
        {
            // A missing count is written as 0, and m_playerNum keeps its current value.
            gameGlobal.g_LoginUI.m_playerNum = PlayerPrefs.GetInt("userNum");
        }
        else
        {
            PlayerPrefs.SetInt("userNum", 0);
        }

        if (gameGlobal.g_LoginUI.m_playerNum > 0)
        {
            int userNum = gameGlobal.g_LoginUI.m_playerNum;
            //最多存储5个账户
            if (userNum >= 5)
            {
                userNum = 5; 
            }

            // Slots are read in reverse, so with userNum 3 the list gets username2, username1 and
            // username0, newest first. The HasKey test is on slot i while slot j is read.
            for (int i = 0; i < userNum; i++)
            {
                if (PlayerPrefs.HasKey("username" + i))
                {
                    string temp = string.Empty;
                    int j = userNum - i - 1;
                    temp = PlayerPrefs.GetString("username" + j);
                    gameGlobal.g_LoginUI.m_userNameList.Add(temp);
                }

            }

            for (int i = 0; i < gameGlobal.g_LoginUI.m_userNameList.Count; i++)
            {
                // m_passWordList receives the key names, not the passwords.
                if (PlayerPrefs.HasKey(gameGlobal.g_LoginUI.m_userNameList[i] + "Pw"))
                {
                    gameGlobal.g_LoginUI.m_passWordList.Add(gameGlobal.g_LoginUI.m_userNameList[i] + "Pw");
                }
               
            }
        }

        // Init receives the list even when it is empty.
        gameGlobal.g_LoginUI.m_UIUserList.Init(gameGlobal.g_LoginUI.m_userNameList);

        // The account label is filled only when a last-login username key exists. The password
        // label uses the Pw key of whatever name GetCurUserName returns.
        if (PlayerPrefs.HasKey("username"))
        {
            gameGlobal.g_LoginUI.transform.FindChild("scale/LoginAccount/AccountInput/Label").GetComponent<UILabel>().text = gameGlobal.g_LoginUI.m_UIUserList.GetCurUserName();                 
        }
        if (PlayerPrefs.HasKey(gameGlobal.g_LoginUI.m_UIUserList.GetCurUserName() + "Pw"))
        {
            gameGlobal.g_LoginUI.transform.FindChild("scale/LoginAccount/PasswordInput/Label").GetComponent<UILabel>().text = PlayerPrefs.GetString(gameGlobal.g_LoginUI.m_UIUserList.GetCurUserName() + "Pw"); 
        }
    }

    /// <summary>
    /// Runs before userNum is read in LoadUserData, so the slot loop is bounded by whatever
    /// m_playerNum holds in memory at that point. It removes the counter, the fixed password key,
    /// the numbered username and password slots and a bare Pw key, then sets the count to zero.
    /// </summary>
    private static void ClearTestData()
    {
        if (PlayerPrefs.HasKey("userNum"))
        {
            PlayerPrefs.DeleteKey("userNum");
        }
        if (PlayerPrefs.HasKey("password"))
        {
            PlayerPrefs.DeleteKey("password");
        }
        for (int i = 0; i < gameGlobal.g_LoginUI.m_playerNum; i++)
        {
            if (PlayerPrefs.HasKey("username" + i))
            {
               PlayerPrefs.DeleteKey("username" + i);
            }

            if (PlayerPrefs.HasKey("password" + i))
            {
                PlayerPrefs.DeleteKey("password" + i);
            }
        }
        if (PlayerPrefs.HasKey("Pw"))
        {
            PlayerPrefs.DeleteKey("Pw");
        }

        gameGlobal.g_LoginUI.m_playerNum = 0;

    }

    private static void SaveData()
    {

    }
}
