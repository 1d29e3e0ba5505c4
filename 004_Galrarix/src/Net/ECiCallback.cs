using System;
using System.Collections.Generic;
using CCPDemo_CSharp;

namespace Net
{
    /// <summary>
    /// Success carries no data, while failure reports its reason as an ECConnectState. That is a
    /// different type from the ECConnectStateCode taken by LoginStateChangedHander, so the two need
    /// converting wherever one is passed on as the other.
    /// </summary>
    public interface ILoginInterface
    {
        /***************************
         * 连接成功
         **************************/
        void onConnected();

        /***************************
        * 连接失败
        * @param reason 失败原因(详见错误码)
        **************************/
        void onConnectError(ECConnectState reason);
    }

    /// <summary>
    /// In the send, receipt, withdraw and read callbacks, 200 means success, unlike the 0 used by
    /// the call and meeting interfaces. The matchKey in onSendInstanceAttachMessage,
    /// onSendInstanceReportMessage and onReadMessage is the key that ties a result to the send that
    /// caused it, so handlers should look messages up by it and not by arrival order.
    /// onRecordingTimeOut takes the duration first and the user data second, while
    /// onRecordingAmplitude takes the volume first. Both carry VoipOrGroupid as a string. Every
    /// group notice passes dateCreated as a string, so any parsing into a time is up to the
    /// handler. onEventGroupNoticeChangeMemberInfo carries no date at all. The confirm flags are
    /// plain ints, so values other than 0 and 1 are not excluded by the signatures.
    /// </summary>
    public interface IInstantMsgInterface
    {
        /***************************
		 * 录音超时
		 * @param VoipOrGroupid 自定义UserData值
		 * @param ms 持续时长（单位毫秒）
		 * @see #onRecordingTimeOut(int VoipOrGroupid)
		 * @note notice 只有调用startVoiceRecording() 参数isUseVoipDataCallBack为true时，才有该回调
		 **************************/
        void onRecordingTimeOut(int ms, String VoipOrGroupid);
        /***************************
        * 音频播放完毕
        * @param VoipOrGroupid 自定义UserData值
        * @see #onFinishedPlaying(String VoipOrGroupid)
        * @note notice 只有调用startPlayingVoiceMessage() 参数listener 不为NULL时，才有该回调
        **************************/
        void onFinishedPlaying(String VoipOrGroupid);
        /***************************
        * 录音音量(取值范围 0～100)
        * @param amplitude 录音分贝音量
        * @param VoipOrGroupid 自定义UserData值
        * @see #onRecordingAmplitude(double amplitude, int VoipOrGroupid)
        * @note notice 只有调用startVoiceRecording() 参数isUseVoipDataCallBack为true时，才有该回调
        **************************/
        void onRecordingAmplitude(double amplitude, String VoipOrGroupid);

        /***************************
         * 收到即时文本消息
         * @message.sender 消息发送人voip账号
         * @message.receiver 接收者 Voip帐号或者群组ID
		 * @message.sessionID
         * @message.messageType 消息类型
         * 	ECMessage.ECMessageType_Text 文本
         * 	ECMessage.ECMessageType_Image 图片，或者彩信
         * 	ECMessage.ECMessageType_Voice 语音
         * 	ECMessage.ECMessageType_Video 视频
         * 	ECMessage.ECMessageType_RedPacket 红包
		 *  ECMessage.ECMessageType_AgentCard 客服名片
         *  ECMessage.ECMessageType_ReceiptOrder 客服小结 
         * @message.groupType 会话类型 区分点对点单聊(ECMessage.ECGroupType_Personal)、讨论组(ECMessage.ECGroupType_Discuss)、群组(ECMessage.ECGroupType_Normal)
         * @message.fromType 消息来源类型：CCP手机号(ECMessage.ECDeviceType_CCP)、IMSDK用户(ECMessage.ECDeviceType_IMSDK)
		 * @message.time
		 * @message.messageId 通讯云返回用于消息的唯一ID
		 * @message.sessionId 会话ID，会话类型为群组时，sessionId为群组ID；会话类型为个人时，sessionId为发送者voip账号。
		 * @message.userData 用户数据
         * @message.body 消息内容 根据消息类型分别为下面几种
         * 	message.messageType == ECMessage.ECMessageType_Text 时 body为ECMessage.ECTextMessageBody文本消息对象
         * 	message.messageType == ECMessage.ECMessageType_Image 时 body为ECMessage.ECImageMessageBody图片消息对象
         * 	message.messageType == ECMessage.ECMessageType_Voice 时 body为ECMessage.ECVoiceMessageBody音频消息对象
         * 	message.messageType == ECMessage.ECMessageType_Video 时 body为ECMessage.ECVideoMessageBody	视频消息对象
         * 	message.messageType == ECMessage.ECMessageType_RedPacket 时 body为ECMessage.ECRedPacket红包消息对象
		 *  message.messageType == ECMessage.ECMessageType_AgentCard 时 body为ECMessage.ECTextMessageBody的JSON格式
         * message.messageType == ECMessage.ECMessageType_ReceiptOrder 时 body ECMessage.ECTextMessageBody的JSON格式
         **************************/
        void onReceiveInstanceTextMessage(ECMessage message);


