// Stand-in for the cloud IM/VoIP SDK CCPDemo_CSharp (its service cannot be had here); compiled
// into the Galrarix assembly because CCPCall takes 004's Net.I*Interface sinks. Only the members
// 004's NetMessage and its event sinks use.
using System;
using System.Threading;
using Galrarix.WinForm.CollectionRef.Net;

namespace CCPDemo_CSharp
{
    public class CCPCall
    {
        private static readonly CCPCall single = new CCPCall();
        private static int lastMatchKey;

        public static bool enabledLog { get; set; }
        public static CCPCall instance => single;

        public AccountConfigInfo configInfo { get; } = new AccountConfigInfo();
        public Net.ILoginInterface loginInterface { get; set; }
        public Net.IInstantMsgInterface instantmsgInterface { get; set; }
        public Net.IGroupManagerMessageInterface groupManagerMessageInterface { get; set; }

        public void SetProxy(int type, string host, int port, string user, string pwd) { }

        public int LoginCCP() => 0;
        public int LogOutCCP() => 0;

        private static uint NextMatchKey() => (uint)Interlocked.Increment(ref lastMatchKey);

        public int sendInstanceTextMessage(string receiver, string text, string userData, out string msgId, out uint matchKey)
        {
            matchKey = NextMatchKey();
            msgId = matchKey.ToString();
            return 0;
        }

        public int CreateGroup(string name, int type, string province, string city, int scope, string declared, int permission, int isDismiss, string groupDomain, bool isDiscuss, out uint matchKey)
        {
            matchKey = NextMatchKey();
            return 0;
        }

        public int DismissGroup(string groupId, out uint matchKey) { matchKey = NextMatchKey(); return 0; }
        public int InviteJoinGroup(string groupId, string declared, string[] members, int count, bool confirm, out uint matchKey) { matchKey = NextMatchKey(); return 0; }
        public int JoinGroup(string groupId, string declared, out uint matchKey) { matchKey = NextMatchKey(); return 0; }
        public int ReplyRequestJoinGroup(string groupId, string member, int confirm, out uint matchKey) { matchKey = NextMatchKey(); return 0; }
        public int DeleteGroupMember(string groupId, string member, out uint matchKey) { matchKey = NextMatchKey(); return 0; }
        public int QuitGroup(string groupId, out uint matchKey) { matchKey = NextMatchKey(); return 0; }
        public int SetGroupMemberRole(string groupId, string member, int role, out uint matchKey) { matchKey = NextMatchKey(); return 0; }
    }

    public enum LoginAuthType { LoginAuthType_NormalAuth = 1 }

    public enum ECConnectStateCode
    {
        State_ConnectSuccess = 0,
        ECConnectState_ConnectFailed = 3,
        ECConnectState_Disconnected = 4,
        ECConnectState_Unauthorized = 5
    }

    public class ECConnectState
    {
        public ECConnectStateCode code;
    }

    public class ECMessage
    {
        public string sender;
        public string receiver;
        public byte[] msgContent;
    }

    public static class CCErrorCode
    {
        public static string ErrorDesc(string code) => "error " + code;
    }

    public class ECGroupDetailInfo { }
    public class ECModifyGroupInfo { }
    public class ECGroupSearchInfo { }
    public class ECGroupMember { }
    public class ECGroupSimpleInfo { }
    public class ECGroupMemberCard { }
    public enum ECVoipEventCode { }
    public class ECCallBackInfo { }
    public class ECMeetingMemberInfo { }
    public class ECVideoMeetingMsg { }
    public class ECMeetingInfo { }
    public class ECInterphoneMsg { }
    public class ECVoiceMeetingMsg { }
}
