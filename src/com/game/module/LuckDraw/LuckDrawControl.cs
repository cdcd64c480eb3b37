/*
 * Registers handlers for the eight treasure draw replies; each command number is 33*256 plus the
 * sub id, so 33_1 is 8449. Info, soul chest, score and shop replies go straight to LuckDrawMode,
 * which stores them and notifies its listeners. Draw, soul chest purchase and exchange replies
 * carry a code. A non-zero code shows the error and stops, while success opens a view with the
 * reward instead of touching the mode.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.LuckDraw
{
    /// <summary>
    /// The treasure draw's replies (module 33). 33_5 is both the first-ten-draws flag (one byte)
    /// and the ranking, told apart by their length.
    /// </summary>
    public class LuckDrawControl : BaseControl<LuckDrawControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(8449u, Fun_33_1);
            AppNet.main.addCMD(8450u, Fun_33_2);
            AppNet.main.addCMD(8451u, Fun_33_3);
            AppNet.main.addCMD(8452u, Fun_33_4);
            AppNet.main.addCMD(8453u, Fun_33_5);
            AppNet.main.addCMD(8454u, Fun_33_6);
            AppNet.main.addCMD(8455u, Fun_33_7);
            AppNet.main.addCMD(8456u, Fun_33_8);
        }

        private void Fun_33_1(INetData data)
        {
            ChoujiangInfoMsg_33_1 msg = new ChoujiangInfoMsg_33_1();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_33_2(INetData data)
        {
            ChoujiangDoMsg_33_2 msg = new ChoujiangDoMsg_33_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Every draw sent through 33_2 shares this reply, and its rewards go to
            // HunXiaRewardView.
            Singleton<HunXiaRewardView>.Instance.OpenView(msg.reward);
        }

        private void Fun_33_3(INetData data)
        {
            ChoujiangSoulChestInfoMsg_33_3 msg = new ChoujiangSoulChestInfoMsg_33_3();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateHunXiaInfo(msg);
        }

        private void Fun_33_4(INetData data)
        {
            ChoujiangSoulChestMsg_33_4 msg = new ChoujiangSoulChestMsg_33_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The soul chest purchase shows its rewards in the same view as an ordinary draw.
            Singleton<HunXiaRewardView>.Instance.OpenView(msg.reward);
        }

        private void Fun_33_5(INetData data)
        {
            System.IO.MemoryStream stream = data.GetMemoryStream();
            // Counts the bytes still unread: exactly one means the first-ten-draws flag, and
            // anything else, including zero, is read as a ranking.
            if (stream.Length - stream.Position == 1)
            {
                ChoujiangFirstTenTimesMsg_33_5 first = new ChoujiangFirstTenTimesMsg_33_5();
                // The same stream is read on from its current position, so both messages decode
                // from the same unread bytes.
                first.read(stream);
                Singleton<LuckDrawMode>.Instance.UpdateFirstTenTimes(first);
                return;
            }
            ChoujiangRankMsg_33_5 msg = new ChoujiangRankMsg_33_5();
            msg.read(stream);
            Singleton<LuckDrawMode>.Instance.UpdateRank(msg);
        }

        private void Fun_33_6(INetData data)
        {
            ChoujiangScoreMsg_33_6 msg = new ChoujiangScoreMsg_33_6();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateScore(msg);
        }

        private void Fun_33_7(INetData data)
        {
            ChoujiangShopMsg_33_7 msg = new ChoujiangShopMsg_33_7();
            msg.read(data.GetMemoryStream());
            Singleton<LuckDrawMode>.Instance.UpdateExchangeShop(msg);
        }

        private void Fun_33_8(INetData data)
        {
            ChoujiangExchangeMsg_33_8 msg = new ChoujiangExchangeMsg_33_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Adds the exchanged goods and their count to the new-items alert; addComplete follows
            // the adds.
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.goodsId, msg.num, 0);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
        }
    }
}
