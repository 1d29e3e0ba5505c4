/*
 * Holds one LAN message's id, text, extra text and the host that sent it.
 */
using FSLib.IPMessager.Entity;

namespace Galrarix.WinForm.CollectionRef.Lan
{
    public class MessageModel
    {
        public ulong MsgId { get; set; }
        public string Content { get; set; }
        public string ExtContent { get; set; }
        public Host RemoteHost { get; set; }
        /// <summary>
        /// Reads through RemoteHost, so it throws NullReferenceException while RemoteHost is null.
        /// </summary>
        public string UserID { get => RemoteHost.GroupName; }
    }
}
