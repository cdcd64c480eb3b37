using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.ResourceDomain
{
    /// <summary>
    /// Listens for the resource domain messages of module 82 (0x5200 plus the sub-id) and sends
    /// the towers' requests. The code names no module number for the domain; 82 is the one the
    /// client and the server stand-in agree on.
    /// </summary>
    public class ResourceDomainControl : BaseControl<ResourceDomainControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x5201, Fun_82_1);
            AppNet.main.addCMD(0x5203, Fun_82_3);
            AppNet.main.addCMD(0x5204, Fun_82_Tower);
            AppNet.main.addCMD(0x5205, Fun_82_Tower);
            AppNet.main.addCMD(0x5206, Fun_82_Tower);
            AppNet.main.addCMD(0x5207, Fun_82_Tower);
        }

        void Fun_82_1(INetData receiveData)
        {
            ResourceDomainInfoMsg_82_1 msg = new ResourceDomainInfoMsg_82_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceDomainMode>.Instance.UpdateInfo(msg.workerNum, msg.totalWorkerNum, msg.list);
        }

        void Fun_82_3(INetData receiveData)
        {
            ResourceDomainBuyWorkerMsg_82_3 msg = new ResourceDomainBuyWorkerMsg_82_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ResourceDomainMode>.Instance.UpdateWorker(msg.workerNum, msg.totalWorkerNum);
        }

        void Fun_82_Tower(INetData receiveData)
        {
            ResourceDomainTowerMsg_82_4 msg = new ResourceDomainTowerMsg_82_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ResourceDomainMode>.Instance.UpdateResource(msg.info);
        }

        public void BuyWorker(byte type, byte num)
        {
            AppNet.gameNet.send(Module_82.write_82_3(type, num));
        }

        /// <summary>
        /// Refreshes a tower's star choices.
        /// </summary>
        public void Request4(byte resId)
        {
            AppNet.gameNet.send(Module_82.write_82_4(resId));
        }

        public void StartWorking(byte resId, byte type)
        {
            AppNet.gameNet.send(Module_82.write_82_5(resId, type));
        }

        /// <summary>
        /// Finishes a working tower at once for diamonds.
        /// </summary>
        public void Request6(byte resId)
        {
            AppNet.gameNet.send(Module_82.write_82_6(resId));
        }

        /// <summary>
        /// Collects a finished tower's reward.
        /// </summary>
        public void Request7(byte resId)
        {
            AppNet.gameNet.send(Module_82.write_82_7(resId));
        }
    }
}
