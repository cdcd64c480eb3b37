using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// Receives the answer to taking the login gift (29_8) and hands the next pending gift to
    /// ActivityMode.
    /// </summary>
    public class ActivityControl : BaseControl<ActivityControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7432u, Fun_29_8);
        }

        private void Fun_29_8(INetData data)
        {
            GiftGetLoginGiftMsg_29_8 msg = new GiftGetLoginGiftMsg_29_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ActivityMode>.Instance.SetLoginGift(msg.id, msg.loginDay);
        }
    }
}
