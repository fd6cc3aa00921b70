/*
 * Handles every chat message, both the sender's own echo and messages the server pushes to other
 * players. Horn and system messages are also added to the shared scrolling list for the main
 * screen. If the chat UI exists it receives the message directly; otherwise the message is
 * buffered by channel in GameDataCenter's chat data, each buffer capped by AddMsg, and a horn
 * message also tells the main UI to add a broadcast.
 */
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;

namespace GameMessgeHandle.ChatMessageCompoment
{
    /// <summary>
    /// 聊天协议处理类：自己发出的消息和服务器推送的别人的消息都走这里
    /// </summary>
    public class ChatMessageHandle
    {
        /// <summary>
        /// 收到一条聊天消息
        /// </summary>
        public static void ReceiveChat(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                // A reply that is not a dictionary, or that has no chatDto, is dropped.
                if (dict == null || !dict.ContainsKey("chatDto"))
                {
                    return;
                }
                ChatDto msg = new ChatDto(dict["chatDto"] as Dictionary<string, object>);

                //喇叭和系统消息要在主界面滚动显示
                if (msg.type == (int)ChatChanelType.CHAT_CHANEL_TYPE_SONA || msg.type == (int)ChatChanelType.CHAT_CHANEL_TYPE_SYSTEM)
                {
                    GameDataCenter.GetInstance().systemChatList.Add(msg);
                }

                // Returning here means the message reaches only ReceiveMsg, skipping the buffers
                // and the AddBroadCast call below.
                if (gameGlobal.g_ChatUI != null)
                {
                    gameGlobal.g_ChatUI.ReceiveMsg(msg);
                    return;
                }

                //聊天界面还没打开时先存起来，打开时显示
                ChatData chatData = GameDataCenter.GetInstance().m_chatData;
                // Private and society messages share one buffer. Every other type, system
                // included, goes to the world buffer, and horn messages go to the broadcast buffer
                // as well.
                if (msg.type == (int)ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE || msg.type == (int)ChatChanelType.CHAT_CHANEL_TYPE_SOCIETY)
                {
                    AddMsg(chatData.m_privateChatList, msg);
                }
                else
                {
                    AddMsg(chatData.m_worldChatList, msg);
                    if (msg.type == (int)ChatChanelType.CHAT_CHANEL_TYPE_SONA)
                    {
                        AddMsg(chatData.m_broadCastList, msg);
                    }
                }
                if (msg.type == (int)ChatChanelType.CHAT_CHANEL_TYPE_SONA && gameGlobal.g_mainUI != null)
                {
                    gameGlobal.g_mainUI.AddBroadCast();
                }
            }
        }

        /// <summary>
        /// 每个列表最多留 17 条（与聊天界面相同）
        /// </summary>
        static void AddMsg(List<ChatDto> list, ChatDto msg)
        {
            // The oldest entry is removed once more than 16 are stored. With 17 stored, one is
            // removed and the new one added, which leaves 17, so a list filled only through here
            // never grows past 17.
            if (list.Count > 16)
            {
                list.RemoveAt(0);
            }
            list.Add(msg);
        }
    }
}
