/*
 * Client-side team feature controller that turns server team messages into updates on the TeamMode
 * singleton and turns UI actions into outgoing requests. Each incoming handler decodes its message
 * from the packet stream, shows an error and usually stops when the code is non-zero, and
 * otherwise forwards the data or shows a notice. Request methods build packets with Module_50
 * (IntoMap uses Module_49) and send them over AppNet.gameNet. Several requests open WaitingView
 * and the matching replies close it. Fields such as curRunVo, followTask, isOperateCallFollow and
 * LoveMapId carry state from one request or message to a later handler.
 */
using Proto;
using PCustomDataType;
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.autoroad;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using com.game.module.fight;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.elrinia.bases.controller;
using com.elrinia.bases.debug;
using com.elrinia.bases.display.controler;
using com.elrinia.bases.display.character;
using UnityEngine;

namespace com.game.module.Team
{
    /// <summary>
    /// Singleton-style controller with no fields set in its constructor; all state below starts at
    /// its default and is filled in by requests and replies.
    /// </summary>
    class TeamControl : BaseControl<TeamControl>
    {
        public TeamControl()
        {
        }

        /// <summary>
        /// Maps command ids 12801 to 12831 onto handlers by subtracting 12800, so 12831 goes to
        /// Fun_50_31. Handlers are registered on AppNet.main, while every request method sends
        /// through AppNet.gameNet.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(12801, Fun_50_1);
            AppNet.main.addCMD(12802, Fun_50_2);
            AppNet.main.addCMD(12803, Fun_50_3);
            AppNet.main.addCMD(12804, Fun_50_4);
            AppNet.main.addCMD(12805, Fun_50_5);
            AppNet.main.addCMD(12806, Fun_50_6);
            AppNet.main.addCMD(12807, Fun_50_7);
            AppNet.main.addCMD(12808, Fun_50_8);
            AppNet.main.addCMD(12809, Fun_50_9);
            AppNet.main.addCMD(12810, Fun_50_10);
            AppNet.main.addCMD(12811, Fun_50_11);
            AppNet.main.addCMD(12812, Fun_50_12);
            AppNet.main.addCMD(12813, Fun_50_13);
            AppNet.main.addCMD(12814, Fun_50_14);
            AppNet.main.addCMD(12815, Fun_50_15);
            AppNet.main.addCMD(12816, Fun_50_16);
            AppNet.main.addCMD(12817, Fun_50_17);
            AppNet.main.addCMD(12818, Fun_50_18);
            AppNet.main.addCMD(12819, Fun_50_19);
            AppNet.main.addCMD(12820, Fun_50_20);
            AppNet.main.addCMD(12821, Fun_50_21);
            AppNet.main.addCMD(12822, Fun_50_22);
            AppNet.main.addCMD(12823, Fun_50_23);
            AppNet.main.addCMD(12824, Fun_50_24);
            AppNet.main.addCMD(12825, Fun_50_25);
            AppNet.main.addCMD(12826, Fun_50_26);
            AppNet.main.addCMD(12827, Fun_50_27);
            AppNet.main.addCMD(12828, Fun_50_28);
            AppNet.main.addCMD(12829, Fun_50_29);
            AppNet.main.addCMD(12830, Fun_50_30);
            AppNet.main.addCMD(12831, Fun_50_31);
        }

        /// <summary>
        /// Stores the list before raising UPDATE_TEAMPOS, so any listener that reads MyTeamPosList
        /// during the update sees the same list it was passed.
        /// </summary>
        private void Fun_50_31(INetData data)
        {
            TeamMemberPosMsg_50_31 msg = new TeamMemberPosMsg_50_31();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.MyTeamPosList = msg.list;
            Singleton<TeamMode>.Instance.DataUpdateWithParam(Singleton<TeamMode>.Instance.UPDATE_TEAMPOS, msg.list);
        }

