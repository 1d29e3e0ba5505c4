using Galrarix.Plugin.SwPropWrite.Forms;
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Galrarix.Plugin.SwPropWrite.Core
{
    /// <summary>
    /// Delegate for callbacks that take one untyped argument.
    /// </summary>
    public delegate void ListenCallbackHander(object arg);
   /// <summary>
   /// 进程通信的消息类型
   /// </summary>
   public enum ChannelMsgType
    {
       WriteProp,
       ReadProp,
       ClearProp
    }
    
    /// <summary>
    /// 进程通信: one JSON message per pipe connection. The add-in answers on PropWriteChannel;
    /// requests go to its pipe md_melretra_to_sw.
    /// </summary>
    public static class Channel
    {
        private const string ListenChannelName = "PropWriteChannel";
        private static readonly object lock_send_message = new object();
        private static ListenCallbackHander listenCallback;
        private static NamedPipeServerStream listenPipe;

        /// <summary>
        /// Delivers every message received on PropWriteChannel to callback. The pipe is served
        /// once per process; a later call only replaces the callback.
        /// </summary>
        public static void Listen(ListenCallbackHander callback)
        {
            listenCallback = callback;
            if (listenPipe != null)
                return;
            // The first instance exists before Listen returns, so a reply to a request sent right
            // after finds a listener.
            listenPipe = NewListenPipe();
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    try
                    {
                        NamedPipeServerStream pipeStream = listenPipe;
                        pipeStream.WaitForConnection();
                        // The next instance is created at once, so messages sent back to back are
                        // not lost while this one is read.
                        listenPipe = NewListenPipe();
                        string text;
                        using (pipeStream)
                        using (StreamReader streamReader = new StreamReader(pipeStream))
                        {
                            text = streamReader.ReadToEnd();
                        }
                        listenCallback?.Invoke(JsonConvert.DeserializeObject(text));
                    }
                    catch (Exception) { }
                }
            }, TaskCreationOptions.LongRunning);
        }

        private static NamedPipeServerStream NewListenPipe()
        {
            return new NamedPipeServerStream(ListenChannelName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        /// <summary>
        /// Sends msg, as "PropWriteChannel:" + its JSON when wrap is set, else as it is; retries every
        /// 50 ms until delivered or timeOut ms pass. Callbacks run on the worker task.
        /// </summary>
        public static void SendMessage(object msg, int timeOut, Action success, Action failed, bool wrap = true, string serverChannelName = "md_melretra_to_sw")
        {
            object payload = wrap ? ListenChannelName + ":" + JsonConvert.SerializeObject(msg) : msg;
            Task.Factory.StartNew(() =>
            {
                bool sent = false;
                lock (lock_send_message)
                {
                    var startTime = DateTime.Now;
                    while ((DateTime.Now - startTime).TotalMilliseconds < timeOut)
                    {
                        if (sent = SendMessage(serverChannelName, payload))
                            break;
                        Thread.Sleep(50);
                    }
                }
                if (sent)
                    success?.Invoke();
                else
                    failed?.Invoke();
            });
        }

        private static bool SendMessage(string serverChannelName, object payload)
        {
            using (var pipe = new NamedPipeClientStream(serverChannelName))
            {
                try
                {
                    pipe.Connect(50);
                    byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(payload));
                    pipe.Write(bytes, 0, bytes.Length);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
