// Replacement of the IP-messenger library FSLib.IPMessager (not served by any registry): only the
// members 004's LanMessage, IPMessagerNet and 007's JsLan call.
using System;
using System.Collections.Generic;
using System.Net;
using FSLib.IPMessager.Core;
using FSLib.IPMessager.Entity;

namespace FSLib.IPMessager
{
    public class IPMClient
    {
        public IPMClient(Config config)
        {
            Config = config;
            OnlineHost = new OnlineHost();
            Commander = new CommandExecutor(OnlineHost);
            FileTaskManager = new FileTaskManager();
        }

        public CommandExecutor Commander { get; }
        public FileTaskManager FileTaskManager { get; }
        public bool IsInitialized { get; private set; }
        public Config Config { get; }
        public OnlineHost OnlineHost { get; }

        public void Online() { }
        public void OffLine() { }

        public ulong SendTxtMsg(string text, Host host)
        {
            return Commander.MessageProxy.SendByIp(host.HostSub.Ipv4Address, Define.Consts.Commands.SendMsg, 0, text, "");
        }

        public void PerformSendFile(FileTaskItem[] items, string text, bool isRtf, bool isHtml, Host host) { }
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
        public CommandExecutor(OnlineHost livedHost)
        {
            LivedHost = livedHost;
            MessageProxy = new MessageProxy();
        }

        public MessageProxy MessageProxy { get; }
        public OnlineHost LivedHost { get; }
        public event EventHandler<MessageEventArgs> TextMessageReceived;

        public void SendCancleSendFile(Host host, ulong packageId) { }
    }

    public class MessageProxy
    {
        private ulong packetNo;

        public ulong SendByIp(IPEndPoint ep, Define.Consts.Commands cmd, ulong options, string normalMsg, string extendMessage)
        {
            return ++packetNo;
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
        public enum Commands { SendMsg = 0x20 }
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

    public class OnlineHost
    {
        private readonly Dictionary<string, Host> hosts = new Dictionary<string, Host>();

        public bool ContainsKey(string groupName) => hosts.ContainsKey(groupName);
        public Host GetHostByKey(string groupName) => hosts.TryGetValue(groupName, out var host) ? host : null;
        public event EventHandler<HostEventArgs> HostOnline;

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
