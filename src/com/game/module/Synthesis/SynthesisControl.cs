/*
 * Sends synthesis requests built by Module_5.write_5_27 and handles the reply registered for
 * command 1307u.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.utils;
using Com.Game.Module.Waiting;
using com.game.data;
using com.net;
using com.net.interfaces;
using System.IO;
using Proto;

namespace com.game.module.Synthesis
{
    class SynthesisControl : BaseControl<SynthesisControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(1307u, Fun_5_27);
        }

        private void Fun_5_27(INetData receiveData)
        {
            //合成结果
            GoodsSynthetiseMsg_5_27 retMsg = new GoodsSynthetiseMsg_5_27();
            // The waiting view is closed before any check, so it closes on both error and success
            // replies.
            retMsg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // A nonzero code only shows the error; isSuccess is read only when the code is zero,
            // and a failed roll shows a localized message.
            if (retMsg.code != 0)
            {
                ErrorCodeManager.ShowError(retMsg.code);
                return;
            }
            if (!retMsg.isSuccess)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisControl_100"));
            }
        }

        public void OnSynthetise(ushort id, ushort num, bool bindFirst)
        {
			MemoryStream ms = Module_5.write_5_27(id, num, bindFirst);
            AppNet.gameNet.send(ms);
        }
    }
}