        /***************************
         * 收到附件消息
         * @message.sender 消息发送人voip账号
         * @message.receiver 接收者 Voip帐号或者群组ID
		 * @message.sessionID
         * @message.messageType 消息类型
         * 	ECMessage.ECMessageType_Text 文本
         * 	ECMessage.ECMessageType_Image 图片，或者彩信
         * 	ECMessage.ECMessageType_Voice 语音
         * 	ECMessage.ECMessageType_Video 视频
         * 	ECMessage.ECMessageType_RedPacket 红包
		 * @message.messageType
		 * @message.time
		 * @message.messageId 通讯云返回用于消息的唯一ID
		 * @message.sessionId 会话ID，会话类型为群组时，sessionId为群组ID；会话类型为个人时，sessionId为发送者voip账号。
		 * @message.userData 用户数据
         * @message.body 消息内容 根据消息类型分别为下面几种
         * 	message.messageType == ECMessage.ECMessageType_Text 时 body为ECMessage.ECTextMessageBody文本消息对象
         * 	message.messageType == ECMessage.ECMessageType_Image 时 body为ECMessage.ECImageMessageBody图片消息对象
         * 	message.messageType == ECMessage.ECMessageType_Voice 时 body为ECMessage.ECVoiceMessageBody音频消息对象
         * 	message.messageType == ECMessage.ECMessageType_Video 时 body为ECMessage.ECVideoMessageBody	视频消息对象
         * 	message.messageType == ECMessage.ECMessageType_RedPacket 时 body为ECMessage.ECRedPacket红包消息对象
         **************************/
        void onReceiveInstanceAttachMessage(ECMessage message);

        /***************************
         * 发送IM消息
         * @param reason 错误码 200代表成功
         * @param msg 消息体
         * @param matchKey sdk生成的唯一key
         * @see #onSendInstanceAttachMessage(int reason, ECMessage msg, uint matchKey)
         **************************/
        void onSendInstanceAttachMessage(int reason, ECMessage msg, uint matchKey);

        /***************************
         * 消息送达回执
         * @param reason 错误码 200代表成功
         * @param msg 消息体
         * @param matchKey sdk生成的唯一key
         * @see #onSendInstanceReportMessage(int reason, ECMessage msg, uint matchKey)
         **************************/
        void onSendInstanceReportMessage(int reason, ECMessage msg, uint matchKey);
        /***************************
	     * 撤回消息
	     * @param reason 错误码 200代表成功
	     * @see #onWithDrawMessage(int reason)
	     **************************/
        void onWithDrawMessage(int reason);
        /***************************
	     * 消息已读回执
	     * @param reason 错误码 200代表成功
	     * @see #onReadMessage(int reason, uint matchKey)
	     **************************/
        void onReadMessage(int reason, uint matchKey);

        /// <summary>
        /// 成员申请加入群
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">时间</param>
        /// <param name="proposer">申请人</param>
        /// <param name="declared">一句话说明</param>
        void onEventGroupNoticeApplyJoin(String groupId, String dateCreated, String proposer, String declared);

        /// <summary>
        /// 回复加入群
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">回复时间</param>
        /// <param name="admin">管理员账号</param>
        /// <param name="member">申请人账号</param>
        /// <param name="confirm">回复结果0 拒绝 1 同意</param>
        void onEventGroupNoticeReplyApplyJoin(String groupId, String dateCreated, String admin, String member, int confirm);

