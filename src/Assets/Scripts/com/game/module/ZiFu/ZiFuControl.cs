/*
 * Binds fourteen incoming message ids to handlers, and offers request methods that send rune
 * messages on AppNet.gameNet. Each handler decodes its reply from the stream and passes it to the
 * shared ZiFuMode singleton. Most handlers check code after reading, so a nonzero code only shows
 * the error and leaves ZiFuMode untouched. Requests pair with handlers: getZifuInfo with
 * Fun_123_1, SendStartRefine with Fun_123_3, and RequestAttack with Fun_123_10. The reward reply
 * closes its loop by asking for the info again.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// Listens for the rune messages of module 123 (0x7B00 plus the sub-id), hands each to
    /// ZiFuMode, and sends the rune requests the views make.
    /// </summary>
    class ZiFuControl : BaseControl<ZiFuControl>
    {
        /// <summary>
        /// Registers on AppNet.main, while requests go out on AppNet.gameNet. The low byte of each
        /// id selects the handler, so 0x7B0A (sub-id 10) goes to Fun_123_10 and 0x7B0E goes to
        /// Fun_123_14. A new message needs both an id here and a handler.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x7B01, Fun_123_1);
            AppNet.main.addCMD(0x7B02, Fun_123_2);
            AppNet.main.addCMD(0x7B03, Fun_123_3);
            AppNet.main.addCMD(0x7B04, Fun_123_4);
            AppNet.main.addCMD(0x7B05, Fun_123_5);
            AppNet.main.addCMD(0x7B06, Fun_123_6);
            AppNet.main.addCMD(0x7B07, Fun_123_7);
            AppNet.main.addCMD(0x7B08, Fun_123_8);
            AppNet.main.addCMD(0x7B09, Fun_123_9);
            AppNet.main.addCMD(0x7B0A, Fun_123_10);
            AppNet.main.addCMD(0x7B0B, Fun_123_11);
            AppNet.main.addCMD(0x7B0C, Fun_123_12);
            AppNet.main.addCMD(0x7B0D, Fun_123_13);
            AppNet.main.addCMD(0x7B0E, Fun_123_14);
        }

        /// <summary>
        /// Full info reply. On code 0 it hands the message to updateZiFuInfo; any other code only
        /// shows the error.
        /// </summary>
        void Fun_123_1(INetData receiveData)
        {
            ZifuInfoMsg_123_1 msg = new ZifuInfoMsg_123_1();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.updateZiFuInfo(msg);
        }

        /// <summary>
        /// State push with no code check: it always reaches updateZiFuInfo, through the overload
        /// that takes ZifuStateMsg_123_2.
        /// </summary>
        void Fun_123_2(INetData receiveData)
        {
            ZifuStateMsg_123_2 msg = new ZifuStateMsg_123_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.updateZiFuInfo(msg);
        }

        /// <summary>
        /// Reply to SendStartRefine; startRefineBack runs only when code is 0.
        /// </summary>
        void Fun_123_3(INetData receiveData)
        {
            ZifuRefineMsg_123_3 msg = new ZifuRefineMsg_123_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.startRefineBack(msg);
        }

        void Fun_123_4(INetData receiveData)
        {
            ZifuFinishRefineMsg_123_4 msg = new ZifuFinishRefineMsg_123_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.finishRefineBack(msg);
        }

        /// <summary>
        /// Reply to SendGetReward. On success nothing is read from the message; getZifuInfo asks
        /// for the full info again, so the view changes only when that reply comes back through
        /// Fun_123_1.
        /// </summary>
        void Fun_123_5(INetData receiveData)
        {
            ZifuGetRewardMsg_123_5 msg = new ZifuGetRewardMsg_123_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            getZifuInfo();
        }

        void Fun_123_6(INetData receiveData)
        {
            ZifuRefreshPosMsg_123_6 msg = new ZifuRefreshPosMsg_123_6();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.refreshFinish(msg);
        }

        /// <summary>
        /// Reply to SendUnLockHole; only posList is handed on to addZifuHole.
        /// </summary>
        void Fun_123_7(INetData receiveData)
        {
            ZifuUnlockPosMsg_123_7 msg = new ZifuUnlockPosMsg_123_7();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.addZifuHole(msg.posList);
        }

        /// <summary>
        /// Attack list push, forwarded without a code check.
        /// </summary>
        void Fun_123_8(INetData receiveData)
        {
            ZifuAttackListMsg_123_8 msg = new ZifuAttackListMsg_123_8();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.updateAttackListInfo(msg);
        }

        void Fun_123_9(INetData receiveData)
        {
            ZifuRefreshAttackListMsg_123_9 msg = new ZifuRefreshAttackListMsg_123_9();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.updateAttackList(msg);
        }

        void Fun_123_10(INetData receiveData)
        {
            ZifuAttackMsg_123_10 msg = new ZifuAttackMsg_123_10();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.SetTrumpTeamInfo(msg);
        }

        /// <summary>
        /// Awards are stored in ZiFuMode before fightResult runs, so the model already holds them
        /// when the helper handles the result. Only result 1 is passed as true; 0, 2 or any other
        /// value is passed as false.
        /// </summary>
        void Fun_123_11(INetData receiveData)
        {
            ZifuAttackResultMsg_123_11 msg = new ZifuAttackResultMsg_123_11();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.updateAttackAwards(msg.reward);
            ZiFuFightHelpClass.Instance.fightResult(msg.result == 1);
        }

        void Fun_123_12(INetData receiveData)
        {
            ZifuLogInfoMsg_123_12 msg = new ZifuLogInfoMsg_123_12();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.updateZifuLog(msg);
        }

        /// <summary>
        /// The message is read but none of its fields are used. Receiving it sets showDefenseTips
        /// and raises UPDATE_CODE_1 so listeners redraw; sendDefenseTips clears the flag again.
        /// </summary>
        void Fun_123_13(INetData receiveData)
        {
            ZifuLogStateMsg_123_13 msg = new ZifuLogStateMsg_123_13();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.showDefenseTips = true;
            Singleton<ZiFuMode>.Instance.DataUpdate(Singleton<ZiFuMode>.Instance.UPDATE_CODE_1);
        }

        /// <summary>
        /// Reply to BuyAttackNum. attackMax is copied into both zifuInfo and zifuAttackInfo so the
        /// two agree, and only then is UPDATE_CODE_1 raised, so listeners read the new value.
        /// </summary>
        void Fun_123_14(INetData receiveData)
        {
            ZifuBuyAttackNumMsg_123_14 msg = new ZifuBuyAttackNumMsg_123_14();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.zifuInfo.attackMax = msg.attackMax;
            Singleton<ZiFuMode>.Instance.zifuAttackInfo.attackMax = msg.attackMax;
            Singleton<ZiFuMode>.Instance.DataUpdate(Singleton<ZiFuMode>.Instance.UPDATE_CODE_1);
        }

        /// <summary>
        /// Also called by Fun_123_5 after a reward is claimed.
        /// </summary>
        public void getZifuInfo()
        {
            AppNet.gameNet.send(Module_123.write_123_1());
        }

        /// <summary>
        /// Asks for both saved teams (type 1 attack, 2 defense); TrumpControl hands the replies to
        /// ZiFuMode.GetTeamInfo.
        /// </summary>
        public void requestPetGroupData()
        {
            AppNet.gameNet.send(Module_38.write_38_23(1));
            AppNet.gameNet.send(Module_38.write_38_23(2));
        }

        /// <summary>
        /// defenseList goes to the writer as given; the reply arrives at Fun_123_3.
        /// </summary>
        public void SendStartRefine(List<uint> defenseList)
        {
            AppNet.gameNet.send(Module_123.write_123_3(defenseList));
        }

        public void SendFinishRefine()
        {
            AppNet.gameNet.send(Module_123.write_123_4());
        }

        public void SendGetReward()
        {
            AppNet.gameNet.send(Module_123.write_123_5());
        }

        public void SendRefreshAward()
        {
            AppNet.gameNet.send(Module_123.write_123_6());
        }

        /// <summary>
        /// The reply with the unlocked positions arrives at Fun_123_7.
        /// </summary>
        public void SendUnLockHole(byte num)
        {
            AppNet.gameNet.send(Module_123.write_123_7(num));
        }

        public void RequestAttackList()
        {
            AppNet.gameNet.send(Module_123.write_123_8());
        }

        public void RequestRefreshAttackList()
        {
            AppNet.gameNet.send(Module_123.write_123_9());
        }

        /// <summary>
        /// roleId names the target and attackList is sent as given; the reply arrives at
        /// Fun_123_10.
        /// </summary>
        public void RequestAttack(ulong roleId, List<uint> attackList)
        {
            AppNet.gameNet.send(Module_123.write_123_10(roleId, attackList));
        }

        public void sendAttackResult(byte result)
        {
            AppNet.gameNet.send(Module_123.write_123_11(result));
        }

        /// <summary>
        /// The log type is cast to byte, so ZiFuLogType values must lie in 0 to 255 to arrive
        /// unchanged.
        /// </summary>
        public void requestLog(ZiFuLogType type, byte page)
        {
            AppNet.gameNet.send(Module_123.write_123_12((byte)type, page));
        }

        /// <summary>
        /// The flag is cleared locally before sending, so the tip hides without waiting for the
        /// server; a later 0x7B0D message sets it again through Fun_123_13.
        /// </summary>
        public void sendDefenseTips()
        {
            Singleton<ZiFuMode>.Instance.showDefenseTips = false;
            AppNet.gameNet.send(Module_123.write_123_13());
        }

        /// <summary>
        /// The new limit comes back at Fun_123_14.
        /// </summary>
        public void BuyAttackNum()
        {
            AppNet.gameNet.send(Module_123.write_123_14());
        }
    }
}