        /// <summary>
        /// Unlike most handlers here, this one does not return on a non-zero code: ChangeHeader
        /// receives the message whether or not the error was shown.
        /// </summary>
        private void Fun_50_30(INetData data)
        {
            TeamAppointMsg_50_30 msg = new TeamAppointMsg_50_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<TeamMode>.Instance.ChangeHeader(msg);
        }

        /// <summary>
        /// Passes the state value to TeamMode unchanged.
        /// </summary>
        private void Fun_50_29(INetData data)
        {
            TeamUpdateStateMsg_50_29 msg = new TeamUpdateStateMsg_50_29();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.TeamUpdateState(msg.state);
        }

        /// <summary>
        /// Last follow target received in a 50_28 message. It stays null until the first one
        /// arrives, which lets ContinueFollow tell whether there is anything to resume.
        /// </summary>
        private RunPathVo curRunVo;

        /// <summary>
        /// Stops any running follow coroutine before starting a new one, so a newer target replaces
        /// an older one instead of two coroutines moving the character. The coroutine gets
        /// curRunVo.Clone() while curRunVo itself is kept for ContinueFollow.
        /// </summary>
        private void Fun_50_28(INetData data)
        {
            TeamFollowPosMsg_50_28 msg = new TeamFollowPosMsg_50_28();
            msg.read(data.GetMemoryStream());

            Singleton<MainBottomView>.Instance.ShowAutoRole(msg.mapId, msg.x, msg.y, false, true);
            curRunVo = new RunPathVo(msg.mapId, msg.x, msg.y, string.Empty, string.Empty, 1);
            StopFollowTask();
            followTask = CoroutineManager.StartCoroutine(FollowToPoint(curRunVo.Clone()), true);
        }

        /// <summary>
        /// Restarts movement toward the last received target. With no target yet, it only stops a
        /// running coroutine, if any.
        /// </summary>
        public void ContinueFollow()
        {
            StopFollowTask();
            if (curRunVo != null)
            {
                followTask = CoroutineManager.StartCoroutine(FollowToPoint(curRunVo.Clone()), true);
            }
        }

        /// <summary>
        /// follow task
        /// </summary>
        private CoroutineTask followTask;

        /// <summary>
        /// Clears the field after stopping, so a second call, or a call when nothing was started,
        /// does nothing.
        /// </summary>
        private void StopFollowTask()
        {
            if (followTask != null)
            {
                CoroutineManager.StopCoroutine(followTask);
                followTask = null;
            }
        }

        /// <summary>
        /// Polls until the local character can move, then hands the target to AutoRoad and ends. A
        /// null controller, AI controller or action controller anywhere in the chain counts as "not
        /// ready yet" and leads to another wait. If it gives up, the character is not moved and no
        /// message is shown.
        /// </summary>
        private IEnumerator FollowToPoint(RunPathVo vo)
        {
            TaskUtil.StopGuaJi(0);
            int count = 0;
            while (true)
            {
                BaseControler bc = AppMap.Instance.me.Controller;
                if (bc != null)
                {
                    AiControllerBase ac = bc.AiController;
                    if (ac != null)
                    {
                        ActionControler acCtrl = ac.MeController;
                        if (acCtrl != null)
                        {
                            if (acCtrl.isCanMove())
                            {
                                AutoRoad.intance.moveTo(vo);
                                yield break;
                            }
                        }
                    }
                }
                // The check comes before the increment. Attempts run with count 0 through 15,
                // which is 16 checks and 15 waits of 0.30 seconds, about 4.5 seconds, before the
                // loop breaks.
                if (count >= 15)
                {
                    break;
                }
                count++;
                yield return new WaitForSeconds(0.30f);
            }
        }