        /// <summary>
        /// 邀请加入群
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">时间</param>
        /// <param name="admin">管理员账号</param>
        /// <param name="confirm">是否确认 1是 0否</param>
        void onEventGroupNoticeInviteJoin(String groupId, String dateCreated, String admin, int confirm);

        /// <summary>
        /// 确认加入群
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">回复时间</param>
        /// <param name="admin">管理员账号</param>
        /// <param name="member">被邀请人账号</param>
        void onEventGroupNoticeReplyInvoteJoin(String groupId, String dateCreated, String admin, String member);

        /// <summary>
        /// 成员入群
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">回复时间</param>
        /// <param name="member">账号</param>
        /// <param name="declared">验证信息</param>
        void onEventGroupNoticeJoinedGroup(String groupId, String dateCreated, String member, String declared);

        /// <summary>
        /// 成员被移除
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">回复时间</param>
        /// <param name="member">被删除账号</param>
        void onEventGroupNoticeRemoveMember(String groupId, String dateCreated, String member);

        /// <summary>
        /// 成员主动退群
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">回复时间</param>
        /// <param name="member">退群账号</param>
        void onEventGroupNoticeQuitGroup(String groupId, String dateCreated, String member);

        /// <summary>
        /// 解散群
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">解散群时间</param>
        void onEventGroupNoticeDismissGroup(String groupId, String dateCreated);

        /// <summary>
        /// 角色变更
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">时间</param>
        /// <param name="member">被更新角色的账号</param>
        /// <param name="role">角色：1创建者 2管理员 3普通成员</param>
        void onEventGroupNoticeChangeMemberRole(String groupId, String dateCreated, String member, int role);

        /// <summary>
        /// 群信息变更
        /// </summary>
        /// <param name="groupId">群组id</param>
        /// <param name="dateCreated">上一次更新时间</param>
        /// <param name="member">更新群信息账号</param>
        /// <param name="changeInfo">变更描述</param>
        void onEventGroupNoticeChangeGroup(String groupId, String dateCreated, String member, String changeInfo);

        /// <summary>
        /// 群成员信息变更
        /// </summary>
        /// <param name="groupId">群组id,拿到该操作通知后需要判断是否是当前正打开的群（屏蔽之外），如果不是最好用这个groupId主动调用queryGroupMemberWithVersionInfo接口</param>
        /// <param name="member">成员账号</param>
        void onEventGroupNoticeChangeMemberInfo(String groupId, String member);
    }

    /// <summary>
    /// Here onCallBack treats 0 as success, not 200 as in the messaging and group callbacks.
    /// Argument order differs between callbacks: onMakeCallFailed takes callid first and reason
    /// second, while onVoIPCallStatus takes the status first and callid second. The first argument
    /// of onRemoteVideoRatio may be an account, a conference number or a call id, so
    /// isVideoConference is needed to tell which lookup applies.
    /// </summary>
    public interface IVoIPCallInterface
    {
        /// <summary>
        /// 回呼呼入
        /// </summary>
        /// <param name="callType">0 直拨 1 回呼 2 VOIP</param>
        /// <param name="callid">会话 Id</param>
        /// <param name="caller">被叫号码</param>
        /// <param name="nickName"></param>
        void onIncomingCallReceived(int callType, String callid, String caller, String nickName);

        /// <summary>
        /// 呼叫失败
        /// </summary>
        /// <param name="callid"> 会话 Id</param>
        /// <param name="reason"> 失败原因 </param>
        void onMakeCallFailed(String callid, int reason);

        /// <summary>
        /// 获取呼叫状态
        /// </summary>
        /// <param name="status">ECVoipEventCode</param>
        /// <param name="callid">会话 Id</param>
        void onVoIPCallStatus(ECVoipEventCode status, String callid);

        /// <summary>
        /// 回呼结果回调
        /// </summary>
        /// <param name="reason">0 回呼操作成功</param>
        /// <see cref="ECCallBackInfo"/>
        void onCallBack(int reason, ECCallBackInfo data);

