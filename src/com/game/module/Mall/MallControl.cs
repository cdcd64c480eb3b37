/*
 * Routes mall, payment and first-pay/VIP reward messages from the server. NetListener registers a
 * handler for each command id with AppNet.main. Each handler creates its message type and fills it
 * with read from the packet's MemoryStream. It then either stores the data in the MallMode,
 * VIPModel or PayView singletons, or shows the code through ErrorCodeManager. Outgoing first-pay
 * requests are built by Module_29 and sent on AppNet.gameNet. Several handlers also close the
 * WaitingView, and AutoRunOpenNpcShop walks the player to a fixed NPC.
 */
using System.IO;
using Assets.Scripts.com.game.module.VIP;
using com.game;
using com.game.consts;
using static com.game.Main;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using LitJson;
using Proto;
using UnityEngine;
using com.game.autoroad;
using com.game.Public.LocalVar;
using com.elrinia.bases.display;
using XLua;

namespace com.game.module.Mall
{
    public class MallControl : BaseControl<MallControl>
    {

        #region 基础接口
        /// <summary>
        /// Each command id equals the first number in the handler's name times 256 plus the second,
        /// e.g. 11521 = 45*256+1 for Fun_45_1 and 3849 = 15*256+9 for Fun_15_9. A new handler needs
        /// both an id registered here and a matching method.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(11521u, Fun_45_1);
            AppNet.main.addCMD(11523u, Fun_45_3);
            AppNet.main.addCMD(11525u, Fun_45_5);
            AppNet.main.addCMD(11526u, Fun_45_6);
            AppNet.main.addCMD(11527u, Fun_45_7);
            AppNet.main.addCMD(11550u, Fun_45_30);
            AppNet.main.addCMD(3841u, Fun_15_1);
            AppNet.main.addCMD(3842u, Fun_15_2);
            AppNet.main.addCMD(3843u, Fun_15_3);
            AppNet.main.addCMD(3844u, Fun_15_4);
            AppNet.main.addCMD(3845u, Fun_15_5);
            AppNet.main.addCMD(3846u, Fun_15_6);
            AppNet.main.addCMD(3847u, Fun_15_7);
            AppNet.main.addCMD(3848u, Fun_15_8);
            AppNet.main.addCMD(3849u, Fun_15_9);
            AppNet.main.addCMD(7433u, Fun_29_9);
            AppNet.main.addCMD(7434u, Fun_29_10);
            AppNet.main.addCMD(11551u, Fun_45_31);
            AppNet.main.addCMD(11552u, Fun_45_32);
            AppNet.main.addCMD(11553u, Fun_45_33);
        }
        #endregion

        #region 网络返回
        private void Fun_15_6(INetData data)
        {
            MallServLimitBuyLogMsg_15_6 MallServLimitBuyLogMsg_ = new MallServLimitBuyLogMsg_15_6();
            MallServLimitBuyLogMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.BuyLogInfo(MallServLimitBuyLogMsg_);
            // IsOpened is checked before closing, unlike Fun_15_2. The UPDATE_LOG notification
            // goes out only after the log has been stored.
            if (Singleton<WaitingView>.Instance.IsOpened)
            {
                Singleton<WaitingView>.Instance.CloseView();
            }
            Singleton<MallMode>.Instance.DataUpdate(Singleton<MallMode>.Instance.UPDATE_LOG);
        }

        private void Fun_15_7(INetData data)
        {
            MallBuyLivenessInfoMsg_15_7 MallBuyLivenessInfoMsg_ = new MallBuyLivenessInfoMsg_15_7();
            MallBuyLivenessInfoMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.LivenessInfo(MallBuyLivenessInfoMsg_);
        }


