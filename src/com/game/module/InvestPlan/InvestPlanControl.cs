/*
 * Client-side request and reply handling for investment plans, recharge activities, the "Haoli"
 * gift list, a share reward and a payment rank list. Request methods build a stream with a
 * Module_29 writer and send it on AppNet.gameNet. The handlers registered in NetListener decode
 * each reply and pass its fields to the InvestPlanMode singleton. Reply handlers for claim and buy
 * requests also close the WaitingView that callers such as InvestPlanItem open. The only state
 * held here is buyPlanName, which BuyInvestPlan sets and the buy-result handler reads.
 */
using System.IO;
using com.game.module.test;
using Proto;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.manager;
using Com.Game.Module.CommonNewItemsAlert;
using com.game;
using com.net.interfaces;

namespace com.game.module.InvestPlan
{
    /// <summary>
    /// Runs as a singleton through BaseControl, so every caller shares one instance and therefore
    /// one buyPlanName.
    /// </summary>
    class InvestPlanControl:BaseControl<InvestPlanControl>
    {
        /// <summary>
        /// Plan title shown in the buy-success message; it holds a language-table default until
        /// BuyInvestPlan replaces it.
        /// </summary>
        string buyPlanName;

        public InvestPlanControl()
        {
            // Fills the name at construction so that a buy result arriving before any
            // BuyInvestPlan call still has text to show.
            buyPlanName = LanguageManager.GetWord("InvestPlanControl_800");
        }

        /// <summary>
        /// Binds each command id to its reply handler; a reply whose id is missing from this list
        /// is never decoded here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(7435u, Fun_29_11);
            AppNet.main.addCMD(7436u, Fun_29_12);
            AppNet.main.addCMD(7437u, Fun_29_13);
            AppNet.main.addCMD(7438u, Fun_29_14);
            AppNet.main.addCMD(7439u, Fun_29_15);
            AppNet.main.addCMD(7440u, Fun_29_16);
            AppNet.main.addCMD(7454u, Fun_29_30);
            AppNet.main.addCMD(7455u, Fun_29_31);
            AppNet.main.addCMD(7456u, Fun_29_32);
            AppNet.main.addCMD(7457u, Fun_29_33);
            AppNet.main.addCMD(7461u, Fun_29_37);
            AppNet.main.addCMD(7475u, Fun_29_51);
        }

        /// <summary>
        /// 接收 捐赠排行
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_51(INetData data)
        {
            // The rank list is handed whole to the mode, which replaces its copy; nothing is
            // filtered or sorted here.
            GiftPayRankInfoMsg_29_51 msg = new GiftPayRankInfoMsg_29_51();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdatePayTopList(msg.list);
        }

        /// <summary>
        /// 接收投资计划信息
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_11(INetData data)
        {
            GiftInvestmentPlanInfoMsg_29_11 msg = new GiftInvestmentPlanInfoMsg_29_11();
            msg.read(data.GetMemoryStream());
            // isUpdate is passed along with the info so that the mode, not this handler, decides
            // between a full refresh and a partial one.
            Singleton<InvestPlanMode>.Instance.UpdateInvestInfo(msg.isUpdate,msg.info);
        }

