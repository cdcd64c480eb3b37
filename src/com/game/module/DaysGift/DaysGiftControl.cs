using com.game.module.test;

namespace Com.Game.Module.DaysGift
{
    /// <summary>
    /// The login gifts' requests. The code names no protocol for them; their list comes in
    /// through DaysGiftMode.UpdateGiftsInfo.
    /// </summary>
    public class DaysGiftControl : BaseControl<DaysGiftControl>
    {
        public void GetInfo()
        {
        }
    }
}
