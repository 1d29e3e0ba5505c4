// Stand-in for the cloud IM/VoIP SDK CCPDemo_CSharp (its service cannot be had here); compiled
// into the Galrarix assembly because CCPCall takes 004's Net.I*Interface sinks. Only the members
// 004's NetMessage and its event sinks use. The "cloud" is CCPRelay on 127.0.0.1 (port from the
// environment variable CCP_RELAY_PORT, default 25400), started by the first instance that finds
// none. Every call returns at once; its result comes later from the connection's reader thread.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Galrarix.WinForm.CollectionRef.Net;
using Newtonsoft.Json.Linq;

namespace CCPDemo_CSharp
{
    public class CCPCall
    {
        private static readonly CCPCall single = new CCPCall();
        private static int lastMatchKey;
        private readonly object sync = new object();
        private TcpClient connection;
        private StreamWriter writer;
        private string user;
        private int proxyType = -1, proxyPort;
        private string proxyHost, proxyUser, proxyPwd;

        public static bool enabledLog { get; set; }
        public static CCPCall instance => single;

        public AccountConfigInfo configInfo { get; } = new AccountConfigInfo();
        public Net.ILoginInterface loginInterface { get; set; }
        public Net.IInstantMsgInterface instantmsgInterface { get; set; }
        public Net.IGroupManagerMessageInterface groupManagerMessageInterface { get; set; }

        internal static int RelayPort => int.TryParse(Environment.GetEnvironmentVariable("CCP_RELAY_PORT"), out var port) ? port : 25400;

        /// <summary>Type 1 = HTTP proxy (CONNECT), anything else = SOCKS5; used for the relay connection.</summary>
        public void SetProxy(int type, string host, int port, string user, string pwd)
        {
            proxyType = type;
            proxyHost = host;
            proxyPort = port;
            proxyUser = user;
            proxyPwd = pwd;
        }

        /// <summary>
        /// Connects to the relay (starting one when none answers) and logs in as configInfo.userName:
        /// onConnected, or onConnectError(ConnectFailed / Unauthorized); a connection lost later gives
        /// onConnectError(Disconnected).
        /// </summary>
        public int LoginCCP()
        {
            LogOutCCP();
            var name = configInfo.userName;
            new Thread(() =>
            {
                TcpClient tcp;
                try
                {
                    tcp = Open();
                }
                catch (Exception)
                {
                    CCPRelay.TryStart(RelayPort);
                    try
                    {
                        tcp = Open();
                    }
                    catch (Exception e)
                    {
                        Log("connect failed: " + e.Message);
                        loginInterface?.onConnectError(new ECConnectState { code = ECConnectStateCode.ECConnectState_ConnectFailed });
                        return;
                    }
                }
                var reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
                var w = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                JObject answer = null;
                try
                {
                    w.WriteLine(new JObject { ["op"] = "login", ["user"] = name, ["appKey"] = configInfo.appKey }.ToString(Newtonsoft.Json.Formatting.None));
                    var line = reader.ReadLine();
                    if (line != null) answer = JObject.Parse(line);
                }
                catch (Exception)
                {
                }
                if (answer == null || (int)answer["code"] != 200)
                {
                    tcp.Close();
                    loginInterface?.onConnectError(new ECConnectState { code = answer == null ? ECConnectStateCode.ECConnectState_ConnectFailed : ECConnectStateCode.ECConnectState_Unauthorized });
                    return;
                }
                lock (sync)
                {
                    connection = tcp;
                    writer = w;
                    user = name;
                }
                loginInterface?.onConnected();
                Read(tcp, reader);
            }) { IsBackground = true }.Start();
            return 0;
        }

        public int LogOutCCP()
        {
            lock (sync)
            {
                connection?.Close();
                connection = null;
                writer = null;
            }
            return 0;
        }

