/*
 * Callback delegates and group notice codes; the codes are explicit and not contiguous, and the
 * optional attach and errMsg parameters default to empty strings when callers omit them.
 */
using CCPDemo_CSharp;

namespace Galrarix.WinForm.IM
{
    public delegate void LoginStateChangedHander(ECConnectStateCode code);

    /// <summary>
    /// Casting an integer outside the listed codes still succeeds but yields an unnamed value.
    /// </summary>
    public enum MdGroupNoticeType
    {  
        DismissGroup = 2,
        ReplyApplyJoinGroup = 11,
        InviteJoinGroup = 12,
        ReplyInviteJoinGroup = 13,
        MemberIn = 14,
        MemberKick = 21,
        MemberQuit = 22,
        GroupSetRole = 30,
        ApplyJoinGroup = 40
    }

    public delegate void GroupCompleteHandler(int result, string groupId, string attach = "");

    public delegate void SendTextMessageResultHandler(uint matchKey, int result, string errMsg = "");
    public delegate void ReceiveTextMessageHandler(string sender, string receiver, string msgContent);
    public delegate void ReceiveGroupNoticeHandler(MdGroupNoticeType noticeType, object notice);
  
}
