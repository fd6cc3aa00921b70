/*
 * Holds the command names that SDKMesListen compares against, plus classes that build login
 * results from parsed dictionaries. Each class constructor first builds any nested object from its
 * own sub-dictionary, then hands the whole dictionary to parseData, inherited from BassStruct. The
 * KUAIYONG and PP results nest a data object, and the PP result also nests a state object.
 */
using System.Collections.Generic;
using UnityEngine;
using AppUtility;

namespace SDKMGR
{
    public class SDKNetType
    {
        /// <summary>
        /// These are compared with string.Equals, so matching is ordinal and case-sensitive:
        /// "Login" matches no command.
        /// </summary>
        public static string SDK_NET_LOGIN = "login";
        public static string SDK_NET_BUYGOODS = "buy";
        public static string SDK_NET_OFF = "off";
        public static string SDK_NET_PLAY = "play";
        public static string SDK_NET_PAUSE = "pause";

        public class KUAIYONG_Login : AppUtility.BassStruct
        {
            public int code;
            public string msg;
            public KUAIYONG_LoginData data;

            public KUAIYONG_Login(Dictionary<string, object> dic)
            {
                // The caller must pass a non-null dic, because ContainsKey runs before the null
                // check below. A "data" key whose value is null leaves data unset.
                if (dic.ContainsKey("data") && null != dic["data"])
                {
                    // The "data" value must be a Dictionary<string, object>, or the cast throws
                    // InvalidCastException.
                    data = new KUAIYONG_LoginData((Dictionary<string, object>)dic["data"]);

                }
                if (null != dic)
                {
                    parseData(dic);
                }
            }
        }

        public class KUAIYONG_LoginData : AppUtility.BassStruct
        {
            public string guid;
            public string username;

            /// <summary>
            /// A null dictionary leaves guid and username at their defaults, because parseData is
            /// skipped.
            /// </summary>
            public KUAIYONG_LoginData(Dictionary<string, object> dic)
            {
                if (null != dic)
                {
                    parseData(dic);
                }

            }
        }


        public class I4SDK_Login : AppUtility.BassStruct
        {
            public int status;
            public int userid;
            public string username;

            public I4SDK_Login(Dictionary<string, object> dic)
            {
                if (null != dic)
                {
                    parseData(dic);
                }
            }
        }

        public class PPSDK_Login : AppUtility.BassStruct
        {
            public int id;
            public PPSDK_LoginState state;
            public PPSDK_LoginData data;

            public PPSDK_Login(Dictionary<string, object> dic)
            {
                // Unlike the KUAIYONG check, a present "state" key holding null still goes
                // through. Casting null succeeds, and PPSDK_LoginState then skips parseData.
                if (dic.ContainsKey("state"))
                {
                    state = new PPSDK_LoginState((Dictionary<string, object>)dic["state"]);
                }
                if (dic.ContainsKey("data"))
                {
                    // A present "data" key holding a non-dictionary value throws here, before
                    // parseData runs on the outer dictionary.
                    data = new PPSDK_LoginData((Dictionary<string, object>)dic["data"]);
                }
                if (null != dic)
                {
                    parseData(dic);
                }
            }
        }

        public class PPSDK_LoginState : AppUtility.BassStruct
        {
            public int code;
            public string msg;

            public PPSDK_LoginState(Dictionary<string, object> data)
            {
                if (null != data)
                {
                    parseData(data);
                }
            }
        }

        public class PPSDK_LoginData : AppUtility.BassStruct
        {
            public string accountId;
            public string creator;
            public string nickName;

            public PPSDK_LoginData(Dictionary<string, object> data)
            {
                if (data != null)
                {
                    parseData(data);
                }
            }

        }
    }
}
