/*
 * Splits an incoming SDK message on '#' and treats the first field as a command name from
 * SDKNetType: "login" stores the second field as the user id, "off" calls main.ReChangeAccount,
 * "pause" and "play" set Time.timeScale to 0 and 1, and "buy" does nothing.
 */
using UnityEngine;
using System;
using SDKMGR;

namespace SDKMGR
{
    /// <summary>
    /// 监听SDK消息
    /// </summary>
    public class SDKMesListen : MonoBehaviour
    {
        #region 方法
        private void Listen(string message)
        {
            string[] array = message.Split(new char[] { '#' });

            // An empty message or one starting with '#' gives an empty first field, for example ""
            // splits to [""] and "#x" to ["", "x"].
            if(array[0].Equals(string.Empty))
            {
                Debug.LogError("the SDK_Message is error!");
            }
            else
            {                     
                if (array[0].Equals(SDKNetType.SDK_NET_LOGIN))
                {
                    // A login message must carry a second field: plain "login" splits to one
                    // element, and array[1] throws.
                    SDKNetHttp.SetUsrId(array[1]);

                }
                else if (array[0].Equals(SDKNetType.SDK_NET_BUYGOODS))
                {
                    
                }
                else if(array[0].Equals(SDKNetType.SDK_NET_OFF))
                {
                    main.ReChangeAccount();
                }
                else if(array[0].Equals(SDKNetType.SDK_NET_PAUSE))
                {
                    Time.timeScale = 0;
                }
                else if (array[0].Equals(SDKNetType.SDK_NET_PLAY))
                {
                    Time.timeScale = 1;
                }
                
            }
            // This runs after every branch, including an empty first field.
            Debug.Log("get sdk message =" + message);
        }
        #endregion   
    }
}
