/*
 * Client-side controller for the zone/community feature, with two halves that pair up through
 * Module_76 command numbers. NetListener registers one handler per server command; each handler
 * decodes the reply and passes the result to CommunityMode, ChatMode, LoveSeekingMode or the error
 * and message popups. The public methods encode requests with Module_76 writers and send them over
 * AppNet.gameNet. GetInfo, GetMsg, GetZoneMoments, MomentsGoto and SetFollow open the shared
 * WaitingView. Only their matching handlers (76_1, 76_2, 76_21, 76_28 and 76_32) close it, so any
 * new blocking request needs a handler that closes the view the same way.
 */
namespace com.game.module.Community
{
    using com.game;
    using com.game.Public.Message;
    using com.game.module.Community;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using com.net;
    using com.net.interfaces;
    using Com.Game.Module.Chat;
    using Com.Game.Module.Waiting;
    using Proto;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Singleton-style controller through BaseControl; the model state it updates lives in
    /// CommunityMode and LoveSeekingMode, not here.
    /// </summary>
    internal class CommunityControl : BaseControl<CommunityControl>
    {
        /// <summary>
        /// The fixed 1 sent by Share as the show type has this value, and the 2 tested in Fun_76_11
        /// has the value of SHOW_TYPE_PHOTO; neither constant is referenced directly in this class.
        /// </summary>
        public const int SHOW_TYPE_SHARE = 1;
        public const int SHOW_TYPE_PHOTO = 2;

        /// <summary>
        /// Command ids are the module number in the high byte and the sub-command in the low byte:
        /// 0x4c00 is 76 * 256, so 0x4c1a = (76 &lt;&lt; 8) | 26 routes to Fun_76_26. A handler must
        /// be registered here for its reply to be processed.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x4c01, new NetMsgCallback(this.Fun_76_1));
            AppNet.main.addCMD(0x4c02, new NetMsgCallback(this.Fun_76_2));
            AppNet.main.addCMD(0x4c03, new NetMsgCallback(this.Fun_76_3));
            AppNet.main.addCMD(0x4c04, new NetMsgCallback(this.Fun_76_4));
            AppNet.main.addCMD(0x4c05, new NetMsgCallback(this.Fun_76_5));
            AppNet.main.addCMD(0x4c06, new NetMsgCallback(this.Fun_76_6));
            AppNet.main.addCMD(0x4c07, new NetMsgCallback(this.Fun_76_7));
            AppNet.main.addCMD(0x4c08, new NetMsgCallback(this.Fun_76_8));
            AppNet.main.addCMD(0x4c09, new NetMsgCallback(this.Fun_76_9));
            AppNet.main.addCMD(0x4c0a, new NetMsgCallback(this.Fun_76_10));
            AppNet.main.addCMD(0x4c0b, new NetMsgCallback(this.Fun_76_11));
            AppNet.main.addCMD(0x4c0c, new NetMsgCallback(this.Fun_76_12));
            AppNet.main.addCMD(0x4c0d, new NetMsgCallback(this.Fun_76_13));
            AppNet.main.addCMD(0x4c0e, new NetMsgCallback(this.Fun_76_14));
            AppNet.main.addCMD(0x4c0f, new NetMsgCallback(this.Fun_76_15));
            AppNet.main.addCMD(0x4c10, new NetMsgCallback(this.Fun_76_16));
            // Sub-commands 17 to 19 (0x4c11 to 0x4c13) get no handler in this method; the
            // numbering resumes at 20.
            AppNet.main.addCMD(0x4c14, new NetMsgCallback(this.Fun_76_20));
            AppNet.main.addCMD(0x4c15, new NetMsgCallback(this.Fun_76_21));
            AppNet.main.addCMD(0x4c16, new NetMsgCallback(this.Fun_76_22));
            AppNet.main.addCMD(0x4c17, new NetMsgCallback(this.Fun_76_23));
            AppNet.main.addCMD(0x4c18, new NetMsgCallback(this.Fun_76_24));
            AppNet.main.addCMD(0x4c19, new NetMsgCallback(this.Fun_76_25));
            AppNet.main.addCMD(0x4c1a, new NetMsgCallback(this.Fun_76_26));
            AppNet.main.addCMD(0x4c1b, new NetMsgCallback(this.Fun_76_27));
            AppNet.main.addCMD(0x4c1c, new NetMsgCallback(this.Fun_76_28));
            AppNet.main.addCMD(0x4c1d, new NetMsgCallback(this.Fun_76_29));
            AppNet.main.addCMD(0x4c1e, new NetMsgCallback(this.Fun_76_30));
            AppNet.main.addCMD(0x4c1f, new NetMsgCallback(this.Fun_76_31));
            AppNet.main.addCMD(0x4c20, new NetMsgCallback(this.Fun_76_32));
            AppNet.main.addCMD(0x4c21, new NetMsgCallback(this.Fun_76_33));
            AppNet.main.addCMD(0x4c22, new NetMsgCallback(this.Fun_76_34));
            AppNet.main.addCMD(0x4c23, new NetMsgCallback(this.Fun_76_35));
            AppNet.main.addCMD(0x4c24, new NetMsgCallback(this.Fun_76_36));
            AppNet.main.addCMD(0x4c25, new NetMsgCallback(this.Fun_76_37));
        }