        private void Fun_15_8(INetData data)
        {
            MallGetBuyRewardMsg_15_8 MallGetBuyRewardMsg_ = new MallGetBuyRewardMsg_15_8();
            MallGetBuyRewardMsg_.read(data.GetMemoryStream());
            // Only code 0 applies the reward and then calls ApplyBuyLivenessInfo; any other code
            // just shows the error.
            if (MallGetBuyRewardMsg_.code == 0)
            {
                Singleton<MallMode>.Instance.RewardCallback(MallGetBuyRewardMsg_.id);
                Singleton<MallMode>.Instance.ApplyBuyLivenessInfo();
            }
            else
            {
                ErrorCodeManager.ShowError(MallGetBuyRewardMsg_.code);
            }
        }
        private void Fun_15_9(INetData data)
        {
            MallUpdatDiamBindGoodsMsg_15_9 MallUpdatDiamBindGoodsMsg_ = new MallUpdatDiamBindGoodsMsg_15_9();
            MallUpdatDiamBindGoodsMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.UpdateCanBuyByBindDiamond(MallUpdatDiamBindGoodsMsg_);
        }
        private void Fun_15_4(INetData data)
        {
            MallNoticeGiveMsg_15_4 MallNoticeGiveMsg_ = new MallNoticeGiveMsg_15_4();
            MallNoticeGiveMsg_.read(data.GetMemoryStream());
            // The MallControl_100 template receives a colour tag as argument 0 and the sender's
            // friendName as argument 1.
            string notice = string.Format(LanguageManager.GetWord("MallControl_100"), "[1aba00]", MallNoticeGiveMsg_.friendName);
            MessageManager.Show(notice, MessageManager.ShowType.NORMAL, 0, null, null);
        }
        private void Fun_15_5(INetData data)
        {
            MallPushGoodsMsg_15_5 MallPushGoodsMsg_ = new MallPushGoodsMsg_15_5();
            MallPushGoodsMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.PushGoodsID = MallPushGoodsMsg_.id;
            Singleton<MallMode>.Instance.PushGoodsPage = MallPushGoodsMsg_.page;
            // The relative countdown becomes an absolute Time.time deadline: a countdown of 30
            // received at Time.time 100 stores 130.
            Singleton<MallMode>.Instance.PushGoodsCountdown = MallPushGoodsMsg_.countdown + Time.time;
        }
        private void Fun_15_3(INetData data)
        {
            MallGiveGoodsMsg_15_3 MallGiveGoodsMsg_ = new MallGiveGoodsMsg_15_3();
            MallGiveGoodsMsg_.read(data.GetMemoryStream());
            if (MallGiveGoodsMsg_.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MallControl_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                Singleton<MallMode>.Instance.updateGiftGoods(MallGiveGoodsMsg_);
            }
            else
            {
                ErrorCodeManager.ShowError(MallGiveGoodsMsg_.code);
            }
        }

        public void Fun_15_1(INetData data)
        {
            MallBuyGoodsMsg_15_1 MallBuyGoodsMsg_ = new MallBuyGoodsMsg_15_1();
            MallBuyGoodsMsg_.read(data.GetMemoryStream());
            // The mail-give notice is shown before the code is checked, so it appears even when
            // the purchase reports an error.
            if (MallBuyGoodsMsg_.mailGive)
            {
                MessageManager.Show(LanguageManager.GetWord("MallControl_400"), MessageManager.ShowType.NORMAL, 0, null,
                    null);
            }
            if (MallBuyGoodsMsg_.code == 0)
            {
                // On success the bought goods are applied and the liveness and limit-buy log
                // follow-ups run. Then the UPDATE_BOX and UPDATE_ZHEGOUSHANGDIAN notifications go
                // out, in that order.
                Singleton<MallMode>.Instance.updateBuyGoods(MallBuyGoodsMsg_);
                Singleton<MallMode>.Instance.ApplyBuyLivenessInfo();
                Singleton<MallMode>.Instance.ApplyServLimitBuyLog();

                Singleton<MallMode>.Instance.DataUpdate(Singleton<MallMode>.Instance.UPDATE_BOX);
                Singleton<MallMode>.Instance.DataUpdate(Singleton<MallMode>.Instance.UPDATE_ZHEGOUSHANGDIAN);
            }
            else
            {
                ErrorCodeManager.ShowError(MallBuyGoodsMsg_.code);
            }
        }

        public void Fun_15_2(INetData data)
        {
            MallLimitInfoMsg_15_2 MallLimitInfoMsg_ = new MallLimitInfoMsg_15_2();
            MallLimitInfoMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.updateLimitInfo(MallLimitInfoMsg_);
            // Closes the WaitingView without checking IsOpened.
            Singleton<WaitingView>.Instance.CloseView();
        }

