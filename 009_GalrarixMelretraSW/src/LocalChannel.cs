/*
 * Passes JSON-serialized objects between processes on the same machine over named pipes. Listen
 * runs an endless background loop that accepts one client at a time, reads the stream to its end
 * and hands the deserialized object to the callback. The single-shot SendMessage connects as a
 * client, writes the object as UTF-8 JSON and closes the pipe, and closing is what ends the
 * listener's read. The retrying overload runs on a background task, takes a per-channel lock, and
 * repeats the single-shot send every 50 ms until it succeeds or the timeout passes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;

namespace Galrarix.Melretra.SW
{
    public static class LocalChannel
    {
        /// <summary>
        /// One lock per channel name, so a send still waiting for its listener holds up no send to
        /// another channel.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> lock_send_message = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// Returns at once, and the loop never exits, so each call leaves one task running for the
        /// life of the process. A callback that throws is caught like any other failure: the loop
        /// sleeps 50 ms and goes on listening.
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
                    using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
                    {
                        pipeSecurity.SetAccessRule(new PipeAccessRule(currentIdentity.User, PipeAccessRights.ReadWrite, AccessControlType.Allow));
                    }
                }
                // Windows allows one server instance, so a second listener on the same name cannot
                // be created and keeps retrying. Elsewhere the maximum lets the pre-created next
                // instance exist beside the one being read.
                var maxInstances = onWindows ? 1 : NamedPipeServerStream.MaxAllowedServerInstances;
                NamedPipeServerStream next = null;
                while (true)
                {
                    try
                    {
                        // Uses the instance pre-created in the previous pass if there is one, and
                        // otherwise a new one. The using block disposes it after a single message.
                        using (NamedPipeServerStream pipeStream = next ?? new NamedPipeServerStream(
                        pipeName: channelName,
                        direction: PipeDirection.InOut,
                        maxNumberOfServerInstances: maxInstances,
                        transmissionMode: PipeTransmissionMode.Byte,
                        options: PipeOptions.None,
                        inBufferSize: 0,
                        outBufferSize: 0,
                        pipeSecurity: pipeSecurity,
                        inheritability: HandleInheritability.None))
                        {
                            // Cleared before the wait so that a pass which throws does not hand
                            // this already-disposed stream to the next pass.
                            next = null;
                            pipeStream.WaitForConnection();
                            // On Mono a message sent while no instance waits is lost, so the next
                            // instance is created before this one is read and disposed.
                            if (!onWindows)
                                next = new NamedPipeServerStream(channelName, PipeDirection.InOut, maxInstances, PipeTransmissionMode.Byte, PipeOptions.None, 0, 0, pipeSecurity, HandleInheritability.None);
                            using (StreamReader streamReader = new StreamReader(pipeStream))
                            {
                                // ReadToEnd returns only when the client closes its end, so one
                                // connection carries exactly one message. With no target type, the
                                // callback receives an untyped object.
                                callback.Invoke(JsonConvert.DeserializeObject(streamReader.ReadToEnd()));
                            }
                        }
                    }
                    // A failing pass (e.g. the pipe name taken by another server) waits before the
                    // next try instead of spinning.
                    catch (Exception) { System.Threading.Thread.Sleep(50); }
                }
            });
        }

        /// <summary>
        /// Returns at once, and success or failed runs on the background task. timeOut is in
        /// milliseconds. A value of 0 makes no attempt and calls failed. A value of -1 retries
        /// forever, so with no listener that send keeps the channel's lock and blocks every later
        /// send to the same channel.
        /// </summary>
        public static void SendMessage(string serverChannelName, object msgObj, int timeOut = -1, Action success = null, Action failed = null)
        {
            Task t = Task.Factory.StartNew(() =>
            {
                bool sent = false;
                // The lock allows one send at a time to this channel across all callers.
                lock(lock_send_message.GetOrAdd(serverChannelName, _ => new object()))
                {
                    var startTime = DateTime.Now;
                    while (timeOut == -1 || (DateTime.Now - startTime).TotalMilliseconds < timeOut)
                    {
                        // The assignment in the condition leaves sent true only after a successful
                        // attempt. Each failed attempt has already waited up to 50 ms in Connect
                        // before this extra 50 ms sleep.
                        if (sent=SendMessage(serverChannelName, msgObj))
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(50);
                    }
                }
                // The callbacks run after the lock is released, so a slow callback does not hold
                // up the next send to this channel.
                if (sent)
                    success?.Invoke();
                else
                {
                    failed?.Invoke();
                }
            });
        }

        /// <summary>
        /// A single attempt that waits up to 50 ms for a server on the local machine. Any
        /// exception, including a connect timeout when nobody is listening, yields false.
        /// </summary>
        public static bool SendMessage(string serverChannelName, object msgObj)
        {
                using (var pipeClient = new NamedPipeClientStream(serverChannelName))
                {
                    try
                    {
                        pipeClient.Connect(50);
                        if (pipeClient.IsConnected)
                        {
                            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msgObj));
                            pipeClient.Write(bytes, 0, bytes.Length);
                            // True means the bytes were written and the client is about to close,
                            // not that the listener has processed the message.
                            return true;
                        }
                    }
                    catch
                    {
                    }
                }
            return false;
        }
    }
}