        private TcpClient Open()
        {
            var tcp = new TcpClient();
            try
            {
                if (proxyType < 0 || string.IsNullOrEmpty(proxyHost))
                {
                    tcp.Connect(IPAddress.Loopback, RelayPort);
                    return tcp;
                }
                tcp.Connect(proxyHost, proxyPort);
                var stream = tcp.GetStream();
                if (proxyType == 1)
                {
                    var request = "CONNECT 127.0.0.1:" + RelayPort + " HTTP/1.1\r\nHost: 127.0.0.1:" + RelayPort + "\r\n";
                    if (!string.IsNullOrEmpty(proxyUser)) request += "Proxy-Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(proxyUser + ":" + proxyPwd)) + "\r\n";
                    var bytes = Encoding.ASCII.GetBytes(request + "\r\n");
                    stream.Write(bytes, 0, bytes.Length);
                    // The answer head ends with an empty line; read it byte by byte so nothing after it is lost.
                    var head = new StringBuilder();
                    while (!head.ToString().EndsWith("\r\n\r\n"))
                    {
                        var b = stream.ReadByte();
                        if (b < 0) throw new IOException("proxy closed");
                        head.Append((char)b);
                    }
                    if (head.ToString().Split(' ')[1] != "200") throw new IOException("proxy: " + head);
                }
                else
                {
                    var auth = string.IsNullOrEmpty(proxyUser) ? (byte)0 : (byte)2;
                    stream.Write(new byte[] { 5, 1, auth }, 0, 3);
                    if (ReadBytes(stream, 2)[1] != auth) throw new IOException("socks: method refused");
                    if (auth == 2)
                    {
                        var u = Encoding.UTF8.GetBytes(proxyUser);
                        var p = Encoding.UTF8.GetBytes(proxyPwd ?? "");
                        var msg = new byte[3 + u.Length + p.Length];
                        msg[0] = 1; msg[1] = (byte)u.Length; u.CopyTo(msg, 2); msg[2 + u.Length] = (byte)p.Length; p.CopyTo(msg, 3 + u.Length);
                        stream.Write(msg, 0, msg.Length);
                        if (ReadBytes(stream, 2)[1] != 0) throw new IOException("socks: authentication failed");
                    }
                    stream.Write(new byte[] { 5, 1, 0, 1, 127, 0, 0, 1, (byte)(RelayPort >> 8), (byte)RelayPort }, 0, 10);
                    if (ReadBytes(stream, 10)[1] != 0) throw new IOException("socks: connect refused");
                }
                return tcp;
            }
            catch (Exception)
            {
                tcp.Close();
                throw;
            }
        }

