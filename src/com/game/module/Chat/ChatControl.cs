using System;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Friend;
using Proto;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Chat protocol, module 10 (cmd 10*256 + sub): send replies and cool-down, private lines,
    /// system announcements and dice, the GM helper's answers, role cards, strangers, reports and
    /// praise; and the show-equipment, praise and GM requests.
    /// </summary>
    public class ChatControl : BaseControl<ChatControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(2561, Fun_10_1);
            AppNet.main.addCMD(2562, Fun_10_2);
            AppNet.main.addCMD(2564, Fun_10_4);
            AppNet.main.addCMD(2566, Fun_10_6);
            AppNet.main.addCMD(2568, Fun_10_8);
            AppNet.main.addCMD(2570, Fun_10_10);
            AppNet.main.addCMD(2581, Fun_10_21);
            AppNet.main.addCMD(2582, Fun_10_22);
            AppNet.main.addCMD(2591, Fun_10_31);
            AppNet.main.addCMD(2612, Fun_10_52);
            AppNet.main.addCMD(2613, Fun_10_53);
            AppNet.main.addCMD(2616, Fun_10_56);
        }

        /// <summary>A send was refused (code) or accepted; remCd is the cool-down left.</summary>
        void Fun_10_1(INetData data)
        {
            ChatReqMsg_10_1 msg = new ChatReqMsg_10_1();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.remCd = msg.remCd;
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

        void Fun_10_31(INetData data)
        {
            ChatReportMsg_10_31 msg = new ChatReportMsg_10_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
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
