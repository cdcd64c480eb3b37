/*
 * Holds one player's details in a single shape for friend and chat lists, whatever the source
 * record. The friend, applicant and stranger constructors set dataType directly to 1, 2 or 3. The
 * constructors for chat messages, nearby players and a chat basic info message look the player up
 * in FriendMode. They check the friend list first, then the apply list, and otherwise fall back to
 * stranger. Intimacy is copied only from a friend record and is 0 otherwise.
 */
using System;
using UnityEngine;
using PCustomDataType;
using Com.Game.Module.Chat;
using com.game.module.test;

namespace Com.Game.Module.Friend
{
    public class TalkVo
    {
        /// <summary>
        /// Strings start empty and numbers start at zero, including dataType 0, which matches none
        /// of the three sources.
        /// </summary>
        public TalkVo() { name = string.Empty; customIcon = string.Empty; }
        public TalkVo(PRelationInfo data)
        {
            name = string.Empty; customIcon = string.Empty;

            dataType = 1;

            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            // The friend record stores online state as a number, and any nonzero value means
            // online.
            isOnline = data.isOnline != 0 ? true : false;
            vip = data.vip;
            intimate = data.intimate;
            fightpoint = data.fightpoint;
            customIcon = data.customIcon;
        }
        public TalkVo(PRelationApply data)
        {
            name = string.Empty; customIcon = string.Empty;

            dataType = 2;

            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            // Applicants are always shown as online and have no intimacy yet.
            isOnline = true;
            vip = data.vip;
            intimate = 0;
            fightpoint = data.fightpoint;
            customIcon = data.customIcon;
        }
        public TalkVo(PStranger data)
        {
            name = string.Empty; customIcon = string.Empty;

            dataType = 3;

            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            isOnline = data.isOnline;
            vip = data.vip;
            intimate = 0;
            fightpoint = data.fightPoint;
            customIcon = data.customIcon;
        }
        public TalkVo(ChatVo data)
        {
            name = string.Empty; customIcon = string.Empty;

            // One friend lookup serves the type check, intimacy and fighting power. A chat message
            // carries neither of those values, so both are 0 for non-friends, and customIcon stays
            // empty.
            PRelationInfo fvo = Singleton<FriendMode>.Instance.findFriend(data.senderId);
            if (fvo != null)
                this.dataType = 1;
            else if (Singleton<FriendMode>.Instance.findApplyList(data.senderId) != null)
                this.dataType = 2;
            else
                this.dataType = 3;

            roleId = data.senderId;
            name = data.senderName;
            job = data.senderJob;
            lvl = data.senderLvl;
            isOnline = true;
            vip = data.senderVip;
            intimate = fvo == null ? 0 : fvo.intimate;
            fightpoint = fvo == null ? 0 : fvo.fightpoint;
        }
        public TalkVo(PRelationNear data)
        {
            name = string.Empty; customIcon = string.Empty;

            // Uses the same order as the chat message constructor: friend, then applicant, then
            // stranger. Here fighting power comes from the nearby record, not from the friend
            // record.
            PRelationInfo fvo = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (fvo != null)
                this.dataType = 1;
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
                this.dataType = 2;
            else
                this.dataType = 3;

            roleId = data.roleId;
            name = data.name;
            job = data.job;
            lvl = data.lvl;
            // Nearby players are always marked as online.
            isOnline = true;
            vip = data.vip;
            intimate = fvo == null ? 0 : fvo.intimate;
            fightpoint = data.fightpoint;
            customIcon = data.customIcon;
        }
        public TalkVo(Proto.ChatBasicInfoReqMsg_10_10 data)
        {
            name = string.Empty; customIcon = string.Empty;

            // Unlike the chat message and nearby player constructors, this one takes online state
            // from the message itself.
            PRelationInfo fvo = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (fvo != null)
                this.dataType = 1;
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
                this.dataType = 2;
            else
                this.dataType = 3;

            roleId = data.roleId;
            name = data.roleName;
            job = data.roleJob;
            lvl = data.roleLvl;
            isOnline = data.isOnline;
            vip = data.roleVip;
            intimate = fvo == null ? 0 : fvo.intimate;
            fightpoint = data.fightPoint;
            customIcon = data.customIcon;
        }

        public UInt64 roleId;					// 角色id
        public string name;						// 角色昵称
        public byte job;						// 角色职业
        public UInt16 lvl;						// 角色等级
        public bool isOnline; 					// 是否在线
        public byte vip;						// vip等级
        public UInt32 intimate; 				// 你与他人的亲密度
        public UInt64 fightpoint; 				// 战斗力
        public string customIcon;               // 自定义头像

        public byte dataType; // 数据来源类型 1 好友 2 申请 3 陌生人
    }
}
