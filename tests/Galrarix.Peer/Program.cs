// The second process of the cross-process tests: plays the other side of a channel.
//   listen <channel>              prints "ready", then each received message as one JSON line
//   send <channel> <text>...      sends each text back to back with SendMessage(channel, obj)
//   lan <userId>                  LanMessage on the first free port, online as userId; prints
//                                 "ready <port>", "host <userId>", "text <sender> <text>"; reads
//                                 "text <userId> <text>" and "offline" from stdin
//   im <userId> [proxyPort]       NetMessage login as userId (through the HTTP proxy); prints "login <state>", "recv <sender>
//                                 <text>", "sent <result> <error>", "notice <type> <json>", "done
//                                 <result> <group> <attach>"; reads "text <userId> <text>",
//                                 "apply <group> <declared>", "quit <group>" from stdin
using System;
using Galrarix.WinForm.IM;
using Galrarix.WinForm.Net;
using Newtonsoft.Json;

namespace Galrarix.Peer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args[0])
            {
                case "listen":
                    LocalChannel.Listen(args[1], msg => Console.WriteLine(JsonConvert.SerializeObject(msg)));
                    Console.WriteLine("ready");
                    Console.ReadLine();
                    return 0;
                case "send":
                    for (var i = 2; i < args.Length; i++)
                    {
                        if (!LocalChannel.SendMessage(args[1], args[i])) return 1;
                    }
                    return 0;
                case "lan":
                    for (var port = 25255; port <= 25305 && !LanMessage.Init(port); port++) { }
                    LanMessage.Manager.TextMessageReceived += (s, e) => Console.WriteLine("text " + e.Message.HostAddr + " " + e.Message.NormalMsg);
                    LanMessage.Manager.LivedHost.HostOnline += (s, e) => Console.WriteLine("host " + e.Host.GroupName);
                    Console.WriteLine("ready " + LanMessage.Port);
                    LanMessage.Online(args[1]);
                    for (string line; (line = Console.ReadLine()) != null;)
                    {
                        var words = line.Split(new[] { ' ' }, 3);
                        if (words[0] == "text") LanMessage.SendText(words[2], words[1]);
                        if (words[0] == "offline") LanMessage.OffLine();
                    }
                    return 0;
                case "im":
                    NetMessage.OnLoginStateChanged += code => Console.WriteLine("login " + code);
                    NetMessage.OnReceiveTextMessage += (sender, receiver, text) => Console.WriteLine("recv " + sender + " " + text);
                    NetMessage.OnSendTextMessageResult += (key, result, error) => Console.WriteLine("sent " + result + " " + error);
                    NetMessage.OnReceiveGroupNotice += (type, notice) => Console.WriteLine("notice " + type + " " + JsonConvert.SerializeObject(notice));
                    GroupCompleteHandler done = (result, group, attach) => Console.WriteLine("done " + result + " " + group + " " + attach);
                    if (args.Length > 2) Galrarix.WinForm.Utility.SetProxy(new Galrarix.WinForm.ProxyInfo { host = "127.0.0.1", port = int.Parse(args[2]) });
                    NetMessage.Init("token", "key");
                    NetMessage.Login(args[1]);
                    for (string line; (line = Console.ReadLine()) != null;)
                    {
                        var words = line.Split(new[] { ' ' }, 3);
                        if (words[0] == "text") NetMessage.SendText(words[2], words[1], out _);
                        if (words[0] == "apply") NetMessage.ApplyJoinGroup(words[1], words[2], done);
                        if (words[0] == "quit") NetMessage.QuitGroup(words[1], done);
                    }
                    return 0;
            }
            return 2;
        }
    }
}
