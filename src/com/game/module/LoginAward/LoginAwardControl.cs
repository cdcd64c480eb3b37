/*
 * Registers handlers for four sign-in gift replies, each command number being 29*256 plus the sub
 * id, for example 29*256+3 = 7427. Each handler reads its message from the packet stream and
 * passes it to LoginAwardMode. The three answers that carry a code show the error and stop when it
 * is not 0, so the mode only hears of successes.
 */
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// Receives the sign-in info (29_3) and the answers to taking the sign-in reward (29_4), an
    /// activation code (29_5) and the download gift (29_6), and hands them to LoginAwardMode.
    /// </summary>
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7427u, Fun_29_3);
            AppNet.main.addCMD(7428u, Fun_29_4);
            AppNet.main.addCMD(7429u, Fun_29_5);
            AppNet.main.addCMD(7430u, Fun_29_6);
        }

        private void Fun_29_3(INetData data)
        {
            GiftSignInfoMsg_29_3 msg = new GiftSignInfoMsg_29_3();
            msg.read(data.GetMemoryStream());
            Singleton<LoginAwardMode>.Instance.UpdateSignInfo(msg);
        }

        private void Fun_29_4(INetData data)
        {
            GiftGetSignAwardMsg_29_4 msg = new GiftGetSignAwardMsg_29_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<LoginAwardMode>.Instance.UpdateGetSignAward();
        }

        private void Fun_29_5(INetData data)
        {
            GiftActivationCodeMsg_29_5 msg = new GiftActivationCodeMsg_29_5();
            msg.read(data.GetMemoryStream());
            // CdKeyView opened the waiting screen when it sent the code.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<LoginAwardMode>.Instance.UpdateCodeSuccess(msg.goods);
        }

        private void Fun_29_6(INetData data)
        {
            GiftGetDownloadGiftMsg_29_6 msg = new GiftGetDownloadGiftMsg_29_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only a zero code gets here, and the mode's UpdateSplitReward is then called with
            // true.
            Singleton<LoginAwardMode>.Instance.UpdateSplitReward(true);
        }
    }
}
