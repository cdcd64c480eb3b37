/*
 * Shows one team's details (destination map, level range, experience bonus and a row per member)
 * and turns button clicks into team, dungeon or scene requests. The two OpenView overloads store
 * the team, the bonus and whether it is the player's own team, and HandleAfterOpenView draws the
 * view from those fields. While registered, TeamMode events keep it current: code 4 replaces or
 * clears the team, code 6 changes the bonus, and a header-change event redraws it. UpdateMyTeam
 * works out whether the local player leads, then UpdateButton sets which actions are shown and
 * UpdateTeamList fills the member rows.
 */
using com.game.consts;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TeamDungeon;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.RoleReborn;
using com.game.module.Task;
using com.game.module.TeamDungeon;
using com.game.module.test;
using com.game.Public.Confirm;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using u3dxt = com.elrinia.bases.display.character;

namespace com.game.module.Team
{
    class TeamInfoView : BaseView<TeamInfoView>
    {
        /// <summary>
        /// Grid of member rows; teamListMode is its child "0", cloned when the team has more
        /// members than the grid has rows.
        /// </summary>
        UIGrid teamListGrid;
        GameObject teamListMode;

        Button btn_match; 
        Button btn_cf;
        Button btn_rmcf;
        Button btn_into;
        Button btn_accept;
        Button btn_change;
        Button btn_Inv;
        Button btn_Inv2;
        Button btn_list;
        Button btn_join;

        UILabel target;
        UILabel lvl;
        UILabel labExp;
        UIGrid leftGrid;

        /// <summary>
        /// Pool of member rows, seeded with the grid's existing children. UpdateTeamList grows it
        /// and never removes rows; spare rows are reused to show an empty slot.
        /// </summary>
        List<GameObject> teamListObj = new List<GameObject>();
        List<u3dxt.PlayerDisplay> ModelList = new List<u3dxt.PlayerDisplay>();

        GameObject headerTips;
        /// <summary>
        /// Rows of the change-leader popup. OnShowHeadtipsClick hides entry 0 and fills the rest
        /// from listMember.
        /// </summary>
        List<GameObject> memberListObj = new List<GameObject>();
        UIGrid teamListGridTip;
        GameObject temalistModeTip;
         
        Button btntipsclose;
        /// <summary>
        /// Filled only by the lovers-map branch of btn_into, with the ids of every member of
        /// teamInfo.
        /// </summary>
        List<ulong> MenberList;
        /// <summary>
        /// Recomputed by UpdateMyTeam; true only when the member with pos 1 has the local player's
        /// id.
        /// </summary>
        bool meIsLeader = false;
        /// <summary>
        /// Last team passed to UpdateMyTeam; DataUpdatedHeader redraws from it.
        /// </summary>
        public PCustomDataType.PTeam team;

        /// <summary>
        /// Member list of the last drawn team, read by the change-leader popup.
        /// </summary>
        public List<PCustomDataType.PTeamMember> listMember = new List<PCustomDataType.PTeamMember>();
        /// <summary>
        /// Team shown and acted on by the buttons. It is set by OpenView or by a code-4 update, and
        /// UpdateButton reads it, not its caller's argument.
        /// </summary>
        PCustomDataType.PTeam teamInfo;
        uint expAdd;
        /// <summary>
        /// Set only through OpenView. When false, TeamMode updates are ignored, the join button is
        /// shown and the quit, invite and change-leader actions are hidden.
        /// </summary>
        bool isMyTeam;
        /// <summary>
        /// Entry of TeamMode's map list whose mapId matches the team's; when none matches it is
        /// null and the match and enter buttons are hidden.
        /// </summary>
        TeampMap tagMap;
        /// <summary>
        /// Set from OpenView's argument; if it is still true when the view closes, the hook view is
        /// opened. Entering a map, having no team and losing the team clear it.
        /// </summary>
        bool m_isOpenHookView = false;

