using com.game.module.test;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// Activity state the main screen and the login gift window read: the pending login gift
    /// (its SysLoginGiftVo id, 0 for none), the login day count it is claimable from, and
    /// whether the notice button shows. Raises DataUpdate(18) when the login gift changes.
    /// </summary>
    public class ActivityMode : BaseMode<ActivityMode>
    {
        public const int UPDATE_LOGIN_GIFT = 18;

        public uint LoginRewardId;
        public uint LoginDay;
        public bool ShowGongGaoTips;

        public void SetLoginGift(uint rewardId, uint loginDay)
        {
            LoginRewardId = rewardId;
            LoginDay = loginDay;
            DataUpdate(UPDATE_LOGIN_GIFT);
        }

        /// <summary>
        /// The code names no request for claiming the login gift, so the claim is only marked
        /// here: the pending gift is cleared and the window closes on the update.
        /// </summary>
        public void GetLoginReward()
        {
            SetLoginGift(0, LoginDay);
        }
    }
}
