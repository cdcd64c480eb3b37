/*
 * Client-side network controller for the wing feature. Each request method serializes a message
 * through Module_51 and sends it on AppNet.gameNet. The handler registered for that reply in
 * NetListener reads the message, shows any nonzero code through ErrorCodeManager, and otherwise
 * updates the WingMode singleton or a view. request4 and request6 store values in fields before
 * sending so their replies can show before-and-after effects. Fun_51_8 relies on the grow deltas
 * that Fun_51_3 stores in WingMode.list_TrainValue.
 */
using System.Collections.Generic;
using static com.game.AppNet;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using com.game.Public.Message;
using PCustomDataType;
using Com.Game.Module.Waiting;
using XLua;

namespace Assets.Scripts.com.game.module.Alchemy.Wing {
    [Hotfix]
    class WingControl : BaseControl<WingControl> {
        /// <summary>
        /// Values captured just before a request is sent, for use when its reply arrives.
        /// </summary>
        private int oldLv;
        private int oldAwakenId;
        private int oldAwakenLv;

        public WingControl() {
            // Each starts at -1 until request4 or request6 first assigns it.
            oldLv = -1;
            oldAwakenId = -1;
            oldAwakenLv = -1;
        }

        /// <summary>
        /// 模型初始化，并添加监听
        /// </summary>
        protected override void NetListener() {
            // Binds each incoming command id to the handler that parses its reply, then loads the
            // WingMode configuration.
            AppNet.main.addCMD(13057u, Fun_51_1);
            AppNet.main.addCMD(13058u, Fun_51_2);
            AppNet.main.addCMD(13059u, Fun_51_3);
            AppNet.main.addCMD(13060u, Fun_51_4);
            AppNet.main.addCMD(13061u, Fun_51_5);
            AppNet.main.addCMD(13062u, Fun_51_6);
            AppNet.main.addCMD(13063u, Fun_51_7);
            AppNet.main.addCMD(13064u, Fun_51_8);

            Singleton<WingMode>.Instance.InitConfig();
        }

        /// <summary>
        /// 合成
        /// </summary>
        /// <param name="id"></param>
        public void request1(uint id) {
            // The id is narrowed to a byte, so only its low 8 bits are sent; for example, 300
            // becomes 44.
            var stream = Module_51.write_51_1((byte)id);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_1(INetData data) {
            WingGetMsg_51_1 msg = new WingGetMsg_51_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("WingControl_100"));
        }

        public void request2() {
            var stream = Module_51.write_51_2();
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_2(INetData data) {
            WingInfoMsg_51_2 msg = new WingInfoMsg_51_2();
            msg.read(data.GetMemoryStream());
            // This reply has no code check and is handed straight to WingMode.
            Singleton<WingMode>.Instance.updateWingInfo(msg);
        }

        public void request3(bool isAutoBuy, byte times = 1) {
            var stream = Module_51.write_51_3(isAutoBuy, times);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_3(INetData data) {
            // The waiting view is closed before the code check, so it closes on failure as well as
            // success.
            Singleton<WaitingView>.Instance.CloseView();
            WingFeedMsg_51_3 msg = new WingFeedMsg_51_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The deltas are kept so that Fun_51_8 can apply them to growAdd when the result is
            // saved.
            Singleton<WingMode>.Instance.list_TrainValue = msg.growDelta;
            Singleton<WingMode>.Instance.DataUpdate(Singleton<WingMode>.Instance.UPDATE_CODE_3);
        }

        public void request4()
        {
            // The level is read before sending so the upgrade alert holds the pre-upgrade level;
            // the reply handler only reports errors.
            oldLv = Singleton<WingMode>.Instance.wingInfo.level;
            Singleton<WingUpAlert>.Instance.setViweData(oldLv);
            var stream = Module_51.write_51_4();
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_4(INetData data) {
            WingUpMsg_51_4 msg = new WingUpMsg_51_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void request5(uint id) {
            var stream = Module_51.write_51_5(id);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_5(INetData data) {
            WingOnMsg_51_5 msg = new WingOnMsg_51_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<WingMode>.Instance.wingEquipedSuccsed();
            MessageManager.Show(LanguageManager.GetWord("WingControl_200"));
        }

        public void request6(uint id, bool isAutoBuy) {
            // The wing remembered for the star tween is the one selected in WingView, not the id
            // argument that is sent.
            var selectedWingID = Singleton<WingView>.Instance.curSeclectGoodsId;
            var ownWing = Singleton<WingMode>.Instance.FindOwnWing(selectedWingID);
            if (ownWing != null)
            {
                oldAwakenId = (int)selectedWingID;
                // The stored awaken value is truncated to a byte; if the selected wing is not
                // owned, both fields keep their previous values.
                oldAwakenLv = (byte)ownWing.val;
            }
            var stream = Module_51.write_51_6(id, isAutoBuy);
            AppNet.gameNet.send(stream);
        }
        private void Fun_51_6(INetData data) {
            WingAwakeMsg_51_6 msg = new WingAwakeMsg_51_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The bless value is updated on every successful reply; isUp then chooses between the
            // star animation, fed with the pre-request id and level, and a text message.
            Singleton<WingMode>.Instance.updateWingBless(msg.id, msg.awakeBless);
            if (msg.isUp) {
                Singleton<WingAwakenView>.Instance.playStarTween((uint)oldAwakenId, (byte)oldAwakenLv);
            }
            else {
                MessageManager.Show(LanguageManager.GetWord("WingControl_400"));
            }
        }

        public void Fun_51_7(INetData data = null) {
            WingPresentWingStateMsg_51_7 msg = new WingPresentWingStateMsg_51_7();
            msg.read(data.GetMemoryStream());
            // The pairs are copied into a map keyed by item.key, so a repeated key keeps its last
            // value.
            Dictionary<uint, uint> list = new Dictionary<uint,uint>();
            foreach (PKeyValue item in msg.list)
            {
                list[item.key] = item.val;
            }
            Singleton<WingMode>.Instance.DataUpdate(Singleton<WingMode>.Instance.UPDATE_CODE_7);
        }

        public void request8() {
            var stream = Module_51.write_51_8();
            AppNet.gameNet.send(stream);
        }

        public void Fun_51_8(INetData data = null)
        {
            WingSaveGrowDeltaMsg_51_8 msg = new WingSaveGrowDeltaMsg_51_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The loop runs over growAdd's count and indexes allValue with the same i, so allValue
            // needs at least that many entries.
            var length_2 = Singleton<WingMode>.Instance.wingInfo.growAdd.Count;
            List<PKeyValue> allValue = Singleton<WingMode>.Instance.list_TrainValue;
            // If no training result is cached, the deltas stored in wingInfo are applied instead.
            if (allValue.Count <= 0)
            {
                allValue = Singleton<WingMode>.Instance.wingInfo.growDelta;
            }
            for (int i = 0; i < length_2; ++i)
            {
                // A key of 0 adds the value and any other key subtracts it; for example, with
                // growAdd[i] = 10 and val 3, key 0 gives 13 and key 1 gives 7.
                if (allValue[i].key == 0){
                    Singleton<WingMode>.Instance.wingInfo.growAdd[i] += allValue[i].val;
                }
                else{
                    Singleton<WingMode>.Instance.wingInfo.growAdd[i] -= allValue[i].val;
                }
            }
            // Listeners are notified only after every growAdd entry has been adjusted.
            Singleton<WingMode>.Instance.DataUpdate(Singleton<WingMode>.Instance.UPDATE_CODE_8);
        }
    }
}