        /// <summary>
        /// 获取远端见面分享源宽高
        /// </summary>
        /// <param name="CallidOrConferenceId">voip账号、 会议号 或者 会话ID</param>
        /// <param name="width">视频宽</param>
        /// <param name="height">视频高</param>
        /// <param name="isVideoConference">是否为视频会议</param>
        /// <param name="voipId">发布者的voip账号</param>
        void onRemoteVideoRatio(String CallidOrConferenceId, int width, int height, bool isVideoConference, String voipId);
    }

    /// <summary>
    /// In every result callback, 0 is success and any other value is an error code. Each callback
    /// except onReceiveVideoConferenceMsg and onVideoConferences names its conference by
    /// conferenceId, so that id is the key for tracking state across callbacks.
    /// onVideoConferencePublishVideo reports both outcomes, and isPublish decides whether the
    /// result belongs to a publish request or to a cancel request. onVideoConferences lists
    /// conferences and carries no conference id.
    /// </summary>
    public interface IVideoConferenceInterface
    {
        /// <summary>
        /// 创建或加入会话结果回调
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="conferenceId">会话 ID</param>
        void onVideoConferenceState(int reason, String conferenceId);

        /// <summary>
        /// 会话内成员变更
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="members">ECMeetingMemberInfo</param>
        /// <param name="conferenceId">会话 ID</param>
        void onVideoConferenceMembers(int reason, List<ECMeetingMemberInfo> members, String conferenceId);
        
        /// <summary>
        /// 收到会话信令
        /// </summary>
        /// <param name="VideoMsg">ECVideoMeetingMsg</param>
        void onReceiveVideoConferenceMsg(ECVideoMeetingMsg VideoMsg);

        /// <summary>
        /// 申请会议列表
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="conferences">会议列表</param>
        void onVideoConferences(int reason, List<ECMeetingInfo> conferences);

        /// <summary>
        /// 删除成员
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="conferenceId">会话 ID</param>
        /// <param name="member">被踢的成员 voip 账号</param>
        void onVideoConferenceRemoveMember(int reason, String conferenceId, String member);
        
        /// <summary>
        /// 解散会话
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="conferenceId">会话 ID</param>
        void onVideoConferenceDismiss(int reason, String conferenceId);

        /// <summary>
        /// 发布端发布结果回调
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="conferenceId">会话 ID</param>
        /// <param name="isPublish">true 发布成功， false 取消发布成功</param>
        void onVideoConferencePublishVideo(int reason, String conferenceId, Boolean isPublish);

        /// <summary>
        /// 订阅端请求发布端发布视频
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="conferenceId">会话 ID</param>
        /// <param name="member">发布者 voip 账号</param>
        void onVideoConferenceRequestVideo(int reason, String conferenceId, String member);

        /// <summary>
        /// 发布端取消发布视频
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="conferenceId">会话 ID</param>
        /// <param name="member">发布者 voip 账号</param>
        void onVideoConferenceCancelVideo(int reason, String conferenceId, String member);
    }

    /// <summary>
    /// In every result callback, 0 is success. The only exception is onInterphoneMembers, where the
    /// existing text reads 0 as a member update. onInterphoneMembers and onReleaseMicState carry no
    /// session number, unlike onInterphoneState. A handler that keeps several sessions therefore
    /// cannot tell from the arguments which one these belong to, and has to track the current
    /// session itself. Signalling arrives as an ECInterphoneMsg, a different type from the
    /// ECVoiceMeetingMsg used by chat rooms.
    /// </summary>
    public interface IInterphoneInterface
    {
        /// <summary>
        /// 收到会话信令
        /// </summary>
        /// <param name="msg">ECVoiceMeetingMsg</param>
        void onReceiveInterphoneMsg(ECInterphoneMsg msg);

        /// <summary>
        /// 创建或加入会话结果回调
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="confNo">会话 ID</param>
        void onInterphoneState(int reason, String confNo);

        /// <summary>
        /// 申请发言结果
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="speaker">发言人 voip 账号</param>
        void onControlMicState(int reason, String speaker);

        /// <summary>
        /// 释放发言权结果
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        void onReleaseMicState(int reason);