        /// <summary>
        /// Reply to GetInfo. The waiting view is closed before decoding, so it closes on every 76_1
        /// reply before the model is touched.
        /// </summary>
        private void Fun_76_1(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneInfoMsg_76_1 msg = new ZoneInfoMsg_76_1();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnInfo(msg);
        }

        /// <summary>
        /// Only failures are reported; a zero code produces no visible change.
        /// </summary>
        private void Fun_76_10(INetData data)
        {
            ZoneMessageSettingMsg_76_10 msg = new ZoneMessageSettingMsg_76_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Announces a share in chat; the request that triggers it is Share, which writes command
        /// 76_11.
        /// </summary>
        private void Fun_76_11(INetData data)
        {
            ZoneShowMsg_76_11 msg = new ZoneShowMsg_76_11();
            msg.read(data.GetMemoryStream());
            // The default template is three localized pieces with the middle one coloured green;
            // {0} receives the "love_view" tag and {1} the sharer's role id.
            string content = string.Format((LanguageManager.GetWord("LoveControl_100") + ColorUtils.GetColorText("[1aba00]", LanguageManager.GetWord("LoveControl_2300"))) + LanguageManager.GetWord("LoveControl_2400"), "love_view", msg.roleId);
            // Show type 2 replaces the template with a single localized string that takes a third
            // argument, the green-coloured extra text, as {2}.
            if (msg.showType == 2)
            {
                content = string.Format(LanguageManager.GetWord("LoveControl_2500"), "love_view", msg.roleId, ColorUtils.GetColorText("[1aba00]", LanguageManager.GetWord("LoveControl_2600")));
            }
            else if (MeVo.instance.Id == msg.roleId)
            {
                MessageManager.Show(LanguageManager.GetWord("LoveControl_200"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            // The chat line is added in every branch, using the sender details and chat type
            // carried in the reply rather than local player data.
            Singleton<Com.Game.Module.Chat.ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, content, msg.customIcon, msg.chatType, msg.loveState);
        }

        private void Fun_76_12(INetData data)
        {
            ZoneLogMsg_76_12 msg = new ZoneLogMsg_76_12();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// Applies the server's echoed value, so the model changes only after the server confirms a
        /// SetSex request; no error code is checked here.
        /// </summary>
        private void Fun_76_13(INetData data)
        {
            ZoneSetSexMsg_76_13 msg = new ZoneSetSexMsg_76_13();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.SetSex(msg.sex);
        }

        /// <summary>
        /// Same confirm-then-apply pattern as the sex reply, for the city sent by SetCity.
        /// </summary>
        private void Fun_76_14(INetData data)
        {
            ZoneSetCityMsg_76_14 msg = new ZoneSetCityMsg_76_14();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.SetCity(msg.city);
        }

        /// <summary>
        /// Any 76_15 push raises the message-tip flag; the flag is never cleared in this class.
        /// </summary>
        private void Fun_76_15(INetData data)
        {
            ZoneMessageTipsMsg_76_15 msg = new ZoneMessageTipsMsg_76_15();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.IsShowZoneMessageTip = true;
        }

        /// <summary>
        /// Applies the birthday confirmed by the server in reply to Setbirthday.
        /// </summary>
        private void Fun_76_16(INetData data)
        {
            ZoneSetBirthdayMsg_76_16 msg = new ZoneSetBirthdayMsg_76_16();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.SetBirthday(msg.birthday);
        }

        /// <summary>
        /// Reply to GetMsg; closes the waiting view that GetMsg opened.
        /// </summary>
        private void Fun_76_2(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMessageMsg_76_2 msg = new ZoneMessageMsg_76_2();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnMessage(msg);
        }

        private void Fun_76_20(INetData data)
        {
            ZoneMomentsInfoMsg_76_20 msg = new ZoneMomentsInfoMsg_76_20();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// Reply to GetZoneMoments; the whole page message goes to the model, which handles the
        /// list contents.
        /// </summary>
        private void Fun_76_21(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMomentsMsg_76_21 msg = new ZoneMomentsMsg_76_21();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnZoneMoments(msg);
        }

        /// <summary>
        /// Reply to AddZoneComment. It closes the waiting view even though AddZoneComment does not
        /// open one. A new moment is inserted with the same updater that Fun_76_31 uses for
        /// forwards.
        /// </summary>
        private void Fun_76_22(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneAddMomentsMsg_76_22 msg = new ZoneAddMomentsMsg_76_22();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.UpdateZoneMoments(msg.moment);
            }
        }

        /// <summary>
        /// Reply to DelMoments; the id removed from the model is the one the server returns.
        /// </summary>
        private void Fun_76_23(INetData data)
        {
            ZoneDelMomentsMsg_76_23 msg = new ZoneDelMomentsMsg_76_23();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.DelMoments(msg.momentId);
            }
        }

        /// <summary>
        /// Both Like and LikeZoneMoments send command 76_24, so this one handler serves both.
        /// </summary>
        private void Fun_76_24(INetData data)
        {
            ZoneLikeMomentsMsg_76_24 msg = new ZoneLikeMomentsMsg_76_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.UpdateZoneLikeMoments(msg.momentId);
            }
        }

        /// <summary>
        /// Top-level comments and replies to comments (Fun_76_26) update the model through the same
        /// OnReplyComment call with a moment id and a comment.
        /// </summary>
        private void Fun_76_25(INetData data)
        {
            ZoneCommentMsg_76_25 msg = new ZoneCommentMsg_76_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.OnReplyComment(msg.momentId, msg.comment);
            }
        }

        private void Fun_76_26(INetData data)
        {
            ZoneReplyCommentMsg_76_26 msg = new ZoneReplyCommentMsg_76_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.OnReplyComment(msg.momentId, msg.comment);
            }
        }

