/*
 * Keeps one TCP connection to a game server and exchanges length-prefixed JSON packets over it.
 * Connect opens the socket and starts a background thread that reads, parses and queues packets,
 * which the main thread drains with TryGetMessage. Send can record a command as awaiting a reply,
 * and WaitReturn blocks until replies with those cmd names arrive, time runs out, or the
 * connection ends. The queue, the pending list and the flags share one lock, which is also the
 * monitor that the receive thread, SetLost and Close pulse to wake a waiting caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace NetWork.NetFrame
{
    /// <summary>
    /// 服务器发来的一条消息
    /// </summary>
    public class NetMessage
    {
        public string cmd;
        public string errorCode;
        public object data;
    }

    /// <summary>
    /// 与游戏服务器的 TCP 连接。
    /// 每个包 = 4 字节大端长度 + UTF-8 JSON 对象；
    /// 发送 {"cmd": 命令, "data": {...}}，接收 {"cmd": 命令, "errorCode": "0", "data": {...}}。
    /// 后台线程收包放进队列，主线程每帧取出处理。
    /// </summary>
    public class NetClient
    {
        /// <summary>
        /// 连接超时（毫秒）
        /// </summary>
        public const int CONNECT_TIMEOUT = 5000;

        /// <summary>
        /// 一个包的最大长度
        /// </summary>
        public const int MAX_PACKAGE_SIZE = 16 * 1024 * 1024;

        private TcpClient m_tcp;
        private NetworkStream m_stream;
        private Thread m_recvThread;

        /// <summary>
        /// Also the monitor WaitReturn sleeps on; every change that can end a wait pulses it.
        /// </summary>
        private readonly object m_lock = new object();
        private readonly Queue<NetMessage> m_recvQueue = new Queue<NetMessage>();

        // 已发出、还没有收到返回的命令（按发送顺序，带序号）
        private readonly List<KeyValuePair<int, string>> m_waitList = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// Counts only sends made with waitReturn, so pending entries carry rising numbers and
        /// WaitReturn can tell which ones came before it.
        /// </summary>
        private int m_sendSeq = 0;

        /// <summary>
        /// Set by SetLost when a read or write fails or the receive loop ends, which also happens
        /// after Close shuts the socket.
        /// </summary>
        private bool m_isLost = false;
        private bool m_isClose = false;

        public string Host { get; private set; }
        public int Port { get; private set; }

        /// <summary>
        /// 连接是否可用
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (m_lock)
                {
                    return m_tcp != null && !m_isLost && !m_isClose;
                }
            }
        }

        /// <summary>
        /// 连接是否意外断开（不是自己关闭的）
        /// </summary>
        public bool IsLost
        {
            get
            {
                lock (m_lock)
                {
                    // The close flag keeps a requested shutdown from reporting as lost.
                    return m_isLost && !m_isClose;
                }
            }
        }

        /// <summary>
        /// 是否有等待返回的命令
        /// </summary>
        public bool IsWaiting
        {
            get
            {
                lock (m_lock)
                {
                    return m_waitList.Count > 0;
                }
            }
        }

        /// <summary>
        /// 连接服务器，失败返回 false
        /// </summary>
        public bool Connect(string host, int port)
        {
            Host = host;
            Port = port;
            TcpClient tcp = new TcpClient();
            tcp.NoDelay = true;
            try
            {
                // BeginConnect plus a timed wait on its handle caps the connect at CONNECT_TIMEOUT
                // ms; EndConnect then rethrows any connect error, which the catch turns into
                // false.
                IAsyncResult result = tcp.BeginConnect(host, port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT))
                {
                    tcp.Close();
                    Debug.LogError("connect " + host + ":" + port + " time out");
                    return false;
                }
                tcp.EndConnect(result);
            }
            catch (Exception e)
            {
                tcp.Close();
                Debug.LogError("connect " + host + ":" + port + " failed: " + e.Message);
                return false;
            }

            m_tcp = tcp;
            m_stream = tcp.GetStream();
            // The stream is stored before the thread starts because ReceiveLoop reads m_stream
            // directly.
            m_recvThread = new Thread(ReceiveLoop);
            m_recvThread.IsBackground = true;
            m_recvThread.Name = "NetClient.Receive";
            m_recvThread.Start();
            Debug.Log("connect " + host + ":" + port + " success");
            return true;
        }

        /// <summary>
        /// 发送一条命令；waitReturn 为 true 时记下它，等服务器返回
        /// </summary>
        public bool Send(string cmd, Dictionary<string, object> data, bool waitReturn)
        {
            Dictionary<string, object> package = new Dictionary<string, object>();
            package["cmd"] = cmd;
            package["data"] = data != null ? data : new Dictionary<string, object>();
            byte[] body = Encoding.UTF8.GetBytes(AppUtility.Json.Serialize(package));
            byte[] head = new byte[4];
            // Big-endian length of the UTF-8 body, matching the decode in ReceiveLoop: a 300-byte
            // body (0x12C) gives 00 00 01 2C.
            head[0] = (byte)(body.Length >> 24);
            head[1] = (byte)(body.Length >> 16);
            head[2] = (byte)(body.Length >> 8);
            head[3] = (byte)body.Length;

            lock (m_lock)
            {
                if (m_tcp == null || m_isLost || m_isClose)
                {
                    return false;
                }
                // Recorded before writing so a fast reply still finds its entry; a failed write
                // clears the whole list through SetLost.
                if (waitReturn)
                {
                    m_sendSeq++;
                    m_waitList.Add(new KeyValuePair<int, string>(m_sendSeq, cmd));
                }
            }
            try
            {
                m_stream.Write(head, 0, head.Length);
                m_stream.Write(body, 0, body.Length);
                m_stream.Flush();
            }
            catch (Exception e)
            {
                Debug.LogError("send " + cmd + " failed: " + e.Message);
                SetLost();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 等待在此之前发出的命令的返回（最多 timeout 毫秒）；超时的不再等待
        /// </summary>
        public void WaitReturn(int timeout)
        {
            lock (m_lock)
            {
                // Only entries numbered up to this snapshot are waited for; commands sent by other
                // threads during the wait do not extend it.
                int lastSeq = m_sendSeq;
                DateTime end = DateTime.UtcNow.AddMilliseconds(timeout);
                while (HasWaitBefore(lastSeq) && !m_isLost && !m_isClose)
                {
                    int remain = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (remain <= 0)
                    {
                        // On timeout only the earlier entries are dropped, each with a warning,
                        // walking backwards so RemoveAt skips nothing. Example: login as 1 and bag
                        // as 2 pending, login's reply arrives, the deadline passes, bag is
                        // dropped.
                        for (int i = m_waitList.Count - 1; i >= 0; i--)
                        {
                            if (m_waitList[i].Key <= lastSeq)
                            {
                                Debug.LogWarning("no return from server: " + m_waitList[i].Value);
                                m_waitList.RemoveAt(i);
                            }
                        }
                        break;
                    }
                    // Wait releases the lock while sleeping so the receive thread can enqueue
                    // replies, and returns on a pulse or after remain ms, after which the loop
                    // rechecks.
                    Monitor.Wait(m_lock, remain);
                }
            }
        }

        /// <summary>
        /// 取出一条收到的消息
        /// </summary>
        public bool TryGetMessage(out NetMessage msg)
        {
            lock (m_lock)
            {
                if (m_recvQueue.Count > 0)
                {
                    msg = m_recvQueue.Dequeue();
                    return true;
                }
            }
            msg = null;
            return false;
        }

        /// <summary>
        /// 主动关闭连接
        /// </summary>
        public void Close()
        {
            lock (m_lock)
            {
                m_isClose = true;
                m_waitList.Clear();
                Monitor.PulseAll(m_lock);
            }
            // Closing the socket outside the lock makes the receive thread's blocked Read fail or
            // return 0, so that thread exits through SetLost.
            if (m_tcp != null)
            {
                m_tcp.Close();
            }
        }

        private bool HasWaitBefore(int seq)
        {
            for (int i = 0; i < m_waitList.Count; i++)
            {
                if (m_waitList[i].Key <= seq)
                {
                    return true;
                }
            }
            return false;
        }

        private void SetLost()
        {
            lock (m_lock)
            {
                m_isLost = true;
                m_waitList.Clear();
                Monitor.PulseAll(m_lock);
            }
        }

        private void ReceiveLoop()
        {
            byte[] head = new byte[4];
            try
            {
                while (true)
                {
                    if (!ReadFull(head, 4))
                    {
                        break;
                    }
                    // Reassembles the big-endian length; a first byte of 0x80 or more yields a
                    // negative int, which the check below rejects along with anything over the 16
                    // MiB cap.
                    int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (length < 0 || length > MAX_PACKAGE_SIZE)
                    {
                        Debug.LogError("bad package length: " + length);
                        break;
                    }
                    byte[] body = new byte[length];
                    if (!ReadFull(body, length))
                    {
                        break;
                    }
                    NetMessage msg = ParseMessage(Encoding.UTF8.GetString(body));
                    // A body that does not parse is skipped alone; its length prefix was already
                    // consumed, so the next packet still starts on a boundary.
                    if (msg == null)
                    {
                        continue;
                    }
                    lock (m_lock)
                    {
                        m_recvQueue.Enqueue(msg);
                        // A reply clears the oldest pending entry with the same cmd name, whatever
                        // its sequence number.
                        for (int i = 0; i < m_waitList.Count; i++)
                        {
                            if (m_waitList[i].Value == msg.cmd)
                            {
                                m_waitList.RemoveAt(i);
                                break;
                            }
                        }
                        Monitor.PulseAll(m_lock);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
            // Every way out of the loop, an end of stream, a bad length or one of the caught
            // socket errors, lands here and marks the connection lost.
            SetLost();
        }

        private bool ReadFull(byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                // Read may return fewer bytes than asked, so the loop keeps going until count
                // bytes are in; 0 means the peer closed the stream.
                int read = m_stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    return false;
                }
                offset += read;
            }
            return true;
        }

        private static NetMessage ParseMessage(string text)
        {
            Dictionary<string, object> package = AppUtility.Json.Deserialize(text) as Dictionary<string, object>;
            // The parsed result must be a dictionary holding cmd; anything else is logged and
            // dropped, and a null or missing errorCode becomes "0".
            if (package == null || !package.ContainsKey("cmd"))
            {
                Debug.LogError("bad package: " + text);
                return null;
            }
            NetMessage msg = new NetMessage();
            msg.cmd = Convert.ToString(package["cmd"]);
            object errorCode;
            msg.errorCode = package.TryGetValue("errorCode", out errorCode) && errorCode != null ? Convert.ToString(errorCode) : "0";
            object data;
            msg.data = package.TryGetValue("data", out data) ? data : null;
            return msg;
        }
    }
}