        /// <summary>
        /// Success needs no client action here; only a failure code is reported.
        /// </summary>
        private void Fun_50_27(INetData data)
        {
            TeamExitFollowMsg_50_27 msg = new TeamExitFollowMsg_50_27();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// As with exiting follow, a successful reply changes nothing locally; only errors are
        /// shown.
        /// </summary>
        private void Fun_50_26(INetData data)
        {
            TeamFollowLeaderMsg_50_26 msg = new TeamFollowLeaderMsg_50_26();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// On success, shows a fixed notice instead of changing TeamMode.
        /// </summary>
        private void Fun_50_25(INetData data)
        {
            TeamCallOffFollowMsg_50_25 msg = new TeamCallOffFollowMsg_50_25();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("TeamControl_100"));
        }

        /// <summary>
        /// Set by CallFollow and read when the 50_24 reply arrives. It is not reset afterwards, so
        /// its value holds until the next CallFollow call.
        /// </summary>
        public bool isOperateCallFollow = false;

        /// <summary>
        /// Name notices appear only when the call was made with operate true. Each returned name
        /// gets its own notice. An empty list shows one separate notice, so the user always hears
        /// back after a successful operated call.
        /// </summary>
        private void Fun_50_24(INetData data)
        {
            TeamCallFollowMsg_50_24 msg = new TeamCallFollowMsg_50_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            if (Singleton<TeamControl>.Instance.isOperateCallFollow)
            {
                foreach (var name in msg.nameList)
                {
                    MessageManager.Show(name + LanguageManager.GetWord("TeamControl_200"));
                }
                if (msg.nameList.Count == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamControl_300"));
                }
            }
        }

        /// <summary>
        /// The server state is turned into a bool, with any non-zero value meaning true, before it
        /// reaches TeamMode.
        /// </summary>
        private void Fun_50_23(INetData data)
        {
            TeamFollowStateMsg_50_23 msg = new TeamFollowStateMsg_50_23();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.UpdateTeamFollowState(msg.state != 0, msg.actor, true);
        }

        /// <summary>
        /// Shows who declined; the same id 50_22 is also used outgoing by TeamRejectInvite.
        /// </summary>
        private void Fun_50_22(INetData data)
        {
            TeamRejectInviteMsg_50_22 msg = new TeamRejectInviteMsg_50_22();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(msg.name + LanguageManager.GetWord("TeamControl_400"));
        }

        /// <summary>
        /// A successful reply with an empty name shows nothing; a notice appears only when a name
        /// is present.
        /// </summary>
        private void Fun_50_21(INetData data)
        {
            TeamUrgeMsg_50_21 msg = new TeamUrgeMsg_50_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            if (!string.IsNullOrEmpty(msg.name))
            {
                MessageManager.Show(msg.name + LanguageManager.GetWord("TeamControl_500"));
            }
        }

        /// <summary>
        /// Forwards the new-apply value without a code check.
        /// </summary>
        private void Fun_50_20(INetData data)
        {
            TeamNewApplyMsg_50_20 msg = new TeamNewApplyMsg_50_20();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.OnNewApply(msg.newApply);
        }

        /// <summary>
        /// Notice built from the leader's name followed by a localized text.
        /// </summary>
        private void Fun_50_19(INetData data)
        {
            TeamRejectJoinMsg_50_19 msg = new TeamRejectJoinMsg_50_19();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(msg.leaderName + LanguageManager.GetWord("TeamControl_600"));
        }

        /// <summary>
        /// Passes the whole message so TeamMode can read every member field from it.
        /// </summary>
        private void Fun_50_18(INetData data)
        {
            TeamMemberUpdateMsg_50_18 msg = new TeamMemberUpdateMsg_50_18();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.UpdateMember(msg);
        }

        /// <summary>
        /// Forwards the single value without a code check.
        /// </summary>
        private void Fun_50_17(INetData data)
        {
            TeamExpAddRateMsg_50_17 msg = new TeamExpAddRateMsg_50_17();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.UpdateExpAddRate(msg.value);
        }

        /// <summary>
        /// WaitingView is closed before parsing, so it closes on error replies as well as on
        /// success.
        /// </summary>
        private void Fun_50_16(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TeamViewInfoMsg_50_16 msg = new TeamViewInfoMsg_50_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TeamMode>.Instance.OnViewTeamInfo(msg);
        }

        /// <summary>
        /// GetTeamList opens no WaitingView, so this handler does not close one.
        /// </summary>
        private void Fun_50_15(INetData data)
        {
            TeamViewListMsg_50_15 msg = new TeamViewListMsg_50_15();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.OnTeamList(msg);
        }

        /// <summary>
        /// One reply id serves both GetAvailInviteGuild (argument 1) and GetAvailInviteNear
        /// (argument 2). The list goes to UpdateCanInviteOther in both cases, without a code check.
        /// </summary>
        private void Fun_50_14(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TeamAvailInviteOtherMsg_50_14 msg = new TeamAvailInviteOtherMsg_50_14();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.UpdateCanInviteOther(msg.list);
        }

        /// <summary>
        /// Reply to GetAvailInviteFriend; closes its WaitingView and passes the returned id list
        /// on.
        /// </summary>
        private void Fun_50_13(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TeamAvailInviteRelaMsg_50_13 msg = new TeamAvailInviteRelaMsg_50_13();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.UpdateCanInviteFriend(msg.idList);
        }

        /// <summary>
        /// On success, TeamMode gets the auto-join flag echoed by the server.
        /// </summary>
        private void Fun_50_12(INetData data)
        {
            TeamAutoJoinMsg_50_12 msg = new TeamAutoJoinMsg_50_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TeamMode>.Instance.OnAutoJoin(msg.autoJoin);
        }

        /// <summary>
        /// The whole message is passed on so TeamMode can read the new map and level range.
        /// </summary>
        private void Fun_50_11(INetData data)
        {
            TeamChangeMapMsg_50_11 msg = new TeamChangeMapMsg_50_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TeamMode>.Instance.OnChangeMap(msg);
        }

        /// <summary>
        /// No local change on success; only errors are shown.
        /// </summary>
        private void Fun_50_10(INetData data)
        {
            TeamKickOtherMsg_50_10 msg = new TeamKickOtherMsg_50_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// Reply to GetApplyList. The view closes first, so a failure code does not leave it open.
        /// </summary>
        private void Fun_50_9(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TeamApplyListMsg_50_9 msg = new TeamApplyListMsg_50_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TeamMode>.Instance.OnApplyList(msg.list);
        }

        /// <summary>
        /// On success, clears the list by handing OnApplyList a new empty list instead of data from
        /// the reply.
        /// </summary>
        private void Fun_50_8(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            TeamClearApplyMsg_50_8 msg = new TeamClearApplyMsg_50_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TeamMode>.Instance.OnApplyList(new List<PTeamApply>());
        }

        /// <summary>
        /// TeamMode is told which role's application was answered.
        /// </summary>
        private void Fun_50_7(INetData data)
        {
            TeamAnswerApplyMsg_50_7 msg = new TeamAnswerApplyMsg_50_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TeamMode>.Instance.OnAnswerApply(msg.roleId);
        }

        /// <summary>
        /// A successful application produces no local change or notice here.
        /// </summary>
        private void Fun_50_6(INetData data)
        {
            TeamApplyMsg_50_6 msg = new TeamApplyMsg_50_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// Only failures are reported for agreeing to an invite.
        /// </summary>
        private void Fun_50_5(INetData data)
        {
            TeamAgreeInviteMsg_50_5 msg = new TeamAgreeInviteMsg_50_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// On success, the message goes to TeamMode.OnInvite.
        /// </summary>
        private void Fun_50_4(INetData data)
        {
            TeamInviteMsg_50_4 msg = new TeamInviteMsg_50_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<TeamMode>.Instance.OnInvite(msg);
        }

        /// <summary>
        /// Always forwards the reason, with no code check, so TeamMode handles both voluntary and
        /// forced leaving.
        /// </summary>
        private void Fun_50_3(INetData data)
        {
            TeamQuitMsg_50_3 msg = new TeamQuitMsg_50_3();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.OnQuit(msg.reason);
        }

        /// <summary>
        /// Replaces TeamMode's view of the player's own team with the received info.
        /// </summary>
        private void Fun_50_2(INetData data)
        {
            TeamInfoMsg_50_2 msg = new TeamInfoMsg_50_2();
            msg.read(data.GetMemoryStream());
            Singleton<TeamMode>.Instance.UpdateMyTeam(msg.info);
        }

        /// <summary>
        /// Map id saved by InviteMyLover and compared in the create-team reply; 0 means no pending
        /// invite.
        /// </summary>
        uint LoveMapId = 0;

        /// <summary>
        /// After a successful create, up to two automatic invites may be sent on channel 4. The
        /// first uses ChatMode's stored id when isCreateAndInvite is set. The second goes to the
        /// partner when OtherCopyView is open and the created map matches LoveMapId. Each trigger
        /// is reset before its invite, so a later create reply does not repeat it. If OtherCopyView
        /// is closed, LoveMapId is left as it was.
        /// </summary>
        private void Fun_50_1(INetData data)
        {
            TeamCreateMsg_50_1 msg = new TeamCreateMsg_50_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Clearing the flag first makes this a one-shot invite per created team.
            if (Singleton<TeamMode>.Instance.isCreateAndInvite)
            {
                Singleton<TeamMode>.Instance.isCreateAndInvite = false;
                Invite(4, Singleton<Com.Game.Module.Chat.ChatMode>.Instance.createAndInviteId);
            }
            if (Singleton<OtherCopyView>.Instance.IsOpened)
            {
                if (msg.mapId == LoveMapId)
                {
                    LoveMapId = 0;
                    Invite(4, MeVo.instance.loveId);
                }

                // Opened only when OtherCopyView is open, after any partner invite has been sent.
                Singleton<TeamInfoView>.Instance.OpenView(false);
            }
            Singleton<TeamMode>.Instance.DataUpdate(1222);
        }

        /// <summary>
        /// Reply arrives as 50_31 and updates MyTeamPosList.
        /// </summary>
        public void GetTeamPos()
        {
            var data = Module_50.write_50_31();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Requests the team list for one map; the answer goes to OnTeamList.
        /// </summary>
        public void GetTeamList(uint mapId)
        {
            var data = Module_50.write_50_15(mapId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The 50_6 reply only reports errors.
        /// </summary>
        public void ApplyTeam(uint teamId)
        {
            var data = Module_50.write_50_6(teamId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Reply is handled by Fun_50_1.
        /// </summary>
        public void CreateTeam(uint mapId)
        {
            var data = Module_50.write_50_1(mapId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Looks up the daily dungeon entry with id 206 and returns quietly if it is missing. Its
        /// first map id must exist. That id is stored in LoveMapId before the create request is
        /// sent, so the create reply can recognize this team and invite the partner.
        /// </summary>
        public void InviteMyLover()
        {
            var daily = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(206);
            if (daily == null)
            {
                return;
            }
            LoveMapId = daily.map_id[0];

            CreateTeam(daily.map_id[0]);
        }

        /// <summary>
        /// The 50_3 reply passes a reason to TeamMode.OnQuit.
        /// </summary>
        public void QuitTeam()
        {
            var data = Module_50.write_50_3();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Both the team id and its map id are sent.
        /// </summary>
        public void AgreeInvite(uint teamId, uint mapId)
        {
            var data = Module_50.write_50_5(teamId, mapId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Tells the server the invite from this team and role was declined.
        /// </summary>
        public void TeamRejectInvite(uint teamId, ulong roleId)
        {
            var data = Module_50.write_50_22(teamId, roleId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// A successful kick produces no local change in the reply handler.
        /// </summary>
        public void KickOther(ulong roleId)
        {
            var data = Module_50.write_50_10(roleId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The 50_7 reply passes the role id on to OnAnswerApply.
        /// </summary>
        public void AnswerApply(ulong roleId, bool agree)
        {
            var data = Module_50.write_50_7(roleId, agree);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Opens WaitingView; Fun_50_13 closes it.
        /// </summary>
        public void GetAvailInviteFriend()
        {
            Singleton<WaitingView>.Instance.OpenView();
            var data = Module_50.write_50_13();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Argument 1 selects this list; the shared reply is handled by Fun_50_14.
        /// </summary>
        public void GetAvailInviteGuild()
        {
            Singleton<WaitingView>.Instance.OpenView();
            var data = Module_50.write_50_14(1);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Argument 2 selects this list; the same reply handler is used as for the guild list.
        /// </summary>
        public void GetAvailInviteNear()
        {
            Singleton<WaitingView>.Instance.OpenView();
            var data = Module_50.write_50_14(2);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The 50_9 reply closes the WaitingView opened here.
        /// </summary>
        public void GetApplyList()
        {
            Singleton<WaitingView>.Instance.OpenView();
            var data = Module_50.write_50_9();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The 50_8 reply closes the view and empties the list on success.
        /// </summary>
        public void ClearApplyList()
        {
            Singleton<WaitingView>.Instance.OpenView();
            var data = Module_50.write_50_8();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Channel 1 shows one notice and every other channel shows a second one; the request is
        /// sent either way. Invites from Fun_50_1 use channel 4, so they show the second notice.
        /// </summary>
        public void Invite(byte channel, UInt64 roleId)
        {
            if (channel == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1000"));
            }
            else 
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1100"));
            }
            
            var data = Module_50.write_50_4(channel, roleId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Sends the map together with the level bounds; the result is handled by Fun_50_11.
        /// </summary>
        public void ChangeMap(UInt32 mapId, UInt16 minLvl, UInt16 maxLvl)
        {
            var data = Module_50.write_50_11(mapId, minLvl, maxLvl);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Opens WaitingView; Fun_50_16 closes it on any reply.
        /// </summary>
        public void ViewTeamInfo(UInt32 teamId)
        {
            Singleton<WaitingView>.Instance.OpenView();
            var data = Module_50.write_50_16(teamId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The 50_21 reply shows a notice when it names someone.
        /// </summary>
        public void TeamUrge()
        {
            var data = Module_50.write_50_21();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The server echoes the flag back in 50_12.
        /// </summary>
        public void SetAutoJoin(bool autoJoin)
        {
            var data = Module_50.write_50_12(autoJoin);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The only request here built with Module_49; no reply for it is registered in this
        /// controller.
        /// </summary>
        public void IntoMap(uint mapId)
        {
            var data = Module_49.write_49_22(mapId);
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// Records whether reply notices should be shown before sending, so the flag is already set
        /// when the 50_24 reply is handled.
        /// </summary>
        public void CallFollow(bool operate = true)
        {
            isOperateCallFollow = operate;
            var data = Module_50.write_50_24();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// A successful 50_25 reply shows a fixed notice.
        /// </summary>
        public void CallOffFollow()
        {
            var data = Module_50.write_50_25();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The 50_26 reply only reports errors.
        /// </summary>
        public void FollowLeader()
        {
            var data = Module_50.write_50_26();
            AppNet.gameNet.send(data);
        }

        /// <summary>
        /// The 50_27 reply only reports errors.
        /// </summary>
        public void ExitFollow()
        {
            var data = Module_50.write_50_27();
            AppNet.gameNet.send(data);
        }

        public void HeaderChange(ulong roleid)
        {
            // Sends the chosen role id; Fun_50_30 passes the reply to ChangeHeader.
            var data = Module_50.write_50_30(roleid);
            AppNet.gameNet.send(data);
        }
    }
}
