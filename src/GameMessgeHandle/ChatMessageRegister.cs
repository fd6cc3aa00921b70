/*
 * Binds the single chat key to ReceiveChat, which handles both the sender's echo and messages
 * pushed to other players.
 */
using GameMessgeHandle.ChatMessageCompoment;

namespace GameMessgeHandle
{
    /// <summary>
    /// 聊天消息注册类
    /// </summary>
    public class ChatMessageRegister
    {
        /// <summary>
        /// 发送聊天消息；服务器把消息（带发送者信息）用同一命令发给接收的玩家，也回给发送者
        /// </summary>
        public static string CHAT_MST_SEND = "chat#msg_send";

        public static void RegisterMessage()
        {
            MessgeHandle.RegisterMsgHanle(CHAT_MST_SEND, ChatMessageHandle.ReceiveChat);
        }
    }
}
