/*
 * Adapts the CCP SDK's instant-message callbacks into NetMessage's public events. Send reports
 * become OnSendTextMessageResult, keyed by the matchKey that NetMessage.SendText returned.
 * Incoming text becomes OnReceiveTextMessage with sender, receiver and decoded content. Each
 * handled group notice becomes OnReceiveGroupNotice, paired with an MdGroupNoticeType and an
 * anonymous object. That object's property set differs per notice type, so a subscriber must
 * switch on the type before reading the fields, and read them through reflection since the object
 * has no named type. Callbacks in the Not Concerned region, including attachment messages and read
 * reports, never reach subscribers.
 */
using System;
using System.Text;
using Net;
using CCPDemo_CSharp;

namespace Galrarix.WinForm.IM
{
    /// <summary>
    /// Registered as the SDK's instantmsgInterface in NetMessage.Init.
    /// </summary>
    public class MessageEvents : IInstantMsgInterface
    {
        public void onSendInstanceReportMessage(int reason, ECMessage message, uint matchKey)
        {
            // Reason 200 reports (matchKey, 1, ""); any other reason, such as 500, reports
            // (matchKey, 0, CCErrorCode.ErrorDesc("500")).
            NetMessage.onSendInstanceReportMessage(matchKey, reason == 200 ? 1 : 0, reason == 200 ? string.Empty : CCErrorCode.ErrorDesc(reason.ToString()));
        }

        public void onReceiveInstanceTextMessage(ECMessage message)
        {
            // Content is decoded as UTF-8 and trailing NUL characters are trimmed, so bytes for
            // "hi" followed by two zero bytes arrive as "hi". A null msgContent makes GetString
            // throw.
            NetMessage.RaiseReceiveTextMessageEvent(message.sender, message.receiver, Encoding.UTF8.GetString(message.msgContent).TrimEnd('\0'));
        }

        /// <summary>
        /// The declared text is the applicant's message, passed through as given.
        /// </summary>
        public void onEventGroupNoticeApplyJoin(string groupId, string dateCreated, string proposer, string declared)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.ApplyJoinGroup, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Proposer = proposer,
                Declared = declared
            });
        }
        /// <summary>
        /// Confirm is passed through as the SDK's raw integer without interpretation.
        /// </summary>
        public void onEventGroupNoticeReplyApplyJoin(string groupId, string dateCreated, string admin, string member, int confirm)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.ReplyApplyJoinGroup, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Admin = admin,
                Member = member,
                Confirm = confirm
            });
        }
        public void onEventGroupNoticeInviteJoin(string groupId, string dateCreated, string admin, int confirm)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.InviteJoinGroup, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Admin = admin,
                Confirm = confirm
            });
        }
        /// <summary>
        /// Carries no confirm value, unlike the invite notice above.
        /// </summary>
        public void onEventGroupNoticeReplyInvoteJoin(string groupId, string dateCreated, string admin, string member)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.ReplyInviteJoinGroup, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Admin = admin,
                Member = member
            });
        }
        public void onEventGroupNoticeJoinedGroup(string groupId, string dateCreated, string member, string declared)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.MemberIn, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Member = member,
                Declared = declared
            });
        }
        public void onEventGroupNoticeQuitGroup(string groupId, string dateCreated, string member)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.MemberQuit, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Member = member
            });
        }
        public void onEventGroupNoticeRemoveMember(string groupId, string dateCreated, string member)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.MemberKick, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Member = member,
            });
        }
        /// <summary>
        /// Role is forwarded as the SDK's raw integer.
        /// </summary>
        public void onEventGroupNoticeChangeMemberRole(string groupId, string dateCreated, string member, int role)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.GroupSetRole, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated,
                Member = member,
                Role = role
            });
        }
        /// <summary>
        /// Only the group id and creation time are available for a dismissal.
        /// </summary>
        public void onEventGroupNoticeDismissGroup(string groupId, string dateCreated)
        {
            NetMessage.RaiseReceiveGroupNoticeEvent(MdGroupNoticeType.DismissGroup, new 
            { 
                GroupID = groupId,
                DateCreated = dateCreated
            });
        }

        #region Not Concerned
        /// <summary>
        /// Changes to group or member info and all voice-recording callbacks are ignored.
        /// </summary>
        public void onEventGroupNoticeChangeGroup(string groupId, string dateCreated, string member, string changeInfo) { }
        public void onEventGroupNoticeChangeMemberInfo(string groupId, string member) { }
        public void onFinishedPlaying(string VoipOrGroupid) { }
        public void onReadMessage(int reason, uint matchKey) { }
        public void onReceiveInstanceAttachMessage(ECMessage message) { }
        public void onRecordingAmplitude(double amplitude, string VoipOrGroupid) { }
        public void onRecordingTimeOut(int ms, string VoipOrGroupid) { }
        public void onSendInstanceAttachMessage(int reason, ECMessage msg, uint matchKey) { }
        public void onWithDrawMessage(int reason) { }
        #endregion
    }
}
