using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace Galrarix.WinForm.Net
{
    public static class LocalChannel
    {
        /// <summary>
        /// One lock per channel name, so a send still waiting for its listener holds up no send to
        /// another channel.
        /// </summary>
        static readonly ConcurrentDictionary<string, object> lock_send_message = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// Serves one client at a time on a background task; the loop never exits and swallows
        /// every error, including callback exceptions, waiting 50 ms after each before the next try.
        /// </summary>
        public static void Listen(string channelName, ListenCallbackHander callback)
        {
            Task.Factory.StartNew(() =>
            {
                // Off Windows (Mono) there is no pipe ACL and no Windows identity.
                var onWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
                PipeSecurity pipeSecurity = null;
                if (onWindows)
                {
                    pipeSecurity = new PipeSecurity();
                    pipeSecurity.SetAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.ReadWrite, AccessControlType.Allow));
                }
                var maxInstances = onWindows ? 1 : NamedPipeServerStream.MaxAllowedServerInstances;
                NamedPipeServerStream next = null;
                while (true)
                {
                    try
                    {
                        // On Windows max one instance and access only for the current Windows user;
                        // a second Listen on the same name keeps failing and retrying.
                        using (NamedPipeServerStream pipeServer = next ??
                             new NamedPipeServerStream(channelName, PipeDirection.InOut, maxInstances, PipeTransmissionMode.Byte, PipeOptions.None, 0, 0, pipeSecurity, System.IO.HandleInheritability.None))
                        {
                            next = null;
                            pipeServer.WaitForConnection();
                            // On Mono a message sent while no instance waits is lost, so the next
                            // instance is created before this one is read and disposed.
                            if (!onWindows)
                                next = new NamedPipeServerStream(channelName, PipeDirection.InOut, maxInstances, PipeTransmissionMode.Byte, PipeOptions.None, 0, 0, pipeSecurity, System.IO.HandleInheritability.None);
                            using (StreamReader sr = new StreamReader(pipeServer))
                            {
                                // A message ends when the client closes its end, so each
                                // connection carries exactly one JSON value.
                                callback(JsonConvert.DeserializeObject(sr.ReadToEnd()));
                            }
                        }
                    }
                    catch (Exception) { Thread.Sleep(50); }
                }
            });
        }
        /// <summary>
        /// Retries every 50 ms until delivered or timeOut ms pass; the lock serialises the senders
        /// to one channel in this process.
        /// </summary>
        public static void SendMessage(string serverChannelName, object msgObj, int timeOut = Timeout.Infinite, Action success = null, Action failed = null)
        {
            Task.Factory.StartNew(() =>
            {
                bool succ = false;
                lock (lock_send_message.GetOrAdd(serverChannelName, _ => new object()))
                {
                    DateTime dt = DateTime.Now;
                    // With a finite timeout, at least one attempt still takes place unless timeOut
                    // is zero or negative.
                    while (timeOut == Timeout.Infinite || (int)(DateTime.Now - dt).TotalMilliseconds < timeOut)
                    {
                        if (succ = SendMessage(serverChannelName, msgObj))
                        {
                            break;
                        }
                        Thread.Sleep(50);
                    }
                }
                if (succ)
                    success?.Invoke();
                else
                    failed?.Invoke();
            });
        }
        /// <summary>
        /// Returns false when no server answers within 50 ms or the write fails; never throws.
        /// </summary>
        public static bool SendMessage(string serverChannelName, object msgObj)
        {
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(serverChannelName))
            {
                try
                {
                    pipeClient.Connect(50);
                    if (pipeClient.IsConnected)
                    {
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msgObj));
                        pipeClient.Write(bytes, 0, bytes.Length);
                        return true;
                    }
                }
                catch { }
            }
            return false;
        }
    }
}
