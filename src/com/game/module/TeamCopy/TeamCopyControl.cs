/*
 * Routes server replies for team dungeons to handlers. NetListener binds each numeric command id
 * to a private method. Each handler builds the matching message object, reads it from the received
 * data's memory stream, and then does one of three things: pushes the result into a singleton
 * model (TeamCopyMode, TeamDungeonModel or CrossTeamDuelMode), opens or closes a view, or shows a
 * notice. Those model singletons are the state shared with the views. Several handlers close the
 * waiting view and show the server error text when msg.code is nonzero, so a failed request still
 * clears the wait indicator.
 */
using Com.Game.Module.TeamCopy;
using Proto;
using UnityEngine;
using com.game.module.CrossTeamDuel;
using com.game.module.RoleReborn;

using XLua;
using System;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.module.TeamDungeon;

namespace Com.Game.Module.TeamCopy
{
	/// <summary>
	/// Marked for XLua hotfix, so its methods can be replaced at runtime from Lua.
	/// </summary>
	[Hotfix]
    public class TeamCopyControl : BaseControl<TeamCopyControl>
    {
        /// <summary>
        /// Only the handlers registered here receive replies.
        /// </summary>
        protected override void NetListener()
        {
            // The ids run in sequence except 12567 to 12572 and 12575, which are not bound here.
            // Adding one needs both a line here and a handler method below.
            com.game.AppNet.main.addCMD(12545u, Fun_49_1);  
            com.game.AppNet.main.addCMD(12546u, Fun_49_2);
            com.game.AppNet.main.addCMD(12547u, Fun_49_3);
            com.game.AppNet.main.addCMD(12548u, Fun_49_4);
            com.game.AppNet.main.addCMD(12549u, CMD_49_5);
            com.game.AppNet.main.addCMD(12550u, CMD_49_6);

            com.game.AppNet.main.addCMD(12551u, CMD_49_7);
            com.game.AppNet.main.addCMD(12552u, CMD_49_8);
            com.game.AppNet.main.addCMD(12553u, CMD_49_9);
            com.game.AppNet.main.addCMD(12554u, CMD_49_10);

            com.game.AppNet.main.addCMD(12555u, CMD_49_11);
            com.game.AppNet.main.addCMD(12556u, CMD_49_12);

            com.game.AppNet.main.addCMD(12557u, CMD_49_13);

            com.game.AppNet.main.addCMD(12558u, CMD_49_14);
            com.game.AppNet.main.addCMD(12559u, CMD_49_15);
            com.game.AppNet.main.addCMD(12560u, CMD_49_16);
            com.game.AppNet.main.addCMD(12561u, CMD_49_17);
            com.game.AppNet.main.addCMD(12562u, CMD_49_18);
            com.game.AppNet.main.addCMD(12563u, Fun_49_19);
            com.game.AppNet.main.addCMD(12564u, Fun_49_20);
            com.game.AppNet.main.addCMD(12565u, Fun_49_21);
            com.game.AppNet.main.addCMD(12566u, Fun_49_22);
            com.game.AppNet.main.addCMD(12573u, Fun_49_29);
            com.game.AppNet.main.addCMD(12574u, Fun_49_30);
            com.game.AppNet.main.addCMD(12576u, Fun_49_32);
        }


        /// <summary>
        /// Hook times and hook panel replies are handed to TeamDungeonModel as whole message
        /// objects, not unpacked here.
        /// </summary>
        private void Fun_49_30(INetData receiveData)
        {
            TeamDungeonHookTimesMsg_49_30 msg = new TeamDungeonHookTimesMsg_49_30();
            msg.read(receiveData.GetMemoryStream());

            Singleton<TeamDungeonModel>.Instance.UpdateTeamDungeonHookTimes(msg);
        }

        private void Fun_49_32(INetData receiveData)
        {
            TeamDungeonHookPanelMsg_49_32 msg = new TeamDungeonHookPanelMsg_49_32();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateTeamDungeonHookInfo(msg);
        }

        /// <summary>
        /// The no-qualified-member reply is passed whole to TeamDungeonModel.UpdateTeamCopyList.
        /// </summary>
        private void Fun_49_29(INetData receiveData)
        {
            TeamDungeonNoQualifiedMemberMsg_49_29 msg = new TeamDungeonNoQualifiedMemberMsg_49_29();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateTeamCopyList(msg);
        }

