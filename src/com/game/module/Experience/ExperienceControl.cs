/*
 * Connects the liveness protocol messages to ExperienceMode. NetListener binds three command ids
 * to handlers, and each handler parses the payload from the net data's memory stream before
 * passing the result on. GetInfo and GetReward build request streams through Module_53 and send
 * them. The replies then come back through the handlers registered here.
 */
using com.game.module.test;
using System.IO;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.module.Bag;
using Com.Game.Module.ActivitySystem;
using com.game.module.RoleReborn;
using Com.Game.Module.Manager;
using Com.Game.Module.SummonBoss;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.StarMaze;

namespace com.game.module.Experience
{
    class ExperienceControl : BaseControl<ExperienceControl>
    {
        protected override void NetListener()
        {
            // Each command id is bound to the handler that parses the matching 53_x message class.
            AppNet.main.addCMD(13569u, LivenessInfo);
            AppNet.main.addCMD(13570u, UpdateLivenessInfo);
            AppNet.main.addCMD(13571u, RewardCallback);
        }

        /// <summary>
        /// BOSS 下次刷新时间
        /// </summary>
        /// <param name="data"></param>
        private void SummonBossNextTime(INetData data)
        {
            SummonBossNextTimeMsg_47_9 msg = new SummonBossNextTimeMsg_47_9();
            msg.read(data.GetMemoryStream());
            Singleton<ExperienceMode>.Instance.SummonBossNextTime(msg.list);
        }

        private void LivenessInfo(INetData data)
        {
            LivenessInfoMsg_53_1 msg = new LivenessInfoMsg_53_1();
            msg.read(data.GetMemoryStream());
            Singleton<ExperienceMode>.Instance.LivenessInfo(msg);
            // The whole message goes to ExperienceMode, and its info part also goes to GamiMode so
            // the day activity display matches.
            Singleton<GamiMode>.Instance.UpdateDayActivityInfo(msg.info);
        }

        private void UpdateLivenessInfo(INetData data)
        {
            LivenessInfoUpdateMsg_53_2 msg = new LivenessInfoUpdateMsg_53_2();
            msg.read(data.GetMemoryStream());
            Singleton<ExperienceMode>.Instance.UpdateLivenessInfo(msg);
            // Incremental updates go to the same two modes as the full info, with GamiMode taking
            // the whole update message.
            Singleton<GamiMode>.Instance.UpdateDayActivityInfo(msg);
        }

        private void RewardCallback(INetData data)
        {
            LivenessGetRewardMsg_53_3 msg = new LivenessGetRewardMsg_53_3();
            msg.read(data.GetMemoryStream());
            // A code of 0 means success, and ExperienceMode records the reward for msg.id. Any
            // other code is shown through ErrorCodeManager and no local state changes.
            if (msg.code == 0)
            {
                Singleton<ExperienceMode>.Instance.RewardCallback(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Requests the full liveness info; the reply arrives in LivenessInfo.
        /// </summary>
        public void GetInfo()
        {
            MemoryStream stream = Module_53.write_53_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Requests the reward for the given id; the result arrives in RewardCallback.
        /// </summary>
        public void GetReward(ushort id)
        {
            MemoryStream stream = Module_53.write_53_3(id);
            AppNet.gameNet.send(stream);
        }
    }
}
