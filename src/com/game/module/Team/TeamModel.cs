/*
 * Keeps the client's copy of team state and tells views when it changes. It stores the player's
 * own team, the join-request list, the member position list, the experience bonus rate and invites
 * received. Server message handlers write this state, then call DataUpdateWithParam with one of
 * the byte codes below so listeners know what changed. UpdateMyTeam replaces the whole team, while
 * OnQuit and OnReConnect clear it. UpdateMember, OnChangeMap, TeamUpdateState and ChangeHeader
 * edit the stored PTeam in place and broadcast it again. GetTeampMapList builds the flat list of
 * maps a team can pick from the daily activity data.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.vo;
using com.game.module.map;
using com.game.module.test;
using com.game.module.Experience;
using Com.Game.Module.Friend;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game.module.login.rolecreate;
using Com.Game.Module.Chat;
using com.game.module.main;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TeamDungeon;
using com.game.module.TeamDungeon;

namespace com.game.module.Team
{
    class TeamMode : BaseMode<TeamMode>
    {
        /// <summary>
        /// Codes passed as the first argument of DataUpdateWithParam, so each listener can tell
        /// which part of the team state a notification carries.
        /// </summary>
        public const byte UPDATE_TEAM_LIST = 1;
        public const byte UPDATE_TEAM_APPLY_LIST = 3;
        public const byte UPDATE_MYTEAM = 4;
        public const byte UPDATE_CAN_INVITE = 5;
        public const byte UPDATE_EXP_RATE = 6;
        public const byte UPDATE_BE_INVITE = 7;
        public const byte UPDATE_FOLLOW_STATE = 8;
        /// <summary>
        /// The team's update codes as the team copy screen names them.
        /// </summary>
        public enum Code
        {
            /// <summary>
            /// Aliases UPDATE_MYTEAM, so a listener testing Code.TEAM_UPDATE reacts to the same
            /// value 4 as one testing the byte constant.
            /// </summary>
            TEAM_UPDATE = UPDATE_MYTEAM
        }

        /// <summary>
        /// Unlike the codes above, these are readonly instance fields. UPDATE_HEADERCHANGE is
        /// raised by ChangeHeader through DataUpdate, with no parameter.
        /// </summary>
        public readonly int UPDATE_HEADERCHANGE = 9;
        public readonly int UPDATE_TEAMPOS = 10;

        /// <summary>
        /// When true, the next OnChangeMap skips its usual UPDATE_MYTEAM broadcast and moves into
        /// the new map instead. OnChangeMap then resets the flag to false.
        /// </summary>
        public bool isChangeCopy = false;
        public bool isCreateAndInvite = false;

        List<PTeamApply> _ApplyList;
        List<PMemberPos> _TeamPosList;
        PTeam _MyTeam;
        /// <summary>
        /// Holds the rate after UpdateExpAddRate has divided it by 100.
        /// </summary>
        uint _ExpAddRate;
        /// <summary>
        /// Set by OnNewApply and cleared when OnApplyList delivers a fresh list. ShowIvite reads it
        /// only while the player is in a team.
        /// </summary>
        bool _ShowIvite;

        public TeamMode()
        {

        }

        /// <summary>
        /// The first entry is always the current map, labelled with the TeamMode_100 word. Each
        /// daily activity that has maps and passes ExperienceMode.CheckIsOpen then adds one entry
        /// if it has one map. If it has several, it adds a parent entry with mapId left at 0,
        /// followed by one child per map linked back through superMap. For example, an activity
        /// with maps [a, b] adds three entries in the order parent, a, b.
        /// </summary>
        public List<TeampMap> GetTeampMapList()
        {
            var sysActList = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>();
            var list = new List<TeampMap>();
            TeampMap map;

            map = new TeampMap();
            map.mapName = LanguageManager.GetWord("TeamMode_100");
            map.mapId = MapParser.Instance.MapId;
            list.Add(map);

            foreach (var item in sysActList)
            {
                // Activities with an empty map array never appear in the list.
                if (item.map.Length > 0)
                {
                    bool canSee = ExperienceMode.CheckIsOpen(item);

                    if (canSee)
                    {
                        var parent = new TeampMap();
                        list.Add(parent);

                        parent.mapName = item.name;
                        parent.is_inter = item.is_inter;
                        parent.is_match = item.is_match;

                        if (item.map.Length == 1)
                        {
                            parent.mapId = item.map[0];
                            var sysMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(parent.mapId);
                            parent.mapId = (uint)sysMapVo.id;
                            parent.lvl = sysMapVo.lvl;
                        }

                        else
                        {
                            for (int i = 0; i < item.map.Length; i++)
                            {
                                var sub = new TeampMap();
                                list.Add(sub);
                                sub.superMap = parent;
                                sub.is_inter = item.is_inter;
                                sub.is_match = item.is_match;

                                var sysMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(item.map[i]);
                                sub.mapName = sysMapVo.name;

                                sub.mapId = (uint)sysMapVo.id;
                                sub.lvl = sysMapVo.lvl;
                            }
                        }
                    }
                }
            }
            return list;


        }

        /// <summary>
        /// Passes the raw message straight to listeners and caches nothing.
        /// </summary>
        public void OnTeamList(TeamViewListMsg_50_15 msg)
        {
            DataUpdateWithParam(UPDATE_TEAM_LIST, msg);
        }

        /// <summary>
        /// Opens the info view directly from the message and stores nothing in the model.
        /// </summary>
        public void OnViewTeamInfo(TeamViewInfoMsg_50_16 msg)
        {
            Singleton<TeamInfoView>.Instance.OpenView(msg.info, msg.expAddRate);
        }

        //审核队列
        public List<PTeamApply> ApplyList
        {
            get
            {
                return _ApplyList;
            }

            private set
            {
                _ApplyList = value;
            }
        }

        /// <summary>
        /// Replaces the stored list and notifies listeners. It then clears the new-request
        /// indicator, because the delivered list now covers any new request.
        /// </summary>
        public void OnApplyList(List<PTeamApply> list)
        {
            ApplyList = list;
            DataUpdateWithParam(UPDATE_TEAM_APPLY_LIST, list);
            _ShowIvite = false;
        }

        /// <summary>
        /// Removes every entry with this id. It assumes OnApplyList has already stored a list,
        /// since ApplyList is null until then.
        /// </summary>
        public void OnAnswerApply(ulong id)
        {
            ApplyList.RemoveAll(a => a.id == id);
            DataUpdateWithParam(UPDATE_TEAM_APPLY_LIST, ApplyList);
        }

        //队伍列表位置
        public List<PMemberPos> MyTeamPosList
        {
            get
            {
                return _TeamPosList;
            }
            set
            {
                _TeamPosList = value;
            }
        }

        //我的队伍信息
        public PTeam MyTeamInfo
        {
            get
            {
                return _MyTeam;
            }
            private set
            {
                _MyTeam = value;
            }
        }

        /// <summary>
        /// Returns false when the player is not in a team.
        /// </summary>
        public bool IsMirrorTeam()
        {
            if (MyTeamInfo != null) return MyTeamInfo.isMirror;
            return false;
        }
        /// <summary>
        /// Drops the cached team without notifying listeners. The next UpdateMyTeam therefore takes
        /// its "no previous team" branch.
        /// </summary>
        public void OnReConnect()
        {
            MyTeamInfo = null;
        }

        public bool CheckTeamMember(ulong roleId)
        {
            return MyTeamInfo != null && MyTeamInfo.list.Find(m => m.id == roleId) != null;
        }

        /// <summary>
        /// 是否是队伍的队长
        /// </summary>
        /// <returns></returns>
        public bool IsLeader()
        {
            // The leader is the member at pos 1. The result is true only if that member is the
            // local player.
            if (MyTeamInfo == null) return false;
            var pos = MyTeamInfo.list.Find(m => m.pos == 1);
            return pos != null && pos.id == MeVo.instance.Id;
        }

        /// <summary>
        /// Used for mirror teams. Each member with no name gets a random name for its sex, redrawn
        /// until it differs from the names of members earlier in the list. The local player is set
        /// to pos 4 and the first other member to pos 1, and then the two swap list slots. For
        /// example, [me, A, B] becomes [A, me, B] with A at pos 1 and me at pos 4, while B keeps
        /// its pos.
        /// </summary>
        private void GenerateRobotNameAndChangeLeader(PTeam info)
        {
            var headerChange = false;
            PTeamMember me = null;
            PTeamMember header = null;
            int meIndex = 0;
            int headerIndex = 0;
            int index = 0;
            var nameList = new List<string>();
            foreach (var item in info.list)
            {
                if (string.IsNullOrEmpty(item.name))
                {
                    while (true)
                    {
                        item.name = Singleton<RoleRandomNameMode>.Instance.getRandomName(
                            item.sex);
                        if (!nameList.Contains(item.name)) break;
                    }
                }
                nameList.Add(item.name);

                if (item.id == MeVo.instance.Id)
                {
                    item.pos = 4;
                    me = item;
                    meIndex = index;
                }
                else
                {
                    if (!headerChange)
                    {
                        item.pos = 1;
                        headerChange = true;
                        header = item;
                        headerIndex = index;
                    }
                }
                index++;
            }
            // The swap happens only when both were found, so a team holding only the local player
            // stays unchanged.
            if (me != null && header != null)
            {
                info.list[headerIndex] = me;
                info.list[meIndex] = header;
            }
        }

        /// <summary>
        ///更新我的队伍信息
        /// </summary>
        /// <param name="info"></param>
        public void UpdateMyTeam(PTeam info)
        {
            // A null team means the player has left. In that case the else branch turns follow
            // state off and broadcasts it before the null is stored.
            if (info != null)
            {
                if (info.isMirror)
                {
                    GenerateRobotNameAndChangeLeader(info);
                    var map = BaseDataMgr.instance.GetDataById <SysMapVo>(info.mapId);
                    // If a mirror team's map is a team-dungeon daily activity, the task is
                    // accepted and following is forced on with actor 2.
                    if (map.type == (int)MapType.DAILY_ACTIVITY && map.subtype == (int)DailyActivityType.TDCOPY)
                    {
                        Singleton<TeamDungeonControl>.Instance.SendAcceptTask();
                        Singleton<TeamMode>.Instance.UpdateTeamFollowState(true, 2, true);
                    }
                }


                // With no previous team, a team of more than one member means the player has
                // joined, so the leader's name is announced.
                if (MyTeamInfo == null)
                {
                    if (info.list.Count > 1)
                    {
                        var headPos = info.list.Find(m => m.pos == 1);
                        if (headPos != null) MessageManager.Show(string.Format(LanguageManager.GetWord("TeamMode_200"), headPos.name));
                    }
                }
                else
                {
                    // Runs before MyTeamInfo is replaced below, so the old list is still there to
                    // compare against. It announces at most one newcomer, the first one not found
                    // in the old team.
                    foreach (var tm in info.list)
                    {
                        var oldPos = MyTeamInfo.list.Find(m => m.id == tm.id);
                        if (oldPos == null)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("TeamMode_300"), tm.name));
                            break;
                        }
                    }
                }
                // Pending invites no longer apply once the player is in a team. Clearing them also
                // makes ShowIvite false while out of a team.
                InviteList.Clear();
            }
            else
            {
                MeVo.instance.TeamFollowState = false;
                DataUpdateWithParam(UPDATE_FOLLOW_STATE, false);
            }
            MyTeamInfo = info;
            DataUpdateWithParam(UPDATE_MYTEAM, info);

        }

        /// <summary>
        /// Reasons 1 to 3 each show their own message, and any other reason quits silently. The
        /// dungeon task info is cleared and listeners receive null, but follow state is left as it
        /// is.
        /// </summary>
        public void OnQuit(byte reason)
        {
            if (reason == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_100"));
            }
            else if (reason == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_200"));
            }
            else if (reason == 3)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1000"));
            }
            MyTeamInfo = null;
            Singleton<TeamDungeonModel>.Instance.UpdateTaskInfo(null);
            DataUpdateWithParam(UPDATE_MYTEAM, null);
        }

        /// <summary>
        /// Keeps only the local friends whose ids the server listed, in friend-list order, so ids
        /// of non-friends are dropped. Each friend is converted to a PTeamApply so that the same
        /// UPDATE_CAN_INVITE listener serves both friends and other players.
        /// </summary>
        public void UpdateCanInviteFriend(List<ulong> idList)
        {
            var list = new List<PTeamApply>();

            var friendList = Singleton<FriendMode>.Instance.friendsList;

            for (int i = 0; i < friendList.Count; i++)
            {
                var item = friendList[i];
                if (idList.Contains(item.roleId))
                {
                    var player = new PTeamApply();
                    player.id = item.roleId;
                    player.job = item.job;
                    player.lvl = item.lvl;
                    player.name = item.name;
                    player.sex = item.sex;
                    list.Add(player);
                }
            }
            DataUpdateWithParam(UPDATE_CAN_INVITE, list);
        }

        public void UpdateCanInviteOther(List<PTeamApply> list)
        {
            DataUpdateWithParam(UPDATE_CAN_INVITE, list);
        }

        /// <summary>
        /// Requires a current team, whose map id and level bounds are updated in place. In
        /// change-copy mode, a team-copy map records LastTeamCopyID, and then the leader enters the
        /// map while other members urge. Any other map simply changes scene. DataUpdate(1222) is
        /// raised in every case.
        /// </summary>
        public void OnChangeMap(TeamChangeMapMsg_50_11 msg)
        {
            MyTeamInfo.mapId = msg.mapId;
            MyTeamInfo.minLvl = msg.minLvl;
            MyTeamInfo.maxLvl = msg.maxLvl;

            if (!isChangeCopy)
            {
                DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
            }

            if (isChangeCopy)
            {
                isChangeCopy = false;
                var map = BaseDataMgr.instance.GetDataById<SysMapVo>(MyTeamInfo.mapId);
                if (map.type == (int)MapType.DAILY_ACTIVITY && map.subtype == (int)DailyActivityType.TEAMCOPY)
                {
                    Singleton<TeamCopyMode>.Instance.LastTeamCopyID = MyTeamInfo.mapId;

                    if (MyTeamInfo.list.Find(p => p.pos == 1 && p.id == MeVo.instance.Id) != null)
                    {
                        Singleton<TeamControl>.Instance.IntoMap(MyTeamInfo.mapId);
                    }
                    else
                    {
                        Singleton<TeamControl>.Instance.TeamUrge();
                    }


                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(MyTeamInfo.mapId);
                }
            }
            DataUpdate(1222);
        }

        /// <summary>
        /// Message type 1 sets the map id, 2 the level and 3 the name, the numbers parsed from the
        /// string value. A non-numeric value throws FormatException. Other types change nothing but
        /// still broadcast. The message is ignored when there is no team or the member is unknown.
        /// </summary>
        public void UpdateMember(TeamMemberUpdateMsg_50_18 msg)
        {
            if (MyTeamInfo == null) return;
            var info = MyTeamInfo.list.Find(m => m.id == msg.roleId);
            if (info == null) return;
            if (msg.type == 1)
            {
                info.mapId = uint.Parse(msg.value);
            }
            if (msg.type == 2)
            {
                info.lvl = ushort.Parse(msg.value);
            }
            if (msg.type == 3)
            {
                info.name = msg.value;
            }
            DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
        }

        public uint ExpAddRate
        {
            get
            {
                return _ExpAddRate;
            }

            private set
            {
                _ExpAddRate = value;
            }
        }

        /// <summary>
        /// Integer division by 100, so 250 gives 2 and 99 gives 0.
        /// </summary>
        public void UpdateExpAddRate(uint value)
        {
            ExpAddRate = value / 100;
            DataUpdateWithParam(UPDATE_EXP_RATE, ExpAddRate);
        }

        /// <summary>
        /// Only shows the message and raises the indicator. The request is not added to ApplyList.
        /// </summary>
        public void OnNewApply(PTeamApply pTeamApply)
        {
            MessageManager.Show(pTeamApply.name + LanguageManager.GetWord("TeamMode_500"));
            _ShowIvite = true;
        }

        /// <summary>
        /// In a team, this reports whether a join request arrived since the last list. Out of a
        /// team, it is true when any invite is pending.
        /// </summary>
        public bool ShowIvite
        {
            get
            {
                if (MyTeamInfo != null) return _ShowIvite;
                else return InviteList.Count > 0;
            }
        }

        public List<TeamInviteMsg_50_4> InviteList = new List<TeamInviteMsg_50_4>();
        /// <summary>
        /// The player's own invites are ignored unless they come on channel 1. Channel 4 invites
        /// are stored, broadcast and shown in a popup with the TeamCopyControl_400 text, while
        /// other channels use the TeamCopyControl_500 text. Either way the text is posted to chat
        /// under the inviter's identity.
        /// </summary>
        public void OnInvite(TeamInviteMsg_50_4 msg)
        {
            var desc = string.Empty;
            var tempMap =  BaseDataMgr.instance.GetDataById<SysMapVo>(msg.mapId);
            if (msg.roleId == MeVo.instance.Id && msg.channel != 1)
            {
                return;
            }
            if (msg.channel == 4)
            {
                InviteList.Add(msg);
                DataUpdateWithParam(TeamMode.UPDATE_BE_INVITE, InviteList);
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_300"));
                desc = string.Format(LanguageManager.GetWord("TeamCopyControl_400"), msg.teamId, msg.mapId, tempMap.name, msg.fight);
            }
            else
            {
                desc = string.Format(LanguageManager.GetWord("TeamCopyControl_500"), msg.teamId, msg.mapId, tempMap.name, msg.fight);
            }
            Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, desc, msg.customIcon, msg.channel, msg.loveState);
        }

        /// <summary>
        /// Changes the flag without notifying listeners.
        /// </summary>
        public void OnAutoJoin(bool autoJoin)
        {
            if (MyTeamInfo != null)
                MyTeamInfo.autoJoin = autoJoin;
        }

        public void TeamUpdateState(byte state)
        {
            if (MyTeamInfo != null)
            {
                MyTeamInfo.state = state;
                DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
                
            }
        }

        /// <summary>
        /// Does nothing when the state is unchanged, so no message and no broadcast. Actor 1
        /// selects the TeamMode_600 or TeamMode_800 message, and any other actor selects
        /// TeamMode_700 or TeamMode_900.
        /// </summary>
        public void UpdateTeamFollowState(bool state, byte actor, bool showMsg = true)
        {
            if (MeVo.instance.TeamFollowState == state) return;
            MeVo.instance.TeamFollowState = state;
            DataUpdateWithParam(UPDATE_FOLLOW_STATE, state);
            if (showMsg)
            {
                if (state)
                {
                    if (actor == 1)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TeamMode_600"));
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("TeamMode_700"));
                    }
                }
                else
                {
                    if(actor == 1)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TeamMode_800"));
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("TeamMode_900"));
                    }
                }              
            }
        }

        /// <summary>
        /// Assumes a current team whose slot 0 holds the old leader. The new leader swaps slots
        /// with it and takes pos 1, and the old leader gets pos index + 1. For example, [L, A, N]
        /// with N appointed becomes [N, A, L], with N at pos 1 and L at pos 3. The result is then
        /// pushed to MainTeam.
        /// </summary>
        public void ChangeHeader(TeamAppointMsg_50_30 teamagreeinvite)
        {
            var teammenber = new PTeamMember();
            var index = 0;
            //设定几号位，如果id等于被指定为队长的那一位  就是几号位
            for (var i = 0; i < MyTeamInfo.list.Count; i++)
            {
                var item = MyTeamInfo.list[i];
                if (item.id == teamagreeinvite.newLeader)
                {
                    teammenber = item;
                    index = i;
                }
            }
            //1号位和几号位的成员队伍信息位置交换
            var leadermenber = MyTeamInfo.list[0];
            MyTeamInfo.list[0] = teammenber;
            MyTeamInfo.list[index] = leadermenber;
            //1号位的队伍信息数据的位置 
            MyTeamInfo.list[0].pos = 1;
            MyTeamInfo.list[index].pos = (byte)(index + 1);
            Singleton<MainTeam>.Instance.UpdateMyTeam(MyTeamInfo);
            DataUpdate(UPDATE_HEADERCHANGE);
        }
    }

    /// <summary>
    /// One entry of GetTeampMapList. superMap is set only on the child entries of activities with
    /// several maps.
    /// </summary>
    public class TeampMap
    {
        public uint mapId;
        public int lvl;
        public string mapName;
        public TeampMap superMap;
        public GameObject obj;
        public bool isOpen;
        public bool is_match;
        public bool is_inter;
    }
}
