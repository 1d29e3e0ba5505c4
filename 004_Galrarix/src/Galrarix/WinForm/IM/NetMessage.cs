/*
 * Wraps the CCP SDK singleton behind static calls and events for cloud login, text messages and
 * groups. Init must run before Login, SendText or any group call, since those dereference ccpCall.
 * Logout alone tolerates a missing Init. Init wires LoginEvents, MessageEvents and
 * GroupManagerEvents as the SDK's callback targets, and these call back into the Raise methods
 * here. Each group call gets a matchKey from the SDK through an out parameter and, when a
 * completion handler is given, stores it in callbackQueue under that key. GroupManagerEvents later
 * removes and invokes it when the matching result arrives.
 */
using System;
using System.Collections.Generic;

using Net;
using CCPDemo_CSharp;
using Galrarix.WinForm.CollectionRef.Net;

namespace Galrarix.WinForm.IM
{
    public static class NetMessage
    {
        /// <summary>
        /// Set by Init to CCPCall.instance and never cleared.
        /// </summary>
        private static CCPCall ccpCall;
        /// <summary>
        /// Maps a request's matchKey to its pending completion handler; an entry stays until
        /// GroupManagerEvents receives the result with that key.
        /// </summary>
        internal static Dictionary<uint, Delegate> callbackQueue = new Dictionary<uint, Delegate>();

        #region Operate - Log
        public static void Init(string appToken, string appKey, bool enableLog = false)
        {
            CCPCall.enabledLog = enableLog;
            ccpCall = CCPCall.instance;

            ccpCall.configInfo.appToken = appToken;
            ccpCall.configInfo.appKey = appKey;

            ccpCall.loginInterface = new LoginEvents();
            ccpCall.instantmsgInterface = new MessageEvents();
            ccpCall.groupManagerMessageInterface = new GroupManagerEvents();

            // An HTTP proxy is passed as type 1 and any other proxy type as 0, along with the
            // host, port and credentials.
            if (Galrarix.WinForm.Utility.Proxy != null)
            {
                var proxyInfo = Galrarix.WinForm.Utility.Proxy;
                ccpCall.SetProxy(proxyInfo.proxyType == ProxyType.HTTP ? 1 : 0,
                    proxyInfo.host, proxyInfo.port, proxyInfo.userId, proxyInfo.password);
            }
        }

        /// <summary>
        /// The returned value is the SDK's immediate call result; the connection outcome is
        /// reported separately through OnLoginStateChanged from LoginEvents.
        /// </summary>
        public static int Login(string userId)
        {
            ccpCall.configInfo.userName = userId;
            return ccpCall.LoginCCP();
        }

        /// <summary>
        /// Before Init, ccpCall is null and this returns 0 without calling the SDK.
        /// </summary>
        public static int Logout() => ccpCall?.LogOutCCP() ?? 0;
        #endregion

        #region Register EventHandler
        public static event LoginStateChangedHander OnLoginStateChanged;
        internal static void RaiseLoginStateChangedEvent(ECConnectStateCode code)
        {
            OnLoginStateChanged?.Invoke(code);
        }

        public static event SendTextMessageResultHandler OnSendTextMessageResult;
        /// <summary>
        /// Raised by MessageEvents; the matchKey matches the one SendText handed out, letting the
        /// caller pair each result with its send.
        /// </summary>
        internal static void onSendInstanceReportMessage(uint matchKey, int result, string errMsg)
        {
            OnSendTextMessageResult?.Invoke(matchKey, result, errMsg);
        }

        public static event ReceiveTextMessageHandler OnReceiveTextMessage;
        internal static void RaiseReceiveTextMessageEvent(string sender, string receiver, string msgContent)
        {
            OnReceiveTextMessage?.Invoke(sender, receiver, msgContent);
        }

        public static event ReceiveGroupNoticeHandler OnReceiveGroupNotice;
        internal static void RaiseReceiveGroupNoticeEvent(MdGroupNoticeType noticeType, object notice)
        {
            OnReceiveGroupNotice?.Invoke(noticeType, notice);
        }
        #endregion

        #region CommonMethod
        /// <summary>
        /// The SDK's message id is discarded, so callers correlate results only by the out
        /// matchKey.
        /// </summary>
        public static int SendText(string text, string userId, out uint matchKey)
        {
            return ccpCall.sendInstanceTextMessage(userId, text, "", out string msgId, out matchKey);
        }
        #endregion

        #region Group
        /// <summary>
        /// Only the name and scope vary; every other SDK argument is fixed here.
        /// </summary>
        public static void CreateGroup(string groupName, int scope = 300, GroupCompleteHandler complete = null)
        {
            ccpCall.CreateGroup(groupName, 1, "", "", scope, "", 2, 1, "", false,
                out uint matchKey);
            if (complete != null)
            {
                // The handler is stored only after the SDK call returns its key, and the indexer
                // overwrites any earlier entry under the same key.
                callbackQueue[matchKey] = complete;
            }
        }

        public static void DismissGroup(string groupKey, GroupCompleteHandler complete = null)
        {
            ccpCall.DismissGroup(groupKey, out uint matchKey);
            if (complete != null)
            {
                callbackQueue[matchKey] = complete;
            }
        }

        public static void InviteJoinGroup(string groupKey, string[] userIdArray, GroupCompleteHandler complete = null)
        {
            // The member count is taken from the array length, so a null array throws before the
            // SDK is called.
            ccpCall.InviteJoinGroup(groupKey, "", userIdArray, userIdArray.Length, false, out uint matchKey);
            if (complete != null)
            {
                callbackQueue[matchKey] = complete;
            }
        }

        public static void ApplyJoinGroup(string groupKey, string declared, GroupCompleteHandler complete = null)
        {
            ccpCall.JoinGroup(groupKey, declared, out uint matchKey);
            if (complete != null)
            {
                callbackQueue[matchKey] = complete;
            }
        }

        /// <summary>
        /// Confirm is passed to the SDK as given, and the result comes back through
        /// onReplyRequestJoinGroup.
        /// </summary>
        public static void ReplyRequestJoinGroup(string groupKey, string member, int confirm, GroupCompleteHandler complete = null)
        {
            ccpCall.ReplyRequestJoinGroup(groupKey, member, confirm, out uint matchKey);
            if (complete != null)
            {
                callbackQueue[matchKey] = complete;
            }
        }

        public static void DeleteGroupMember(string groupKey, string userId, GroupCompleteHandler complete = null)
        {
            ccpCall.DeleteGroupMember(groupKey, userId, out uint matchKey);
            if (complete != null)
            {
                callbackQueue[matchKey] = complete;
            }
        }

        public static void QuitGroup(string groupKey, GroupCompleteHandler complete = null)
        {
            ccpCall.QuitGroup(groupKey, out uint matchKey);
            if (complete != null)
            {
                callbackQueue[matchKey] = complete;
            }
        }

        /// <summary>
        /// Role defaults to 2 and is forwarded as is; the completion handler receives an empty
        /// group id.
        /// </summary>
        public static void SetGroupMemberRole(string groupKey, string userId, int role = 2, GroupCompleteHandler complete = null)
        {
            ccpCall.SetGroupMemberRole(groupKey, userId, role, out uint matchKey);
            if (complete != null)
            {
                callbackQueue[matchKey] = complete;
            }
        }
        #endregion
    }
}
