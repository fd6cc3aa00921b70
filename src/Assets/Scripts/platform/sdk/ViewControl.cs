/*
 * Gives static entry points for SDK init, login, showing the PP center and buying goods. Each one
 * forwards its arguments unchanged to the method of the same name on PhoneSdk. The class also
 * declares private extern functions with those names, imported from native code.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using SDKMGR;

namespace SDKMGR
{
    public class ViewControl : MonoBehaviour
    {
        #region 登陆
        /// <summary>
        /// The "__Internal" library name makes Unity bind these to native functions linked
        /// statically into the app binary, as iOS builds require.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "PlatformInit")]
        private static extern void PlatformInit();

        [DllImport("__Internal", EntryPoint = "UserLogin")]
        private static extern void UserLogin();

        [DllImport("__Internal", EntryPoint = "PPCenter")]
        private static extern void PPCenter();

        [DllImport("__Internal", EntryPoint = "PPBuyGoods")]
        private static extern void PPBuyGoods(string billNo, int price, int zoneid);

        #endregion

        #region 接口实现
        public static void InitSDK()
        {
            PhoneSdk.PlatformInit();
        }

        public static void Login()
        {
            PhoneSdk.UserLogin();
        }

        public static void ShowPPCenter()
        {
            PhoneSdk.PPCenter();
        }

        /// <summary>
        /// billNo, price and zoneid are passed through without any checking here.
        /// </summary>
        public static void BuyGoos(string billNo, int price, int zoneid)
        {
            PhoneSdk.PPBuyGoods(billNo, price, zoneid);
        }
        #endregion
    }
}
