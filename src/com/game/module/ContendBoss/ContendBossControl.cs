/*
 * Handles the network messages for module 60, the contend boss. NetListener registers one handler
 * for each of the commands 15361 to 15366, and each handler decodes its Proto message from the
 * packet stream. The info, robot and boss-state handlers push their results into ContendBossMode.
 * The public methods build 60_x requests with Proto.Module_60 and send them on AppNet.gameNet.
 */
namespace com.game.module.ContendBoss
{
    using com.game.module.test;
    using System.IO;

    internal class ContendBossControl : BaseControl<ContendBossControl>
    {
        protected override void NetListener() {
            // Each command id is 60 * 256 plus the sub-id: 15361 = 15360 + 1 pairs with Fun_60_1,
            // and so on up to 15366 for Fun_60_6.
            AppNet.main.addCMD(15361, new com.net.NetMsgCallback(this.Fun_60_1));
            AppNet.main.addCMD(15362, new com.net.NetMsgCallback(this.Fun_60_2));
            AppNet.main.addCMD(15363, new com.net.NetMsgCallback(this.Fun_60_3));
            AppNet.main.addCMD(15364, new com.net.NetMsgCallback(this.Fun_60_4));
            AppNet.main.addCMD(15365, new com.net.NetMsgCallback(this.Fun_60_5));
            AppNet.main.addCMD(15366, new com.net.NetMsgCallback(this.Fun_60_6));
        }

        /// <summary>
        /// Replaces the cached boss info, first-time flag and remaining draw and kill counts, then
        /// raises STATE_UPDATE. The fields are set first so they are already current when
        /// DataUpdate runs.
        /// </summary>
        private void Fun_60_1(com.net.interfaces.INetData data) {
            Proto.BossContendInfoMsg_60_1 msg = new Proto.BossContendInfoMsg_60_1();
            msg.read(data.GetMemoryStream());
            Singleton<ContendBossMode>.Instance.BossInfo = msg.info;
            Singleton<ContendBossMode>.Instance.isFirstTime = msg.isFirst;
            Singleton<ContendBossMode>.Instance.drawRemainTimes = msg.drawRemainTimes;
            Singleton<ContendBossMode>.Instance.killRemainTimes = msg.killRemainTimes;
            Singleton<ContendBossMode>.Instance.DataUpdate(ContendBossMode.DataUpdateType.STATE_UPDATE);
        }

        private void Fun_60_2(com.net.interfaces.INetData data) {
            Proto.BossContendRewardInfoMsg_60_2 msg = new Proto.BossContendRewardInfoMsg_60_2();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_60_3(com.net.interfaces.INetData data) {
            Proto.BossContendGetRewardMsg_60_3 msg = new Proto.BossContendGetRewardMsg_60_3();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_60_4(com.net.interfaces.INetData data) {
            Proto.BossContendRobotMsg_60_4 msg = new Proto.BossContendRobotMsg_60_4();
            msg.read(data.GetMemoryStream());
            // Hands the decoded robot data to ContendBossMode, which keeps its own record of it.
            Singleton<ContendBossMode>.Instance.UpdateRobot(msg.robot);
        }

        private void Fun_60_5(com.net.interfaces.INetData data) {
            Proto.BossContendMonDeadMsg_60_5 msg = new Proto.BossContendMonDeadMsg_60_5();
            msg.read(data.GetMemoryStream());
        }

        private void Fun_60_6(com.net.interfaces.INetData data) {
            Proto.BossContendBossStateMsg_60_6 msg = new Proto.BossContendBossStateMsg_60_6();
            msg.read(data.GetMemoryStream());
            // Only state 1 is acted on; any other state is read and ignored.
            if (msg.state == 1) {
                Singleton<ContendBossMode>.Instance.UpdateBossDead();
            }
        }

        /// <summary>
        /// These senders only write and send a request. Results come back later through the
        /// handlers registered in NetListener, not as return values.
        /// </summary>
        public void ShowInfo() {
            MemoryStream stream = Proto.Module_60.write_60_1();
            AppNet.gameNet.send(stream);
        }

        public void GetReward(byte num) {
            MemoryStream stream = Proto.Module_60.write_60_3(num);
            AppNet.gameNet.send(stream);
        }

        public void GetRobotInfo(uint mapid) {
            MemoryStream stream = Proto.Module_60.write_60_4(mapid);
            AppNet.gameNet.send(stream);
        }

        public void SendBossDead(uint bossid) {
            MemoryStream stream = Proto.Module_60.write_60_5(bossid);
            AppNet.gameNet.send(stream);
        }
    }
}
