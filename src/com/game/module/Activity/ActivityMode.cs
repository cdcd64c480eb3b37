using System.IO;
using com.game;
using com.game.module.test;
using Proto;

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
        /// Asks to take the pending login gift (29_8); the answer sets the next pending gift
        /// (ActivityControl), and the window closes on the update when there is none.
        /// </summary>
        public void GetLoginReward()
        {
            MemoryStream stream = Module_29.write_29_8(LoginRewardId);
            AppNet.gameNet.send(stream);
        }
    }
}
