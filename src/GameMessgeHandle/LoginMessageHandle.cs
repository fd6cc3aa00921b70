/*
 * Handles the three server replies of the login flow. UserLogin initialises the shared
 * GameDataCenter, stores the account reply (the character list and the server times), closes the
 * login and server-list panels and starts the loading page. CreatePlayer adds the new character to
 * that stored list and at once sends a player-login request for it. The reply to that request
 * arrives in PlayerLogin. PlayerLogin stores the character data, passes the same reply to the pet
 * and package handlers, keeps the sign-in and lottery data, and then opens either pet selection or
 * the main screen.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;

namespace GameMessgeHandle
{
    /// <summary>
    /// 登录协议处理类
    /// </summary>
    public class LoginMessageHandle
    {
        /// <summary>
        /// 账号登录游戏服务器：保存角色列表和服务器时间，关闭登录界面，加载游戏数据后进入选择角色
        /// </summary>
        public static void UserLogin(string errorCode, object data)
        {
            // Only "0" counts as success. Every other code, including an empty string, takes the
            // error branch.
            if (errorCode == "0")
            {
                // If the reply is not a string-keyed dictionary, this gives null. UserLoginDataRev
                // then keeps its empty character list and zero times.
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                // The data center is initialised on every successful account login, before the new
                // reply is stored in it.
                GameDataCenter.GetInstance().Init();
                GameDataCenter.GetInstance().userLoginData = new UserLoginDataRev(dict);
                // The login panel and the server-list panel may not exist yet, so each is checked
                // for null before it is closed.
                if (gameGlobal.gLoginUI != null)
                {
                    gameGlobal.gLoginUI.hide();
                }
                if (gameGlobal.g_serverListPanel != null)
                {
                    gameGlobal.g_serverListPanel.gameObject.SetActive(false);
                }
                gameGlobal.g_LoadingPage.ShowScene();
            }
            else
            {
                // Every failing code shows the same single-button tip, with its text looked up by
                // a fixed id. The login panels are left open.
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(224));
            }
        }

        /// <summary>
        /// 创建角色：把新角色加入角色列表，用它登录
        /// </summary>
        public static void CreatePlayer(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                // The reply must hold a "playerTempDto" entry. If it is absent, the dictionary
                // indexer throws KeyNotFoundException.
                PlayerTempDto player = new PlayerTempDto(dict["playerTempDto"] as Dictionary<string, object>);
                // This relies on userLoginData having been set by an earlier UserLogin, so that
                // the stored list includes the new character.
                GameDataCenter.GetInstance().userLoginData.playerList.Add(player);
                if (gameGlobal.g_CreatePlayerUI != null)
                {
                    gameGlobal.g_CreatePlayerUI.hide();
                }
                // The type is fully qualified because, inside this class, the name PlayerLogin
                // refers to the handler method below rather than to the request type.
                GameMessgeHandle.PlayerLogin param = new GameMessgeHandle.PlayerLogin();
                param.playerId = player.playerId;
                // This logs in straight away as the new character. The server's answer is
                // dispatched by command string to PlayerLogin below.
                main.SendNetMessage(LoginMessageRegister.COMMON_PLAYER_LOGIN, param.structToDic());
            }
            else
            {
                //创建失败（如名字已被使用），留在创建界面重新输入
                Debug.Log("create player failed, errorCode: " + errorCode);
            }
        }

        /// <summary>
        /// 角色登录：保存角色、宠物和背包数据，进入主界面(新玩家先选宠物)
        /// </summary>
        public static void PlayerLogin(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                // The "playerDto" entry is required. The sections below are read only when their
                // key is present.
                GameDataCenter.GetInstance().playerData = new PlayerDto(dict["playerDto"] as Dictionary<string, object>);
                if (dict.ContainsKey("petBaseInfoList"))
                {
                    // ShowAllPet receives the same errorCode and the full reply, and it looks up
                    // its own section.
                    BuildingMessageHandle.ShowAllPet(errorCode, data);
                }
                if (dict.ContainsKey("playerPackDto"))
                {
                    // 登录时只读背包数据，不打开背包界面
                    PackageMessageRegister.isLoding = true;
                    PackageMessageHandle.ShowPackage(errorCode, data);
                }
                if (dict.ContainsKey("checkDto"))
                {
                    // 签到数据，签到界面打开时显示
                    GameDataCenter.GetInstance().signIn = new CheckDto(dict["checkDto"] as Dictionary<string, object>);
                }
                if (dict.ContainsKey("lotteryInfoDto"))
                {
                    // 抽奖的花费，抽奖界面显示
                    GameDataCenter.GetInstance().lottery = new LotteryInfoDto(dict["lotteryInfoDto"] as Dictionary<string, object>);
                }
                // The panel is hidden only when it exists and is currently shown.
                if (gameGlobal.g_SelectPlayerUI != null && gameGlobal.g_SelectPlayerUI.gameObject.activeSelf)
                {
                    gameGlobal.g_SelectPlayerUI.hide();
                }
                // A new player here means both webStep 0 and an empty petBassList. For example,
                // webStep 0 with even one pet, or any other webStep, goes straight to the main
                // screen.
                if (GameDataCenter.GetInstance().playerData.webStep == 0 && GameDataCenter.GetInstance().petBassList.Count == 0)
                {
                    // 新玩家还没有宠物：先看开场介绍，再从引导给的宠物里选一只，选好后进入主界面
                    main.SendNetMessage(BuildingMessageRegister.GUIDE_SELECT_PET_LIST, null);
                    // The panel opens right after the request is sent, without waiting for the
                    // pet-list reply.
                    gameGlobal.g_petSelect.show();
                }
                else
                {
                    gameGlobal.GameMainShow();
                }
            }
        }
    }
}
