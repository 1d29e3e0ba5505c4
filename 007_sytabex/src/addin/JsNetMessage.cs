/*
 * Bridges an instant-messaging client to page script as im. Each browser window gets its own
 * instance holding its script callback names, while the messaging events are static and shared. A
 * register call stores a callback name, records the window in the static registForms table under
 * an event key, and attaches that instance's handler once. When an event fires, each attached
 * handler formats a script call, and noticeEvent runs it only in that handler's own window,
 * pruning disposed windows along the way. Group operations and sendText do nothing useful until
 * login has set Config.IsIMOnline.
 */
using Newtonsoft.Json;
using Galrarix.WinForm;
using Galrarix.WinForm.IM;
using NetDimension.NanUI;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace sytabex.addin
{
    [JSObject(JSName = "im")]
    public class JsNetMessage : IAddin
    {
        /// <summary>
        /// Static, so the SDK is initialised once per process however many windows log in.
        /// </summary>
        private static bool isInit = false;
        public BaseBrowser Owner { get; set; }

        /// <summary>
        /// 网络状态改变的回调函数
        /// </summary>
        private string loginChanged;

        /// <summary>
        /// 发送消息的返回结果回调函数
        /// </summary>
        private string messageSendResult;

        /// <summary>
        /// 消息接收事件
        /// </summary>
        private string messageReceive;

        /// <summary>
        /// 群组通知事件
        /// </summary>
        private string groupNoticeReceive;

        /// <summary>
        /// Maps an event key (login, sendResult, recvMsg, groupNotice) to the windows registered
        /// for it. It is shared by all instances and read by noticeEvent.
        /// </summary>
        private static Dictionary<string, List<BaseBrowser>> registForms = new Dictionary<string, List<BaseBrowser>>();

        public IAddin GetInstance(BaseBrowser owner)
        {
            // A fresh instance per window keeps each window's callback names apart, even though
            // the SDK events are static.
            var im = new JsNetMessage() { Owner = owner };
            // a closed window's handlers leave the static events
            owner.Disposed += (s, e) =>
            {
                NetMessage.OnLoginStateChanged -= im.NetMessage_OnLoginStateChanged;
                NetMessage.OnSendTextMessageResult -= im.NetMessage_OnSendTextMessageResult;
                NetMessage.OnReceiveTextMessage -= im.NetMessage_OnReceiveTextMessage;
                NetMessage.OnReceiveGroupNotice -= im.NetMessage_OnReceiveGroupNotice;
            };
            return im;
        }

        [JSFunction(JSName = "login")]
        public void Login(string userId, string loginChanged)
        {
            // When already online, this returns without registering the window or calling the
            // callback.
            if (Config.IsIMOnline) return;
            registEvent("login");
            this.loginChanged = loginChanged;
            // Script is told state 1 before login starts. Later states arrive through
            // NetMessage_OnLoginStateChanged.
            Owner.RequireUIThread(
                () => Owner.ExecuteJavascript(string.Format("{0}({1})", loginChanged, 1))
            );

            // Removing before adding keeps one subscription per instance when login is called
            // again.
            NetMessage.OnLoginStateChanged -= NetMessage_OnLoginStateChanged;
            NetMessage.OnLoginStateChanged += NetMessage_OnLoginStateChanged;
            try
            {
                if (!isInit)
                {
                    NetMessage.Init(Config.ImAppToken, Config.ImAppKey, false);
                    isInit = true;
                }
                NetMessage.Login(userId);
            }
            catch
            {
                // If Init or Login throws, script receives state 2.
                Owner.ExecuteJavascript(string.Format("{0}({1})", loginChanged, 2));
            }
        }

        private void NetMessage_OnLoginStateChanged(CCPDemo_CSharp.ECConnectStateCode code)
        {
            // The failed, disconnected and unauthorised codes mark the client offline, and every
            // other code marks it online. Script receives the numeric code either way.
            switch (code)
            {
                case CCPDemo_CSharp.ECConnectStateCode.ECConnectState_ConnectFailed:
                case CCPDemo_CSharp.ECConnectStateCode.ECConnectState_Disconnected:
                case CCPDemo_CSharp.ECConnectStateCode.ECConnectState_Unauthorized:
                    Config.IsIMOnline = false;
                    break;
                default:
                    Config.IsIMOnline = true;
                    break;
            }
            noticeEvent("login", string.Format("{0}({1})", loginChanged, (int)code));
        }

        [JSFunction(JSName = "sendText")]
        public uint SendTextMessage(string text, string userId)
        {
            // Returns 0 while offline or when the SDK result is nonzero. Otherwise it returns the
            // match key, which script can pair with the later sendResult callback carrying the
            // same key.
            if (!Config.IsIMOnline) return 0;
            var result = NetMessage.SendText(text, userId, out uint matchKey) == 0;
            if (result) return matchKey;
            return 0;
        }

        [JSFunction(JSName = "createGroup")]
        public void CreateGroup(string groupName, int scope = 2, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            // A delegate is passed only when complete is given. It calls complete(reason, groupId,
            // attach) with both strings quoted by jsString, e.g. cb(0,"g1", "").
            NetMessage.CreateGroup(groupName, scope, complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "dismissGroup")]
        public void DismissGroup(string groupKey, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            NetMessage.DismissGroup(groupKey, complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "inviteJoinGroup")]
        public void InviteJoinGroup(string groupKey, string userIdArray, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            // userIdArray arrives as JSON text such as ["u1","u2"] and is parsed into a string
            // array here.
            NetMessage.InviteJoinGroup(groupKey, JsonConvert.DeserializeObject<string[]>(userIdArray), complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "applyJoinGroup")]
        public void ApplyJoinGroup(string groupKey, string declared, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            NetMessage.ApplyJoinGroup(groupKey, declared, complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "replyRequestJoinGroup")]
        public void ReplyRequestJoinGroup(string groupKey, string userId, int confirm, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            NetMessage.ReplyRequestJoinGroup(groupKey, userId, confirm, complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "deleteGroupMember")]
        public void DeleteGroupMember(string groupKey, string userId, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            NetMessage.DeleteGroupMember(groupKey, userId, complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "quitGroup")]
        public void QuitGroup(string groupKey, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            NetMessage.QuitGroup(groupKey, complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "setGroupMemberRole")]
        public void SetGroupMemberRole(string groupKey, string userId, int role = 2, string complete = null)
        {
            if (!Config.IsIMOnline)
            {
                Owner.ExecuteJavascript(complete + "(0,'', '即时通讯离线，请检查网络状况！')");
                return;
            }
            NetMessage.SetGroupMemberRole(groupKey, userId, role, complete == null ? null : (GroupCompleteHandler)delegate (int reason, string groupId, string attach)
            {
                Owner.ExecuteJavascript(string.Format("{0}({1},{2}, {3})", complete, reason, jsString(groupId), jsString(attach)));
            });
        }

        [JSFunction(JSName = "registerSendMsgResultEvent")]
        public void RegisterSendMsgResultEvent(string _messageSendResult)
        {
            this.messageSendResult = _messageSendResult;
            registEvent("sendResult");
            // Same remove-then-add pattern as login, so repeated registration from one window
            // attaches one handler.
            NetMessage.OnSendTextMessageResult -= NetMessage_OnSendTextMessageResult;
            NetMessage.OnSendTextMessageResult += NetMessage_OnSendTextMessageResult;
        }

        private void NetMessage_OnSendTextMessageResult(uint matchKey, int result, string errorMsg)
        {
            // errorMsg goes through JsonConvert so quotes inside it still form a valid script
            // literal.
            noticeEvent("sendResult",
                string.Format("{0}({1},{2},{3})", messageSendResult, matchKey, result, JsonConvert.SerializeObject(errorMsg)));
        }

        [JSFunction(JSName = "registerReceiveEvent")]
        public void RegisterReceiveEvent(string _messageReceive)
        {
            this.messageReceive = _messageReceive;
            registEvent("recvMsg");
            NetMessage.OnReceiveTextMessage -= NetMessage_OnReceiveTextMessage;
            NetMessage.OnReceiveTextMessage += NetMessage_OnReceiveTextMessage;
        }

        private void NetMessage_OnReceiveTextMessage(string sender, string receiver, string msgContent)
        {
            try{
                // Content that parses as a JSON array or object is dropped. Plain text, JSON
                // scalars and anything that throws while parsing (the exception is caught) fall
                // through to script.
                var obj = Newtonsoft.Json.JsonConvert.DeserializeObject(msgContent);
                if(obj.GetType() == typeof(Newtonsoft.Json.Linq.JArray))
                    return;
                if(obj.GetType() == typeof(Newtonsoft.Json.Linq.JObject))
                    return;
            }
            catch{}
            // msgContent is serialized directly rather than through jsString, so a null content
            // reaches script as null instead of "".
            noticeEvent("recvMsg", messageReceive + "(" + jsString(sender) + "," + jsString(receiver) + "," + JsonConvert.SerializeObject(msgContent) + ")");
        }

        [JSFunction(JSName = "registerGroupNoticeEvent")]
        public void RegisterGroupNoticeReceiveEvent(string _groupNoticeReceive)
        {
            this.groupNoticeReceive = _groupNoticeReceive;
            registEvent("groupNotice");
            NetMessage.OnReceiveGroupNotice -= NetMessage_OnReceiveGroupNotice;
            NetMessage.OnReceiveGroupNotice += NetMessage_OnReceiveGroupNotice;
        }

        private void NetMessage_OnReceiveGroupNotice(MdGroupNoticeType noticeType, object notice)
        {
            noticeEvent(
                "groupNotice",
                string.Format(
                    "{0}({1},{2})", groupNoticeReceive, (int)noticeType, JsonConvert.SerializeObject(notice)
                )
            );
        }

        private static string jsString(string value)
        {
            // Turns a string into a quoted, escaped script literal, with null becoming "". The
            // value a"b, for example, is emitted as "a\"b".
            return JsonConvert.SerializeObject(value ?? "");
        }

        private void registEvent(string key)
        {
            List<BaseBrowser> forms;
            // The list is created on first use of a key. The owner is added only once, so repeated
            // registration from one window is not duplicated.
            if (!registForms.TryGetValue(key, out forms)) registForms[key] = forms = new List<BaseBrowser>();
            else if (forms.Contains(this.Owner)) return;
            forms.Add(this.Owner);
        }

        private void noticeEvent(string key, string command)
        {
            List<BaseBrowser> forms;
            if (registForms.TryGetValue(key, out forms))
            {
                // Walks backwards so RemoveAt does not shift entries not yet visited.
                for (int i = forms.Count - 1; i >= 0; i--)
                {
                    var browser = forms[i];
                    if (browser.IsDisposed) forms.RemoveAt(i);
                    // each window's own handler calls it, under that window's callback
                    else if (browser == this.Owner) browser.ExecuteJavascript(command);
                }
            }
        }
    }
}