        /// <summary>
        /// 会话内成员变更
        /// </summary>
        /// <param name="reason">0 成员更新 其他 错误码</param>
        /// <param name="members">ECMeetingMemberInfo</param>
        void onInterphoneMembers(int reason, List<ECMeetingMemberInfo> members);
    }
    /// <summary>
    /// In every result callback, 0 is success. Rooms are keyed by the roomNo string, and every
    /// member or room result except onChatrooms carries that string, so handlers can route results
    /// without keeping extra state. onChatroomInviteMembers reports only the room and the result
    /// code and does not name who was invited. A handler that needs the invitee list has to keep it
    /// from the original request.
    /// </summary>
    public interface IChatroomInterface
    {
        /// <summary>
        /// 收到会话信令
        /// </summary>
        /// <param name="msg">ECVoiceMeetingMsg</param>
        void onReceiveChatroomMsg(ECVoiceMeetingMsg msg);

        /// <summary>
        /// 创建或加入会议结果回调
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="roomNo">会议号</param>
        void onChatroomState(int reason, String roomNo);

        /// <summary>
        /// 会议内成员变更
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="members">ECMeetingMemberInfo </param>
        /// <param name="roomNo">会议号</param>
        void onChatroomMembers(int reason, List<ECMeetingMemberInfo> members, String roomNo);

        /// <summary>
        /// 申请会议列表回调
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="chatrooms">ECMeetingInfo</param>
        void onChatrooms(int reason, List<ECMeetingInfo> chatrooms);

        /// <summary>
        /// 邀请成员结果回调
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="roomNo">会议号</param>
        void onChatroomInviteMembers(int reason, String roomNo);

        /// <summary>
        /// 删除会议成员结果
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="roomNo">会议号</param>
        /// <param name="member">被删除 voip 账号</param>
        void onChatroomRemoveMember(int reason, String roomNo, String member);

        /// <summary>
        /// 删除会议结果
        /// </summary>
        /// <param name="reason">0 成功 其他 错误码</param>
        /// <param name="roomNo">会议号</param>
        void onChatroomDismiss(int reason, String roomNo);
    }
    /// <summary>
    /// In every result here, 200 is success. onJoinGroup adds 202, which means the request is
    /// waiting for an administrator and the account is not yet a member. Every callback carries a
    /// matchKey that identifies the request it answers, so results should be matched by key rather
    /// than by order. Argument order differs between two similar callbacks: onReplyRequestJoinGroup
    /// passes member and then confirm, while onReplyInviteJoinGroup passes confirm and then member.
    /// Positional calls between them are easy to swap. For confirm, 1 means agree and 0 means
    /// refuse. onSearchPublicGroupPaging returns a count and a pageNo alongside the list, so one
    /// page of groups can be shorter than count.
    /// </summary>
    public interface IGroupManagerMessageInterface
    {
        /// <summary>
        /// 创建群回调
        /// </summary>
        /// <param name="reason">创建群结果码 200代表成功</param>
        /// <param name="groupId">创建成功的群聊ID</param>
        /// <param name="groupDetail">群聊详情</param>
        /// <param name="matchKey"></param>
        void onCreateGroup(int reason, String groupId, ECGroupDetailInfo groupDetail, uint matchKey);

        /// <summary>
        /// 修改群资料回调
        /// </summary>
        /// <param name="reason">修改群资料结果码200代表成功</param>
        /// <param name="groupId"></param>
        /// <param name="group"></param>
        /// <param name="matchKey"></param>
        void onModifyGroup(int reason, String groupId, ECModifyGroupInfo group, uint matchKey);

        /// <summary>
        /// 删除群回调
        /// </summary>
        /// <param name="reason">200成功</param>
        /// <param name="groupId">删除的群聊ID</param>
        /// <param name="matchKey">标识一次调用操作的匹配key</param>
        void onDeleteGroup(int reason, String groupId, uint matchKey);

        /// <summary>
        /// 搜索公开群组回调
        /// </summary>
        /// <param name="reason">搜索公开结果状态码 200为成功</param>
        /// <param name="groups">保存搜索到的群对象</param>
        /// <param name="matchKey"></param>
        /// <see cref="ECGroupSearchInfo"/>
        void onSearchPublicGroups(int reason, List<ECGroupSearchInfo> groups, uint matchKey);

