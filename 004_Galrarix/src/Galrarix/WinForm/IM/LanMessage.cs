/*
 * Wraps an FSLib IPMessager client for LAN chat and file transfer behind static calls. Init must
 * run first: it stores the port, resets Env, lets Env.Init build the client, and caches it in
 * ipmClient. Every other member dereferences that cached client. Online stores the chosen user id
 * in Config.GroupName, the same property MessageModel reads as UserID. Calls that take a userId
 * look it up as a key of OnlineHost and throw LibException("offline") when it is absent. The
 * overloads taking a port or IP address send a raw message by endpoint without consulting the
 * online host list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using FSLib.IPMessager;
using FSLib.IPMessager.Core;
using FSLib.IPMessager.Packet;
using FSLib.IPMessager.Define;
using FSLib.IPMessager.Entity;
using FSLib.IPMessager.SimpleCommander;
using IPMessagerNet.Config;
using Galrarix.WinForm.CollectionRef.Lan;
using IPMessagerNet;

namespace Galrarix.WinForm.IM
{
    public static class LanMessage
    {
        private static IPMClient ipmClient;
        public static CommandExecutor Manager { get => ipmClient.Commander; }
        public static FileTaskManager FileTaskManager { get => ipmClient.FileTaskManager; }
        /// <summary>
        /// Reads the port that Init stored, not the client's live socket.
        /// </summary>
        public static int Port { get => Lan.LanConfig.LanPort; }

        #region Operate
        /// <summary>
        /// With no arguments it uses port 25255 and the default LAN config; the return value
        /// reports whether the new client initialised.
        /// </summary>
        public static bool Init(int port = 25255, ClientConfig config = null)
        {
            Lan.LanConfig.LanPort = port;
            Env.ClientConfig = config ?? Lan.LanConfig.GetDefaultConfig();
            // Running flag and client are cleared before Env.Init; if Env.IPMClient is still null
            // afterwards, the IsInitialized read below throws.
            Env.IsRunning = false;
            Env.IPMClient = null;
            Env.Init();
            ipmClient = Env.IPMClient;
            return ipmClient.IsInitialized;
        }

        /// <summary>
        /// Each call picks a fresh 32-hex-digit GUID with no hyphens ("N" format) as the identity,
        /// so peers see a new user id every time.
        /// </summary>
        public static void Online()
        {
            ipmClient.Config.GroupName = Guid.NewGuid().ToString("N");
            ipmClient.Online();
        }

        public static void Online(string userId)
        {
            ipmClient.Config.GroupName = userId;
            ipmClient.Online();
        }

        public static void OffLine()
        {
            ipmClient.OffLine();
        }

        public static bool IsOnline(string userId)
        {
            return ipmClient.OnlineHost.ContainsKey(userId);
        }
        #endregion

        #region CommonMethod
        public static ulong SendText(string text, string userId)
        {
            // Resolves the peer from the online list first, so a user who has not announced
            // themselves fails here instead of sending.
            var host = ipmClient.OnlineHost.GetHostByKey(userId) ?? throw new LibException("offline");
            return ipmClient.SendTxtMsg(text, host);
        }

        public static ulong SendText(string text, Host host)
        {
            return ipmClient.SendTxtMsg(text, host);
        }

        public static ulong SendText(string text, int port)
        {
            var host = new IPEndPoint(IPAddress.Broadcast, port);
            return ipmClient.Commander.MessageProxy.SendByIp(host, Consts.Commands.SendMsg, 0, text, "");
        }

        public static ulong SendText(string text, IPAddress ip, int port)
        {
            var host = new IPEndPoint(ip, port);
            return ipmClient.Commander.MessageProxy.SendByIp(host, Consts.Commands.SendMsg, 0, text, "");
        }

        public static void SendFile(string[] files, string userId)
        {
            var host = ipmClient.OnlineHost.GetHostByKey(userId) ?? throw new LibException("offline");
            SendFile(files, host);
        }

        public static void SendFile(string[] files, Host host)
        {
            // A single existing directory is sent as one entry whose size is the sum of the files
            // directly inside it; subfolders are not counted. Example: a folder holding a.txt of
            // 10 bytes and b.txt of 20 bytes yields one entry {folder: 30}.
            if (files.Length == 1 && Directory.Exists(files[0]))
            {
                long size = 0;
                Array.ForEach(Directory.GetFiles(files[0]), (path) => { size += new FileInfo(path).Length; });
                ipmClient.PerformSendFile(Helper.BuildTaskList(new Dictionary<string, long>() { { files[0], size } }), "", false, false, host);
            }
            else
            {
                // Every path here must be an existing file, because FileInfo.Length throws for a
                // missing one; duplicate paths collapse into a single dictionary entry.
                Dictionary<string, long> dict = new Dictionary<string, long>(files.Length);
                foreach (var file in files) dict[file] = new FileInfo(file).Length;
                ipmClient.PerformSendFile(Helper.BuildTaskList(dict), "", false, false, host);
            }
        }

        public static void CancelSendFile(ulong packageId, string userId)
        {
            // The local task is removed first and unconditionally, and the cancel notice is sent
            // only when the peer is still in the online list.
            ipmClient.FileTaskManager.SendTask.Remove(packageId);
            var host = ipmClient.OnlineHost.GetHostByKey(userId);
            if (host != null)
            {
                ipmClient.Commander.SendCancleSendFile(host, packageId);
            }
        }
        #endregion
    }
}
