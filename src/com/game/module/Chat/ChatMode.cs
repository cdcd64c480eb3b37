using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PCustomDataType;
using Proto;
using com.game.module.test;
using com.game;
using com.game.module.SystemData;
using com.game.vo;
using com.net;
using Com.Game.Module.Friend;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Chat data: the lines of each channel, the emotion tables the labels use, the chat card of
    /// the role last asked about (its team and guild), and the chat requests. Views listen with
    /// dataUpdated / dataUpdatedWithParam and the UPDATE_* codes.
    /// </summary>
    public class ChatMode : BaseMode<ChatMode>
    {
        public readonly int UPDATE_CHAT_MSG = 1;
        public readonly int UPDATE_CHAT_MSG_GUILDE_TEAM = 2;
        public readonly int UPDATE_PRAISE = 3;
        public readonly int UPDATE_PRAISE2 = 4;
        public readonly int UPDATE_UPARROW = 5;
        public readonly int UPDATE_DOWNARROW = 6;

        /// <summary>Lines kept per channel; the oldest goes first.</summary>
        public const int MAX_MSG = 50;

        public Dictionary<byte, List<ChatVo>> chatDic = new Dictionary<byte, List<ChatVo>>();

        /// <summary>Emotion names seen in the emotion panels, and frames per emotion in the chat atlas.</summary>
        public Dictionary<string, bool> emoDic = new Dictionary<string, bool>();
        public Dictionary<string, int> emotionFrameDic = new Dictionary<string, int>();

        public uint otherTeamId;
        public uint otherGuildId;
        public ulong ShowRoleId;
        public uint createAndInviteId;
        public bool isOpenFriendView = true;
        public bool isShowTanchang;
        public bool HaveAnswer;
        public uint NoticeNpcId;
        public byte remCd;

        public List<ChatVo> GetChatList(byte chatType)
        {
            List<ChatVo> list;
            if (!chatDic.TryGetValue(chatType, out list))
            {
                list = new List<ChatVo>();
                chatDic.Add(chatType, list);
            }
            return list;
        }

        public void AddChatMsg(ChatVo vo)
        {
            if (vo.senderId != 0 && FindBlockListById(vo.senderId) != null)
                return;
            List<ChatVo> list = GetChatList(vo.chatType);
            list.Add(vo);
            if (list.Count > MAX_MSG)
                list.RemoveAt(0);
            DataUpdateWithParam(UPDATE_CHAT_MSG, vo);
        }

        public void AddMsg(ulong roleId, string name, byte sex, byte job, ushort lvl, byte vip, string content, string customIcon, byte chatType, byte loveState, string soundId = "", byte soundLen = 0)
        {
            ChatVo vo = ChatVoFactory.GetChatVo();
            vo.senderId = roleId;
            vo.senderName = name;
            vo.senderSex = sex;
            vo.senderJob = job;
            vo.senderLvl = lvl;
            vo.senderVip = vip;
            vo.content = content;
            vo.customIcon = customIcon;
            vo.chatType = chatType;
            vo.senderLoveState = loveState;
            vo.soundId = soundId;
            vo.soundLen = soundLen;
            AddChatMsg(vo);
        }

        /// <summary>A chat line's text (voice lines show their length) on the row's "content" label.</summary>
        public void setChatItem(GameObject item, ChatVo vo, bool showChannel = true, bool isOpenChat = true)
        {
            UILabel label = NGUITools.FindInChild<UILabel>(item, "content");
            string lineText = string.IsNullOrEmpty(vo.soundId) ? vo.content : vo.soundLen + "\"";
            if (vo.senderId > 1)
                lineText = vo.senderName + ": " + lineText;
            label.text = lineText;
        }

        public void setChatPrivateItem(GameObject item, PrivChatRecord info)
        {
            UILabel label = NGUITools.FindInChild<UILabel>(item, "content");
            label.text = string.IsNullOrEmpty(info.soundId) ? info.content : info.soundLen + "\"";
        }

        public PRelationBlack FindBlockListById(ulong roleId)
        {
            return Singleton<FriendMode>.Instance.BlockList.Find(b => b.roleId == roleId);
        }

        /// <summary>Talking to others (flowers, their card) waits out the chat cool-down the last send reply gave.</summary>
        public bool CheckCanInteractive()
        {
            return remCd == 0;
        }

        /// <summary>A second of the chat cool-down gone (ChatControl ticks it after a send reply).</summary>
        public void CountDownCd()
        {
            remCd--;
        }

        public void requestChatRoleInfo(ulong roleId, bool isOpen = true)
        {
            isShowTanchang = isOpen;
            ShowRoleId = roleId;
            AppNet.gameNet.send(Module_10.write_10_10(roleId));
        }

        public void UpdateChatRoleInfo(ChatBasicInfoReqMsg_10_10 msg)
        {
            otherTeamId = msg.teamId;
            otherGuildId = msg.guildId;
            DataUpdate(UPDATE_CHAT_MSG_GUILDE_TEAM);
        }

        public void SendPublicMsg(byte chatType, string content, string soundId = "", byte soundLen = 0)
        {
            AppNet.gameNet.send(Module_10.write_10_1(chatType, 0, content, soundId, soundLen));
        }

        public void SendPrivateMsg(ulong roleId, string content, string soundId, byte soundLen)
        {
            AppNet.gameNet.send(Module_10.write_10_1((byte)ChatType.SiLiao, roleId, content, soundId, soundLen));
        }

        public void SendGMfeedback(byte type, string content)
        {
            AppNet.gameNet.send(Module_10.write_10_8(type, content));
        }

        public void SendReportPlayer(ulong roleId, string content)
        {
            AppNet.gameNet.send(Module_10.write_10_31(roleId, content));
        }

        public void SendStrangerInfo()
        {
            AppNet.gameNet.send(Module_10.write_10_22());
        }

        /// <summary>
        /// Blocking and unblocking go to the server (2_12, 2_13); its answers change the black list
        /// (FriendMode.BlockList), which the chat filters on and the friend screen's black list page shows.
        /// </summary>
        public void SendBlockPlayer(ulong roleId, string name, bool showTips)
        {
            if (FindBlockListById(roleId) != null)
                return;
            AppNet.gameNet.send(Module_2.write_2_12(roleId));
        }

        public void SendRemoveBlockPlayer(ulong roleId, bool showTips)
        {
            AppNet.gameNet.send(Module_2.write_2_13(roleId));
        }
    }
}
