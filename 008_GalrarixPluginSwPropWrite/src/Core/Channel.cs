using Galrarix.Plugin.SwPropWrite.Forms;
using Newtonsoft.Json;
using System.IO.Pipes;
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
    
}