        public override string url
        {
            get
            {
                return "UI/team/TeamInfoView.assetbundle";
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            // Closing here runs HandleBeforeCloseView, which may reopen the hook view.
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                this.CloseView();
            };

            leftGrid = FindInChild<UIGrid>("left");

            // 队伍成员列表
            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            // Resetting the scroll view after each grid layout keeps it aligned once rows are
            // added or hidden.
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = FindChild("teamlist/grid/0");
            // The rows already present in the prefab become the start of the reusable pool.
            for (int i = 0; i < teamListGrid.transform.childCount; i++)
            {
                teamListObj.Add(teamListGrid.transform.GetChild(i).gameObject);
            }

            // 头像切换
            teamListGridTip = FindInChild<UIGrid>("headerTips/teamlisttip/gridtip");
            teamListGridTip.onReposition = FindInChild<UIScrollView>("headerTips/teamlisttip").ResetPosition;
            temalistModeTip = FindChild("headerTips/teamlisttip/gridtip/0");
            for (int i = 0; i < teamListGridTip.transform.childCount; i++)
            {
                memberListObj.Add(teamListGridTip.transform.GetChild(i).gameObject);
            }

            // 队伍信息
            target = FindInChild<UILabel>("target");    // 队伍目的地
            lvl = FindInChild<UILabel>("lvl");          // 队伍等级要求
            labExp = FindInChild<UILabel>("exp");       // 组队加成

            // 队伍匹配按钮
            btn_match = FindInChild<Button>("btn_match");
            // State 1 means the team is matching, so the same button toggles between cancelling
            // and starting a match for the team's map.
            btn_match.onClick = (o) =>
            {
                if (teamInfo.state == 1)
                {
                    Com.Game.Module.TeamCopy.TeamCopyMode.Instance.CancelMatch();
                }
                else
                {
                    Com.Game.Module.TeamCopy.TeamCopyMode.Instance.Match(2, teamInfo.mapId);
                }
            };

            // 队伍集合跟随按钮
            btn_cf = FindInChild<Button>("left/btn_cf");
            // Mirror teams walk to the team-dungeon NPC and set follow on locally; otherwise a
            // leader calls everyone to follow and a member follows the leader.
            btn_cf.onClick = (o) =>
            {
                if (TeamMode.Instance.IsMirrorTeam())
                {
                    TaskUtil.MoveToTeamDungeonNpc(false);
                    TeamMode.Instance.UpdateTeamFollowState(true, 2);
                }
                else
                {
                    if (meIsLeader)
                    {
                        TeamControl.Instance.CallFollow();
                    }
                    else
                    {
                        TeamControl.Instance.FollowLeader();
                    }
                }
            };

            // 队伍取消跟随按钮
            btn_rmcf = FindInChild<Button>("left/btn_rmcf");
            // Mirror teams only switch the local follow state off; otherwise a leader cancels the
            // group follow and a member stops following.
            btn_rmcf.onClick = (o) =>
            {
                if (TeamMode.Instance.IsMirrorTeam())
                {
                    TeamMode.Instance.UpdateTeamFollowState(false, 2);

                }
                else
                {
                    if (meIsLeader)
                    {
                        TeamControl.Instance.CallOffFollow();
                    }
                    else
                    {
                        TeamControl.Instance.ExitFollow();
                    }
                }
            };

            btn_into = FindInChild<Button>("btn_into");
            btn_accept = FindInChild<Button>("btn_accept");

            // Chooses the enter action from the map's type and subtype. The hook-view flag is
            // cleared first so that the close that follows entering does not reopen the hook view.
            btn_into.onClick = (o) =>
            {
                m_isOpenHookView = false;
                SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(teamInfo.mapId);
                // Team copy: the map is recorded as the last team copy, then the leader enters and
                // any other member urges the leader instead.
                if (mapVo.type == 5 && mapVo.subtype == (int)Com.Game.Module.Map.EMAPKIND.EMAPKIND_TEAMCOPY)
                    {
                        Com.Game.Module.TeamCopy.TeamCopyMode.Instance.LastTeamCopyID = teamInfo.mapId;
                        if (meIsLeader)
                        {
                            TeamControl.Instance.IntoMap(teamInfo.mapId);
                        }
                        else
                        {
                            TeamControl.Instance.TeamUrge();
                        }
                    }
                    else if (mapVo.type == 5 && mapVo.subtype == (int)Com.Game.Module.Map.EMAPKIND.EMAPKIND_TEAMOFFICIAL)
                    {
                        // Official team map: the leader asks the dungeon control to enter, others
                        // urge.
                        if (TeamMode.Instance.IsLeader())
                        {
                            Com.Game.Module.TeamDungeon.TeamDungeonControl.Instance.RequestEnterMap(teamInfo.mapId);
                        }
                        else
                        {
                            TeamControl.Instance.TeamUrge();
                        }
                    }
                    else if (mapVo.type == 6 && mapVo.subtype == (int)Com.Game.Module.Map.EMAPKIND.EMAPKIND_LOVERS)
                    {
                        // count holds members who are neither the player nor the player's partner.
                        // Example: team [player, partner] gives count 0 and two ids, so a leader
                        // requests entry; [player, partner, X] gives count 1 and shows message
                        // 200.
                        MenberList = new List<ulong>();
                        int count = 0;
                        for (int i = 0; i < teamInfo.list.Count; i++)
                        {
                            MenberList.Add(teamInfo.list[i].id);
                            if (teamInfo.list[i].id == MeVo.instance.Id || teamInfo.list[i].id == MeVo.instance.loveId)
                            {

                            }
                            else
                            {
                                count++;
                            }

                        }

                        // A one-member team is refused before count is checked, even though its
                        // only member is the player.
                        if (MenberList.Count == 1)
                        {
                            MessageManager.Show(LanguageManager.GetWord("TeamInfoView_100"));
                            return;
                        }
                        else if (count >= 1)
                        {
                            MessageManager.Show(LanguageManager.GetWord("TeamInfoView_200"));
                            return;
                        }
                        else if (MenberList.Contains(MeVo.instance.loveId) && MenberList.Contains(MeVo.instance.Id))
                        {
                            // With both partners present, only the leader can enter; a member gets
                            // message 300.
                            if (TeamMode.Instance.IsLeader())
                            {
                                Com.Game.Module.TeamDungeon.TeamDungeonControl.Instance.RequestEnterMap(teamInfo.mapId);
                            }
                            else
                            {
                                MessageManager.Show(LanguageManager.GetWord("TeamInfoView_300"));
                            }
                        }
                    }
                    else
                    {
                        // Attack, mystery and myth maps; only the leader acts here, a member's
                        // click does nothing.
                        if (mapVo.type == 5 && (
                                mapVo.subtype == (int)Com.Game.Module.Map.EMAPKIND.EMAPKIND_ATTALY
                                || mapVo.subtype == (int)Com.Game.Module.Map.EMAPKIND.EMAPKIND_MYSTERY
                                || mapVo.subtype == (int)Com.Game.Module.Map.EMAPKIND.EMAPKIND_MYTH
                            ))
                        {
                            if (TeamMode.Instance.IsLeader())
                            {
                                SysMapVo mapVo1 = BaseDataMgr.instance.GetDataById<SysMapVo>(teamInfo.mapId);

                                // A solo leader must confirm first. On confirm the team target
                                // moves to this map (unless it already matches or the team is a
                                // mirror), entry is requested and every view is closed.
                                if (TeamMode.Instance.MyTeamInfo.list.Count <= 1)
                                {
                                    ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("TeamInfoView_400"), LanguageManager.GetWord("TeamInfoView_500"), () =>
                                    {
                                        if (TeamMode.Instance.MyTeamInfo.mapId != teamInfo.mapId && TeamMode.Instance.MyTeamInfo.isMirror == false)
                                        {
                                            TeamControl.Instance.ChangeMap(teamInfo.mapId, (ushort)mapVo1.lvl, (ushort)MeVo.instance.Level);
                                        }
                                        Com.Game.Module.TeamDungeon.TeamDungeonControl.Instance.RequestEnterMap(teamInfo.mapId);
                                        ViewManager.CloseAllView();
                                    }, string.Empty, null, string.Empty);
                                }
                                else if (CheckTeamOk(teamInfo.mapId))
                                {
                                    // With more members, CheckTeamOk must pass, then the same
                                    // target change, entry request and closing of all views run
                                    // without a confirm.
                                    if (TeamMode.Instance.MyTeamInfo.mapId != teamInfo.mapId && TeamMode.Instance.MyTeamInfo.isMirror == false)
                                    {
                                        TeamControl.Instance.ChangeMap(teamInfo.mapId, (ushort)mapVo1.lvl, (ushort)MeVo.instance.Level);
                                    }
                                    Com.Game.Module.TeamDungeon.TeamDungeonControl.Instance.RequestEnterMap(teamInfo.mapId);
                                    ViewManager.CloseAllView();
                                }
                            }
                        }
                        else
                        {
                            // Any other map is handled as a plain scene change to the team's map.
                            MapMode.Instance.changeScene(teamInfo.mapId);
                        }
                    }
            };

