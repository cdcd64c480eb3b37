/*
 * Links the relic feature to the network. NetListener binds five command ids to handlers that read
 * a 118-series message and pass its data to RelicMode, and for train and advance also to
 * RelicView. The request methods build 118 messages and send them through AppNet.gameNet without
 * waiting. A reply with a non-zero code only shows an error, so the model is not updated.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Relic
{
    public class RelicControl : BaseControl<RelicControl>
    {
        #region 1、界面加载

        protected override void NetListener()
        {
            // Command ids 30209 to 30213 map in order to handlers 118_1 through 118_5.
            AppNet.main.addCMD(30209, Fun_118_1);
            AppNet.main.addCMD(30210, Fun_118_2);
            AppNet.main.addCMD(30211, Fun_118_3);
            AppNet.main.addCMD(30212, Fun_118_4);
            AppNet.main.addCMD(30213, Fun_118_5);
        }


        #endregion

        #region 2、服务器数据监听

        /// <summary>
        /// Unlike handlers 3 to 5, the info and choose replies carry no code check, and their data
        /// is always applied.
        /// </summary>
        private void Fun_118_1(INetData data)
        {
            RelicInfoMsg_118_1 msg = new RelicInfoMsg_118_1();
            msg.read(data.GetMemoryStream());

            RelicMode.Instance.UpdateMyRelicList(msg.list);
        }

        private void Fun_118_2(INetData data)
        {
            RelicChooseMsg_118_2 msg = new RelicChooseMsg_118_2();
            msg.read(data.GetMemoryStream());

            RelicMode.Instance.UpdateFollowRelic(msg.relicId, msg.lvl);
        }

        private void Fun_118_3(INetData data)
        {
            RelicTrainMsg_118_3 msg = new RelicTrainMsg_118_3();
            msg.read(data.GetMemoryStream());
            // On success the view is told first, with 1, the multiplier and the added exp; the
            // advance handler passes 2 and the added bless instead.
            if (msg.code == 0)
            {
                RelicView.Instance.ChangeMessage(1, msg.multi, msg.addExp);
                RelicMode.Instance.UpdateTrainInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_118_4(INetData data)
        {
            RelicAdvanceMsg_118_4 msg = new RelicAdvanceMsg_118_4();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                RelicView.Instance.ChangeMessage(2, msg.multi, msg.addBless);
                RelicMode.Instance.UpdateBreakInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void Fun_118_5(INetData data)
        {
            RelicGenerateMsg_118_5 msg = new RelicGenerateMsg_118_5();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                RelicMode.Instance.UpdateNewRelic(msg.relicId);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        #endregion

        #region 3、服务器请求

        /// <summary>
        /// Each request only sends. Results come back through the command handlers registered in
        /// NetListener.
        /// </summary>
        public void GetRelicInfo()
        {
            var ms = Module_118.write_118_1();
            AppNet.gameNet.send(ms);
        }

        public void ShowRelic(uint relicId, byte lvl)
        {
            var ms = Module_118.write_118_2(relicId, lvl);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// isAutoBuy is passed to the server unchanged, and Break does the same.
        /// </summary>
        public void Train(uint relicId, bool isAutoBuy)
        {
            var ms = Module_118.write_118_3(relicId, isAutoBuy);
            AppNet.gameNet.send(ms);
        }

        public void Break(uint relicId, bool isAutoBuy)
        {
            var ms = Module_118.write_118_4(relicId, isAutoBuy);
            AppNet.gameNet.send(ms);
        }

        public void GetRelic(uint relicId)
        {
            var ms = Module_118.write_118_5(relicId);
            AppNet.gameNet.send(ms);
        }

        #endregion
    }
}