        private void Fun_49_22(INetData receiveData)
        {
            TeamDungeonEnterMapMsg_49_22 msg = new TeamDungeonEnterMapMsg_49_22();
            msg.read(receiveData.GetMemoryStream());

            // A nonzero code shows the error and returns. A zero code needs no further client
            // action in this handler.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_49_21(INetData receiveData)
        {
            TeamDungeonDamageRankMsg_49_21 msg = new TeamDungeonDamageRankMsg_49_21();
            msg.read(receiveData.GetMemoryStream());
        }

        private void Fun_49_20(INetData receiveData)
        {
            TeamDungeonResultMsg_49_20 msg = new TeamDungeonResultMsg_49_20();
            msg.read(receiveData.GetMemoryStream());
        }



        /// <summary>
        /// Replaces the robot list in TeamCopyMode with the list from the mirror message.
        /// </summary>
        private void Fun_49_19(INetData receiveData)
        {
            TeamDungeonMirrorMsg_49_19 msg = new TeamDungeonMirrorMsg_49_19();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateRobot(msg.list);
        }


        /// <summary>
        /// Closes the waiting view before updating, so the indicator clears even if the update
        /// throws. It passes the dungeon list, maximum times and used times.
        /// </summary>
        private void Fun_49_1(INetData data)
        {
            TeamDungeonInfoMsg_49_1 msg = new TeamDungeonInfoMsg_49_1();
			msg.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Singleton<TeamCopyMode>.Instance.UpdateTeamCopyInfo(msg.dungeonList, msg.maxTimes, msg.sumUseTimes);
        }

        /// <summary>
        /// Match reply. The waiting view is closed first, so it clears on both success and error.
        /// </summary>
        private void Fun_49_2(INetData data)
        {
            TeamDungeonMatchMsg_49_2 msg = new TeamDungeonMatchMsg_49_2();
            msg.read(data.GetMemoryStream());

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            }
            else
            {
                // Branch order matters. A map whose config has type 5 and subtype 13 always goes
                // to the hook path, even if it is map 96203. For example, map 96203 whose config
                // is not type 5/13 goes to CrossTeamDuelMode, and LastTeamCopyID is left
                // unchanged. A match type of 2 on any other map does nothing.
                var data3 = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMapVo>(msg.mapId);
                if (data3.type == 5 && data3.subtype == 13) // 奖励挂机
                {
                    Singleton<TeamCopyMode>.Instance.UpdateMatchHook(msg.type);
                }
                else if(msg.mapId == 96203)      // 魔兽战场
                {
                    Singleton<CrossTeamDuelMode>.Instance.UpdateMatchOK(msg.type);
                }
                else if (msg.type != 2)
                {
                    // Set before UpdateMatchOK runs, so that call sees the new map id.
                    Singleton<TeamCopyMode>.Instance.LastTeamCopyID = msg.mapId;
                    
                        Singleton<TeamCopyMode>.Instance.UpdateMatchOK(msg.type);
                }
            }
        }

        private void Fun_49_3(INetData data)
        {
            TeamDungeonCancelMatchMsg_49_3 msg = new TeamDungeonCancelMatchMsg_49_3();
            msg.read(data.GetMemoryStream());

            Singleton<TeamCopyMode>.Instance.UpdateMatchCancel();
        }

