// Stand-in for the game's servers (not the real servers): the login server's HTTP calls, the phone SDK's sign-in
// checks and the version file, answered from the stand-in's accounts.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GameServer
{
    static class LoginHttp
    {
        // flags of the login server (the client's LOGIN_FLAG)
        const int FLAG_OK = 0;
        const int FLAG_USERNAME_ERROR = 1;
        const int FLAG_PASSWORD_ERROR = 2;
        const int FLAG_OFF_LINE = 3;
        const int FLAG_USERNAME_EXIST = 4;
        const int FLAG_SENSITIVE_WORD = 5;
        const int FLAG_PASSWORD_TOO_SHORT = 6;

        const int MIN_PASSWORD_LENGTH = 6;

        /// <summary>
        /// The reply text of a GET, or null for an unknown path (404).
        /// </summary>
        public static string Answer(GameState st, string path, NameValueCollection query)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (path.StartsWith("/LoginServer/webservice/game/"))
            {
                switch (name)
                {
                    case "register":
                        return Json.Serialize(Register(st, query["username"], query["password"]));
                    case "login":
                    case "loginVersion":
                        return Json.Serialize(Login(st, query["username"], query["password"]));
                    case "updateArea":
                        return Json.Serialize(UpdateArea(st, query["id"], query["areaId"]));
                }
                return null;
            }
            if (path.StartsWith("/LoginServer/"))
            {
                switch (name)
                {
                    case "User":        // PP: {"id", "state": {"code": 1 ok}, "data": {"accountId", ...}}
                    case "TbUser":
                        {
                            string account = SdkAccount(st, "pp", query["sid"] ?? query["tokenKey"]);
                            return Json.Serialize(D.Obj("id", 1, "state", D.Obj("code", 1, "msg", "ok"),
                                "data", D.Obj("accountId", account, "creator", "PP", "nickName", account)));
                        }
                    case "NdUser":      // the client logs in with LoginId afterwards
                        {
                            string account = SdkAccount(st, null, query["LoginId"] ?? query["SessionId"]);
                            return Json.Serialize(D.Obj("code", 1, "msg", "ok", "accountId", account));
                        }
                    case "I4User":
                        {
                            string account = SdkAccount(st, "i4", query["token"]);
                            return Json.Serialize(D.Obj("status", 1, "userid", D.Int(D.Str(D.Get(st.Account(account), "id"))), "username", account));
                        }
                    case "KyUser":
                        {
                            string account = SdkAccount(st, "ky", query["tokenKey"]);
                            return Json.Serialize(D.Obj("code", 0, "msg", "ok", "data", D.Obj("guid", account, "username", account)));
                        }
                }
                return null;
            }
            if (path == "/IPhone/config/g_IconData")
            {
                // the client's own versions: nothing to update
                string root = "http://127.0.0.1:" + StandInServer.Config("userServerPort") + "/IPhone/config/";
                return Json.Serialize(D.Obj("CodeId", StandInServer.Config("CodeId"), "ResId", StandInServer.Config("resourceVersion"),
                    "CodePath", root + "Logical.unity3d", "ResPath", root + "ResVersion.txt"));
            }
            if (path == "/IPhone/config/ResVersion.txt")
            {
                return Json.Serialize(D.Obj("ResId", StandInServer.Config("resourceVersion"), "versionAssetList", new List<object>()));
            }
            return null;
        }

        static Dictionary<string, object> Register(GameState st, string username, string password)
        {
            if (string.IsNullOrEmpty(username))
            {
                return D.Obj("flag", FLAG_USERNAME_ERROR);
            }
            if (string.IsNullOrEmpty(password))
            {
                return D.Obj("flag", FLAG_PASSWORD_ERROR);
            }
            foreach (object word in D.List(st.seed, "sensitiveWords"))
            {
                if (username.ToLowerInvariant().Contains(D.Str(word)))
                {
                    return D.Obj("flag", FLAG_SENSITIVE_WORD);
                }
            }
            if (st.Account(username) != null)
            {
                return D.Obj("flag", FLAG_USERNAME_EXIST);
            }
            if (password.Length < MIN_PASSWORD_LENGTH)
            {
                return D.Obj("flag", FLAG_PASSWORD_TOO_SHORT);
            }
            Dictionary<string, object> account = st.AddAccount(username, password);
            return D.Obj("flag", FLAG_OK, "id", account["id"]);
        }

        static Dictionary<string, object> Login(GameState st, string username, string password)
        {
            Dictionary<string, object> account = st.Account(username);
            if (account == null)
            {
                return D.Obj("flag", FLAG_USERNAME_ERROR);
            }
            if (D.Str(account, "password") != password)
            {
                return D.Obj("flag", FLAG_PASSWORD_ERROR);
            }
            if (D.Int(account, "offline") == 1)
            {
                return D.Obj("flag", FLAG_OFF_LINE);
            }
            List<object> areas = new List<object>();
            foreach (Dictionary<string, object> server in D.Dics(D.List(st.seed, "servers")))
            {
                areas.Add(ServerDto(server));
            }
            Dictionary<string, object> reply = D.Obj("flag", FLAG_OK, "id", D.Str(account, "id"), "areaList", areas);
            Dictionary<string, object> recent = D.Find(D.List(st.seed, "servers"), "id", D.Get(account, "recentlyArea"));
            if (recent == null && D.Dics(D.List(st.seed, "servers")).Count > 0)
            {
                // an account that never entered a server is offered the first one (the client needs a server to enter)
                recent = D.Dics(D.List(st.seed, "servers"))[0];
            }
            if (recent != null)
            {
                reply["recentlyArea"] = ServerDto(recent);
            }
            return reply;
        }

        /// <summary>
        /// ServerDto: every server of the list is this stand-in (address and ports from the game's config).
        /// </summary>
        static Dictionary<string, object> ServerDto(Dictionary<string, object> server)
        {
            return D.Obj("id", D.Int(server, "id"), "name", D.Str(server, "name"), "status", D.Int(server, "status"),
                "socketIp", StandInServer.Config("gameServerIP"), "socketPort", D.Int(StandInServer.Config("gameServerPort")),
                "charIp", StandInServer.Config("chatServerIP"), "charPort", StandInServer.Config("chatServerPort"),
                "onlineCount", D.Int(server, "onlineCount"), "createDate", D.Str(server, "createDate"));
        }

        /// <summary>
        /// Remembers the last server an account entered (the login reply's recentlyArea).
        /// </summary>
        static Dictionary<string, object> UpdateArea(GameState st, string accountId, string areaId)
        {
            Dictionary<string, object> account = D.Find(st.accounts, "id", accountId);
            if (account == null || D.Find(D.List(st.seed, "servers"), "id", areaId) == null)
            {
                return D.Obj("flag", FLAG_USERNAME_ERROR);
            }
            account["recentlyArea"] = D.Int(areaId);
            return D.Obj("flag", FLAG_OK);
        }

        /// <summary>
        /// The account a phone-SDK session signs in as (created on first sign-in; password = account name, as the
        /// client logs in with account = password = accountId).
        /// </summary>
        static string SdkAccount(GameState st, string prefix, string session)
        {
            string username = (prefix ?? string.Empty) + session;
            if (st.Account(username) == null)
            {
                st.AddAccount(username, username);
            }
            return username;
        }
    }
}
