/*
 * Connects the gift module to the network. Replies to the info request are read and passed whole
 * to HundredGiftMode. Purchase replies close the waiting view; a nonzero code shows an error and
 * stops, and otherwise the bought gift is marked in the mode by id. GetInfo and Send29_92 only
 * write and send the requests.
 */
using com.game;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.net;
using Proto;
using com.net.interfaces;

namespace Com.Game.Module.HundredGift
{
    public class HundredGiftControl : BaseControl<HundredGiftControl>
    {
        /// <summary>
        /// 注册29模块消息
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(7515, Fun_29_91);
            AppNet.main.addCMD(7516, Fun_29_92);
        }

        private void Fun_29_91(INetData data)
        {
            GiftHundredInfoMsg_29_91 read = new GiftHundredInfoMsg_29_91();
            read.read(data.GetMemoryStream());

            Singleton<HundredGiftMode>.Instance.UpdateGiftsInfo(read);
        }

        /// <summary>
        /// 请求获取礼包信息
        /// </summary>
        public void GetInfo()
        {
            var _memStream = Module_29.write_29_91();
            AppNet.gameNet.send(_memStream);
        }

        public void Send29_92(uint id)
        {
            var _memStream = Module_29.write_29_92(id);
            AppNet.gameNet.send(_memStream);
        }

        private void Fun_29_92(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GiftBuyHundredMsg_29_92 read = new GiftBuyHundredMsg_29_92();
            read.read(data.GetMemoryStream());
            // A nonzero code ends here, so the mode is not changed and the gift view stays open.
            if (read.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(read.code);
                return;
            }

            Singleton<HundredGiftMode>.Instance.UpdateGiftsInfo(read.id);
        }
    }
}
