/*
 * Registers handlers for two cross-boss network messages and turns each into a
 * CrossBossMode.UpdateTime call. The start message passes its remainTime so the mode can compute
 * when the event ends. The end message marks the event stopped with zero time remaining.
 */
namespace com.game.module.CrossBoss
{
    using com.game.module.test;
    using com.game.module.Experience;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using UnityEngine;

    internal class CrossBossControl : BaseControl<CrossBossControl>
    {
        protected override void NetListener()
        {
            // Each command code is bound to its handler: Fun_92_1 handles the start message and
            // Fun_92_2 the end message.
            AppNet.main.addCMD(0x5C01, new NetMsgCallback(this.Fun_92_1));
            AppNet.main.addCMD(0x5C02, new NetMsgCallback(this.Fun_92_2));
        }

        private void Fun_92_2(INetData data)
        {
            CrossBossEndMsg_92_2 msg = new CrossBossEndMsg_92_2();
            msg.read(data.GetMemoryStream());
            Singleton<CrossBossMode>.Instance.UpdateTime(false, 0);
        }

        private void Fun_92_1(INetData data)
        {
            CrossBossStartMsg_92_1 msg = new CrossBossStartMsg_92_1();
            msg.read(data.GetMemoryStream());
            Singleton<CrossBossMode>.Instance.UpdateTime(true, msg.remainTime);
        }
    }
}
