using System;
using System.IO;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mail;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Friend;
using Com.Game.Module.Tips;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Chat protocol, module 10 (cmd 10*256 + sub): send replies and cool-down, the channels'
    /// lines (58), private lines and those sent while offline (23), system announcements, rumours
    /// (7, 57) and dice, shown equipment (50) and its details (51), the notices (54, to the mail
    /// screen's notice box), the GM helper's answers, role cards, strangers, reports and praise;
    /// and the show-equipment, praise and GM requests. The horn count (5) and the voice download
    /// settings (20) are not handled: no file of the game reads either.
    /// </summary>
    public class ChatControl : BaseControl<ChatControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(2561, Fun_10_1);
            AppNet.main.addCMD(2562, Fun_10_2);
            AppNet.main.addCMD(2564, Fun_10_4);
            AppNet.main.addCMD(2566, Fun_10_6);
            AppNet.main.addCMD(2567, Fun_10_7);
            AppNet.main.addCMD(2568, Fun_10_8);
            AppNet.main.addCMD(2570, Fun_10_10);
            AppNet.main.addCMD(2581, Fun_10_21);
            AppNet.main.addCMD(2582, Fun_10_22);
            AppNet.main.addCMD(2583, Fun_10_23);
            AppNet.main.addCMD(2591, Fun_10_31);
            AppNet.main.addCMD(2610, Fun_10_50);
            AppNet.main.addCMD(2611, Fun_10_51);
            AppNet.main.addCMD(2612, Fun_10_52);
            AppNet.main.addCMD(2613, Fun_10_53);
            AppNet.main.addCMD(2614, Fun_10_54);
            AppNet.main.addCMD(2616, Fun_10_56);
            AppNet.main.addCMD(2617, Fun_10_57);
            AppNet.main.addCMD(2618, Fun_10_58);
        }

        /// <summary>A send was refused (code) or accepted; remCd is the cool-down left in seconds, counted down one a second.</summary>
        void Fun_10_1(INetData data)
        {
            ChatReqMsg_10_1 msg = new ChatReqMsg_10_1();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.remCd = msg.remCd;
            vp_Timer.CancelAll("CountDownCd");
            if (msg.remCd > 0)
                vp_Timer.In(1, Singleton<ChatMode>.Instance.CountDownCd, msg.remCd, 1);
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        /// <summary>A private line from roleId (text or voice).</summary>
        void Fun_10_2(INetData data)
        {
            ChatPrivateChatMsg_10_2 msg = new ChatPrivateChatMsg_10_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            if (Singleton<ChatMode>.Instance.FindBlockListById(msg.roleId) != null)
                return;
            PrivChatRecord record = new PrivChatRecord();
            record.time = ServerTime.Instance.Timestamp;
            record.content = msg.content;
            record.soundId = msg.soundId;
            record.soundLen = msg.soundLen;
            Singleton<PrivateChatMode>.Instance.AddPrivChat(msg.roleId, record);
        }

        void Fun_10_4(INetData data)
        {
            ChatShowInfoMsg_10_4 msg = new ChatShowInfoMsg_10_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        void Fun_10_6(INetData data)
        {
            ChatSysAnounceMsg_10_6 msg = new ChatSysAnounceMsg_10_6();
            msg.read(data.GetMemoryStream());
            ChatVo vo = ChatVoFactory.GetChatVo();
            vo.chatType = (byte)ChatType.System;
            vo.senderId = 1;
            vo.content = msg.content;
            vo.customIcon = "System";
            Singleton<ChatMode>.Instance.AddChatMsg(vo);
        }

        /// <summary>A rumour: its pieces make a line of the channel it names.</summary>
        void Fun_10_7(INetData data)
        {
            ChatRumorMsg_10_7 msg = new ChatRumorMsg_10_7();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.AddMsg(1, string.Empty, 0, 0, 0, 0, string.Concat(msg.content.ConvertAll(r => r.text)), "System", msg.channel, 0);
        }

        void Fun_10_8(INetData data)
        {
            ChatGmAdviceMsg_10_8 msg = new ChatGmAdviceMsg_10_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ChatMode>.Instance.HaveAnswer = true;
            Singleton<PrivateChatMode>.Instance.AddGmAnswer(msg.reply);
        }

        /// <summary>A role's card: its team and guild go to the mode; the friend screen opens a talk with it when asked.</summary>
        void Fun_10_10(INetData data)
        {
            ChatBasicInfoReqMsg_10_10 msg = new ChatBasicInfoReqMsg_10_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ChatMode>.Instance.UpdateChatRoleInfo(msg);
            if (Singleton<ChatMode>.Instance.isOpenFriendView)
                Singleton<FriendView>.Instance.OpenView(msg);
            Singleton<ChatMode>.Instance.isOpenFriendView = true;
        }

        void Fun_10_21(INetData data)
        {
            ChatRollDiceMsg_10_21 msg = new ChatRollDiceMsg_10_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.roleName, msg.roleSex, msg.roleJob, msg.roleLvl, msg.roleVip, msg.point.ToString(), msg.customIcon, msg.chatType, msg.loveState);
        }

        void Fun_10_22(INetData data)
        {
            ChatStangerMsg_10_22 msg = new ChatStangerMsg_10_22();
            msg.read(data.GetMemoryStream());
            Singleton<PrivateChatMode>.Instance.UpdateStrangers(msg.list);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        }

        /// <summary>Lines a role (player) sent while the player was offline: kept in the talk with the role.</summary>
        void Fun_10_23(INetData data)
        {
            ChatOfflineWordsMsg_10_23 msg = new ChatOfflineWordsMsg_10_23();
            msg.read(data.GetMemoryStream());
            foreach (POfflineWords words in msg.list)
            {
                PrivChatRecord record = new PrivChatRecord();
                record.time = (int)words.time;
                record.content = words.content;
                record.soundId = words.soundId;
                record.soundLen = words.soundLen;
                Singleton<PrivateChatMode>.Instance.AddPrivChat(msg.player.roleId, record);
            }
        }

        void Fun_10_31(INetData data)
        {
            ChatReportMsg_10_31 msg = new ChatReportMsg_10_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }

        /// <summary>A role's equipment shown in a channel: the equipment's name, a line from the role.</summary>
        void Fun_10_50(INetData data)
        {
            ChatShowMsg_10_50 msg = new ChatShowMsg_10_50();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            string equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(msg.goodsId).name;
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, equip, msg.customIcon, msg.chatType, msg.loveState);
        }

        /// <summary>A shown equipment's details: its tips open as a chat show of the role asked about.</summary>
        void Fun_10_51(INetData data)
        {
            ChatGetShowMsg_10_51 msg = new ChatGetShowMsg_10_51();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(msg.goodsInfo[0], EquiptTipsState.OtherShow, PopupRule.A_AutoRule, null, Singleton<ChatMode>.Instance.ShowRoleId, true, msg.equipList.Count > 0 ? msg.equipList[0] : null);
        }

        /// <summary>Praise given: the views get {type, id} (type 1 equipment, 2 pet).</summary>
        void Fun_10_52(INetData data)
        {
            ChatPraiseMsg_10_52 msg = new ChatPraiseMsg_10_52();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ChatMode>.Instance.DataUpdateWithParam(Singleton<ChatMode>.Instance.UPDATE_PRAISE2, new uint[] { msg.type, msg.id });
        }

        void Fun_10_53(INetData data)
        {
            ChatUpdatePraiseMsg_10_53 msg = new ChatUpdatePraiseMsg_10_53();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.DataUpdateWithParam(Singleton<ChatMode>.Instance.UPDATE_PRAISE, new uint[] { msg.type, msg.id, msg.praise });
        }

        void Fun_10_56(INetData data)
        {
            ChatGmReplyDefaultMsg_10_56 msg = new ChatGmReplyDefaultMsg_10_56();
            msg.read(data.GetMemoryStream());
            Singleton<PrivateChatMode>.Instance.AddGmAnswer(msg.content);
        }

        /// <summary>The notices, as the mail screen's notice box lists them.</summary>
        void Fun_10_54(INetData data)
        {
            ChatNoticeInfoMsg_10_54 msg = new ChatNoticeInfoMsg_10_54();
            msg.read(data.GetMemoryStream());
            Singleton<MailMode>.Instance.UpdateNotices(msg.list);
        }

        /// <summary>A rumour about a role: its pieces make a line from the role in the channel named.</summary>
        void Fun_10_57(INetData data)
        {
            ChatRoleRumorMsg_10_57 msg = new ChatRoleRumorMsg_10_57();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, string.Concat(msg.list.ConvertAll(r => r.text)), msg.customIcon, msg.channel, msg.loveState);
        }

        /// <summary>A channel's line, the player's own too once sent (10_1), goes to that channel's lines.</summary>
        void Fun_10_58(INetData data)
        {
            ChatLineMsg_10_58 msg = new ChatLineMsg_10_58();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, msg.content, msg.customIcon, msg.chatType, msg.loveState, msg.soundId, msg.soundLen);
        }

        public void ReqShowEquip(uint goodsId, ChatType type)
        {
            AppNet.gameNet.send(Module_10.write_10_4(goodsId, (byte)type));
        }

        public void ReqParise(ulong roleId, byte type, uint id)
        {
            AppNet.gameNet.send(Module_10.write_10_52(roleId, type, id));
        }

        public void ReqGMOnew()
        {
            AppNet.gameNet.send(Module_10.write_10_56());
        }
    }
}
