using com.game.module.test;

namespace Com.Game.Module.SeventDayInvest
{
    /// <summary>
    /// The seven-day investment's requests. The code names no protocol for them; the info comes in
    /// through SeventDayInvestMode.UpdateInfo, UpdateBuyInvest and UpdateGetReward.
    /// </summary>
    public class SeventDayInvestController : BaseControl<SeventDayInvestController>
    {
        public void GetInvestInfo()
        {
        }

        public void BuyInvest()
        {
        }

        public void GetReward(byte day, byte type)
        {
        }
    }
}
