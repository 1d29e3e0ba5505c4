/*
 * Receives group-operation results from the CCP SDK and completes the GroupCompleteHandler that
 * NetMessage stored in its callbackQueue under the same matchKey. Each handled callback looks the
 * key up, removes it and invokes the handler. The handler gets 1 when reason is 200 and 0
 * otherwise, and the group id. Its third argument is an empty string on success, or
 * CCErrorCode.ErrorDesc of the reason text on failure. A result whose matchKey has no stored
 * handler is dropped silently, and the callbacks in the Not Concerned region do nothing.
 */
using System;
using System.Collections.Generic;

using Net;
using CCPDemo_CSharp;

namespace Galrarix.WinForm.IM
{
    /// <summary>
    /// Registered as the SDK's groupManagerMessageInterface in NetMessage.Init, so the SDK calls
    /// these methods with the matchKey it returned when each request was made.
    /// </summary>
    public class GroupManagerEvents : IGroupManagerMessageInterface
    {
        public void onCreateGroup(int reason, string groupId, ECGroupDetailInfo groupDetail, uint matchKey)
        {
            // The cast below throws InvalidCastException if a different delegate type sits under
            // this key. Every store in NetMessage puts a GroupCompleteHandler there.
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                // The entry is removed before the handler runs, so each handler fires at most once
                // and no entry is left behind even if the handler throws. Worked example: reason
                // 200 gives (1, groupId, ""), while reason 500 gives (0, groupId,
                // CCErrorCode.ErrorDesc("500")).
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, groupId, reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }

        public void onDeleteGroup(int reason, string groupId, uint matchKey)
        {
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, groupId, reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }
            
        /// <summary>
        /// The members and confirm values are not passed on; the handler receives only the success
        /// flag, group id and message.
        /// </summary>
        public void onInviteJoinGroup(int reason, string groupId, string[] members, int confirm, uint matchKey)
        {
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, groupId, reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }

        public void onJoinGroup(int reason, string groupId, uint matchKey)
        {
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, groupId, reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }

        /// <summary>
        /// The member and confirm values are dropped, so the handler cannot tell which request was
        /// answered except by its own matchKey.
        /// </summary>
        public void onReplyRequestJoinGroup(int reason, string groupId, string member, int confirm, uint matchKey)
        {
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, groupId, reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }
        
        /// <summary>
        /// Unlike the other handlers, on success the third argument carries the removed member's id
        /// instead of an empty string.
        /// </summary>
        public void onDeleteGroupMember(int reason, string groupId, string member, uint matchKey)
        {
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, groupId, reason == 200 ? member : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }

        public void onQuitGroup(int reason, string groupId, uint matchKey)
        {
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, groupId, reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }

        /// <summary>
        /// The SDK gives no group id here, so the handler receives an empty string in its place.
        /// </summary>
        public void onSetGroupMemberRole(int reason, uint matchKey)
        {
            if (NetMessage.callbackQueue.TryGetValue(matchKey, out Delegate del))
            {
                NetMessage.callbackQueue.Remove(matchKey);
                ((GroupCompleteHandler)del).Invoke(reason == 200 ? 1 : 0, "", reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
            }
        }

        #region Not Concerned
        /// <summary>
        /// NetMessage registers no handler for these operations, so nothing in callbackQueue waits
        /// on them.
        /// </summary>
        public void onForbidSpeak(int reason, string groupId, string member, int isBan, uint matchKey) { }
        public void onModifyGroup(int reason, string groupId, ECModifyGroupInfo group, uint matchKey) { }
        public void onModifyGroupMemberCard(int reason, string groupId, ECGroupMemberCard memberCard, uint matchKey) { }
        public void onQueryGroupDetail(int reason, ECGroupDetailInfo group, uint matchKey) { }
        public void onQueryGroupMember(int reason, string groupId, List<ECGroupMember> members, uint matchKey) { }
        public void onQueryGroupMemberCard(int reason, ECGroupMemberCard memberCard, uint matchKey) { }
        public void onQueryOwnGroup(int reason, List<ECGroupSimpleInfo> groups, uint matchKey) { }
        public void onReplyInviteJoinGroup(int reason, string groupId, int confirm, string member, uint matchKey) { }
        public void onSearchPublicGroupPaging(int reason, int count, int pageNo, List<ECGroupSearchInfo> groups, uint matchKey) { }
        public void onSearchPublicGroups(int reason, List<ECGroupSearchInfo> groups, uint matchKey) { }
        #endregion
    }
}