        /// <summary>
        /// Reply to GetReplyCommentTips; the tip list is handed to the model unchanged.
        /// </summary>
        private void Fun_76_27(INetData data)
        {
            ZoneReplyCommentTipsMsg_76_27 msg = new ZoneReplyCommentTipsMsg_76_27();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnReplyCommentTips(msg.tips);
        }

        /// <summary>
        /// Reply to MomentsGoto; closes the waiting view that MomentsGoto opened.
        /// </summary>
        private void Fun_76_28(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneMomentsGotoMsg_76_28 msg = new ZoneMomentsGotoMsg_76_28();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.OnZoneMomentsGoto(msg);
        }

        private void Fun_76_29(INetData data)
        {
            ZoneMomentsReadMsg_76_29 msg = new ZoneMomentsReadMsg_76_29();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_76_3(INetData data)
        {
            ZoneEnterMsg_76_3 msg = new ZoneEnterMsg_76_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Reply to ReportMoments; on success it shows a fixed localized confirmation and changes
        /// no model state.
        /// </summary>
        private void Fun_76_30(INetData data)
        {
            ZoneMomentsReportMsg_76_30 msg = new ZoneMomentsReportMsg_76_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("CommunityControl_100"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
        }

        /// <summary>
        /// Reply to Forward; a forwarded moment reaches the model the same way a newly posted one
        /// does in Fun_76_22.
        /// </summary>
        private void Fun_76_31(INetData data)
        {
            ZoneForwardMomentsMsg_76_31 msg = new ZoneForwardMomentsMsg_76_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.UpdateZoneMoments(msg.moment);
            }
        }

        /// <summary>
        /// Reply to SetFollow. The view is closed before the code is checked, so it closes for
        /// failures as well. Only the role id reaches OnFollow, so the model must work out the
        /// follow state without the isFollow flag that was sent.
        /// </summary>
        private void Fun_76_32(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ZoneFollowMsg_76_32 msg = new ZoneFollowMsg_76_32();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.OnFollow(msg.roleId);
            }
        }

        /// <summary>
        /// Reply to GetFollowInfo, which opens no waiting view, so none is closed here.
        /// </summary>
        private void Fun_76_33(INetData data)
        {
            ZoneFollowInfoMsg_76_33 msg = new ZoneFollowInfoMsg_76_33();
            msg.read(data.GetMemoryStream());
            Singleton<CommunityMode>.Instance.UpdateFollowInfo(msg);
        }

        private void Fun_76_34(INetData data)
        {
            ZoneCommentsInfoMsg_76_34 msg = new ZoneCommentsInfoMsg_76_34();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_76_35(INetData data)
        {
            ZoneLikesInfoMsg_76_35 msg = new ZoneLikesInfoMsg_76_35();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// Server push when another player follows this one. It shows the follower's name followed
        /// by a localized suffix, then updates LoveSeekingMode.
        /// </summary>
        private void Fun_76_36(INetData data)
        {
            ZoneNotifyBeFollowedMsg_76_36 msg = new ZoneNotifyBeFollowedMsg_76_36();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(msg.name + LanguageManager.GetWord("CommunityControl_200"), MessageManager.ShowType.NORMAL, 0, null, null);
            Singleton<Assets.Scripts.com.game.module.Love.LoveSeekingMode>.Instance.UpdateHHHDNew(msg.roleId);
        }

        /// <summary>
        /// Counterpart to Fun_76_36 for an unfollow; it shows no popup and only updates
        /// LoveSeekingMode.
        /// </summary>
        private void Fun_76_37(INetData data)
        {
            ZoneNotifyBeUnfollowedMsg_76_37 msg = new ZoneNotifyBeUnfollowedMsg_76_37();
            msg.read(data.GetMemoryStream());
            Singleton<Assets.Scripts.com.game.module.Love.LoveSeekingMode>.Instance.UpdateHHHDNewCancel(msg.roleId);
        }

        /// <summary>
        /// Reply to SetNote; the model receives the note text returned by the server, not the
        /// string that was sent.
        /// </summary>
        private void Fun_76_4(INetData data)
        {
            ZoneNoteMsg_76_4 msg = new ZoneNoteMsg_76_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.OnNote(msg.info);
            }
        }

        /// <summary>
        /// Reply to ZoneLike; the full message is passed so the model can read every field it
        /// needs.
        /// </summary>
        private void Fun_76_5(INetData data)
        {
            ZoneLikeMsg_76_5 msg = new ZoneLikeMsg_76_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.UpdateZoneLike(msg);
            }
        }

        /// <summary>
        /// Reply to AddZoneMessage; the stored entry is the message object built by the server.
        /// </summary>
        private void Fun_76_6(INetData data)
        {
            ZoneLeaveMessageMsg_76_6 msg = new ZoneLeaveMessageMsg_76_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.UpdateMessage(msg.message);
            }
        }

