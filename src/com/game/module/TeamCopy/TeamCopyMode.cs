/*
 * Keeps the client-side state of the team dungeon feature and turns server data into screen
 * updates and outgoing requests. Server handlers call the Update* methods and the TeamInfo setter,
 * which store the data and call DataUpdate with one of the UPDATE_* codes so that listening views
 * can refresh. Request methods build packets with Module_49 writers and send them through
 * AppNet.gameNet. In robot-teammate runs, UpdateRobot, SetDamageVo and PlayerDeath fill shared
 * dictionaries that SendDamageList and SendDeath later read. UpdateTeamCopyInfo must run before
 * GetStarNum or preMapFinished, because both read dungeonList.
 */
using com.game;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.CrossTeamDuel;
using com.game.module.DamageInfo;
using com.game.module.Experience;
using com.game.module.fight.arpg;
using com.game.module.login.rolecreate;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Friend;
using Com.Game.Module.Guild;
using com.game.utils;
using com.elrinia.bases.display;
using com.game.vo;
using com.net;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// Other code reaches the single shared object through TeamCopyMode.Instance, as the calls
    /// inside this class do.
    /// </summary>
    public class TeamCopyMode : BaseMode<TeamCopyMode>
    {
        /// <summary>
        /// Change codes passed to DataUpdate so listeners know which part of the state changed.
        /// Unlike the others, UPDATE_TEAM_LIST is declared as a byte.
        /// </summary>
        public const int UPDATE_TEAMCOPY_INFO = 1;
        public const int UPDATE_MATCH_SINGLE = 2;
        public const int UPDATE_MATCH_CANCEL = 3;
        public const int UPDATE_TEAM_INFO = 4;
        public const int UPDATE_MEMBER_DAMAGE = 5;
        public const int UPDATE_QUIT_TEAM = 6;
        public const int UPDATE_MATCH_MULTI = 7;
        public const int UPDATE_CAN_INVITE = 8;
        public const int UPDATE_STATE = 9;
        public const int UPDATE_ZAN = 10;
        public const int UPDATE_RECEIVEZAN = 11;
        public const byte UPDATE_TEAM_LIST = 12; //队伍列表
        public const int UPDATE_CHANGECOPY = 18;
        public const int UPDATE_TEAM_HOOK = 20;
        public const int UPDATE_TEAM_ITEM = 21;
        public const int UPDATE_DOUBLE_TIME = 22;
        /// <summary>
        /// An alias with the same value as UPDATE_RECEIVEZAN, which is 11.
        /// </summary>
        public const int COPY_ZAN_NUM_CHANGE = UPDATE_RECEIVEZAN;

        /// <summary>
        /// The update codes as the team copy screen names them.
        /// </summary>
        public enum Code
        {
            /// <summary>
            /// Each member takes the value of an update constant, so casting a Code to int gives
            /// the same number DataUpdate sends. For example, COPY_TIP_UPDATE is 22, the code
            /// UpdateActivityState broadcasts.
            /// </summary>
            COPY_LIST = UPDATE_TEAMCOPY_INFO,
            MATCH_START = UPDATE_MATCH_SINGLE,
            COPY_SUC = UPDATE_MATCH_CANCEL,
            COPY_ZAN_NUM = UPDATE_ZAN,
            COPY_ZAN_NUM_CHANGE = UPDATE_RECEIVEZAN,
            COPY_TIP_UPDATE = UPDATE_DOUBLE_TIME
        }

        /// <summary>
        /// UpdateMatchOK treats MATCH_TYPE_SINGLE as single and every other byte as multi.
        /// </summary>
        public const byte MATCH_TYPE_SINGLE = 1;
        public const byte MATCH_TYPE_MULTI = 2;

        /// <summary>
        /// CHANNEL_FRIEND and CHANNEL_GUILD both equal 2. TeamInvite only tells CHANNEL_WORLD apart
        /// from everything else.
        /// </summary>
        public const byte CHANNEL_WORLD = 1;
        public const byte CHANNEL_FRIEND = 2;
        public const byte CHANNEL_GUILD = 2;

        public const int UPDATE_TEAMCOPY_INFO_ANNIU = 1222;

        //队伍副本id列表
        private List<PTeamDungeon> dungeonList;
        /// <summary>
        /// Rebuilt on every UpdateTeamCopyInfo and keyed by the configured group of each dungeon.
        /// Each list is in ascending id order because dungeonList is sorted before grouping.
        /// </summary>
        public Dictionary<int, List<PTeamDungeon>> dungeonDic = new Dictionary<int, List<PTeamDungeon>>();

        /// <summary>
        /// Robot teammates built by UpdateRobot. A non-empty list is what IsTeammateRobot reports
        /// as a robot run.
        /// </summary>
        public List<PlayerVo> ListTeammate = new List<PlayerVo>();

        /// <summary>
        /// Keyed by robot display name. UpdateRobot makes the names unique so each robot gets its
        /// own entry, and PlayerDeath flips an entry to true.
        /// </summary>
        private Dictionary<string, bool> dicRobotDeathState = new Dictionary<string, bool>();
        /// <summary>
        /// Displays recorded by SetDamageVo, keyed by the id the caller passes in.
        /// </summary>
        private Dictionary<ulong, BaseDisplay> dicRobotDisplay = new Dictionary<ulong, BaseDisplay>();
        /// <summary>
        /// Damage records for the robots and the local player. SetDamageVo fills it, and
        /// SendDamageList reads it.
        /// </summary>
        public List<CacheDamageVo> ListDamages = new List<CacheDamageVo>();

        /// <summary>
        /// Activity state from UpdateActivityState. The value 1 is what IsDoubleTime and ShowTips
        /// test for.
        /// </summary>
        byte _state;

        public byte maxTime = 6;
        /// <summary>
        /// Daily uses left. UpdateTeamCopyInfo sets it to max minus use, for example 6 - 2 = 4.
        /// </summary>
        public byte remainTime = 6;
        public List<ulong> friendList = new List<ulong>();
        public List<ulong> guildMemberList = new List<ulong>();
        public List<PMemberDamage> damageList = new List<PMemberDamage>();
        public List<PMemberGrade> teamCopyRateList = new List<PMemberGrade>();
        public uint zanNum;

        public int group = -1;
        /// <summary>
        /// Set by GetMyGroup from the last dungeon in the list whose level and prerequisite checks
        /// both pass.
        /// </summary>
        public int NextGroup;
        public int NextCount;

        public List<PTeamListInfo> ListTeamList;

        public uint LastTeamCopyID;

        /// <summary>
        /// Starts as an empty message, so TeamInfo is never null before the first server update.
        /// </summary>
        TeamDungeonTeamInfoMsg_49_5 _teamInfo = new TeamDungeonTeamInfoMsg_49_5();
        public bool IsLeader;

        /// <summary>
        /// Time.time of the last accepted invite for each roleId, read by CheckInviteCd for its
        /// 15-second window.
        /// </summary>
        Dictionary<ulong, float> inviteCds = new Dictionary<ulong, float>();

        public bool bShowTeamNext = false;
        /// <summary>
        /// Set once the activity hint view has been opened. Nothing here resets it, so the hint
        /// opens at most once for this object.
        /// </summary>
        private bool HasOpen = false;

        /// <summary>
        /// A reusable buffer that SendDamageList clears and refills on each call.
        /// </summary>
        private List<PMemberDamage> list = new List<PMemberDamage>();
        /// <summary>
        /// A server timestamp. RequestCanInvite returns early until this time has passed.
        /// </summary>
        private float inviteCd;


        public override bool ShowTips
        {
            // True only while the activity state is 1, feature 62 is open and at least one use
            // remains.
            get { return _state == 1 && OpenLevelLimitManager.CheckOpenState(62) && remainTime > 0; }
        }

        public bool IsDoubleTime
        {
            get { return _state == 1; }
        }

        public TeamDungeonTeamInfoMsg_49_5 TeamInfo
        {
            get { return _teamInfo; }
            set
            {
                // Must run before _teamInfo is replaced, because it compares the old member list
                // against the incoming one.
                ShowQuitTipMatching(value);
                _teamInfo = value;
                IsLeader = false;
                // The local player is leader only if some entry carries the player's id at pos 1.
                // Any other arrangement leaves IsLeader false.
                int i;
                for (i = 0; i < _teamInfo.list.Count; i++)
                {
                    if (_teamInfo.list[i].id == MeVo.instance.Id && _teamInfo.list[i].pos == 1)
                    {
                        IsLeader = true;
                    }
                }
                // Listeners are notified first, and the team views are then shown or deferred.
                DataUpdate(UPDATE_TEAM_INFO);
                CheckShowTeamView();
            }
        }

        /// <summary>
        /// Shows a message for each member of the old list who is missing from the new one, but
        /// only when both messages have the same teamId. For example, old members A, B and C with
        /// new members A and C produce one message, for B. A different teamId produces no messages.
        /// </summary>
        void ShowQuitTipMatching(TeamDungeonTeamInfoMsg_49_5 teamInfo)
        {
            if (this._teamInfo == null || this._teamInfo.teamId != teamInfo.teamId)
            {
                return;
            }
            //检测有无提示
            for (int i = 0, oldCount = this._teamInfo.list.Count; i < oldCount; i++)
            {
                bool exit = false;
                for (int t = 0, newCount = teamInfo.list.Count; t < newCount; t++)
                {
                    if (teamInfo.list[t].id == _teamInfo.list[i].id)
                    {
                        exit = true;
                        break;
                    }
                }
                if (!exit)
                {
                    MessageManager.Show(_teamInfo.list[i].name + LanguageManager.GetWord("TeamCopyMode_100"));
                }
            }
        }

        public TeamCopyMode()
        {
            maxTime = 6;
            remainTime = 6;
        }

        /// <summary>
        /// Outside type-1 maps, showing the views is postponed by setting bShowTeamNext.
        /// EnterSceneOk picks this up after the next map load.
        /// </summary>
        void CheckShowTeamView()
        {
            if (MapParser.Instance.MapVo.type != 1)
            {
                bShowTeamNext = true;
                return;
            }

            ShowTeamView();
        }

        //监听地图加载完成
        public void EnterSceneOk()
        {
            // Called once a map finishes loading. It shows the postponed team views only on a
            // type-1 map, and only if a show was deferred.
            if (MapParser.Instance.MapVo.type == 1)
            {
                if (bShowTeamNext)
                {
                    ShowTeamView();
                }
            }


        }

        /// <summary>
        /// Clears the deferred flag, then picks a view set by the team's map. A mapId of 96203
        /// opens the cross-team duel views, and any other map opens the team copy views. The match
        /// view opens only when the player is in a team, meaning teamId is non-zero. View depths
        /// are reset after opening.
        /// </summary>
        void ShowTeamView()
        {
            bShowTeamNext = false;
            if (TeamInfo != null && TeamInfo.mapId == 96203)
            {
                if (!CrossTeamDuelView.Instance.IsOpened)
                {
                    CrossTeamDuelView.Instance.OpenView();
                }
                if (!CrossTeamDuelStartView.Instance.IsOpened)
                {
                    CrossTeamDuelStartView.Instance.OpenView();
                }
            }
            else
            {
                if (!TeamCopyView.Instance.IsOpened)
                {
                    TeamCopyView.Instance.OpenView();
                }
                if (!TeamCopyMatchView.Instance.IsOpened && TeamInfo.teamId != 0)
                {
                    TeamCopyMatchView.Instance.OpenView();
                }
            }
            ViewManager.resetAllDepth();
        }

        /* 更新组队副本信息
              param name="pList" 队伍副本列表
              param name="max" 每日最大可用次数
              param name="use" 每日已用次数
              return
          */
        public void UpdateTeamCopyInfo(List<PTeamDungeon> list, byte max, byte use)
        {
            // Keeps the caller's list by reference and sorts it in place by ascending id.
            // GetMyGroup below therefore sees the list already sorted.
            dungeonList = list;
            dungeonList.Sort(SortTeamCopyInfo);
            GetMyGroup(list);
            dungeonDic.Clear();
            for (int i = 0; i < dungeonList.Count; i++)
            {
                PTeamDungeon item = dungeonList[i];
                // Each dungeon id must have a SysTeamDungeonVo config entry, because vo.group is
                // read without a null check.
                SysTeamDungeonVo vo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(item.id);
                if (!dungeonDic.ContainsKey(vo.group))
                {
                    dungeonDic[vo.group] = new List<PTeamDungeon>();
                }
                dungeonDic[vo.group].Add(item);
            }

            maxTime = max;
            remainTime = (byte)(max - use);
            DataUpdate(UPDATE_TEAMCOPY_INFO);
        }

        /// <summary>
        /// Walks the whole list and overwrites NextGroup and NextCount for every dungeon the player
        /// qualifies for. Since the list is sorted, the qualifying dungeon with the highest id
        /// wins. If none qualifies, the old values stay. The tip text is discarded.
        /// </summary>
        void GetMyGroup(List<PTeamDungeon> list)
        {
            string tip = string.Empty;
            foreach (PTeamDungeon item in list)
            {
                if (lvEnough(item.id, out tip) && TeamCopyMode.Instance.preMapFinished(item.id, out tip))
                {
                    SysTeamDungeonVo vo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(item.id);
                    NextGroup = vo.group;
                    NextCount = vo.group_1;
                }
            }
        }

        /// <summary>
        /// Returns [group, group_1] from the dungeon config, or an empty list when no config exists
        /// for the id.
        /// </summary>
        public List<int> GetCopyGroupByID(uint id)
        {
            List<int> result = new List<int>();
            SysTeamDungeonVo vo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(id);
            if (vo != null)
            {
                result.Add(vo.group);
                result.Add(vo.group_1);
            }
            return result;
        }


        public void UpdateActivityState(byte state)
        {
            _state = state;
            // Same test as ShowTips, applied to the state just stored.
            if (_state == 1 && OpenLevelLimitManager.CheckOpenState(62) && remainTime > 0)
            {
                SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(62);
                // Before the first sign-in display, the activity is handed to ExperienceMode.
                // After it, the hint view opens, at most once.
                if (!ExperienceMode.Instance.isFirstSignInShow)
                {
                    ExperienceMode.Instance.SetActivityShow(vo);
                }
                else if (!ActivityOpenHintView.Instance.IsOpened && !HasOpen)
                {
                    ActivityOpenHintView.Instance.OpenTheView(vo);
                    HasOpen = true;
                }
            }
            // These three notifications run on every state change, whether or not the hint was
            // shown.
            DataUpdate(UPDATE_DOUBLE_TIME);
            ExperienceMode.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(62, ShowTips));
            ExperienceMode.Instance.UpdateActBtn(62, ShowTips);
        }

        /* 副本排序
            */
        public int SortTeamCopyInfo(PTeamDungeon x, PTeamDungeon y)
        {
            if (x.id < y.id)
            {
                return -1;
            }
            else if (x.id > y.id)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// A roleId already in the team fails with an error. A roleId of 0 skips the member check.
        /// The cooldown check that follows also records the invite time when it passes.
        /// </summary>
        public bool CheckCanInvite(ulong roleId)
        {
            if (roleId > 0)
            {
                for (int i = 0; i < TeamInfo.list.Count; i++)
                {
                    if (roleId == TeamInfo.list[i].id)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("TeamCopyMode_200"));
                        return false;
                    }
                }
            }

            return CheckInviteCd(roleId);
        }

        /// <summary>
        /// An unknown roleId counts as last invited at time 0, so it passes once Time.time exceeds
        /// 15. A pass stamps the current time. A fail reports the whole seconds left: an invite at
        /// 100 checked at 106.4 waits 6.4 and shows (int)8.6, which is 8.
        /// </summary>
        public bool CheckInviteCd(ulong roleId)
        {
            float lastTime = 0;
            if (inviteCds.ContainsKey(roleId))
            {
                lastTime = inviteCds[roleId];
            }

            float waitTime = Time.time - lastTime;
            if (waitTime > 15)
            {
                if (inviteCds.ContainsKey(roleId))
                {
                    inviteCds[roleId] = Time.time;
                }
                else
                {
                    inviteCds.Add(roleId, Time.time);
                }

                return true;
            }
            MessageManager.ShowError((int)(15 - waitTime) + LanguageManager.GetWord("TeamCopyMode_300"));
            return false;
        }

        /// <summary>
        /// Stores both id lists as given. GetCanInviteFriends and GetCanInviteGuildMembers filter
        /// against them.
        /// </summary>
        public void UpdateCanInviteList(List<ulong> friendIds, List<ulong> guildMemberIds)
        {
            friendList = friendIds;
            guildMemberList = guildMemberIds;
            DataUpdate(UPDATE_CAN_INVITE);
        }

        /* 匹配成功
         */
        public void UpdateMatchOK(byte matchType)
        {
            if (matchType == MATCH_TYPE_SINGLE)
            {
                DataUpdate(UPDATE_MATCH_SINGLE);
            }
            else
            {
                DataUpdate(UPDATE_MATCH_MULTI);
            }

        }

        /* 挂机匹配中
          */
        public void UpdateMatchHook(byte matchType)
        {
            // The matching view's cancel callback sends the cancel request (49.3) and closes the
            // view. The content text is set after the view opens.
            MatchingView.Instance.OpenView(() =>
            {
                TeamCopyMode.Instance.CancelMatch();
                MatchingView.Instance.CloseView();
            });
            MatchingView.Instance.content = LanguageManager.GetWord("TeamCopyMode_1200");
            DataUpdate(UPDATE_TEAM_HOOK);
        }

        /* 取消匹配
           */
        public void UpdateMatchCancel()
        {
            DataUpdate(UPDATE_MATCH_CANCEL);
        }

        public void UpdateMemberDamage(List<PMemberDamage> list)
        {
            // Stores the list and sorts it in place by descending damage, using the PMemberDamage
            // overload below.
            damageList = list;
            damageList.Sort(SortTeamCopyInfo);
            DataUpdate(UPDATE_MEMBER_DAMAGE);
        }

        /// <summary>
        /// Orders by descending damage. For example, damages of 500 and 800 sort as 800, then 500.
        /// </summary>
        public int SortTeamCopyInfo(PMemberDamage x, PMemberDamage y)
        {
            if (x.damage > y.damage)
            {
                return -1;
            }
            else if (x.damage < y.damage)
            {
                return 1;
            }
            return 0;
        }

        public void QuitTeamOk()
        {
            // Changes the current info in place instead of assigning TeamInfo, so the setter's
            // leader check and view logic do not run. Any deferred view show is also cancelled.
            if (TeamInfo != null)
            {
                TeamInfo.teamId = 0;
            }
            bShowTeamNext = false;
            DataUpdate(UPDATE_QUIT_TEAM);
        }

        public void ChangeCopy(uint mapId)
        {
            // Changes the current info in place, so the TeamInfo setter does not run.
            if (TeamInfo != null)
            {
                TeamInfo.mapId = mapId;
            }
            DataUpdate(UPDATE_CHANGECOPY);
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, a level failure leaves the level tip in place.
        /// Otherwise the tip comes from preMapFinished.
        /// </summary>
        public bool IsOpen(uint mapId, out string tip)
        {
            //chk等级限制
            return this.lvEnough(mapId, out tip) && this.preMapFinished(mapId, out tip); ;
        }

        /// <summary>
        /// Compares the player's level with the map's lvl. On failure it builds a tip prefixed with
        /// "[ee0001]". Limits of 150 or more are written as quotient and remainder around a
        /// localized word, so 320 becomes 2 and 20.
        /// </summary>
        public bool lvEnough(uint mapId, out string tip)
        {
            int mapLimitLevel = BaseDataMgr.instance.GetMapVo(mapId).lvl;
            string mapLimitLevelDesc = string.Empty;
            if (MeVo.instance.Level >= mapLimitLevel)
            {
                tip = string.Empty;
                return true;
            }

            if (mapLimitLevel >= 150)
            {
                int LevelP150 = mapLimitLevel / 150;
                int LevelM150 = mapLimitLevel % 150;

                mapLimitLevelDesc = LevelP150 + LanguageManager.GetWord("TeamCopyMode_1300") + LevelM150;
            }
            else
            {
                mapLimitLevelDesc = mapLimitLevel.ToString();
            }

            tip = "[ee0001]" + mapLimitLevelDesc + LanguageManager.GetWord("TeamCopyMode_500");
            return false;
        }

        /// <summary>
        /// For each prerequisite id, converts it to a string, splits on commas, parses each
        /// non-empty part and fails if its star count is 0 or less. A map missing from dungeonList
        /// counts as -1, so it fails. After the loop, the tip is rebuilt whatever the result.
        /// </summary>
        public bool preMapFinished(uint mapId, out string tip)
        {
            bool isOpen = true;

            string preMapLimit = string.Empty;
            tip = string.Empty;

            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            for (uint i = 0; i < mapVo.pre_mapid.Length; i++)
            {
                SysMapVo preMapVo = BaseDataMgr.instance.GetMapVo(mapVo.pre_mapid[i]);

                preMapLimit = mapVo.pre_mapid[i].ToString();

                /**
                *这个判断是处理强制需要前置地图但实际上不需要星级的问题(填写无意义的一个数组)
                */
                string[] tempIds = StringUtils.GetValueListFromString(preMapLimit, ',');
                if (tempIds.Length > 0)
                {
                    for (uint j = 0; j < tempIds.Length; j++)
                    {
                        if (string.IsNullOrEmpty(tempIds[j]))
                        {
                            continue;
                        }
                        // uint.Parse throws if a part is not a plain unsigned number.
                        uint tempId = uint.Parse(tempIds[j]);
                        if (GetStarNum(tempId) <= 0)
                        {
                            tip = LanguageManager.GetWord("TeamCopyMode_800") + "[ee0001]" + BaseDataMgr.instance.GetMapVo(tempId).name + LanguageManager.GetWord("TeamCopyMode_900");
                            isOpen = false;
                        }
                    }
                }
            }

            string mapPreLimit = string.Empty;
            for (uint i = 0; i < mapVo.pre_mapid.Length; i++)
            {
                SysMapVo preMapVo = BaseDataMgr.instance.GetMapVo(mapVo.pre_mapid[i]);
                // Joins the prerequisite names with a localized separator after every name but the
                // last, so A, B and C become A+sep+B+sep+C.
                mapPreLimit += (i == mapVo.pre_mapid.Length - 1) ? preMapVo.name : preMapVo.name + LanguageManager.GetWord("TeamCopyMode_1400");
            }
            tip = LanguageManager.GetWord("TeamCopyMode_800") + "[ee0001]" + mapPreLimit + LanguageManager.GetWord("TeamCopyMode_900");

            return isOpen;
        }

        /// <summary>
        /// Returns the star count of the matching dungeon, or -1 when the id is absent. Needs
        /// dungeonList set by UpdateTeamCopyInfo first.
        /// </summary>
        public int GetStarNum(uint mapId)
        {
            int starNum = -1;
            for (int i = 0; i < this.dungeonList.Count; i++)
            {
                if (mapId == this.dungeonList[i].id)
                {
                    return dungeonList[i].star;
                }
            }
            return starNum;
        }

        /// <summary>
        /// Keeps the friends whose roleId the server listed as invitable, in friend-list order.
        /// Returns an empty list when friend data is missing.
        /// </summary>
        public List<PRelationInfo> GetCanInviteFriends()
        {
            List<PRelationInfo> flist = FriendMode.Instance.friendsList;
            List<PRelationInfo> list = new List<PRelationInfo>();
            if (flist == null)
            {
                return list;
            }

            for (int i = 0; i < flist.Count; i++)
            {
                if (friendList.Contains(flist[i].roleId))
                {
                    list.Add(flist[i]);
                }
            }
            return list;
        }

        public List<PGuildMember> GetCanInviteGuildMembers()
        {

            // Member info is checked first so that the guild list read next is available.
            GuildMode.Instance.CheckMemberInfos();
            GuildMemberListMsg_31_7 membersMsg = GuildMode.Instance.GetGuildMembersList(MeVo.instance.guildId);
            List<PGuildMember> glist = membersMsg != null ? membersMsg.list : null;
            List<PGuildMember> list = new List<PGuildMember>();
            if (glist == null)
            {
                return list;
            }

            for (int i = 0; i < glist.Count; i++)
            {
                if (guildMemberList.Contains(glist[i].id))
                {
                    list.Add(glist[i]);
                }
            }
            return list;
        }

        /* 是否是组队副本地图
          */
        public bool IsTeamCopyMap()
        {
            // With no map loaded this returns false. Otherwise it is true only for type 5, subtype
            // 2.
            if (MapParser.Instance.MapVo == null)
            {
                return false;
            }
            return (MapParser.Instance.MapVo.type == 5 &&
                MapParser.Instance.MapVo.subtype == 2);
        }

        /* 组队副本界面请求  49.1
          */
        public void GetTeamCopyInfo()
        {
            // Does nothing when feature 62 is closed. Otherwise the waiting view opens before
            // request 49.1 goes out.
            if (!OpenLevelLimitManager.CheckOpenState(62))
            {
                return;
            }
            WaitingView.Instance.OpenView();
            MemoryStream ms = Module_49.write_49_1();
            AppNet.gameNet.send(ms);
        }

        public void GetTeamCopyList()
        {
        }

        /* 组队匹配开始
         * paran type 匹配类型 1单人 2多人
         */
        public void Match(byte type, uint mapId)
        {
            // type is MATCH_TYPE_SINGLE or MATCH_TYPE_MULTI, sent with the map id as request 49.2.
            MemoryStream ms = Module_49.write_49_2(type, mapId);
            AppNet.gameNet.send(ms);
        }

        /* 组队匹配取消
          */
        public void CancelMatch()
        {
            MemoryStream ms = Module_49.write_49_3();
            AppNet.gameNet.send(ms);
        }

        public void CreateTeam(uint mapId)
        {

        }

        public void SendDamageList()
        {
            // The buffer is emptied before anything is sent, and the report goes out only in a
            // team copy map with robot teammates.
            list.Clear();
            if (IsTeamCopyMap() && IsTeammateRobot())
            {
                if (list.Count == 0)
                {
                    foreach (CacheDamageVo vo in ListDamages)
                    {
                        // Each cached record becomes a PMemberDamage, with DamageReal cast to
                        // uint.
                        list.Add(
                            new PMemberDamage()
                            {
                                id = vo.Id,
                                name = vo.Name,
                                damage = (uint)vo.DamageReal
                            });
                    }
                }
                //一共就俩队友+我，所以怎么快怎么来
                else
                {
                    foreach (PMemberDamage item in list)
                    {
                        CacheDamageVo find = ListDamages.Find(o => o.Id == item.id);
                        if (find != null)
                        {
                            item.damage = (uint)find.DamageReal;
                        }
                    }
                }

                MemoryStream ms = Module_49.write_49_21(list);
                AppNet.gameNet.send(ms);
            }
        }

        public void QuitTeam()
        {

        }

        public void TeamInvite(byte channel, ulong roleId)
        {
            // Only shows a message. World invites get one text, and every other channel gets the
            // other.
            if (channel == CHANNEL_WORLD)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1000"));
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1100"));
            }
        }

        public void AgreeInvite(uint teamId, uint mapId)
        {
        }

        public void KickOther(ulong roleId)
        {
        }

        /* 首杀请求
         * mapId 地图id
          */
        public void FirstKillerInfo(uint mapId)
        {
            MemoryStream ms = Module_49.write_49_11(mapId);
            AppNet.gameNet.send(ms);
        }

        private void robotCopyFail()
        {
            // Reports the robot run as failed through request 49.20 with argument 0.
            MemoryStream ms = Module_49.write_49_20(0);
            AppNet.gameNet.send(ms);
        }

        public void RequestCanInvite(uint mapId)
        {
            // A throttle in server-timestamp units. A call inside the window returns early, and an
            // accepted call pushes the window 60 units ahead.
            if (ServerTime.Instance.Timestamp < inviteCd)
            {
                return;
            }

            inviteCd = ServerTime.Instance.Timestamp + 60;
        }

        public void Request49_15(ulong playerId)
        {
            MemoryStream ms = Module_49.write_49_15(playerId);
            AppNet.gameNet.send(ms);
        }

        public void Request49_16()
        {
            MemoryStream ms = Module_49.write_49_16();
            AppNet.gameNet.send(ms);
        }

        /* 帮派招募信息
          */
        public void Request49_18(uint mapId)
        {

        }

        /// <summary>
        /// Resets all robot state before rebuilding it from the new list.
        /// </summary>
        internal void UpdateRobot(List<PRobot> list)
        {
            dicRobotDeathState.Clear();
            ListTeammate.Clear();
            dicRobotDisplay.Clear();
            ListDamages.Clear();

            List<string> nameList = new List<string>();
            for (int i = 0; i < list.Count; i++)
            {
                PRobot robot = list[i];

                // The loop index is written into userid before conversion, so the robots get ids
                // 0, 1, 2 and so on.
                robot.userid = (ulong)i;
                PlayerVo vo = VoUtils.ToPlayerVo(robot);
                while (true)
                {
                    // An empty or duplicate name is replaced by a random one until it is unique.
                    // For example, two robots both named X leave the second with a random name.
                    vo.Name = string.IsNullOrEmpty(vo.Name) ? RoleRandomNameMode.Instance.getRandomName(robot.sex, 0) : vo.Name;
                    if (!nameList.Contains(vo.Name))
                    {
                        break;
                    }
                    vo.Name = string.Empty;
                }
                nameList.Add(vo.Name);
                // Every robot starts as alive, so SendDeath waits until each has died.
                dicRobotDeathState[vo.Name] = false;
                ListTeammate.Add(vo);
            }
        }

        public bool IsTeammateRobot()
        {
            return ListTeammate.Count > 0;
        }


        internal void PlayerDeath(BaseDisplay baseDisplay)
        {
            // Keyed by display name. A name not added by UpdateRobot gets a new entry set to true.
            dicRobotDeathState[baseDisplay.GetVo().Name] = true;

            SendDeath();
        }

        public void SendDeath()
        {
            // Death reporting applies only to robot runs inside a team copy map.
            if (IsTeamCopyMap() && IsTeammateRobot())
            {
                // Failure is sent only when no tracked entry is still false (UpdateRobot records
                // every robot alive, so all robots are dead) and the local player is in the Death
                // state; an empty dictionary passes the first check.
                if (!dicRobotDeathState.ContainsValue(false)&&
                    AppMap.Instance.me.Controller.ACTControler.State == ActionControlMode.Death)
                {
                    robotCopyFail();
                }
            }
        }

        internal void SetDamageVo(ulong id, BaseDisplay dispaly)
        {
            // Records or replaces the display for this id. Damage records are created only once at
            // least two displays are known.
            dicRobotDisplay[id] = dispaly;
            if (dicRobotDisplay.Count >= 2)
            {

                foreach (KeyValuePair<ulong, BaseDisplay> pair in dicRobotDisplay)
                {
                    // Contain skips ids that already have a record, so repeated calls add no
                    // duplicates.
                    if (Contain(ListDamages, pair.Key))
                    {
                        continue;
                    }

                    CacheDamageVo vo = new CacheDamageVo();
                    PlayerVo p = pair.Value.GetMeVoByType<PlayerVo>();
                    vo.Name = p.Name;
                    vo.Id = pair.Key;
                    // Linking the record to the player's vo lets that player's damage accumulate
                    // into this entry.
                    p.CacheDamageVo = vo;
                    ListDamages.Add(vo);

                }

                //自己
                if (!Contain(ListDamages, MeVo.instance.Id))
                {
                    ListDamages.Add(DamageInfoView.DamageVos[0]);
                    DamageInfoView.DamageVos[0].Name = MeVo.instance.Name;
                    DamageInfoView.DamageVos[0].Id = MeVo.instance.Id;
                }
            }
        }

        /// <summary>
        /// A linear search of the list for a record with a matching Id.
        /// </summary>
        private bool Contain(List<CacheDamageVo> list, ulong key)
        {
            foreach (CacheDamageVo item in list)
            {
                if (item.Id == key)
                {
                    return true;
                }
            }
            return false;
        }

        public void UpdateTeamList(List<PTeamListInfo> list)
        {
            // Stores the list as given and notifies listeners with UPDATE_TEAM_LIST (12).
            ListTeamList = list;
            DataUpdate(UPDATE_TEAM_LIST);
        }
    }
}
