using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// Flower protocol, module 52 (cmd 52*256 + sub): send (3), target info (4), flowers got (6),
    /// the server's latest sendings (8) and the flower log by pages (11).
    /// </summary>
    public class FlowerControl : BaseControl<FlowerControl>
    {
        private ulong lastTarget;
        private bool reading;

        protected override void NetListener()
        {
            AppNet.main.addCMD(13315, Fun_52_3);
            AppNet.main.addCMD(13316, Fun_52_4);
            AppNet.main.addCMD(13318, Fun_52_6);
            AppNet.main.addCMD(13320, Fun_52_8);
            AppNet.main.addCMD(13323, Fun_52_11);
        }

        /// <summary>A sent flower changes the target's count, so its info is asked again.</summary>
        void Fun_52_3(INetData data)
        {
            FlowerSendMsg_52_3 msg = new FlowerSendMsg_52_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FlowerMode>.Instance.DataUpdate(Singleton<FlowerMode>.Instance.UPDATE_CODE_1);
            request4(lastTarget);
        }

        /// <summary>The target's info opens the flower screen (its request came from FlowerView.OpenView).</summary>
        void Fun_52_4(INetData data)
        {
            FlowerRoleFlowerInfoMsg_52_4 msg = new FlowerRoleFlowerInfoMsg_52_4();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FlowerMode>.Instance.UpdateTargetInfo(msg);
            if (!Singleton<FlowerView>.Instance.IsOpened)
                Singleton<FlowerView>.Instance.OpenView();
        }

        void Fun_52_6(INetData data)
        {
            FlowerReadMsg_52_6 msg = new FlowerReadMsg_52_6();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateReceiveFlower(msg);
            // The answer to a read (request6) opens the pop-up that waits for it; a push only
            // lights the main screen's flower button.
            if (reading)
            {
                reading = false;
                Singleton<FlowerMode>.Instance.ShowMainViewTips = false;
                Singleton<WaitingView>.Instance.CloseView();
                if (!Singleton<FlowerAlertView>.Instance.IsOpened)
                    Singleton<FlowerAlertView>.Instance.OpenView();
            }
        }

        void Fun_52_8(INetData data)
        {
            FlowerGlobalHistoryMsg_52_8 msg = new FlowerGlobalHistoryMsg_52_8();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateGlobalHistory(msg);
        }

        void Fun_52_11(INetData data)
        {
            FlowerLogMsg_52_11 msg = new FlowerLogMsg_52_11();
            msg.read(data.GetMemoryStream());
            Singleton<FlowerMode>.Instance.UpdateFlowerLog(msg);
        }

        public void request3(ulong roleId, bool useGoods, byte type, string words)
        {
            lastTarget = roleId;
            AppNet.gameNet.send(Module_52.write_52_3(roleId, useGoods, type, words));
        }

        public void request4(ulong roleId)
        {
            lastTarget = roleId;
            AppNet.gameNet.send(Module_52.write_52_4(roleId));
        }

        /// <summary>Reads the flowers got; the main screen's flower button goes out.</summary>
        public void request6()
        {
            Singleton<FlowerMode>.Instance.ShowMainViewTips = false;
            reading = true;
            AppNet.gameNet.send(Module_52.write_52_6());
        }

        public void request8()
        {
            AppNet.gameNet.send(Module_52.write_52_8());
        }

        public void request11(byte type, byte page)
        {
            AppNet.gameNet.send(Module_52.write_52_11(type, page));
        }
    }
}
