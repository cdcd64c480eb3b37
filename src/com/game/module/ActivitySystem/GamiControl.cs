/*
 * The network side of the Gami feature. NetListener maps seven consecutive command ids to
 * handlers, and the request methods build packets with Module_117 writers and send them on
 * AppNet.gameNet. Each handler decodes its message from the received stream and pushes the result
 * into the GamiMode singleton, which holds the state. Handlers whose message carries a code show
 * the error through ErrorCodeManager when it is non-zero and skip the normal update.
 */
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using com.game.module.test;
using com.game;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;

namespace Com.Game.Module.ActivitySystem
{
    public class GamiControl : BaseControl<GamiControl>
    {
        protected override void NetListener()
        {
            // Each id is bound to exactly one handler; handlers are matched by id, not by their
            // order in this class.
            AppNet.main.addCMD(29953, Fun_117_1);
            AppNet.main.addCMD(29954, Fun_117_2);
            AppNet.main.addCMD(29955, Fun_117_3);
            AppNet.main.addCMD(29956, Fun_117_4);
            AppNet.main.addCMD(29957, Fun_117_5);
            AppNet.main.addCMD(29958, Fun_117_6);
            AppNet.main.addCMD(29959, Fun_117_7);
        }

        /// <summary>
        /// Type and id are packed by write_117_7; the method returns nothing, and any outcome
        /// reaches the client only through the registered handlers.
        /// </summary>
        public void RequestGamieReward(byte type, uint id)
        {
            var memorystream = Module_117.write_117_7(type, id);
            AppNet.gameNet.send(memorystream);
        }

        private void Fun_117_1(INetData data)
        {
            GamiPointMsg_117_1 msg = new GamiPointMsg_117_1();
            msg.read(data.GetMemoryStream());

            // Only the point value from the message is passed on.
            Singleton<GamiMode>.Instance.UpdateActivity(msg.point);
        }

        private void Fun_117_2(INetData data)
        {
            GamiCulInfoMsg_117_2 msg = new GamiCulInfoMsg_117_2();
            msg.read(data.GetMemoryStream());

            Singleton<GamiMode>.Instance.UpdateCulActivityInfo(msg.info);
        }

        private void Fun_117_3(INetData data)
        {
            GamiCulInfoUpdateMsg_117_3 msg = new GamiCulInfoUpdateMsg_117_3();
            msg.read(data.GetMemoryStream());

            // Cultivation info is applied before the point total, both taken from the same
            // message.
            Singleton<GamiMode>.Instance.UpdateCulActivityInfo(msg.info);
            Singleton<GamiMode>.Instance.UpdateActivity(msg.point);
        }

        private void Fun_117_4(INetData data)
        {
            GamiInfoMsg_117_4 msg = new GamiInfoMsg_117_4();
            msg.read(data.GetMemoryStream());

            // The whole decoded message is passed on rather than single fields.
            Singleton<GamiMode>.Instance.UpdateGamiInfo(msg);
        }

        private void Fun_117_5(INetData data)
        {
            GamiTrainMsg_117_5 msg = new GamiTrainMsg_117_5();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                // On failure GamiMode is told through OnTrainFail after the error is shown, and
                // UpdateTrainInfo is skipped.
                Singleton<GamiMode>.Instance.OnTrainFail();
                return;
            }
            Singleton<GamiMode>.Instance.UpdateTrainInfo(msg);
        }

        /// <summary>
        /// 获得修炼奖励
        /// </summary>
        private void Fun_117_7(INetData data)
        {
            GamiGetRewardMsg_117_7 msg = new GamiGetRewardMsg_117_7();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success the reward state is updated first; the item list is then queued on
                // the new-items alert with 1, followed by addComplete(0).
                Singleton<GamiMode>.Instance.UpdatePLiveRewardState(msg.type, msg.id);
                Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.list, 1);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_117_6(INetData data)
        {
            GamiActiveMsg_117_6 msg = new GamiActiveMsg_117_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Only a zero code reaches the follow-display update.
            Singleton<GamiMode>.Instance.UpdateNowFollow(msg.display);
        }

        /// <summary>
        /// request2, request5 and request6 each build their packet with the matching Module_117
        /// writer, passing their arguments unchanged.
        /// </summary>
        public void request2()
        {
            var memorystream = Module_117.write_117_2();
            AppNet.gameNet.send(memorystream);
        }

        public void request5(bool isDouble, bool isAuto)
        {
            var memorystream = Module_117.write_117_5(isDouble, isAuto);
            AppNet.gameNet.send(memorystream);
        }

        public void request6(uint GamiID)
        {
            var memorystream = Module_117.write_117_6(GamiID);
            AppNet.gameNet.send(memorystream);
        }
    }
}