        /// <summary>
        /// 接收购买投资计划结果
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_12(INetData data)
        {
            GiftBuyInvestmentPlanMsg_29_12 msg = new GiftBuyInvestmentPlanMsg_29_12();
            msg.read(data.GetMemoryStream());
            // The overlay is closed before the code is checked, so it clears on both success and
            // failure.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                // A nonzero code is shown as an error, and neither the mode nor buyPlanName is
                // touched.
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // The text is the plan title from the latest BuyInvestPlan call, placed between
                // two language-table words.
                MessageManager.Show(LanguageManager.GetWord("InvestPlanControl_400")  + buyPlanName
                        + LanguageManager.GetWord("InvestPlanControl_500"));
            }
        }

        /// <summary>
        /// 接收购买投资计划领奖结果
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_13(INetData data)
        {
            GiftGetInvestmentPlanRewardMsg_29_13 msg = new GiftGetInvestmentPlanRewardMsg_29_13();
            msg.read(data.GetMemoryStream());
            // Closes the overlay that InvestPlanItem.GetOnClick opened with DelayOpenView; it
            // closes whatever the result.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // The mode's plan data is updated before the message is shown, so any view refresh
                // it triggers sees the claimed state.
                Singleton<InvestPlanMode>.Instance.UpdateInvestInfoByBuy(msg.id);

                // The title is read from SysInvestmentVo config using the id the server returned;
                // this happens only when the code is 0.
                string title = BaseDataMgr.instance.GetDataById<data.SysInvestmentVo>(msg.id).title;
                MessageManager.Show(LanguageManager.GetWord("InvestPlanControl_600") + title
                + LanguageManager.GetWord("InvestPlanControl_700"));
            }
        }

        /// <summary>
        /// 活动详细信息
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_14(INetData data)
        {
            GiftPayActivityInfoMsg_29_14 msg = new GiftPayActivityInfoMsg_29_14();
            msg.read(data.GetMemoryStream());
            // Passes the complete activity info to SetPayActivityInfo, while Fun_29_15 passes an
            // update to UpdatePayActivityInfo.
            Singleton<InvestPlanMode>.Instance.SetPayActivityInfo(msg.info);
        }

        /// <summary>
        /// 活动详细信息
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_15(INetData data)
        {
            GiftUpdatePayActivityInfoMsg_29_15 msg = new GiftUpdatePayActivityInfoMsg_29_15();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdatePayActivityInfo(msg.info);
        }

        /// <summary>
        /// 接收充值活动领取结果
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_16(INetData data)
        {
            GiftGetPayActivityRewardMsg_29_16 msg = new GiftGetPayActivityRewardMsg_29_16();
            msg.read(data.GetMemoryStream());
            // On success, the mode is told which reward, by activity id and index, was claimed; on
            // failure only the error is shown.
            if (msg.code == 0)
            {
                Singleton<InvestPlanMode>.Instance.GetPayActivityReward(msg.id, msg.index);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 领取充值活动奖励
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        public void GetActivitiesReward( uint id,byte index )
        {
            // The claim result comes back through Fun_29_16.
            MemoryStream stream = Module_29.write_29_16(id, index);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求活动详细信息
        /// </summary>
        public void RequestActivitiesInfo()
        {
            // The answer arrives through Fun_29_14.
            MemoryStream stream = Module_29.write_29_14();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求投资计划信息
        /// </summary>
        public void RequestInvestPlanInfo()
        {
            // The answer arrives through Fun_29_11.
            MemoryStream stream = Module_29.write_29_11();
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// 发送购买投资计划协议
        /// </summary>
        /// <param name="id"></param>
        public void BuyInvestPlan(ushort id)
        {
            MemoryStream stream = Module_29.write_29_12(id);
            AppNet.gameNet.send(stream);
            // The title is stored right after sending so that Fun_29_12 can name the plan; if a
            // second buy is sent before the first reply, the message shows the later plan's title.
            buyPlanName = BaseDataMgr.instance.GetDataById<data.SysInvestmentVo>(id).title;
        }


        /// <summary>
        /// 发送领取投资计划奖励
        /// </summary>
        /// <param name="id"></param>
        public void GetInvestPlanReward(ushort id) 
        {
            // The result is handled by Fun_29_13, which closes the waiting overlay and updates the
            // mode on success.
            MemoryStream stream = Module_29.write_29_13(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求好礼详细信息
        /// </summary>
        public void RequestHaoliInfo()
        {
            // The reply is handled by Fun_29_30.
            MemoryStream stream = Module_29.write_29_30();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 领取好礼奖励
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        public void GetHaoliReward(uint id,uint index)
        {
            // The claim result arrives through Fun_29_32.
            MemoryStream stream = Module_29.write_29_32(id, index);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 接收好礼详细信息
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_30(INetData data)
        {
            GiftSuperGiftInfoMsg_29_30 msg = new GiftSuperGiftInfoMsg_29_30();
            msg.read(data.GetMemoryStream());
            // The whole info list from the reply replaces the mode's Haoli list through
            // UpdateHaoliList.
            Singleton<InvestPlanMode>.Instance.UpdateHaoliList(msg.info);
        }

        /// <summary>
        /// 接收好礼更新信息
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_31(INetData data)
        {
            GiftUpdateSuperGiftInfoMsg_29_31 msg = new GiftUpdateSuperGiftInfoMsg_29_31();
            msg.read(data.GetMemoryStream());
            // A single entry is updated: id and index select it, and count and state are its new
            // values.
            Singleton<InvestPlanMode>.Instance.UpdateHaoliInfo(msg.id, msg.index, msg.count, msg.state);
        }

        /// <summary>
        /// 接收好礼领取结果
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_32(INetData data)
        {
            GiftGetSuperGiftRewardMsg_29_32 msg = new GiftGetSuperGiftRewardMsg_29_32();
            msg.read(data.GetMemoryStream());
            // The overlay is closed before the result is checked, as in the other claim handlers.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<InvestPlanMode>.Instance.UpdateHaoliReward(msg.id, msg.index);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 接收已完成周/月参与的数量
        /// </summary>
        /// <param name="data"></param>
        public void Fun_29_33(INetData data)
        {
            GiftUpdateSuperGiftLimitMsg_29_33 msg = new GiftUpdateSuperGiftLimitMsg_29_33();
            msg.read(data.GetMemoryStream());
            // The decoded data is forwarded unchanged to the mode as the new limit values.
            Singleton<InvestPlanMode>.Instance.UpdateHaoliLimit(msg.data);
        }
        /// <summary>
        /// 接收魔仙分享成功结果
        /// </summary>
        /// <param name="data"></param>
        private void Fun_29_37(INetData data)
        {
            GiftFbShareMsg_29_37 msg = new GiftFbShareMsg_29_37();
            msg.read(data.GetMemoryStream());
            // Only on code 0 is a goods entry built from fixed literal ids added to the new-items
            // alert and then completed; a nonzero code shows nothing.
            if (msg.code == 0)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(100001u,20u,0);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }

        /// <summary>
        /// 绑定、分享成功领取
        /// </summary>
        /// <param name="type"></param>
        public void GetFacebookReward(byte type)
        {
            // type is forwarded unchanged, and the reply goes to Fun_29_37.
            MemoryStream stream = Module_29.write_29_37(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求充值排名
        /// </summary>
        public void GetPayTopListInfo()
        {
            // The rank list comes back through Fun_29_51.
            MemoryStream stream = Module_29.write_29_51();
            AppNet.gameNet.send(stream);
        }
    }
}
