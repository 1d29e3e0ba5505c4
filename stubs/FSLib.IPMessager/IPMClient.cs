// Replacement of the IP-messenger library FSLib.IPMessager (not served by any registry): only the
// members 004's LanMessage, IPMessagerNet and 007's JsLan call, doing the work over UDP and TCP on
// 127.0.0.1. Nothing leaves the machine: a "broadcast" goes to 127.0.0.1 on each port of the range.
// Packet: version, packet number, command, options, group name, nick name, text, extended text,
// joined by '\0'. Files offered to a host are fetched by it at once over TCP into
// <temp>/IPMessager/<its port>/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FSLib.IPMessager.Core;
using FSLib.IPMessager.Define;
using FSLib.IPMessager.Entity;

namespace FSLib.IPMessager
{
    public class IPMClient
    {
        internal const int FirstPort = 25255, LastPort = 25305;
        internal UdpClient Udp;
        internal TcpListener FileServer;
        internal bool IsOnline;
        private readonly HashSet<string> cancelled = new HashSet<string>();

        public IPMClient(Config config)
        {
            Config = config;
            OnlineHost = new OnlineHost();
            Commander = new CommandExecutor(this);
            FileTaskManager = new FileTaskManager();
            try
            {
                // Mono sets SO_REUSEADDR on every socket, which would let two clients share a port.
                Udp = new UdpClient();
                Udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                Udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, config.Port));
                // The file listener takes a loopback port picked by the system, and
                // PerformSendFile sends that port number in the offer's extended text. In the IP
                // messenger protocol, files are instead fetched over TCP on the same port number
                // that the UDP messages use.
                FileServer = new TcpListener(IPAddress.Loopback, 0);
                FileServer.Start();
            }
            catch (SocketException)
            {
                Udp?.Close();
                Udp = null;
                return;
            }
            IsInitialized = true;
            new Thread(ReceiveLoop) { IsBackground = true }.Start();
            new Thread(ServeFiles) { IsBackground = true }.Start();
        }

        public CommandExecutor Commander { get; }
        public FileTaskManager FileTaskManager { get; }
        public bool IsInitialized { get; private set; }
        public Config Config { get; }
        public OnlineHost OnlineHost { get; }

        public void Online()
        {
            IsOnline = true;
            Broadcast(Consts.Commands.BrEntry);
        }

        public void OffLine()
        {
            IsOnline = false;
            Broadcast(Consts.Commands.BrExit);
        }

        private void Broadcast(Consts.Commands cmd)
        {
            for (var port = FirstPort; port <= LastPort; port++)
            {
                if (port != Config.Port) Commander.MessageProxy.SendByIp(new IPEndPoint(IPAddress.Loopback, port), cmd, 0, "", "");
            }
        }

        public ulong SendTxtMsg(string text, Host host)
        {
            return Commander.MessageProxy.SendByIp(host.HostSub.Ipv4Address, Consts.Commands.SendMsg, 0, text, "");
        }

        /// <summary>
        /// Keeps the items in FileTaskManager.SendTask under the packet number and offers them to
        /// the host; the host fetches them from FileServer.
        /// </summary>
        public void PerformSendFile(FileTaskItem[] items, string text, bool isRtf, bool isHtml, Host host)
        {
            var packetNo = Commander.MessageProxy.NextPacketNo();
            lock (FileTaskManager.SendTask) FileTaskManager.SendTask[packetNo] = items;
            var port = ((IPEndPoint)FileServer.LocalEndpoint).Port.ToString();
            Commander.MessageProxy.Send(host.HostSub.Ipv4Address, packetNo, Consts.Commands.SendMsg, Consts.FileAttach, text, port);
        }

        private void ReceiveLoop()
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = Udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                // Fields are split on '\0', in the order command, options, group, nick. The IP
                // messenger protocol instead separates fields with ':' and puts the user and host
                // names before the command. A packet from such a client splits into one field,
                // fails the length check and is dropped.
                var f = Encoding.UTF8.GetString(data).Split(new[] { '\0' }, 8);
                if (f.Length != 8 || f[0] != "1" || !ulong.TryParse(f[1], out var packetNo)
                    || !int.TryParse(f[2], out var command) || !ulong.TryParse(f[3], out var options)) continue;
                var cmd = (Consts.Commands)command;
                var host = new Host { GroupName = f[4], NickName = f[5], HostSub = new HostSub { Ipv4Address = from } };
                switch (cmd)
                {
                    case Consts.Commands.BrEntry:
                        OnlineHost.Add(host);
                        if (IsOnline) Commander.MessageProxy.SendByIp(from, Consts.Commands.AnsEntry, 0, "", "");
                        break;
                    case Consts.Commands.AnsEntry:
                        OnlineHost.Add(host);
                        break;
                    case Consts.Commands.BrExit:
                        OnlineHost.Remove(host.GroupName);
                        break;
                    case Consts.Commands.SendMsg when (options & Consts.FileAttach) != 0 && int.TryParse(f[7], out var tcpPort):
                        var source = new IPEndPoint(from.Address, tcpPort);
                        new Thread(() => ReceiveFiles(source, from + "/" + packetNo, packetNo)) { IsBackground = true }.Start();
                        break;
                    case Consts.Commands.SendMsg:
                        Commander.OnTextMessageReceived(new Message { NormalMsg = f[6], HostAddr = from });
                        break;
                    case Consts.Commands.ReleaseFiles:
                        lock (cancelled) cancelled.Add(from + "/" + packetNo);
                        break;
                }
            }
        }

        /// <summary>
        /// Fetches the files of one offer: the answer is a run of (relative name, length, bytes),
        /// ended by an empty name. A file is written under a temporary name and renamed when whole;
        /// a cancelled or broken transfer leaves nothing.
        /// </summary>
        private void ReceiveFiles(IPEndPoint source, string key, ulong packetNo)
        {
            var folder = Path.Combine(Path.GetTempPath(), "IPMessager", Config.Port.ToString());
            string part = null;
            try
            {
                using (var tcp = new TcpClient())
                {
                    tcp.Connect(source);
                    var stream = tcp.GetStream();
                    var writer = new BinaryWriter(stream);
                    writer.Write(packetNo);
                    writer.Flush();
                    var reader = new BinaryReader(stream);
                    var buffer = new byte[65536];
                    string name;
                    while ((name = reader.ReadString()) != "")
                    {
                        var target = Path.Combine(folder, name);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        part = target + ".ipmpart";
                        using (var file = File.Create(part))
                        {
                            for (var left = reader.ReadInt64(); left > 0;)
                            {
                                lock (cancelled) if (cancelled.Contains(key)) throw new OperationCanceledException();
                                var read = reader.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                                if (read == 0) throw new EndOfStreamException();
                                file.Write(buffer, 0, read);
                                left -= read;
                            }
                        }
                        if (File.Exists(target)) File.Delete(target);
                        File.Move(part, target);
                        part = null;
                    }
                }
            }
            catch (Exception)
            {
                if (part != null) File.Delete(part);
            }
        }

        private void ServeFiles()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = FileServer.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => ServeFile(tcp)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Sends the items of the requested task while it stays in SendTask (a cancel removes it)
        /// and drops the task once all are sent. A directory item sends its top-level files.
        /// </summary>
        private void ServeFile(TcpClient tcp)
        {
            using (tcp)
            {
                try
                {
                    var stream = tcp.GetStream();
                    var packetNo = new BinaryReader(stream).ReadUInt64();
                    FileTaskItem[] items;
                    lock (FileTaskManager.SendTask) if (!FileTaskManager.SendTask.TryGetValue(packetNo, out items)) return;
                    var writer = new BinaryWriter(stream);
                    var buffer = new byte[65536];
                    foreach (var item in items)
                    {
                        var isDir = Directory.Exists(item.FullPath);
                        var baseName = Path.GetFileName(item.FullPath.TrimEnd('/', '\\'));
                        foreach (var path in isDir ? Directory.GetFiles(item.FullPath) : new[] { item.FullPath })
                        {
                            using (var file = File.OpenRead(path))
                            {
                                writer.Write(isDir ? Path.Combine(baseName, Path.GetFileName(path)) : baseName);
                                writer.Write(file.Length);
                                int read;
                                while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    lock (FileTaskManager.SendTask) if (!FileTaskManager.SendTask.ContainsKey(packetNo)) return;
                                    writer.Write(buffer, 0, read);
                                }
                            }
                        }
                    }
                    writer.Write("");
                    writer.Flush();
                    lock (FileTaskManager.SendTask) FileTaskManager.SendTask.Remove(packetNo);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    public static class Helper
    {
        public static FileTaskItem[] BuildTaskList(Dictionary<string, long> pathToSize)
        {
            var list = new List<FileTaskItem>();
            foreach (var item in pathToSize) list.Add(new FileTaskItem { FullPath = item.Key, FileSize = item.Value });
            return list.ToArray();
        }
    }
}

namespace FSLib.IPMessager.Core
{
    public class CommandExecutor
    {
        private readonly IPMClient client;

        public CommandExecutor(IPMClient client)
        {
            this.client = client;
            MessageProxy = new MessageProxy(client);
        }

        public MessageProxy MessageProxy { get; }
        public OnlineHost LivedHost => client.OnlineHost;
        public event EventHandler<MessageEventArgs> TextMessageReceived;

        internal void OnTextMessageReceived(Message message)
        {
            TextMessageReceived?.Invoke(this, new MessageEventArgs { Message = message });
        }

        /// <summary>Tells the host to stop fetching the files of that packet.</summary>
        public void SendCancleSendFile(Host host, ulong packageId)
        {
            MessageProxy.Send(host.HostSub.Ipv4Address, packageId, Consts.Commands.ReleaseFiles, 0, "", "");
        }
    }

    public class MessageProxy
    {
        private readonly IPMClient client;
        private long packetNo;

        public MessageProxy(IPMClient client)
        {
            this.client = client;
        }

        internal ulong NextPacketNo() => (ulong)Interlocked.Increment(ref packetNo);

        /// <summary>Sends one packet under a new packet number, which it returns.</summary>
        public ulong SendByIp(IPEndPoint ep, Consts.Commands cmd, ulong options, string normalMsg, string extendMessage)
        {
            var no = NextPacketNo();
            Send(ep, no, cmd, options, normalMsg, extendMessage);
            return no;
        }

        internal void Send(IPEndPoint ep, ulong no, Consts.Commands cmd, ulong options, string normalMsg, string extendMessage)
        {
            if (client.Udp == null) return;
            // A packet addressed to the broadcast address reaches only the loopback port it names
            // in this stub. A UDP send to the limited broadcast address would normally go out on
            // the local network. Broadcast instead sends to each port of the range one by one.
            if (ep.Address.Equals(IPAddress.Broadcast)) ep = new IPEndPoint(IPAddress.Loopback, ep.Port);
            var data = Encoding.UTF8.GetBytes(string.Join("\0", "1", no, (int)cmd, options,
                client.Config.GroupName ?? "", client.Config.NickName ?? "", normalMsg ?? "", extendMessage ?? ""));
            try
            {
                client.Udp.Send(data, data.Length, ep);
            }
            catch (SocketException)
            {
            }
        }
    }

    public class FileTaskManager
    {
        public Dictionary<ulong, FileTaskItem[]> SendTask { get; } = new Dictionary<ulong, FileTaskItem[]>();
    }
}

namespace FSLib.IPMessager.Define
{
    public class Consts
    {
        public const ulong FileAttach = 0x00200000;

        public enum Commands { BrEntry = 0x01, BrExit = 0x02, AnsEntry = 0x03, SendMsg = 0x20, ReleaseFiles = 0x61 }
    }
}

namespace FSLib.IPMessager.Entity
{
    [Serializable]
    public class Config
    {
        public int Port { get; set; }
        public string NickName { get; set; }
        public string GroupName { get; set; }
    }

    public class HostSub
    {
        public IPEndPoint Ipv4Address { get; set; }
    }

    public class Host
    {
        public string GroupName { get; set; }
        public string NickName { get; set; }
        public bool IsInAbsenceMode { get; set; }
        public HostSub HostSub { get; set; } = new HostSub();
    }

    /// <summary>The hosts seen online, keyed by group name (the user id).</summary>
    public class OnlineHost
    {
        private readonly Dictionary<string, Host> hosts = new Dictionary<string, Host>();

        public bool ContainsKey(string groupName)
        {
            lock (hosts) return hosts.ContainsKey(groupName);
        }

        public Host GetHostByKey(string groupName)
        {
            lock (hosts) return hosts.TryGetValue(groupName, out var host) ? host : null;
        }

        public event EventHandler<HostEventArgs> HostOnline;

        internal void Add(Host host)
        {
            lock (hosts) hosts[host.GroupName] = host;
            HostOnline?.Invoke(this, new HostEventArgs { Host = host });
        }

        internal void Remove(string groupName)
        {
            lock (hosts) hosts.Remove(groupName);
        }

        public class HostEventArgs : EventArgs
        {
            public Host Host { get; set; }
        }
    }

    public class Message
    {
        public string NormalMsg { get; set; }
        public IPEndPoint HostAddr { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public Message Message { get; set; }
    }

    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }

    public class FileTaskItem
    {
        public string FullPath { get; set; }
        public long FileSize { get; set; }
    }
}

namespace FSLib.IPMessager.Packet
{
    internal static class PacketNamespace { }
}

namespace FSLib.IPMessager.SimpleCommander
{
    internal static class SimpleCommanderNamespace { }
}
