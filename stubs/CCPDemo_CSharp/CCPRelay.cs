// Stand-in for the cloud IM service behind CCPDemo_CSharp: a relay on 127.0.0.1 that the first
// CCPCall instance starts. One JSON object per line; it keeps the logged-in users and the groups
// (members with roles 1 owner, 2 admin, 3 member; pending applications), answers each request with
// the request plus "code" (200 or a CCErrorCode code) and pushes the group notices to the others.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CCPDemo_CSharp
{
    internal class CCPRelay
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, StreamWriter> users = new Dictionary<string, StreamWriter>();
        private static readonly Dictionary<string, Group> groups = new Dictionary<string, Group>();
        private static int lastGroup;

        private class Group
        {
            public readonly Dictionary<string, int> Roles = new Dictionary<string, int>();
            public readonly HashSet<string> Applicants = new HashSet<string>();
        }

        /// <summary>Starts the relay on the port unless it is taken (by another relay).</summary>
        public static bool TryStart(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                return false;
            }
            new Thread(() =>
            {
                while (true)
                {
                    var tcp = listener.AcceptTcpClient();
                    new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return true;
        }

        private static void Serve(TcpClient tcp)
        {
            string user = null;
            var writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
            try
            {
                var reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    var request = JObject.Parse(line);
                    lock (sync)
                    {
                        if ((string)request["op"] == "login")
                        {
                            user = (string)request["user"];
                            if (!string.IsNullOrEmpty(user)) users[user] = writer;
                            Send(writer, request, string.IsNullOrEmpty(user) ? 401 : 200);
                        }
                        else if (user != null)
                        {
                            Send(writer, request, Handle(user, request));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (sync)
            {
                if (user != null && users.TryGetValue(user, out var current) && current == writer) users.Remove(user);
            }
            tcp.Close();
        }

        private static void Send(StreamWriter writer, JObject message, int code)
        {
            message["code"] = code;
            Push(writer, message);
        }

        private static void Push(StreamWriter writer, JObject message)
        {
            try
            {
                writer.WriteLine(message.ToString(Newtonsoft.Json.Formatting.None));
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Pushes a notice to each of the users that is online.</summary>
        private static void Notify(IEnumerable<string> to, string op, string groupId, JObject fields)
        {
            fields["op"] = op;
            fields["group"] = groupId;
            fields["date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            foreach (var name in to.ToList())
            {
                if (users.TryGetValue(name, out var writer)) Push(writer, fields);
            }
        }

        /// <summary>Runs one request of a logged-in user; returns the result code.</summary>
        private static int Handle(string user, JObject request)
        {
            var op = (string)request["op"];
            if (op == "text")
            {
                if (!users.TryGetValue((string)request["receiver"] ?? "", out var receiver)) return 410;
                Push(receiver, new JObject { ["op"] = "textin", ["sender"] = user, ["receiver"] = request["receiver"], ["text"] = request["text"] });
                return 200;
            }
            if (op == "create")
            {
                var id = "g" + Interlocked.Increment(ref lastGroup).ToString("D6");
                groups[id] = new Group();
                groups[id].Roles[user] = 1;
                request["group"] = id;
                return 200;
            }

            var groupId = (string)request["group"];
            var member = (string)request["member"];
            if (groupId == null || !groups.TryGetValue(groupId, out var group)) return 404;
            group.Roles.TryGetValue(user, out var role);
            var others = group.Roles.Keys.Where(name => name != user);
            switch (op)
            {
                case "dismiss":
                    if (role != 1) return 403;
                    groups.Remove(groupId);
                    Notify(others, "dismissed", groupId, new JObject());
                    return 200;
                case "invite":
                    if (role == 0) return 403;
                    var invited = request["members"].ToObject<string[]>().Where(name => !group.Roles.ContainsKey(name)).ToList();
                    var confirm = (bool)request["confirm"] ? 1 : 0;
                    foreach (var name in invited)
                    {
                        Notify(group.Roles.Keys.Where(n => n != user), "joined", groupId, new JObject { ["member"] = name, ["declared"] = request["declared"] });
                        group.Roles[name] = 3;
                    }
                    Notify(invited, "invited", groupId, new JObject { ["admin"] = user, ["confirm"] = confirm });
                    return 200;
                case "join":
                    if (role != 0) return 409;
                    group.Applicants.Add(user);
                    Notify(group.Roles.Where(r => r.Value <= 2).Select(r => r.Key), "applied", groupId, new JObject { ["member"] = user, ["declared"] = request["declared"] });
                    return 200;
                case "reply":
                    if (role == 0 || role > 2) return 403;
                    if (!group.Applicants.Remove(member ?? "")) return 406;
                    if ((int)request["confirm"] == 1)
                    {
                        Notify(others, "joined", groupId, new JObject { ["member"] = member, ["declared"] = "" });
                        group.Roles[member] = 3;
                    }
                    Notify(new[] { member }, "replied", groupId, new JObject { ["admin"] = user, ["member"] = member, ["confirm"] = request["confirm"] });
                    return 200;
                case "remove":
                    if (role == 0 || role > 2) return 403;
                    if (member == null || !group.Roles.ContainsKey(member)) return 406;
                    Notify(others, "removed", groupId, new JObject { ["member"] = member });
                    group.Roles.Remove(member);
                    return 200;
                case "quit":
                    if (role == 0) return 406;
                    group.Roles.Remove(user);
                    Notify(group.Roles.Keys, "quitted", groupId, new JObject { ["member"] = user });
                    return 200;
                case "role":
                    if (role != 1) return 403;
                    if (member == null || !group.Roles.ContainsKey(member)) return 406;
                    group.Roles[member] = (int)request["role"];
                    Notify(others, "rolechanged", groupId, new JObject { ["member"] = member, ["role"] = request["role"] });
                    return 200;
            }
            return 400;
        }
    }
}