        public void Fun_45_3(INetData data)
        {
            PayPayGoodsInfoMsg_45_3 PayPayGoodsInfoMsg_ = new PayPayGoodsInfoMsg_45_3();
            PayPayGoodsInfoMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.updatePayInfo(PayPayGoodsInfoMsg_);
        }

        public void Fun_45_1(INetData data)
        {
            PayIosVerifyMsg_45_1 PayIosVerifyMsg_ = new PayIosVerifyMsg_45_1();
            PayIosVerifyMsg_.read(data.GetMemoryStream());
            // The stored confirmation flag is cleared only when GameConst.IsYingYongBao() returns
            // true.
            if (GameConst.IsYingYongBao())
            {
                LocalVarManager.SetBool("Tencent_Pay_Need_Confirm", false);
            }
        }

        public void Fun_45_6(INetData data)
        {
            PayGioneePayOrderMsg_45_6 PayGioneePayOrderMsg_ = new PayGioneePayOrderMsg_45_6();
            PayGioneePayOrderMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.GetPayOrderInfo(PayGioneePayOrderMsg_);
        }

        public void Fun_45_7(INetData data)
        {
            PayTwPayOrderMsg_45_7 PayTwPayOrderMsg_ = new PayTwPayOrderMsg_45_7();
            PayTwPayOrderMsg_.read(data.GetMemoryStream());
            Debug.Log("45_7:" + PayTwPayOrderMsg_.order);
            // A null or empty order is logged but not forwarded to PlatformInterface.payFeedback.
            if (!string.IsNullOrEmpty(PayTwPayOrderMsg_.order))
            {
                PlatformInterface.payFeedback(PayTwPayOrderMsg_.order);
            }
        }

        public void Fun_45_30(INetData data)
        {
            PayTencentPay2Msg_45_30 PayTencentPay2Msg_ = new PayTencentPay2Msg_45_30();
            PayTencentPay2Msg_.read(data.GetMemoryStream());
            if (PayTencentPay2Msg_.code == 0)
            {
                // On success the order with this orderId is cleared from PayView; on failure it
                // stays in place and the error is shown.
                Singleton<PayView>.Instance.ClearTencentOrder(PayTencentPay2Msg_.orderId);
            }
            else
            {
                ErrorCodeManager.ShowError(PayTencentPay2Msg_.code);
            }
        }

        public void Fun_45_31(INetData data)
        {
            PayGpPayMsg_45_31 payGpPayMsg_ = new PayGpPayMsg_45_31();
            payGpPayMsg_.read(data.GetMemoryStream());

            if (payGpPayMsg_.code != 0)
            {
                ErrorCodeManager.ShowError(payGpPayMsg_.code);
            }

            // This feedback is built and sent whatever the code is, so MySDKManager.PayFeedback
            // also receives it after a failure. It is a JSON object with productId and the code
            // converted to a string.
            JsonData jd1 = new JsonData();
            jd1["productId"] = payGpPayMsg_.productId;
            jd1["code"] = payGpPayMsg_.code.ToString();
            MySDKManager.PayFeedback(JsonMapper.ToJson(jd1));
        }

        public void Fun_45_32(INetData data)
        {
            PayPayResultMsg_45_32 payPayResultMsg_ = new PayPayResultMsg_45_32();
            payPayResultMsg_.read(data.GetMemoryStream());
            string message = string.Empty;
            // With a nonzero diamBind, the MallControl_500 text is appended to the MallControl_300
            // template and both diam and diamBind are passed. Otherwise only diam fills
            // MallControl_300.
            if (payPayResultMsg_.diamBind != 0)
            {
                message += string.Format(LanguageManager.GetWord("MallControl_300") + LanguageManager.GetWord("MallControl_500"),
                    payPayResultMsg_.diam, payPayResultMsg_.diamBind);
            }
            else
            {
                message += string.Format(LanguageManager.GetWord("MallControl_300"), payPayResultMsg_.diam);
            }
            ConfirmMgr.Instance.ShowOkAlert(message, "OK", null, string.Empty);
            // Only when GameConst.IsFantiVer() is true does MySDKManager also receive an
            // empty-string feedback after the alert.
            if (GameConst.IsFantiVer())
            {
                MySDKManager.PayFeedback(string.Empty);
            }
        }

