/*
 * Binds the two achievement command keys to their handlers in AchieveMessageHandle;
 * RegisterMessage must run before those replies arrive for the handlers to be called.
 */
namespace GameMessgeHandle
{
    /// <summary>
    /// 成就消息注册类
    /// </summary>
    public class AchieveMessageRegister
    {
        /// <summary>
        /// 成就列表
        /// </summary>
        public static string ACHIEVE_SHOW_ACHIEVE = "achieve#show_achieve";

        /// <summary>
        /// 领取成就奖励
        /// </summary>
        public static string ACHIEVE_SUBMIT_ACHIEVE = "achieve#submit_achieve";

        public static void RegisterMessage()
        {
            MessgeHandle.RegisterMsgHanle(ACHIEVE_SHOW_ACHIEVE, AchieveMessageHandle.ShowAchieve);
            MessgeHandle.RegisterMsgHanle(ACHIEVE_SUBMIT_ACHIEVE, AchieveMessageHandle.SubmitAchieve);
        }
    }
}