        private static byte[] ReadBytes(Stream stream, int count)
        {
            var bytes = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(bytes, read, count - read)) == 0) throw new IOException("proxy closed");
            }
            return bytes;
        }

        private void Read(TcpClient tcp, StreamReader reader)
        {
            try
            {
                for (string line; (line = reader.ReadLine()) != null;) Deliver(JObject.Parse(line));
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (sync)
            {
                if (connection != tcp) return;
                connection = null;
                writer = null;
            }
            loginInterface?.onConnectError(new ECConnectState { code = ECConnectStateCode.ECConnectState_Disconnected });
        }

        private static void Log(string text)
        {
            if (enabledLog) System.Diagnostics.Trace.WriteLine("CCPCall: " + text);
        }

        /// <summary>
        /// Sends the request under a fresh match key; not logged in, the result (401) comes from a
        /// pool thread instead of the relay.
        /// </summary>
        private uint Request(JObject request)
        {
            var key = (uint)Interlocked.Increment(ref lastMatchKey);
            request["key"] = key;
            request["at"] = DateTime.UtcNow.Ticks;
            var line = request.ToString(Newtonsoft.Json.Formatting.None);
            lock (sync)
            {
                try
                {
                    if (writer != null)
                    {
                        writer.WriteLine(line);
                        return key;
                    }
                }
                catch (IOException)
                {
                }
            }
            request["code"] = 401;
            ThreadPool.QueueUserWorkItem(_ => Deliver(request));
            return key;
        }

        /// <summary>
        /// Hands a relay message (a result echoing its request, a text or a notice) to the sinks. Like
        /// the network delay of the real service, a result comes no sooner than 100 ms after its call:
        /// callers such as NetMessage register their completion only after the call has returned.
        /// </summary>
        private void Deliver(JObject m)
        {
            Log(m.ToString(Newtonsoft.Json.Formatting.None));
            var wait = (long?)m["at"] + TimeSpan.TicksPerMillisecond * 100 - DateTime.UtcNow.Ticks;
            if (wait > 0) Thread.Sleep(TimeSpan.FromTicks(wait.Value));
            var code = (int?)m["code"] ?? 0;
            var key = (uint?)m["key"] ?? 0;
            var g = (string)m["group"];
            var member = (string)m["member"];
            var date = (string)m["date"];
            var im = instantmsgInterface;
            var gm = groupManagerMessageInterface;
            switch ((string)m["op"])
            {
                case "text":
                    im?.onSendInstanceReportMessage(code, new ECMessage { sender = user, receiver = (string)m["receiver"], msgContent = Encoding.UTF8.GetBytes((string)m["text"]) }, key);
                    break;
                case "textin":
                    im?.onReceiveInstanceTextMessage(new ECMessage { sender = (string)m["sender"], receiver = (string)m["receiver"], msgContent = Encoding.UTF8.GetBytes((string)m["text"]) });
                    break;
                case "create": gm?.onCreateGroup(code, g, new ECGroupDetailInfo(), key); break;
                case "dismiss": gm?.onDeleteGroup(code, g, key); break;
                case "invite": gm?.onInviteJoinGroup(code, g, m["members"].ToObject<string[]>(), (bool)m["confirm"] ? 1 : 0, key); break;
                case "join": gm?.onJoinGroup(code, g, key); break;
                case "reply": gm?.onReplyRequestJoinGroup(code, g, member, (int)m["confirm"], key); break;
                case "remove": gm?.onDeleteGroupMember(code, g, member, key); break;
                case "quit": gm?.onQuitGroup(code, g, key); break;
                case "role": gm?.onSetGroupMemberRole(code, key); break;
                case "dismissed": im?.onEventGroupNoticeDismissGroup(g, date); break;
                case "invited": im?.onEventGroupNoticeInviteJoin(g, date, (string)m["admin"], (int)m["confirm"]); break;
                case "joined": im?.onEventGroupNoticeJoinedGroup(g, date, member, (string)m["declared"]); break;
                case "applied": im?.onEventGroupNoticeApplyJoin(g, date, member, (string)m["declared"]); break;
                case "replied": im?.onEventGroupNoticeReplyApplyJoin(g, date, (string)m["admin"], member, (int)m["confirm"]); break;
                case "removed": im?.onEventGroupNoticeRemoveMember(g, date, member); break;
                case "quitted": im?.onEventGroupNoticeQuitGroup(g, date, member); break;
                case "rolechanged": im?.onEventGroupNoticeChangeMemberRole(g, date, member, (int)m["role"]); break;
            }
        }

        public int sendInstanceTextMessage(string receiver, string text, string userData, out string msgId, out uint matchKey)
        {
            msgId = Guid.NewGuid().ToString("N");
            matchKey = Request(new JObject { ["op"] = "text", ["receiver"] = receiver, ["text"] = text, ["userData"] = userData, ["msgId"] = msgId });
            return 0;
        }

        public int CreateGroup(string name, int type, string province, string city, int scope, string declared, int permission, int isDismiss, string groupDomain, bool isDiscuss, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "create", ["name"] = name });
            return 0;
        }

        public int DismissGroup(string groupId, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "dismiss", ["group"] = groupId });
            return 0;
        }

        public int InviteJoinGroup(string groupId, string declared, string[] members, int count, bool confirm, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "invite", ["group"] = groupId, ["declared"] = declared, ["members"] = new JArray(members), ["confirm"] = confirm });
            return 0;
        }

        public int JoinGroup(string groupId, string declared, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "join", ["group"] = groupId, ["declared"] = declared });
            return 0;
        }

        public int ReplyRequestJoinGroup(string groupId, string member, int confirm, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "reply", ["group"] = groupId, ["member"] = member, ["confirm"] = confirm });
            return 0;
        }

        public int DeleteGroupMember(string groupId, string member, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "remove", ["group"] = groupId, ["member"] = member });
            return 0;
        }

        public int QuitGroup(string groupId, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "quit", ["group"] = groupId });
            return 0;
        }

        public int SetGroupMemberRole(string groupId, string member, int role, out uint matchKey)
        {
            matchKey = Request(new JObject { ["op"] = "role", ["group"] = groupId, ["member"] = member, ["role"] = role });
            return 0;
        }
    }

    public enum LoginAuthType { LoginAuthType_NormalAuth = 1 }

    public enum ECConnectStateCode
    {
        State_ConnectSuccess = 0,
        ECConnectState_ConnectFailed = 3,
        ECConnectState_Disconnected = 4,
        ECConnectState_Unauthorized = 5
    }

    public class ECConnectState
    {
        public ECConnectStateCode code;
    }

    public class ECMessage
    {
        public string sender;
        public string receiver;
        public byte[] msgContent;
    }

    /// <summary>The texts of the relay's failure codes.</summary>
    public static class CCErrorCode
    {
        public static string ErrorDesc(string code)
        {
            switch (code)
            {
                case "400": return "Bad request";
                case "401": return "Not logged in";
                case "403": return "Not allowed: the caller is not a member or lacks the role";
                case "404": return "Unknown group";
                case "406": return "Not a member of the group";
                case "409": return "Already a member of the group";
                case "410": return "Receiver offline";
                default: return "Error " + code;
            }
        }
    }

    public class ECGroupDetailInfo { }
    public class ECModifyGroupInfo { }
    public class ECGroupSearchInfo { }
    public class ECGroupMember { }
    public class ECGroupSimpleInfo { }
    public class ECGroupMemberCard { }
    public enum ECVoipEventCode { }
    public class ECCallBackInfo { }
    public class ECMeetingMemberInfo { }
    public class ECVideoMeetingMsg { }
    public class ECMeetingInfo { }
    public class ECInterphoneMsg { }
    public class ECVoiceMeetingMsg { }
}