        /// <summary>
        /// Create-team reply. Only the error case is acted on here; success just closes the waiting
        /// view.
        /// </summary>
        private void Fun_49_4(INetData data)
        {
            TeamDungeonCreateTeamMsg_49_4 msg = new TeamDungeonCreateTeamMsg_49_4();
            msg.read(data.GetMemoryStream());
          

            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void CMD_49_5(INetData data)
        {
            TeamDungeonTeamInfoMsg_49_5 msg = new TeamDungeonTeamInfoMsg_49_5();
            msg.read(data.GetMemoryStream());

            // Replaces TeamInfo with the whole message object rather than merging it.
            Singleton<TeamCopyMode>.Instance.TeamInfo = msg;
        }

        private void CMD_49_6(INetData data)
        {
            TeamDungeonQuitTeamMsg_49_6 msg = new TeamDungeonQuitTeamMsg_49_6();
            msg.read(data.GetMemoryStream());

            // QuitTeamOk runs for every reason. Reasons 1, 2 and 3 additionally show their own
            // notice; any other value shows nothing.
            Singleton<TeamCopyMode>.Instance.QuitTeamOk();

            if (msg.reason == 1)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_100"));
            }
            else if (msg.reason == 2)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_200"));
            }
            else if (msg.reason == 3)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1000"));
            }
        }

        private void CMD_49_7(INetData data)
        {
            TeamDungeonMemberDamageMsg_49_7 msg = new TeamDungeonMemberDamageMsg_49_7();
            msg.read(data.GetMemoryStream());

            Singleton<TeamCopyMode>.Instance.UpdateMemberDamage(msg.list);
        }

        /// <summary>
        /// Invitation reply. The map config is looked up before the early return below.
        /// </summary>
        private void CMD_49_8(INetData data)
        {
            TeamDungeonInviteMsg_49_8 msg = new TeamDungeonInviteMsg_49_8();
            msg.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            var content = "";

            var mapData = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMapVo>(msg.mapId);
            // 队伍发的邀请还有其他有障碍不用显示。
            if (msg.leaderId == com.game.vo.MeVo.instance.Id && msg.channel != 1)
                return;
            // The content string is filled with format arguments in the order team id, map id, map
            // name, fight value. Map 96203 uses a different template from other maps.
            if (msg.channel == 2 || msg.channel == 2)  // 公会、附近邀请
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_300"));

                if (msg.mapId == 96203)   // 这是魔兽的
                    content = string.Format(LanguageManager.GetWord("TeamCopyControl_1200"), msg.teamId, msg.mapId,
                        mapData.name, msg.myFight);
                else
                    content = string.Format(LanguageManager.GetWord("TeamCopyControl_400"), msg.teamId, msg.mapId,
                        mapData.name, msg.myFight);
            }
            else
            {
                content = string.Format(LanguageManager.GetWord("TeamCopyControl_500"), msg.teamId, msg.mapId,
                    mapData.name, msg.myFight);
            }
        }

        private void CMD_49_9(INetData data)
        {
            TeamDungeonApplyInviteMsg_49_9 msg = new TeamDungeonApplyInviteMsg_49_9();
            msg.read(data.GetMemoryStream());

            // On success the team list view is closed; on failure it stays open and the error is
            // shown.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<TeamCopyListView>.Instance.CloseView();
            }
        }

        private void CMD_49_10(INetData data)
        {
            TeamDungeonKickOtherMsg_49_10 msg = new TeamDungeonKickOtherMsg_49_10();
            msg.read(data.GetMemoryStream());
        }

        private void CMD_49_11(INetData data)
        {
            TeamDungeonFirstKillerMsg_49_11 msg = new TeamDungeonFirstKillerMsg_49_11();
            msg.read(data.GetMemoryStream());

            // The message is passed whole to the first-kill view, which sorts its killer list
            // before opening.
            Singleton<TeamCopyFirstKillView>.Instance.OpenView(msg);
        }

        private void CMD_49_12(INetData data)
        {
            TeamDungeonCanInvitePeopleMsg_49_12 msg = new TeamDungeonCanInvitePeopleMsg_49_12();
            msg.read(data.GetMemoryStream());

            // Stores both candidate lists, relations and guild members, in one call.
            Singleton<TeamCopyMode>.Instance.UpdateCanInviteList(msg.relationList, msg.guildMemberList);
        }

        private void CMD_49_13(INetData data)
        {
            TeamDungeonActivityStateMsg_49_13 msg = new TeamDungeonActivityStateMsg_49_13();
            msg.read(data.GetMemoryStream());


            Singleton<TeamCopyMode>.Instance.UpdateActivityState(msg.state);
        }

        private void CMD_49_14(INetData data)
        {
            TeamDungeonGradeInfoMsg_49_14 msg = new TeamDungeonGradeInfoMsg_49_14();
            msg.read(data.GetMemoryStream());

            // Sorted with SortList so teamCopyRateList holds the highest damage first. For
            // example, damages 30, 50, 10 become 50, 30, 10.
            msg.list.Sort(SortList);

            Singleton<TeamCopyMode>.Instance.teamCopyRateList = msg.list;
        }

        private void CMD_49_15(INetData data)
        {
            TeamDungeonPraiseMemberMsg_49_15 msg = new TeamDungeonPraiseMemberMsg_49_15();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // Looks up the praised role in the list stored by CMD_49_14. If that list lacks
                // the role, no notice appears. A role listed twice shows the notice twice.
                foreach (var value in Singleton<TeamCopyMode>.Instance.teamCopyRateList)
                {
                    if (value.id == msg.roleId)
                    {
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_700") + value.name + LanguageManager.GetWord("TeamCopyControl_800"));
                    }
                }
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void CMD_49_16(INetData data)
        {
            TeamDungeonPraiseInfoMsg_49_16 msg = new TeamDungeonPraiseInfoMsg_49_16();
            msg.read(data.GetMemoryStream());

            // Sets the praise count to the server's absolute value, then raises update 10 for
            // listeners.
            Singleton<TeamCopyMode>.Instance.zanNum = msg.num;
            Singleton<TeamCopyMode>.Instance.DataUpdate(10);
        }

        private void CMD_49_17(INetData data)
        {
            TeamDungeonRecvPraiseMsg_49_17 msg = new TeamDungeonRecvPraiseMsg_49_17();
            msg.read(data.GetMemoryStream());

            // Adds one per praise received, on top of the last absolute value. For example, 3 from
            // CMD_49_16 followed by two of these gives 5.
            Singleton<TeamCopyMode>.Instance.zanNum++;
            com.game.Public.Message.MessageManager.Show(msg.name + LanguageManager.GetWord("TeamCopyControl_900"));
            Singleton<TeamCopyMode>.Instance.DataUpdate(11);
        }

        private void CMD_49_18(INetData data)
        {
            TeamDungeonChangeMapMsg_49_18 msg = new TeamDungeonChangeMapMsg_49_18();
            msg.read(data.GetMemoryStream());

            // Returning on error keeps ChangeCopy from running, so the model's map stays as it
            // was.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<TeamCopyMode>.Instance.ChangeCopy(msg.mapId);

            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1100") +
                com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMapVo>(msg.mapId).name);
        }


        /// <summary>
        /// Comparator returns 1 when left has less damage, so larger damage sorts first. Ties
        /// return 0 and may end up in any order, since List.Sort is not stable.
        /// </summary>
        private Int32 SortList(PCustomDataType.PMemberGrade left, PCustomDataType.PMemberGrade right)
        {

            if (left.damage < right.damage)
                return 1;
            else if (left.damage > right.damage)
                return -1;

            return 0;
        }
    }
}
