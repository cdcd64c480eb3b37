using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;
using PCustomDataType;
using com.game.module.test;
using com.game.vo;
using com.game.module.SystemData;
using Com.Game.Module.Friend;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Private chat: the talks with each role (read or not), the strangers talked with, and the
    /// talk with the GM helper. The talks are kept in a log file per player under the persistent
    /// data path. Codes: 100 a new line from someone, 101 an own line, 23 the list changed,
    /// 24 a GM line, UPDATA_STANGER the stranger list.
    /// </summary>
    public class PrivateChatMode : BaseMode<PrivateChatMode>
    {
        public const int UPDATE_MSG = 100;
        public const int UPDATE_SELF_MSG = 101;
        public const int UPDATE_GM = 24;
        public readonly int UPDATA_STANGER = 22;

        public List<PrivChatVo> privChatList = new List<PrivChatVo>();
        public List<PStranger> StrangerList = new List<PStranger>();
        public List<PrivChatRecord> gmChatList = new List<PrivChatRecord>();

        public ulong PrivChatOpenViewRoleId;
        public ulong PrivChatEventRoleId;
        public bool isShowPrivateChat;
        public bool isShowStrang;
        public bool HasGetGmMessage;
        private bool chatLogDirty;

        /// <summary>Online friends first, then by intimacy.</summary>
        public Comparison<PRelationInfo> FriendSortFunc = (a, b) =>
        {
            if (a.isOnline != b.isOnline)
                return b.isOnline.CompareTo(a.isOnline);
            return b.intimate.CompareTo(a.intimate);
        };

        public bool haveUnReadFriendMsg
        {
            get
            {
                foreach (PrivChatVo priv in privChatList)
                {
                    if (Singleton<FriendMode>.Instance.findFriend(priv.roleId) != null && checkMsgUnRead(priv.roleId))
                        return true;
                }
                return false;
            }
        }

        public PrivChatVo findPrivChat(ulong roleId)
        {
            return privChatList.Find(p => p.roleId == roleId);
        }

        public PStranger findStranger(ulong roleId)
        {
            return StrangerList.Find(s => s.roleId == roleId);
        }

        public bool checkMsgUnRead(ulong roleId)
        {
            PrivChatVo priv = findPrivChat(roleId);
            return priv != null && priv.contentList.Exists(r => !r.isRead);
        }

        /// <summary>The main screen's chat bubble stays lit while any talk has an unread line.</summary>
        public void checkPrivMsgUnRead()
        {
            isShowPrivateChat = privChatList.Exists(p => p.contentList.Exists(r => !r.isRead));
        }

        public void markMsgRead(PrivChatVo priv)
        {
            foreach (PrivChatRecord record in priv.contentList)
                record.isRead = true;
            chatLogDirty = true;
            checkPrivMsgUnRead();
        }

        /// <summary>A line to or from roleId; one from someone else not on screen lights the bubble.</summary>
        public void AddPrivChat(ulong roleId, PrivChatRecord record)
        {
            PrivChatVo priv = findPrivChat(roleId);
            if (priv == null)
            {
                priv = new PrivChatVo();
                priv.roleId = roleId;
                privChatList.Add(priv);
            }
            record.isRead = record.isSelf || roleId == PrivChatOpenViewRoleId;
            priv.contentList.Add(record);
            chatLogDirty = true;
            PrivChatEventRoleId = roleId;
            if (!record.isRead)
                isShowPrivateChat = true;
            DataUpdate(record.isSelf ? UPDATE_SELF_MSG : UPDATE_MSG);
        }

        /// <summary>A role talked with becomes a recent contact.</summary>
        public void AddRe(TalkVo talkVo)
        {
            List<PRelationInfo> re = Singleton<FriendMode>.Instance.ReFriendList;
            if (re.Exists(r => r.roleId == talkVo.roleId))
                return;
            PRelationInfo info = new PRelationInfo();
            info.roleId = talkVo.roleId;
            info.name = talkVo.name;
            info.job = talkVo.job;
            info.lvl = talkVo.lvl;
            info.vip = talkVo.vip;
            info.isOnline = (byte)(talkVo.isOnline ? 1 : 0);
            info.intimate = talkVo.intimate;
            info.fightpoint = talkVo.fightpoint;
            info.customIcon = talkVo.customIcon;
            re.Insert(0, info);
        }

        public void AddStranger(TalkVo talkVo)
        {
            if (findStranger(talkVo.roleId) != null)
                return;
            PStranger stranger = new PStranger();
            stranger.roleId = talkVo.roleId;
            stranger.name = talkVo.name;
            stranger.job = talkVo.job;
            stranger.lvl = talkVo.lvl;
            stranger.isOnline = talkVo.isOnline;
            stranger.vip = talkVo.vip;
            stranger.fightPoint = talkVo.fightpoint;
            stranger.customIcon = talkVo.customIcon;
            StrangerList.Add(stranger);
            DataUpdate(UPDATA_STANGER);
        }

        public void UpdateStrangers(List<PStranger> list)
        {
            StrangerList = list;
            isShowStrang = list.Count > 0;
            DataUpdate(UPDATA_STANGER);
        }

        public void UpdateNewGmLog(PrivChatRecord record)
        {
            DataUpdateWithParam(UPDATE_GM, record);
        }

        /// <summary>A GM answer: kept with the GM talk and shown on the main screen's GM button.</summary>
        public void AddGmAnswer(string content)
        {
            PrivChatRecord record = new PrivChatRecord();
            record.content = content;
            record.time = ServerTime.Instance.Timestamp;
            gmChatList.Add(record);
            HasGetGmMessage = true;
            DataUpdate(UPDATE_GM);
        }

        private string LogPath(string kind)
        {
            return Path.Combine(Application.persistentDataPath, kind + "_" + MeVo.instance.Id + ".json");
        }

        /// <summary>Writes the private talks to the player's log file when they changed (or when forced).</summary>
        public void CheckWriteChatLog(bool force)
        {
            if (!chatLogDirty && !force)
                return;
            File.WriteAllText(LogPath("privchat"), JsonMapper.ToJson(privChatList));
            chatLogDirty = false;
        }

        public void CheckWriteGMchatLog()
        {
            File.WriteAllText(LogPath("gmchat"), JsonMapper.ToJson(gmChatList));
        }
    }
}
