/*
 * Bridges the team dungeon screens and the server. It registers a handler for each incoming
 * command number, parses each reply into its message type and hands the result to the shared
 * TeamDungeonModel singleton, which then raises its own update codes. Outgoing requests are built
 * by Module_49 and sent through AppNet.gameNet. The task info handler also decides what the player
 * does next: leaving the dungeon after a cycle change, or walking to the dungeon NPC when outside
 * it.
 */
namespace Com.Game.Module.TeamDungeon
{
    using com.game;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.game.module.Task;
    using com.game.module.TeamDungeon;
    using com.net;
    using com.net.interfaces;
    using Com.Game.Module.Copy;
    using Proto;
    using System.IO;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class TeamDungeonControl : BaseControl<TeamDungeonControl>
    {
        /// <summary>
        /// Each command number is bound to the handler whose suffix matches the message type it
        /// parses. Replies are processed only after this registration has run.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(12567u, new NetMsgCallback(Fun_49_23));
            AppNet.main.addCMD(12568u, new NetMsgCallback(Fun_49_24));
            AppNet.main.addCMD(12569u, new NetMsgCallback(Fun_49_25));
            AppNet.main.addCMD(12570u, new NetMsgCallback(Fun_49_26));
            AppNet.main.addCMD(12571u, new NetMsgCallback(Fun_49_27));
            AppNet.main.addCMD(12572u, new NetMsgCallback(Fun_49_28));
        }

        /// <summary>
        /// Asks for confirmation before sending the accept request once the accepted count n
        /// reaches a threshold. For example, n = 12 falls in [10, 25) and shows the first alert, n
        /// = 30 shows the second, and n = 3 sends at once. In both alert branches the request goes
        /// out only from the confirm callback, so declining sends nothing.
        /// </summary>
        public void SendAcceptTask()
        {
            uint count = Singleton<TeamDungeonModel>.Instance.n;
            if (count >= TeamDungeonModel.ACCEPT_TIME && count < TeamDungeonModel.ACCEPT_TIME2)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("TeamDungeonControl_100"), "TeamDungeonModel_ACCEPT_TIME", new ClickCallback(() =>
                {
                    MemoryStream msdata = Module_49.write_49_24();
                    AppNet.gameNet.send(msdata);
                }), string.Empty, null, string.Empty);
            }
            else if (count >= TeamDungeonModel.ACCEPT_TIME2)
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("TeamDungeonControl_200"), "TeamDungeonModel_ACCEPT_TIME2", new ClickCallback(() =>
                {
                    MemoryStream msdata = Module_49.write_49_24();
                    AppNet.gameNet.send(msdata);
                }), string.Empty, null, string.Empty);
            }
            else
            {
                MemoryStream msdata = Module_49.write_49_24();
                AppNet.gameNet.send(msdata);
            }
        }

        /// <summary>
        /// Only sends the request and changes no local state here; any reply is handled by the
        /// registered handlers.
        /// </summary>
        public void RequestEnterMap(uint mapId)
        {
            MemoryStream msdata = Module_49.write_49_22(mapId);
            AppNet.gameNet.send(msdata);
        }

        public void RequestTaskReward()
        {
            MemoryStream msdata = Module_49.write_49_28();
            AppNet.gameNet.send(msdata);
        }

        /// <summary>
        /// Stores the accepted count and cap, which SendAcceptTask, CanShowInTask and IsMaxTime
        /// read from the model.
        /// </summary>
        private void Fun_49_27(INetData receiveData)
        {
            TeamDungeonTaskCountMsg_49_27 msg = new TeamDungeonTaskCountMsg_49_27();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateTaskCount(msg.n, msg.sum);
        }

        private void Fun_49_28(INetData receiveData)
        {
            TeamDungeonTaskRewardMsg_49_28 msg = new TeamDungeonTaskRewardMsg_49_28();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateTaskReward(msg.list);
        }

        /// <summary>
        /// A zero code produces no action here; any other code is passed to ErrorCodeManager to be
        /// shown.
        /// </summary>
        private void Fun_49_24(INetData receiveData)
        {
            TeamDungeonAcceptTaskMsg_49_24 msg = new TeamDungeonAcceptTaskMsg_49_24();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_49_23(INetData receiveData)
        {
            TeamDungeonTaskInfoMsg_49_23 msg = new TeamDungeonTaskInfoMsg_49_23();
            msg.read(receiveData.GetMemoryStream());
            // Must be computed before UpdateTaskInfo, because that call stores this same message
            // and the comparison would then always see equal cycles.
            bool isChangeCycle = Singleton<TeamDungeonModel>.Instance.IsChangeCycle(msg.cycle);
            Singleton<TeamDungeonModel>.Instance.UpdateTaskInfo(msg);
            if (MapParser.Instance.isTeamDungeon)
            {
                if (isChangeCycle)
                {
                    // After a cycle change the player is taken out of the dungeon after 3 seconds.
                    // The callback checks the map again because the player may have left during
                    // the wait, and doNextTask is set before the quit request.
                    vp_Timer.In(3f, new vp_Timer.Callback(() =>
                    {
                        if (MapParser.Instance.isTeamDungeon)
                        {
                            Singleton<TeamDungeonModel>.Instance.doNextTask = true;
                            ViewManager.CloseAllView(false, null);
                            Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0u, 0, 0);
                        }
                    }), null);
                }
            }
            else
            {
                // Outside the dungeon the player is sent toward the dungeon NPC after half a
                // second, whether or not the cycle changed.
                vp_Timer.In(0.5f, new vp_Timer.Callback(() =>
                {
                    TaskUtil.MoveToTeamDungeonNpc(false);
                }), null);
            }
        }

        private void Fun_49_25(INetData receiveData)
        {
            TeamDungeonUpdateTaskTrackMsg_49_25 msg = new TeamDungeonUpdateTaskTrackMsg_49_25();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateTaskTrackInfo(msg);
        }

        private void Fun_49_26(INetData receiveData)
        {
            TeamDungeonSingleMatchStateMsg_49_26 msg = new TeamDungeonSingleMatchStateMsg_49_26();
            msg.read(receiveData.GetMemoryStream());
            Singleton<TeamDungeonModel>.Instance.UpdateMatchState(msg.state);
        }
    }
}