            btn_accept.onClick = OnAcceptTask;
            btn_join = FindInChild<Button>("btn_join");
            // Used when viewing someone else's team: applies to join the team shown.
            btn_join.onClick = (o) =>
            {
                TeamControl.Instance.ApplyTeam(teamInfo.teamId);
            };

            btn_change = FindInChild<Button>("btn_change");
            btn_change.onClick = (o) =>
            {
                TeamSetView.Instance.OpenView();
            };

            // Opens the invite view, except for mirror teams, which get message 600.
            btn_Inv = FindInChild<Button>("left/btn_Inv");
            btn_Inv.onClick = (o) =>
            {
                if (TeamMode.Instance.IsMirrorTeam())
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamInfoView_600"));
                    return;
                }
                TeamInviteView.Instance.OpenView();
            };

            btn_Inv2 = FindInChild<Button>("left/btn_Inv2");
            // Sends an invite through TeamControl with arguments 1 and 0; mirror teams are refused
            // with message 700.
            btn_Inv2.onClick = (o) =>
            {
                if (TeamMode.Instance.IsMirrorTeam())
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamInfoView_700"));
                    return;
                }
                TeamControl.Instance.Invite(1, 0);
            };

            btn_list = FindInChild<Button>("left/btn_list");
            btn_list.onClick = (o) =>
            {
                TeamAppliedListView.Instance.OpenView();
            };

            // The member social panel reuses this view's "social" child as its game object.
            TeamMemberSocialView.Instance.gameObject = FindChild("social");

            // 头像切换
            headerTips = FindChild("headerTips");
            // The change-leader popup starts hidden and opens only from a row's header button.
            headerTips.SetActive(false);
            btntipsclose = FindInChild<Button>("headerTips/btn_close");
            btntipsclose.onClick = (GameObject t) => { headerTips.SetActive(false); };

        }
        /// <summary>
        /// Checks every member of the player's own team against the required level of map MapId. It
        /// returns false with no team, and stops at the first member below the level, naming them.
        /// Example: map level 40, members at 45 and 38 gives the message for the 38 and false. An
        /// empty member list passes.
        /// </summary>
        public bool CheckTeamOk(uint MapId)
        {
            if (TeamMode.Instance.MyTeamInfo == null)
            {
                return false;
            }
            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(MapId);
            foreach (PCustomDataType.PTeamMember Member in TeamMode.Instance.MyTeamInfo.list)
            {
                if (Member.lvl < mapVo.lvl)
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("TeamInfoView_800"), Member.name));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Accepts the team-dungeon task. With more than one member it sends at once and closes;
        /// alone, the player must first confirm the alert (keyed "TEAM_DUNGEON_ONE_MEMBER").
        /// Nothing happens without a team.
        /// </summary>
        void OnAcceptTask(GameObject go)
        {
            if (teamInfo == null)
            {
                return;
            }
            if(teamInfo.list.Count > 1)
            {
                TeamDungeonControl.Instance.SendAcceptTask();
                CloseView();
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("TeamInfoView_900"), "TEAM_DUNGEON_ONE_MEMBER", () =>
                {
                    TeamDungeonControl.Instance.SendAcceptTask();
                    CloseView();
                }, string.Empty, null, string.Empty);
            }
           
        }
        /// <summary>
        /// Draws from the fields OpenView stored. If the other-copy view is open, CopyMode gets the
        /// hook-close monster-model update; HandleBeforeCloseView sends the matching show update.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateMyTeam(teamInfo);
            UpdateExp(expAdd);

            if (OtherCopyView.Instance.IsOpened)
            {
                CopyMode.Instance.DataUpdate(CopyMode.Instance.UPDATE_MONSTER_MODEL_IN_HOOK_CLOSE);
            }
        }

        /// <summary>
        /// Closes the social panel and sends TeamMode update 1222 before the view goes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            TeamMemberSocialView.Instance.CloseView();
            TeamMode.Instance.DataUpdate(1222);

            if (OtherCopyView.Instance.IsOpened)
            {
                CopyMode.Instance.DataUpdate(CopyMode.Instance.UPDATE_MONSTER_MODEL_IN_HOOK_SHOW);
            }

            // Honours the hook-view request from OpenView unless something cleared it while the
            // view was open.
            if (m_isOpenHookView)
            {
                TeamDungeonHookView.Instance.OpenView();
            }
        }

        /// <summary>
        /// Both handlers are added here and removed in CancelUpdateHandler; the two lists must stay
        /// matched.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            TeamMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            TeamMode.Instance.dataUpdated += DataUpdatedHeader;
        }

        public override void CancelUpdateHandler()
        {
            TeamMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            TeamMode.Instance.dataUpdated -= DataUpdatedHeader;
        }

        /// <summary>
        /// Only the player's own team follows TeamMode pushes. Code 4 carries the new team; code 6
        /// carries the bonus as a uint.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (isMyTeam == false)
            {
                return;
            }
            if (code == 4)
            {
                PCustomDataType.PTeam temp = (PCustomDataType.PTeam)param;
                // A null team means the player no longer has one: the hook flag is cleared so
                // closing does not open it, and the team list view opens instead.
                if (temp == null)
                {
                    m_isOpenHookView = false;
                    CloseView();
                    TeamView.Instance.OpenView();
                }
                else
                {
                    // The field is set before drawing because UpdateButton reads the field, not
                    // the argument.
                    teamInfo = temp;
                    UpdateMyTeam(temp);
                }
            }
            else if (code == 6)
            {
                UpdateExp((uint)param);
            }
        }

        /// <summary>
        /// Redraws from the last drawn team when TeamMode reports a header change, such as a new
        /// leader.
        /// </summary>
        void DataUpdatedHeader(object sender, int code)
        {
            if (sender == TeamMode.Instance && code == TeamMode.Instance.UPDATE_HEADERCHANGE)
            {
                UpdateMyTeam(team);
            }
        }
        #region 其他方法

        /// <summary>
        /// Shows the bonus as a percentage, e.g. 15 becomes "15%".
        /// </summary>
        void UpdateExp(uint exp)
        {
            labExp.text = exp + "%";
        }

        /// <summary>
        /// The parameter hides the field of the same name, but UpdateButton and the empty-slot rows
        /// read the field, so callers keep both pointing at the same team.
        /// </summary>
        void UpdateMyTeam(PCustomDataType.PTeam teamInfo)
        {
            team = teamInfo;
            listMember = teamInfo.list;
            List<TeampMap> mapList = TeamMode.Instance.GetTeampMapList();
            // Find returns null when no configured map matches, which UpdateButton treats as
            // hiding the match and enter buttons.
            tagMap = mapList.Find(l => l.mapId == teamInfo.mapId);

            // mapId 0 means the team has no target; the label gets the Color8 style and text 1000
            // instead of a map name.
            if (teamInfo.mapId == 0)
            {
                target.color = ColorConst.Color8_color;
                target.text = LanguageManager.GetWord("TeamInfoView_1000");
            }
            else
            {
                var map = BaseDataMgr.instance.GetDataById<SysMapVo>(teamInfo.mapId);
                target.color = ColorConst.Color9_color;
                target.text = map.name;
            }

            // Both bounds at 0 mean no level limit; otherwise both ends are shown in
            // reborn-and-level form.
            if (teamInfo.minLvl == 0 && teamInfo.maxLvl == 0)
            {
                lvl.color = ColorConst.Color9_color;
                lvl.text = LanguageManager.GetWord("TeamInfoView_1100");
            }
            else
            {
                lvl.color = ColorConst.Color9_color;
                lvl.text = string.Format(LanguageManager.GetWord("TeamInfoView_1200"), RoleRebornMode.Instance.GetRebornAndLv(teamInfo.minLvl), RoleRebornMode.Instance.GetRebornAndLv(teamInfo.maxLvl));
            }
                
           
            // The leader is recognised by pos 1, not by row order.
            meIsLeader = teamInfo.list.Find(m => m.pos == 1 && m.id == MeVo.instance.Id) != null;
            // The follow button reads as a call to follow for a leader and as following for a
            // member.
            btn_cf.label.text = meIsLeader ? LanguageManager.GetWord("TeamInfoView_1300") : LanguageManager.GetWord("TeamInfoView_1400");

            UpdateButton(meIsLeader);
            UpdateTeamList(teamInfo.list, meIsLeader);
        }

        void UpdateTeamMenberPos()
        {
        }

        /// <summary>
        /// Returns 1 when the member is on the current map but no player display for their id is
        /// found (the existing comment gives the reason), 2 when on the same map and displayed, and
        /// 3 when on another map.
        /// </summary>
        public byte CheckMyTeamMenberPos(PCustomDataType.PTeamMember Men)
        {
            if (Men.mapId == MapParser.Instance.MapId)
            {
                u3dxt.PlayerDisplay tempPlayer = AppMap.Instance.GetPlayer(Men.id.ToString());
                if (tempPlayer == null)
                {
                    return 1; // 有可能队伍信息刷新跑图有差异产生
                }
                else
                {
                    return 2; //同一场景
                }
            }
            else
            {
                return 3; //不在一个场景
            }
        }

        /// <summary>
        /// Match needs leader, a target map and a matchable tagMap; enter needs own team, a target
        /// map and an enterable tagMap; accept, change, applicant list and quick invite need the
        /// leader. Example: a member of their own team sees invite and, if allowed, enter, but no
        /// match or accept.
        /// </summary>
        void UpdateButton(bool meIsLeader)
        {
            SysMapVo mapvo = BaseDataMgr.instance.GetDataById<SysMapVo>(teamInfo.mapId);
            SysDailyActivityVo TaskVo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(281);
            btn_match.label.text = teamInfo.state == 1 ? LanguageManager.GetWord("TeamInfoView_1500") : LanguageManager.GetWord("TeamInfoView_1600");


            if (tagMap != null)
            {
                btn_match.SetActive(meIsLeader && teamInfo.mapId > 0 && tagMap.is_match);
                btn_into.SetActive(isMyTeam && teamInfo.mapId > 0 && tagMap.is_inter);
            }
            else
            {
                btn_match.SetActive(false);
                btn_into.SetActive(false);
            }

            // Daily activity 281 and mapvo are loaded but not used in the visibility rules below.
            btn_accept.SetActive(meIsLeader && TeamDungeonModel.Instance.IsCanAcceptTeamDungeonTask(teamInfo.mapId));
            btn_change.SetActive(meIsLeader);
            btn_list.SetActive(meIsLeader);
            btn_Inv2.SetActive(meIsLeader);

            btn_Inv.SetActive(isMyTeam);
            btn_join.SetActive(!isMyTeam);

            if (meIsLeader)
            {
                btn_into.label.text = LanguageManager.GetWord("TeamInfoView_1700");
            }
            else
            {
                btn_into.label.text = LanguageManager.GetWord("TeamInfoView_1800");
            }
            // Repositioning lets the left grid close the gaps left by hidden buttons.
            leftGrid.Reposition();
        }

        /// <summary>
        /// Opens the player's own team with the current bonus; with no team the team list view
        /// opens instead and the hook request is dropped.
        /// </summary>
        public void OpenView(bool isOpenHV = false)
        {
            m_isOpenHookView = isOpenHV;
            if (TeamMode.Instance.MyTeamInfo == null)
            {
                m_isOpenHookView = false;
                TeamView.Instance.OpenView();
                return;
            }
            OpenView(TeamMode.Instance.MyTeamInfo, TeamMode.Instance.ExpAddRate, true);

        }

        /// <summary>
        /// isMyTeam defaults to false, which is how another team is shown with only the join
        /// action.
        /// </summary>
        public void OpenView(PCustomDataType.PTeam info, uint exp, bool isMyTeam = false)
        {
            teamInfo = info;
            expAdd = exp;
            this.isMyTeam = isMyTeam;
            base.OpenView();
        }

        /// <summary>
        /// Walks up to the larger of member count and pool size. Example: 2 members and 4 rows fill
        /// rows 0–1 and show rows 2–3 as empty slots; 5 members and 4 rows clone a fifth row from
        /// the template.
        /// </summary>
        void UpdateTeamList(List<PCustomDataType.PTeamMember> list, bool meIsLeader)
        {
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    // Declared inside the loop so each row's click handlers capture their own
                    // member.
                    PCustomDataType.PTeamMember tsindex = list[i];

                    GameObject one = null;
                    if (i < teamListObj.Count)
                    {
                        one = teamListObj[i];
                    }
                    else
                    {
                        one = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(one);
                    }
                    NGUITools.FindInChild<UILabel>(one, "name").text = tsindex.name;
                    NGUITools.FindInChild<UILabel>(one, "lvl").text = "[5e4641]" + RoleRebornMode.Instance.GetRebornAndLv(tsindex.lvl) + LanguageManager.GetWord("TeamInfoView_1900");
                    NGUITools.FindInChild<UIWidgetContainer>(one, "item").onClick = (GameObject o) =>
                    {
                        if (tsindex.id != MeVo.instance.Id)
                        {
                            TeamMemberSocialView.Instance.OpenView(tsindex.id);

                        }

                    };

                    UISprite headtSpr = NGUITools.FindInChild<UISprite>(one, "item/head");
                    headtSpr.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    headtSpr.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(tsindex.job);

                    NGUITools.FindInChild<UILabel>(one, "job").text = PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)(tsindex.job));
                    NGUITools.FindInChild<UILabel>(one, "state").text = string.Empty;

                    // Location text is set only for other members; the player's own row keeps an
                    // empty state.
                    if (tsindex.id != MeVo.instance.Id)
                    {
                        byte needToUpdatePos = CheckMyTeamMenberPos(tsindex);
                        if (needToUpdatePos == 1)
                        {
                            NGUITools.FindInChild<UILabel>(one, "state").text = LanguageManager.GetWord("TeamInfoView_2000");
                        }
                        else if (needToUpdatePos == 2)
                        {
                            NGUITools.FindInChild<UILabel>(one, "state").text = LanguageManager.GetWord("TeamInfoView_2100");
                        }
                        else if (needToUpdatePos == 3)
                        {
                            NGUITools.FindInChild<UILabel>(one, "state").text = LanguageManager.GetWord("TeamInfoView_2200");
                        }
                    }
                  
                    // The leader marker goes on the first row, whatever the member's pos.
                    NGUITools.FindChild(one, "item/dz").SetActive(i == 0);

                    Button btn_header = NGUITools.FindInChild<Button>(one, "btn_header");
                    // The change-leader button appears only on row 0 of the player's own team, for
                    // the leader or that member, when there is someone to hand over to.
                    bool isShowChangeHeaderBtn = isMyTeam && (meIsLeader || tsindex.id == MeVo.instance.Id) && i == 0 && list.Count > 1;
                    btn_header.SetActive(isShowChangeHeaderBtn);
                    btn_header.onClick = OnShowHeadtipsClick;

                    Button btn_quit = NGUITools.FindInChild<Button>(one, "btn_quit");
                    // The player's row reads as quit, a leader sees kick on others; a member sees
                    // no text on others, whose button is hidden below anyway.
                    btn_quit.label.text = tsindex.id == MeVo.instance.Id ? LanguageManager.GetWord("TeamInfoView_2300") :
                        meIsLeader ? LanguageManager.GetWord("TeamInfoView_2400") : null;
                    btn_quit.SetActive(isMyTeam && (meIsLeader || tsindex.id == MeVo.instance.Id));
                    btn_quit.onClick = (o) =>
                    {
                        if (tsindex.id == MeVo.instance.Id)
                        {
                            TeamControl.Instance.QuitTeam();
                        }
                        else
                        {
                            TeamControl.Instance.KickOther(tsindex.id);
                        }
                    };

                    // A filled row hides the empty-slot overlay that spare rows show.
                    NGUITools.FindChild(one, "none").SetActive(false);
                }
                else
                {
                    NGUITools.FindChild(teamListObj[i], "none").SetActive(true);
                    // Empty slots show the matching marker while the team state is 1.
                    NGUITools.FindChild(teamListObj[i], "none/onMatch").SetActive(teamInfo.state == 1);
                }
            }
            teamListGrid.Reposition();

        }

        /// <summary>
        /// Fills the change-leader popup from listMember starting at index 1, so the first member
        /// is left out, and rows with no member are hidden. Each row is named with its member's id
        /// so the click handler can read it back.
        /// </summary>
        void OnShowHeadtipsClick(GameObject obj)
        {
            memberListObj[0].SetActive(false);

            for (int i = 1; i < memberListObj.Count ; i++)
            {
                
                if (i < listMember.Count)
                {
                    PCustomDataType.PTeamMember tsindex = listMember[i];
                    GameObject one = null;
                    if (i < memberListObj.Count)
                    {
                        one = memberListObj[i];
                    }
                    else
                    {
                        one = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        memberListObj.Add(one);

                    }
                    one.SetActive(true);
                    // The row name carries the member id that the header button's handler parses.
                    one.name = tsindex.id.ToString();

                    NGUITools.FindInChild<UILabel>(one, "name").text = tsindex.name;
                    NGUITools.FindInChild<UILabel>(one, "lvl").text = "[5e4641]" + RoleRebornMode.Instance.GetRebornAndLv(tsindex.lvl) + LanguageManager.GetWord("TeamInfoView_2600");
                    NGUITools.FindInChild<UIWidgetContainer>(one, "item").onClick = (GameObject o) =>
                    {
                        if (tsindex.id != MeVo.instance.Id)
                        {
                            TeamMemberSocialView.Instance.OpenView(tsindex.id);
                        }
                    };

                    UISprite headtSpr = NGUITools.FindInChild<UISprite>(one, "item/head");
                    headtSpr.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
                    headtSpr.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(tsindex.job);

                    Button btn_header = NGUITools.FindInChild<Button>(one, "btn_header");
                    btn_header.SetActive(isMyTeam && (meIsLeader || tsindex.id == MeVo.instance.Id));
                    btn_header.onClick = (GameObject o) =>
                    {
                        // Parses the id from the button's parent name, so btn_header must stay a
                        // direct child of the named row.
                        TeamControl.Instance.HeaderChange(ulong.Parse(o.transform.parent.name));

                        headerTips.SetActive(false);
                    };
                }
                else
                {
                    memberListObj[i].SetActive(false);
                }
            }
            
            // The popup is shown only after every row has been filled or hidden.
            headerTips.SetActive(true);
        }

        #endregion
    }
}
