using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// Receives the sign-in info (29_3) and hands it to LoginAwardMode.
    /// </summary>
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7427u, Fun_29_3);
        }

        private void Fun_29_3(INetData data)
        {
            GiftSignInfoMsg_29_3 msg = new GiftSignInfoMsg_29_3();
            msg.read(data.GetMemoryStream());
            Singleton<LoginAwardMode>.Instance.UpdateSignInfo(msg);
        }
    }
}
