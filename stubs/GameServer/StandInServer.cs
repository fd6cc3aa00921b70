// Stand-in for the game's servers (the real login, version and game servers are not rebuilt here).
//
// What it answers: on http://127.0.0.1:<userServerPort>/ the login server's calls
// (LoginServer/webservice/game/register, login, loginVersion, updateArea), the phone SDK's sign-in checks
// (LoginServer/User?sid=, NdUser, TbUser, I4User, KyUser), the version file GameStart fetches
// (IPhone/config/g_IconData, same versions as the client's config so nothing is updated) and the resource list it
// points at; on TCP <gameServerIP>:<gameServerPort> the game socket protocol (frames of a 4-byte big-endian length and
// UTF-8 JSON, {"cmd","data"} in, {"cmd","errorCode","data"} out): every command of the client gets exactly one reply
// of the same cmd, built from one small in-memory world seeded from seed.json (accounts, the player "Hero", pets, items,
// friends, mails, shop, tasks, levels, arena, events, ...) and the request's values, plus pushes (currency updates,
// level-up, chat to the other connected players). It keeps no game rules beyond what a reply needs; purchases with real
// money answer an unpaid order id, and nothing pays one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Entry of the stand-in server: Start listens on loopback (HTTP and game socket), Stop ends it.
    /// </summary>
    public static class StandInServer
    {
        static GameState s_state;
        static Dictionary<string, string> s_config;
        static HttpListener s_http;
        static TcpListener s_tcp;
        static readonly List<Session> s_sessions = new List<Session>();
        static volatile bool s_running;

        /// <summary>
        /// Reads the game's config file (name=value lines) and the seed, starts listening on background
        /// threads and returns once listening.
        /// </summary>
        public static void Start(string configFile, string seedFile)
        {
            if (s_running)
            {
                Stop();
            }
            s_config = ReadConfig(configFile);
            s_state = new GameState(seedFile);

            s_http = new HttpListener();
            s_http.Prefixes.Add("http://127.0.0.1:" + Config("userServerPort") + "/");
            s_http.Start();

            s_tcp = new TcpListener(IPAddress.Loopback, int.Parse(Config("gameServerPort")));
            s_tcp.Start();
            s_running = true;

            StartThread(HttpLoop, "StandIn.Http");
            StartThread(AcceptLoop, "StandIn.Accept");
            Console.WriteLine("[GameServer] listening: http 127.0.0.1:" + Config("userServerPort") + ", game 127.0.0.1:" + Config("gameServerPort"));
        }

        /// <summary>
        /// Stops listening and closes every connection.
        /// </summary>
        public static void Stop()
        {
            s_running = false;
            try { if (s_http != null) s_http.Close(); } catch (Exception) { }
            try { if (s_tcp != null) s_tcp.Stop(); } catch (Exception) { }
            lock (s_sessions)
            {
                foreach (Session session in s_sessions)
                {
                    session.Close();
                }
                s_sessions.Clear();
            }
            s_http = null;
            s_tcp = null;
        }

        #region config

        static Dictionary<string, string> ReadConfig(string file)
        {
            Dictionary<string, string> config = new Dictionary<string, string>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                config[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return config;
        }

        internal static string Config(string name)
        {
            string value;
            return s_config != null && s_config.TryGetValue(name, out value) ? value : string.Empty;
        }

        #endregion

        #region HTTP

        static void HttpLoop()
        {
            while (s_running)
            {
                HttpListenerContext context;
                try
                {
                    context = s_http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { AnswerHttp(context); });
            }
        }

        static void AnswerHttp(HttpListenerContext context)
        {
            int status = 200;
            string body;
            try
            {
                lock (s_state.Lock)
                {
                    body = LoginHttp.Answer(s_state, context.Request.Url.AbsolutePath, context.Request.QueryString);
                }
                if (body == null)
                {
                    status = 404;
                    body = string.Empty;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] http error " + context.Request.Url + ": " + e);
                status = 500;
                body = string.Empty;
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region game socket

        static void StartThread(ThreadStart start, string name)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Name = name;
            thread.Start();
        }

        internal static List<Session> Sessions()
        {
            lock (s_sessions)
            {
                return new List<Session>(s_sessions);
            }
        }

        static void AcceptLoop()
        {
            while (s_running)
            {
                TcpClient client;
                try
                {
                    client = s_tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                Session session = new Session(client);
                lock (s_sessions)
                {
                    s_sessions.Add(session);
                }
                StartThread(delegate { ReceiveLoop(session); }, "StandIn.Session");
            }
        }

        static void ReceiveLoop(Session session)
        {
            try
            {
                byte[] head = new byte[4];
                while (s_running)
                {
                    if (!session.ReadFully(head))
                    {
                        break;
                    }
                    int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    byte[] body = new byte[length];
                    if (!session.ReadFully(body))
                    {
                        break;
                    }
                    Dictionary<string, object> message = Json.Parse(Encoding.UTF8.GetString(body)) as Dictionary<string, object>;
                    if (message != null)
                    {
                        Handle(session, message);
                    }
                }
            }
            catch (Exception e)
            {
                if (s_running)
                {
                    Console.WriteLine("[GameServer] connection closed: " + e.Message);
                }
            }
            session.Close();
            lock (s_sessions)
            {
                s_sessions.Remove(session);
            }
        }

        /// <summary>
        /// Runs one command under the state lock and answers it; then sends the pushes it made.
        /// </summary>
        static void Handle(Session session, Dictionary<string, object> message)
        {
            string cmd = D.Str(message, "cmd");
            Dictionary<string, object> data = D.Get(message, "data") as Dictionary<string, object>;
            Outgoing reply;
            List<Outgoing> before;
            List<Outgoing> pushes;
            lock (s_state.Lock)
            {
                Ctx ctx = new Ctx(s_state, session, data != null ? data : new Dictionary<string, object>());
                string errorCode = "0";
                Dictionary<string, object> replyData;
                try
                {
                    replyData = Commands.Run(cmd, ctx);
                }
                catch (Fail fail)
                {
                    Console.WriteLine("[GameServer] " + cmd + " -> errorCode " + fail.code + " (" + fail.Message + ")");
                    errorCode = fail.code;
                    replyData = new Dictionary<string, object>();
                }
                catch (Exception e)
                {
                    Console.WriteLine("[GameServer] " + cmd + " failed: " + e);
                    errorCode = "99";
                    replyData = new Dictionary<string, object>();
                }
                ctx.PushChanges();
                reply = new Outgoing(session, cmd, replyData, errorCode);
                reply.Serialize();
                before = ctx.currencyPushes;
                pushes = ctx.pushes;
                foreach (Outgoing push in before)
                {
                    push.Serialize();
                }
                foreach (Outgoing push in pushes)
                {
                    push.Serialize();
                }
            }
            // the new currencies reach the client before the reply, so the page the reply refreshes shows them
            foreach (Outgoing push in before)
            {
                push.Send();
            }
            reply.Send();
            foreach (Outgoing push in pushes)
            {
                push.Send();
            }
        }

        #endregion
    }

    /// <summary>
    /// One client connection of the game socket and the player logged in on it.
    /// </summary>
    class Session
    {
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;
        readonly object m_sendLock = new object();

        public Dictionary<string, object> account;
        public string playerId;
        public string pvpOpponent;      // the player of the PVP fight in progress

        public Session(TcpClient client)
        {
            m_client = client;
            m_stream = client.GetStream();
        }

        public bool ReadFully(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = m_stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        public void SendFrame(byte[] body)
        {
            byte[] frame = new byte[body.Length + 4];
            frame[0] = (byte)(body.Length >> 24);
            frame[1] = (byte)(body.Length >> 16);
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            try
            {
                lock (m_sendLock)
                {
                    m_stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Close()
        {
            try { m_client.Close(); } catch (Exception) { }
        }
    }

    /// <summary>
    /// A reply or push: {"cmd", "errorCode", "data"}, serialized under the state lock, sent after it.
    /// </summary>
    class Outgoing
    {
        readonly Session m_to;
        readonly Dictionary<string, object> m_message;
        byte[] m_body;

        public Outgoing(Session to, string cmd, object data, string errorCode = "0")
        {
            m_to = to;
            m_message = D.Obj("cmd", cmd, "errorCode", errorCode, "data", data);
        }

        public Session To
        {
            get { return m_to; }
        }

        public void Serialize()
        {
            m_body = Encoding.UTF8.GetBytes(Json.Serialize(m_message));
        }

        public void Send()
        {
            m_to.SendFrame(m_body);
        }
    }

    /// <summary>
    /// What a command handler works with: the state, the connection, the request and the pushes to send.
    /// </summary>
    class Ctx
    {
        public readonly GameState st;
        public readonly Session session;
        public readonly Dictionary<string, object> req;
        public readonly List<Outgoing> pushes = new List<Outgoing>();
        public readonly List<Outgoing> currencyPushes = new List<Outgoing>();
        readonly string m_playerId;
        readonly int m_gold;
        readonly int m_money;
        readonly int m_lv;

        public Ctx(GameState state, Session session, Dictionary<string, object> req)
        {
            st = state;
            this.session = session;
            this.req = req;
            m_playerId = session.playerId;
            Dictionary<string, object> rec = state.Record(session.playerId);
            if (rec != null)
            {
                Dictionary<string, object> player = D.Dic(rec, "player");
                m_gold = D.Int(player, "gold");
                m_money = D.Int(player, "money");
                m_lv = D.Int(player, "lv");
            }
        }

        /// <summary>
        /// The record of the player logged in on this connection.
        /// </summary>
        public Dictionary<string, object> Rec
        {
            get
            {
                Dictionary<string, object> rec = st.Record(session.playerId);
                if (rec == null)
                {
                    throw new Fail("1", "no player logged in");
                }
                return rec;
            }
        }

        public Dictionary<string, object> Player
        {
            get { return D.Dic(Rec, "player"); }
        }

        public int Int(string key, int def = 0)
        {
            return D.Int(req, key, def);
        }

        public string Str(string key)
        {
            return D.Str(req, key);
        }

        public void Push(Session to, string cmd, object data)
        {
            pushes.Add(new Outgoing(to, cmd, data));
        }

        /// <summary>
        /// Takes a price from a player currency ("gold", "money"); Fail 2 when there is not enough.
        /// </summary>
        public void Pay(string currency, int price)
        {
            if (price <= 0)
            {
                return;
            }
            if (D.Int(Player, currency) < price)
            {
                throw new Fail("2", "not enough " + currency);
            }
            D.Add(Player, currency, -price);
        }

        /// <summary>
        /// After a command: pushes the currencies and the level that changed (common#update_gold,
        /// common#update_money, sent before the reply; player#level_up, after it) to this connection.
        /// </summary>
        public void PushChanges()
        {
            Dictionary<string, object> rec = st.Record(session.playerId);
            if (rec == null || m_playerId != session.playerId)
            {
                return;     // no player, or logged in by this command
            }
            Dictionary<string, object> player = D.Dic(rec, "player");
            if (D.Int(player, "gold") != m_gold)
            {
                currencyPushes.Add(new Outgoing(session, "common#update_gold", D.Obj("gold", D.Int(player, "gold"))));
            }
            if (D.Int(player, "money") != m_money)
            {
                currencyPushes.Add(new Outgoing(session, "common#update_money", D.Obj("silver", D.Int(player, "money"))));
            }
            if (D.Int(player, "lv") > m_lv)
            {
                Push(session, "player#level_up", D.Obj("playerDto", st.PlayerDto(rec)));
            }
        }
    }
}
