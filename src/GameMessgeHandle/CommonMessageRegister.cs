/*
 * Holds the bug-report key; RegisterMessage binds nothing, so that key gets no handler from this
 * class.
 */
namespace GameMessgeHandle
{
    /// <summary>
    /// 通用消息注册类
    /// </summary>
    public class CommonMessageRegister
    {
        /// <summary>
        /// 上报客户端错误日志（服务器只记录）
        /// </summary>
        public static string COMMON_SUBMIT_BUG = "common#submit_bug";

        public static void RegisterMessage()
        {
        }
    }
}