        /// <summary>
        /// 搜索公开群组分页回调
        /// </summary>
        /// <param name="reason">搜索公开结果状态码 200为成功</param>
        /// <param name="count">搜索结果数量</param>
        /// <param name="pageNo">搜索结果分页页码</param>
        /// <param name="groups">保存搜索到的群对象</param>
        /// <param name="matchKey"></param>
        /// <see cref="ECGroupSearchInfo"/>
        void onSearchPublicGroupPaging(int reason, int count, int pageNo, List<ECGroupSearchInfo> groups, uint matchKey);

        /// <summary>
        /// 查询群详情
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="group">群详情对象</param>
        /// <param name="matchKey"></param>
        /// <see cref="ECGroupDetailInfo"/>
        void onQueryGroupDetail(int reason, ECGroupDetailInfo group, uint matchKey);

        /// <summary>
        /// 主动加入群组，200为直接加入成功，202为等待管理员验证中
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="groupId"></param>
        /// <param name="matchKey"></param>
        void onJoinGroup(int reason, String groupId, uint matchKey);

        /// <summary>
        /// 邀请加入群回调
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groupId">群组id</param>
        /// <param name="members">被邀请者列表</param>
        /// <param name="confirm">是否需要对方确认 1需要 0不需要</param>
        /// <param name="matchKey"></param>
        void onInviteJoinGroup(int reason, String groupId, String[] members, int confirm, uint matchKey);

        /// <summary>
        /// 踢出群回调
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groupId">群组id</param>
        /// <param name="member">被踢出群的成员voip账号</param>
        /// <param name="matchKey"></param>
        void onDeleteGroupMember(int reason, String groupId, String member, uint matchKey);

        /// <summary>
        /// 退出群回调
        /// </summary>
        /// <param name="reason">200为成功，501</param>
        /// <param name="groupId">群组id</param>
        /// <param name="matchKey"></param>
        void onQuitGroup(int reason, String groupId, uint matchKey);

        /// <summary>
        /// 查询群成员回调
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groupId">群组id</param>
        /// <param name="members">群成员对象集合</param>
        void onQueryGroupMember(int reason, String groupId, List<ECGroupMember> members, uint matchKey);

        /// <summary>
        /// 查询当前accoun已加入群组
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groups">群对象集合</param>
        /// <param name="matchKey"></param>
        void onQueryOwnGroup(int reason, List<ECGroupSimpleInfo> groups, uint matchKey);

        /// <summary>
        /// 禁言群成员
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groupId">群组id</param>
        /// <param name="member">成员voip账号</param>
        /// <param name="isBan">禁言状态</param>
        /// <param name="matchKey"></param>
        void onForbidSpeak(int reason, String groupId, String member, int isBan, uint matchKey);

        /// <summary>
        /// 回复请求加入群
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groupId">群组id</param>
        /// <param name="member">申请人voip账号</param>
        /// <param name="confirm">确认状态 1同意 0拒绝</param>
        /// <param name="matchKey"></param>
        void onReplyRequestJoinGroup(int reason, String groupId, String member, int confirm, uint matchKey);

        /// <summary>
        /// 回复邀请加入群
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groupId">群组id</param>
        /// <param name="confirm">确认状态 1同意 0拒绝</param>
        /// <param name="matchKey"></param>
        void onReplyInviteJoinGroup(int reason, String groupId, int confirm, String member, uint matchKey);

        /// <summary>
        /// 查询群成员名片
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="memberCard">群成员名片</param>
        /// <param name="matchKey"></param>
        /// <see cref="ECGroupMemberCard"/>
        void onQueryGroupMemberCard(int reason, ECGroupMemberCard memberCard, uint matchKey);

        /// <summary>
        /// 修改群成员名片
        /// </summary>
        /// <param name="reason">200为成功</param>
        /// <param name="groupId">群id</param>
        /// <param name="memberCard">群成员名片</param>
        /// <param name="matchKey"></param>
        /// <see cref="ECGroupMemberCard"/>
        void onModifyGroupMemberCard(int reason, String groupId, ECGroupMemberCard memberCard, uint matchKey);

        /***************************
         * 设置群成员权限
         * @param reason 200为成功
         * @param matchKey 
         **************************/
        void onSetGroupMemberRole(int reasond, uint matchKey);

    }
}
