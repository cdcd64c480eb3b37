using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.DaysGift
{
    /// <summary>
    /// Holds the login gifts (PDailyGiftItem: the days and the goods) and tells the view with
    /// UPDATE_DAILY_GIFT_INFO.
    /// </summary>
    public class DaysGiftMode : BaseMode<DaysGiftMode>
    {
        public readonly int UPDATE_DAILY_GIFT_INFO = 1;

        public List<PDailyGiftItem> GiftsList = new List<PDailyGiftItem>();
        /// <summary>
        /// The player has opened the window once.
        /// </summary>
        public bool IsOpenedView;

        public void UpdateGiftsInfo(List<PDailyGiftItem> list)
        {
            GiftsList = list;
            DataUpdate(UPDATE_DAILY_GIFT_INFO);
        }
    }
}
