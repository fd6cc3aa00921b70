/*
 * Keeps one process-wide table that maps each command string to its handler, and routes every
 * incoming server message through that table. Each module's register class fills the table by
 * calling RegisterMsgHanle, and RegisterAllMessage runs all of those classes once. HandleMessage
 * then looks up the command and calls its handler with the error code and the payload.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameMessgeHandle
{
    /// <summary>
    /// 服务器消息的处理函数：errorCode 为 "0" 表示成功，data 为服务器返回的数据（可能为 null）
    /// </summary>
    public delegate void MessageHandler(string errorCode, object data);

    /// <summary>
    /// 消息注册与分发：按命令字保存处理函数，收到服务器消息后调用对应的处理函数
    /// </summary>
    public class MessgeHandle
    {
        /// <summary>
        /// The table is static, so the registrations from every module share one table for the life
        /// of the process.
        /// </summary>
        private static Dictionary<string, MessageHandler> m_handleList = new Dictionary<string, MessageHandler>();

        /// <summary>
        /// The flag is set before the module registrations run, so a second call to
        /// RegisterAllMessage returns at once.
        /// </summary>
        private static bool m_isRegister = false;

        /// <summary>
        /// 注册一条命令的处理函数（同一命令再注册时替换旧的）
        /// </summary>
        public static void RegisterMsgHanle(string cmd, MessageHandler handler)
        {
            m_handleList[cmd] = handler;
        }

        /// <summary>
        /// 注册所有模块的消息（只注册一次）
        /// </summary>
        public static void RegisterAllMessage()
        {
            if (m_isRegister)
            {
                return;
            }
            m_isRegister = true;
            LoginMessageRegister.RegisterMessage();
            CommonMessageRegister.RegisterMessage();
            PlayerMessageRegister.RegisterMessage();
            PackageMessageRegister.RegisterMessage();
            BuildingMessageRegister.RegisterMessage();
            LevelMessageRegister.RegisterMessage();
            FightAreaMessageRegister.RegisterMessage();
            ChatMessageRegister.RegisterMessage();
            AchieveMessageRegister.RegisterMessage();
        }

        /// <summary>
        /// 是否有这条命令的处理函数
        /// </summary>
        public static bool HasHandle(string cmd)
        {
            return m_handleList.ContainsKey(cmd);
        }

        /// <summary>
        /// 把服务器的一条消息交给它的处理函数
        /// </summary>
        public static void HandleMessage(string cmd, string errorCode, object data)
        {
            MessageHandler handler;
            // A command with no registered handler is logged and dropped.
            if (!m_handleList.TryGetValue(cmd, out handler))
            {
                Debug.Log("no handle for message: " + cmd);
                return;
            }
            // A failing code is only logged here. The handler still runs and decides what the
            // failure means, as the login handlers do.
            if (errorCode != "0")
            {
                Debug.LogWarning("message " + cmd + " errorCode: " + errorCode);
            }
            handler(errorCode, data);
        }
    }
}
