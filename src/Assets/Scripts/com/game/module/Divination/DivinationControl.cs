/*
 * Runs the fortune-draw feature over the network. The four request methods serialize a message
 * through Module_79 and send it on AppNet.gameNet, and NetListener binds the four reply commands
 * to handlers. Each handler reads its reply and, if the reply carries no nonzero code, passes the
 * data to the DivinationMode singleton, which stores it and notifies listeners. The draw reply
 * also shows the first grand reward and plays a screen effect. The reset reply reopens the view if
 * it is open.
 */
using System.IO;
using com.game;
using com.game.module.effect;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using PCustomDataType;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.module.WaBao;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Divination
{
    public class DivinationControl : BaseControl<DivinationControl>
    {

        protected override void NetListener()
        {
            // Commands 20225 to 20228 map in order to the 79_1 to 79_4 handlers; replies arrive on
            // AppNet.main while requests go out on AppNet.gameNet.
            AppNet.main.addCMD(20225u, Fun_79_1);
            AppNet.main.addCMD(20226u, Fun_79_2);
            AppNet.main.addCMD(20227u, Fun_79_3);
            AppNet.main.addCMD(20228u, Fun_79_4);
        }

        private void Fun_79_4(INetData data)
        {
            var msg = new DivineResetMsg_79_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Closing and then opening runs the view's open handling again after a successful
            // reset; a view that is not open is left alone.
            if (Singleton<DivinationView>.Instance.IsOpened)
            {
                Singleton<DivinationView>.Instance.CloseView();
                Singleton<DivinationView>.Instance.OpenView();
            }
        }

        private void Fun_79_3(INetData data)
        {
            var msg = new DivineRefreshMsg_79_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                // Unlike the other handlers, this one treats any nonzero refresh code the same
                // way: it shows a prompt whose confirm action opens the mall on its pay-only page,
                // and the code itself is not shown.
                ConfirmMgr.Instance.ShowCommonAlert(
                    LanguageManager.GetWord("DivinationControl_200"),
                    "BUY_VIGOUR",
                    () => {
                            Singleton<global::com.game.module.Mall.MallMainView>.Instance.OpenView(global::com.game.module.Mall.MallMainView.OpenType.onlyPay);
                        },
                        LanguageManager.GetWord("FiveRefineRewardView_200"),
                    null,
                    LanguageManager.GetWord("FiveRefineRewardView_300"));
                return;
            }
            // The board and the refresh counters change here; the mode rebuilds the open
            // positions and draw count from the new board.
            Singleton<DivinationMode>.Instance.onFlash(msg.itemList, msg.refreshCount, msg.freeRefreshCount);
        }

        private void Fun_79_1(INetData data)
        {
            var msg = new DivineInfoMsg_79_1();
            msg.read(data.GetMemoryStream());
            Singleton<DivinationMode>.Instance.getDivinationInfo(msg);
        }

        private void Fun_79_2(INetData data)
        {
            var msg = new DivineDivineMsg_79_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The mode is updated before the alert below, so isMy_grandReward is already set when
            // listeners handle the draw result.
            Singleton<DivinationMode>.Instance.getDivinationReward(msg);

            if (msg.grandReward.Count > 0)
            {
                // Only the first grand-reward entry is shown, even when the list holds more.
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.grandReward[0].id, msg.grandReward[0].count, msg.grandReward[0].bind);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                EffectMgr.Instance.CreateUIEffect("30014", Vector3.zero, null, true, new Effect.EffectCreateCallback(Singleton<DiggerControl>.Instance.EffectCreatedCallback), false, false, false, false, true, false);
                // DiggerControl's callback is used to create the effect, and DiggerControl also
                // tears it down after a delay of 4, so both steps depend on that controller.
                vp_Timer.In(4, Singleton<DiggerControl>.Instance.destroyEffect);
            }
        }

        public void request_79_1()
        {
            MemoryStream stream = Module_79.write_79_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// pos is a single board position; the mode tracks positions 1 to 12.
        /// </summary>
        public void request_79_2(byte pos)
        {
            MemoryStream stream = Module_79.write_79_2(pos);
            AppNet.gameNet.send(stream);
        }

        public void request_79_3()
        {
            MemoryStream stream = Module_79.write_79_3();
            AppNet.gameNet.send(stream);
        }

        public void request_79_4()
        {
            MemoryStream stream = Module_79.write_79_4();
            AppNet.gameNet.send(stream);
        }

        private static ClickCallback cte;
    }
}