        public void Fun_45_33(INetData data)
        {
            PayCreateOrderSignMsg_45_33 payCreateOrderSignMsg_ = new PayCreateOrderSignMsg_45_33();
            payCreateOrderSignMsg_.read(data.GetMemoryStream());
            // The WaitingView is closed before the code is checked, so it closes on both success
            // and error.
            Singleton<WaitingView>.Instance.CloseView();
            if (payCreateOrderSignMsg_.code != 0)
            {
                ErrorCodeManager.ShowError(payCreateOrderSignMsg_.code);
            }
            else
            {
                Singleton<MallMode>.Instance.GetUcPayInfo(payCreateOrderSignMsg_.orderInfo);
            }
        }

        public void Fun_45_5(INetData data)
        {
            PayPayCodeMsg_45_5 payPayCodeMsg_ = new PayPayCodeMsg_45_5();
            payPayCodeMsg_.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.updateGoodsCode(payPayCodeMsg_.info1, payPayCodeMsg_.info2);
        }

        public void Fun_29_9(INetData data)
        {
            GiftVipPayInfoMsg_29_9 GiftVipPayInfoMsg_ = new GiftVipPayInfoMsg_29_9();
            GiftVipPayInfoMsg_.read(data.GetMemoryStream());
            
            // The first-pay state goes to MallMode with a second argument of 0. The vipIds list
            // replaces VIPModel.awardState, and UpdateVIPRewardHHHD is called only after the new
            // ids are stored.
            Singleton<MallMode>.Instance.updateFirstPayInfo(GiftVipPayInfoMsg_.firstPayState, 0);

            Singleton<VIPModel>.Instance.awardState = GiftVipPayInfoMsg_.vipIds;
            Singleton<VIPModel>.Instance.UpdateVIPRewardHHHD();
        }

        public void Fun_29_10(INetData data)
        {
            GiftGetVipPayRewardMsg_29_10 GiftGetVipPayRewardMsg_ = new GiftGetVipPayRewardMsg_29_10();
            GiftGetVipPayRewardMsg_.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (GiftGetVipPayRewardMsg_.code == 0)
            {
                // Type 0 goes to FirstPayRewardSucc. Any other type is passed to UpdateVIPReward
                // and is followed by UpdateVIPRewardHHHD.
                if (GiftGetVipPayRewardMsg_.type == 0)
                {
                    Singleton<MallMode>.Instance.FirstPayRewardSucc();
                }
                else
                {
                    Singleton<MallMode>.Instance.UpdateVIPReward(GiftGetVipPayRewardMsg_.type);

                    Singleton<VIPModel>.Instance.UpdateVIPRewardHHHD();
                }
            }
            else
            {
                ErrorCodeManager.ShowError(GiftGetVipPayRewardMsg_.code);
            }
        }
        #endregion

        #region 外部接口
        public void OpenView()
        {
            Singleton<MallMainView>.Instance.OpenView();
        }
        /// <summary>
        /// Module_29.write_29_9 builds the request; Fun_29_9 is the handler registered for command
        /// 29_9.
        /// </summary>
        public void RequestFirstPayInfo()
        {
            MemoryStream stream = Module_29.write_29_9();
            AppNet.gameNet.send(stream);
        }
        
        /// <summary>
        /// The type is passed unchanged into write_29_10, and Fun_29_10 handles type 0 differently
        /// from other types.
        /// </summary>
        public void GetFirstPayReward(byte type)
        {
            MemoryStream stream = Module_29.write_29_10(type);
            AppNet.gameNet.send(stream);
        }
        #endregion

        #region 内部接口
        public void AutoRunOpenNpcShop()
        {
            // On map 10000, the NPC "100006" is looked up on the current map and walked to only if
            // it is found. From any other map, a RunPathVo targeting map 10000 and that NPC id is
            // used instead.
            if (MeVo.instance.mapId == 10000u)
            {
                BaseDisplay npc = AppMap.Instance.GetNpc("100006");
                if (npc != null)
                {
                    AutoRoad.intance.moveTo(npc);
                }
            }
            else
            {
                AutoRoad.intance.moveTo(new RunPathVo(10000u, 0f, 0f, "100006", "n", 1), null, false);
            }
        }
        #endregion
    }
}
