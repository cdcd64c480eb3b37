/*
 * Drives the main-screen team panel: it shows the player's team members with a per-member
 * map/visibility state, the team experience bonus and a follow or recall button pair. Opening the
 * view renders the current team from TeamMode and starts a timer chain that refreshes member
 * states every 10 seconds, or retries every 15 seconds while there is no team. TeamMode change
 * events re-render the team, the bonus or the buttons. Clicks on the follow buttons go to the
 * mirror-team follow state, the leader's call commands or the member's follow commands, depending
 * on team type and leadership.
 */
using com.game.module.main;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.display.character;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.main
{
    internal class MainTeam : BaseView<MainTeam>
    {
        /// <summary>
        /// Row objects cached in the order they sit under the "members" table; the first row
        /// doubles as the template for any extra rows that are cloned later.
        /// </summary>
        private List<UnityEngine.GameObject> teamListObj = new List<GameObject>();
        private UITable table;
        private GameObject none;
        private UILabel labExp;
        private Button btn_cf;
        private Button btn_rmcf;
        private UILabel labCf;
        private bool meIsLeader;
        /// <summary>
        /// Generation counter for the refresh timers: each pending timer captures the value at
        /// scheduling and only continues the chain if it still matches, so bumping it stops all
        /// earlier chains.
        /// </summary>
        private int autoCheckSerial;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            table = FindInChild<UITable>("members");
            none = FindChild("none");
            labExp = FindInChild<UILabel>("expAdd");
            // Clicking the panel background opens the full team view.
            this.FindInChild<UIWidgetContainer>("bg").onClick = delegate (GameObject o)
            {
                Singleton<TeamView>.Instance.OpenView(0u, false);
            };
            btn_cf = FindInChild<Button>("btn_cf");
            btn_cf.onClick = OnCf;
            btn_rmcf = FindInChild<Button>("btn_rmcf");
            btn_rmcf.onClick = OnRmcf;
            labCf = FindInChild<UILabel>("btn_cf/label");
            // At least one row must exist under "members", because UpdateTeamList clones
            // teamListObj[0] when the team outgrows the cached rows.
            foreach (Transform item in table.transform)
            {
                teamListObj.Add(item.gameObject);
            }
        }

        /// <summary>
        /// In a mirror team this turns follow off through TeamMode; otherwise the leader recalls
        /// the follow and a member stops following.
        /// </summary>
        private void OnRmcf(UnityEngine.GameObject go)
        {
            if (Singleton<TeamMode>.Instance.IsMirrorTeam())
            {
                Singleton<TeamMode>.Instance.UpdateTeamFollowState(false, (byte)eTeamStateReason.eTeamStateReason_UIJoystick);
            }
            else if (meIsLeader)
            {
                Singleton<TeamControl>.Instance.CallOffFollow();
            }
            else
            {
                Singleton<TeamControl>.Instance.ExitFollow();
            }
        }

        /// <summary>
        /// A mirror team first moves the player toward the team dungeon NPC and then sets follow
        /// on; otherwise the leader calls members to follow and a member follows the leader.
        /// </summary>
        private void OnCf(UnityEngine.GameObject go)
        {
            if (Singleton<TeamMode>.Instance.IsMirrorTeam())
            {
                TaskUtil.MoveToTeamDungeonNpc(false);
                Singleton<TeamMode>.Instance.UpdateTeamFollowState(true, (byte)eTeamStateReason.eTeamStateReason_UIJoystick);
            }
            else if (meIsLeader)
            {
                Singleton<TeamControl>.Instance.CallFollow(true);
            }
            else
            {
                Singleton<TeamControl>.Instance.FollowLeader();
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateMyTeam(Singleton<TeamMode>.Instance.MyTeamInfo);
            UpdateExp(Singleton<TeamMode>.Instance.ExpAddRate);
            // Render first, then bump the serial so any chain left from an earlier open stops
            // before a new one starts. Example: a timer scheduled with serial 1 finds 2 after a
            // reopen and does nothing.
            autoCheckSerial++;
            AutoCheckTeamMemberInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            // Unsubscribing also bumps the serial, so a pending timer that fires after close ends
            // its chain.
            autoCheckSerial++;
        }

        /// <summary>
        /// The event codes carry different payloads: 4 brings a PTeam, 6 a uint bonus rate, and 8
        /// only asks to recompute the button visibility.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 4)
            {
                PTeam param2 = (PTeam)param;
                UpdateMyTeam(param2);
            }
            else if (code == 6)
            {
                UpdateExp((uint)param);
            }
            else if (code == 8)
            {
                // The leader sees both buttons; a member sees follow only while not following and
                // recall only while following; with no team both are hidden.
                btn_cf.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null && (meIsLeader || !MeVo.instance.CheckTeamFollowState()));
                btn_rmcf.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null && (meIsLeader || MeVo.instance.CheckTeamFollowState()));
            }
        }

        void AutoCheckTeamMemberInfo()
        {
            int serial = autoCheckSerial;
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                // The chain is only rescheduled on these branches: a mirror team, or a team with
                // an empty list, stops refreshing until the view is opened again.
                if (Singleton<TeamMode>.Instance.MyTeamInfo.list.Count >= 1 && !Singleton<TeamMode>.Instance.IsMirrorTeam())
                {
                    UpdateListObj(Singleton<TeamMode>.Instance.MyTeamInfo.list);
                    vp_Timer.In(10.0f, delegate ()
                    {
                        if (serial == autoCheckSerial) AutoCheckTeamMemberInfo();
                    });
                }                
            }
            else
            {
                vp_Timer.In(15.0f, delegate ()
                {
                    if (serial == autoCheckSerial) AutoCheckTeamMemberInfo();
                });
            }
        }
        /*
            根据所在地图，检查队友状态
        */
        public void UpdateListObj(List<PTeamMember> list)
        {
            // Teams of a single member are skipped, so only teams of two or more get their state
            // labels refreshed.
            if (list.Count > 1)
            {
                for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
                {
                    if (i < list.Count)
                    {
                        PTeamMember men = list[i];
                        GameObject memberObj = null;
                        if (i < teamListObj.Count)
                        {
                            memberObj = teamListObj[i];
                        }

                        if (Singleton<TeamMode>.Instance.IsMirrorTeam())
                        {//镜像队伍没有状态显示
                            // With a member index past the cached rows, memberObj is still null here.
                            // Rows are only created in UpdateTeamList, so that must have run for
                            // at least this many members first.
                            memberObj.FindInChild<UILabel>("state").text = "";
                        }
                        else if (men.id != MeVo.instance.Id)
                        {
                            // States 1, 2 and 3 map to the MainTeam_100/200/300 texts; any other
                            // value leaves the label as it was, and the player's own row is never
                            // touched.
                            byte pos = CheckMyTeamMenberPos(men);
                            if (pos == 1)
                            {
                                memberObj.FindInChild<UILabel>("state").text = LanguageManager.GetWord("MainTeam_100");
                            }
                            else if (pos == 2)
                            {
                                memberObj.FindInChild<UILabel>("state").text = LanguageManager.GetWord("MainTeam_200");
                            }
                            else if (pos == 3)
                            {
                                memberObj.FindInChild<UILabel>("state").text = LanguageManager.GetWord("MainTeam_300");
                            }
                        }
                    }

                }
            }
        }

        void UpdateExp(uint exp)
        {
            // The rate is shown as a whole-number percent, for example 20 becomes "20%".
            labExp.text = exp + "%";
        }

        public void UpdateMyTeam(PTeam info)
        {
            // With no team only the "none" placeholder stays visible and the rest of the method is
            // skipped.
            none.SetActive(info == null);
            table.SetActive(info != null);
            labExp.SetActive(info != null);
            btn_cf.SetActive(info != null);
            btn_rmcf.SetActive(info != null);
            if (info == null)
            {
                return;
            }
            // Leadership is read from the member list: the player is leader when their own entry
            // has pos 1. This pos field is separate from the 1–3 state that CheckMyTeamMenberPos
            // returns.
            meIsLeader = info.list.Find(m => m.pos == 1 && m.id == MeVo.instance.Id) != null;
            UpdateTeamList(info.list, meIsLeader);
            // These two calls override the plain show from above, using the same visibility rule
            // as event code 8.
            btn_cf.SetActive(meIsLeader || !MeVo.instance.CheckTeamFollowState());
            btn_rmcf.SetActive(meIsLeader || MeVo.instance.CheckTeamFollowState());
            // The follow button label switches between the leader text and the member text.
            labCf.text = meIsLeader ? LanguageManager.GetWord("MainTeam_400") : LanguageManager.GetWord("MainTeam_500");
        }

        /// <summary>
        /// Fills one row per member, growing or hiding rows as needed. Example: 3 members and 5
        /// cached rows fill rows 0–2 and hide rows 3–4; 6 members and 5 rows clone a sixth row from
        /// row 0.
        /// </summary>
        void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
        {
            bool isMirrorTeam = Singleton<TeamMode>.Instance.IsMirrorTeam();
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    PTeamMember men = list[i];
                    GameObject memberObj = null;
                    if (i < teamListObj.Count)
                    {
                        memberObj = teamListObj[i];
                    }
                    else
                    {
                        // A clone of row 0 is attached under the table and cached, so later
                        // refreshes reuse it instead of cloning again.
                        memberObj = table.gameObject.AddChild(teamListObj[0]);
                        teamListObj.Add(memberObj);
                    }
                    memberObj.SetActive(true);
                    memberObj.FindInChild<UILabel>("name").text = men.name;
                    memberObj.FindInChild<UILabel>("lvl").text = "Lv." + men.lvl;
                    // The state is cleared first so the player's own row and mirror-team rows stay
                    // blank when a row is reused.
                    memberObj.FindInChild<UILabel>("state").text = "";
                    if (isMirrorTeam)
                    {
                        memberObj.FindInChild<UILabel>("state").text = "";
                    }
                    else if (men.id != MeVo.instance.Id)
                    {
                        byte pos = CheckMyTeamMenberPos(men);
                        if (pos == 1)
                        {
                            // Here the states use the MainTeam_600/700/800 texts, which differ
                            // from the ones UpdateListObj uses for the same states.
                            memberObj.FindInChild<UILabel>("state").text = LanguageManager.GetWord("MainTeam_600");
                        }
                        else if (pos == 2)
                        {
                            memberObj.FindInChild<UILabel>("state").text = LanguageManager.GetWord("MainTeam_700");
                        }
                        else if (pos == 3)
                        {
                            memberObj.FindInChild<UILabel>("state").text = LanguageManager.GetWord("MainTeam_800");
                        }
                    }
                }
                else
                {
                    // Rows past the member count stay cached but hidden.
                    teamListObj[i].SetActive(false);
                }
            }
            // The table is laid out again because rows may have been shown, hidden or added.
            table.Reposition();
        }

        /// <summary>
        /// 判断自己的队友关系，1是同地图看不见，2是同地图可看见，3是不同地图
        /// </summary>
        public byte CheckMyTeamMenberPos(PTeamMember Men)
        {
            // The member's map is compared with the current map from MapParser; a different map
            // gives 3 without looking up the player.
            if (Men.mapId == MapParser.Instance.MapId)
            {
                // On the same map, a member with no display object found by their id string counts
                // as not visible (1), and one that has a display object counts as visible (2).
                PlayerDisplay playerDis = com.game.AppMap.Instance.GetPlayer(Men.id.ToString());
                if (playerDis == null)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                return 3;
            }
        }
    }
}
