/*
 * Registers handlers for two server messages and copies their decoded boss handbook lists into the
 * BossBookMode singleton. The info message (0x5701) replaces both ListBossBooks and nowBossBooks,
 * then asks the mode to refresh and raise an update. The upgrade message (0x5702) updates only
 * nowBossBooks and hands the whole message to OnBossBookLvUp.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using Proto;
using com.net.interfaces;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.BossBook
{
    public class BossBookControl : BaseControl<BossBookControl>
    {
        public BossBookControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(0x5701, this.Fun_87_1);
            AppNet.main.addCMD(0x5702, this.Fun_87_2);
        }

        private void Fun_87_1(INetData data)
        {
            BossHandbookInfoMsg_87_1 proto = new BossHandbookInfoMsg_87_1();
            proto.read(data.GetMemoryStream());
            // Both mode fields are given the same decoded list before UpdateHhhd and DataUpdate(1)
            // run, so those calls see the new data.
            Singleton<BossBookMode>.Instance.ListBossBooks = proto.list;
            Singleton<BossBookMode>.Instance.nowBossBooks = proto.list;
            Singleton<BossBookMode>.Instance.UpdateHhhd();
            Singleton<BossBookMode>.Instance.DataUpdate(1);
        }
        
        private void Fun_87_2(INetData data)
        {
            BossHandbookUpgradeMsg_87_2 proto = new BossHandbookUpgradeMsg_87_2();
            proto.read(data.GetMemoryStream());
            // Any nonzero code is shown as an error and the mode's lists are left as they were.
            if(proto.code != 0)
            {
                ErrorCodeManager.ShowError(proto.code);
                return;
            }
            Singleton<BossBookMode>.Instance.nowBossBooks = proto.list;
            Singleton<BossBookMode>.Instance.OnBossBookLvUp(proto);
        }
    }
}