        /// <summary>
        /// Reply to AddGift; the model receives the num returned by the server.
        /// </summary>
        private void Fun_76_7(INetData data)
        {
            ZonePlaceGiftMsg_76_7 msg = new ZonePlaceGiftMsg_76_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.UpdateGift(msg.num);
            }
        }

        private void Fun_76_8(INetData data)
        {
            ZoneShakeMsg_76_8 msg = new ZoneShakeMsg_76_8();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// Reply to DelMessage; the entry removed is the id from the reply.
        /// </summary>
        private void Fun_76_9(INetData data)
        {
            ZoneDeleteMessageMsg_76_9 msg = new ZoneDeleteMessageMsg_76_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<CommunityMode>.Instance.DelMessage(msg.id);
            }
        }

        /// <summary>
        /// Opens the waiting view before sending; Fun_76_1 closes it when the reply arrives.
        /// </summary>
        public void GetInfo(ulong roleId)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream data = Module_76.write_76_1(roleId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// page is a byte, so only pages 0 to 255 can be requested; Fun_76_2 closes the waiting
        /// view.
        /// </summary>
        public void GetMsg(ulong roleId, byte page)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream data = Module_76.write_76_2(roleId, page);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Encodes exactly the same request as LikeZoneMoments (write_76_24); Fun_76_24 handles the
        /// reply.
        /// </summary>
        public void Like(uint momentId)
        {
            MemoryStream data = Module_76.write_76_24(momentId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Sends the gift count; Fun_76_7 applies the count that the server returns.
        /// </summary>
        public void AddGift(uint num)
        {
            MemoryStream data = Module_76.write_76_7(num);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The request has no payload.
        /// </summary>
        public void Shake()
        {
            MemoryStream data = Module_76.write_76_8();
            AppNet.gameNet.send(data);
        }

        public void GetReplyCommentTips()
        {
            MemoryStream data = Module_76.write_76_27();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The note becomes visible only after Fun_76_4 receives a zero code.
        /// </summary>
        public void SetNote(string info)
        {
            MemoryStream data = Module_76.write_76_4(info);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The sex value is sent as a byte; the model is updated only when Fun_76_13 echoes it
        /// back.
        /// </summary>
        public void SetSex(byte sex)
        {
            MemoryStream data = Module_76.write_76_13(sex);
            AppNet.gameNet.send(data);
        }

        public void SetCity(uint city)
        {
            MemoryStream data = Module_76.write_76_14(city);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The birthday is sent as a uint and applied on the 76_16 reply.
        /// </summary>
        public void Setbirthday(uint birthday)
        {
            MemoryStream data = Module_76.write_76_16(birthday);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// tag is a byte and page a ushort (0 to 65535); Fun_76_21 closes the waiting view.
        /// </summary>
        public void GetZoneMoments(byte tag, ushort page)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream data = Module_76.write_76_21(tag, page);
            AppNet.gameNet.send(data);
        }

        public void LikeZoneMoments(uint momentId)
        {
            MemoryStream data = Module_76.write_76_24(momentId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Comments directly on a moment; the reply goes through Fun_76_25.
        /// </summary>
        public void RepZoneComment(uint momentId, string content)
        {
            MemoryStream data = Module_76.write_76_25(momentId, content);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Replies to an existing comment with command 76_26; the model update is the same as for
        /// RepZoneComment.
        /// </summary>
        public void RepZoneRepComment(uint rep_momentId, string content)
        {
            MemoryStream data = Module_76.write_76_26(rep_momentId, content);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Posts a new moment with text and picture list through command 76_22; the result is
        /// inserted by Fun_76_22.
        /// </summary>
        public void AddZoneComment(string content, List<string> pictures)
        {
            MemoryStream data = Module_76.write_76_22(content, pictures);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Leaves a message in roleId's zone; id is encoded alongside the content, and Fun_76_6
        /// stores the result.
        /// </summary>
        public void AddZoneMessage(ulong roleId, uint id, string content)
        {
            MemoryStream data = Module_76.write_76_6(roleId, id, content);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Likes a whole zone identified by role id, unlike LikeZoneMoments, which targets one
        /// moment.
        /// </summary>
        public void ZoneLike(ulong roleId)
        {
            MemoryStream data = Module_76.write_76_5(roleId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The moment is removed locally only after Fun_76_23 reports success.
        /// </summary>
        public void DelMoments(uint momentId)
        {
            MemoryStream data = Module_76.write_76_23(momentId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// reason is a byte code sent next to the free-text content; success shows the popup in
        /// Fun_76_30.
        /// </summary>
        public void ReportMoments(uint momentId, byte reason, string content)
        {
            MemoryStream data = Module_76.write_76_30(momentId, reason, content);
            AppNet.gameNet.send(data);
        }

        public void MomentsRead(uint momentId)
        {
            MemoryStream data = Module_76.write_76_29(momentId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Loads a given page of roleId's moments; the waiting view opened here is closed by
        /// Fun_76_28.
        /// </summary>
        public void MomentsGoto(ulong roleId, ushort page)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream data = Module_76.write_76_28(roleId, page);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Deletes a zone message by id; Fun_76_9 removes it from the model on success.
        /// </summary>
        public void DelMessage(uint id)
        {
            MemoryStream data = Module_76.write_76_9(id);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The ChatType is narrowed to a byte, so only its low 8 bits are sent; the second argument
        /// is always 1, the share value that Fun_76_11 treats as a non-photo share.
        /// </summary>
        public void Share(ChatType type)
        {
            MemoryStream data = Module_76.write_76_11((byte) type, 1);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Forwards a moment with extra text; Fun_76_31 inserts the result as a new moment.
        /// </summary>
        public void Forward(uint momentId, string content)
        {
            MemoryStream data = Module_76.write_76_31(momentId, content);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Requests one page of follow data without blocking the UI; Fun_76_33 passes the reply to
        /// the model.
        /// </summary>
        public void GetFollowInfo(ushort page)
        {
            MemoryStream data = Module_76.write_76_33(page);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The same command both follows and unfollows, chosen by isFollow; the waiting view blocks
        /// input until Fun_76_32 closes it.
        /// </summary>
        public void SetFollow(ulong roleId, bool isFollow)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream data = Module_76.write_76_32(roleId, isFollow);
            AppNet.gameNet.send(data);
        }
    }
}
