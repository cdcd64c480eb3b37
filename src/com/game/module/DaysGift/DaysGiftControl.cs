/*
 * Sends the login days' gift request (29_7) and passes the list from its reply to
 * DaysGiftMode.UpdateGiftsInfo.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.DaysGift
{
    /// <summary>
    /// Asks for the login days' gifts (29_7) and hands their list to DaysGiftMode.UpdateGiftsInfo.
    /// </summary>
    public class DaysGiftControl : BaseControl<DaysGiftControl>
    {
        protected override void NetListener()
        {
            // 7431 is 29*256+7, the same id the request and reply share.
            AppNet.main.addCMD(7431u, Fun_29_7);
        }

        public void GetInfo()
        {
            MemoryStream stream = Module_29.write_29_7();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_7(INetData data)
        {
            GiftDaysGiftInfoMsg_29_7 msg = new GiftDaysGiftInfoMsg_29_7();
            msg.read(data.GetMemoryStream());
            DaysGiftMode.Instance.UpdateGiftsInfo(msg.list);
        }
    }
}
