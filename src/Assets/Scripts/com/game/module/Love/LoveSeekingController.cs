/*
 * Connects the seeking module to the server. Each request method serializes a message with a
 * Module_122 writer and sends it on AppNet.gameNet. Nine handlers registered in NetListener decode
 * the incoming messages and pass the results to the LoveSeekingMode singleton. Handlers that carry
 * a result code show the error and close an open WaitingView when the code is nonzero; otherwise
 * they show a localized notice and update the mode. Three of the success paths also set a cooldown
 * on the mode to the current server timestamp plus 60, and handlers 1, 6 and 9 pass their data on
 * without any code check.
 */
using com.game;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using System.IO;
using System.Runtime.CompilerServices;
using XLua;

namespace Assets.Scripts.com.game.module.Love
{
    /// <summary>
    /// The XLua Hotfix attribute lets Lua patches replace this class's methods at run time.
    /// </summary>
    [Hotfix]
    public class LoveSeekingController : BaseControl<LoveSeekingController>
    {
        /// <summary>
        /// Registers one handler per command number, from 31233 to 31241 in order, so handler
        /// Fun_122_n receives command 31232 + n; for example, 31237 goes to Fun_122_5.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(31233, new NetMsgCallback(this.Fun_122_1));
            AppNet.main.addCMD(31234, new NetMsgCallback(this.Fun_122_2));
            AppNet.main.addCMD(31235, new NetMsgCallback(this.Fun_122_3));
            AppNet.main.addCMD(31236, new NetMsgCallback(this.Fun_122_4));
            AppNet.main.addCMD(31237, new NetMsgCallback(this.Fun_122_5));
            AppNet.main.addCMD(31238, new NetMsgCallback(this.Fun_122_6));
            AppNet.main.addCMD(31239, new NetMsgCallback(this.Fun_122_7));
            AppNet.main.addCMD(31240, new NetMsgCallback(this.Fun_122_8));
            AppNet.main.addCMD(31241, new NetMsgCallback(this.Fun_122_9));
        }

        /// <summary>
        /// Decodes the seeking-info message and hands the whole message to the mode, without
        /// checking a result code.
        /// </summary>
        private void Fun_122_1(INetData receiveData)
        {
            MarriageSeekingInfoMsg_122_1 nmsg = new MarriageSeekingInfoMsg_122_1();
            nmsg.read(receiveData.GetMemoryStream());
            Singleton<LoveSeekingMode>.Instance.UpdateSeekingInfoAll(nmsg);
        }

        private void Fun_122_2(INetData receiveData)
        {
            MarriageSeekingIssueMsg_122_2 nmsg = new MarriageSeekingIssueMsg_122_2();
            nmsg.read(receiveData.GetMemoryStream());
            // A nonzero code takes the failure path. The waiting overlay is closed only if it is
            // open, so an overlay that is already closed is left alone.
            if (nmsg.code != 0)
            {
                ErrorCodeManager.ShowError(nmsg.code);
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView((float) 0f);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("LoveSeekingController_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                // Starts the posting cooldown. If the server timestamp is 1000, SendSeekingCD
                // becomes 1060. The value is set before UpdateSendSeeking is called.
                Singleton<LoveSeekingMode>.Instance.SendSeekingCD = ServerTime.Instance.Timestamp + 60;
                Singleton<LoveSeekingMode>.Instance.UpdateSendSeeking();
            }
        }

        private void Fun_122_3(INetData receiveData)
        {
            MarriageSeekingAttentionMsg_122_3 nmsg = new MarriageSeekingAttentionMsg_122_3();
            nmsg.read(receiveData.GetMemoryStream());
            if (nmsg.code != 0)
            {
                ErrorCodeManager.ShowError(nmsg.code);
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView((float) 0f);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("LoveSeekingController_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                // The followed id comes from the reply message, not from the value passed to
                // Attention.
                Singleton<LoveSeekingMode>.Instance.UpdateFollow(nmsg.id);
            }
        }

        private void Fun_122_4(INetData receiveData)
        {
            MarriageSeekingCancelAttentionMsg_122_4 nmsg = new MarriageSeekingCancelAttentionMsg_122_4();
            nmsg.read(receiveData.GetMemoryStream());
            if (nmsg.code != 0)
            {
                ErrorCodeManager.ShowError(nmsg.code);
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView((float) 0f);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("LoveSeekingController_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                // Mirrors Fun_122_3: on success, the mode drops the id named in the reply.
                Singleton<LoveSeekingMode>.Instance.UpdateCancelFollow(nmsg.id);
            }
        }

        private void Fun_122_5(INetData receiveData)
        {
            MarriageSeekingRumorMsg_122_5 nmsg = new MarriageSeekingRumorMsg_122_5();
            nmsg.read(receiveData.GetMemoryStream());
            if (nmsg.code != 0)
            {
                ErrorCodeManager.ShowError(nmsg.code);
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView((float) 0f);
                }
            }
            else
            {
                // On success this path only records the BeLookCD cooldown (timestamp + 60) and
                // shows a notice; the mode gets no other update here.
                Singleton<LoveSeekingMode>.Instance.BeLookCD = ServerTime.Instance.Timestamp + 60;
                MessageManager.Show(LanguageManager.GetWord("LoveSeekingController_400"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
        }

        private void Fun_122_6(INetData receiveData)
        {
            MarriageSeekingUpdateIdsMsg_122_6 nmsg = new MarriageSeekingUpdateIdsMsg_122_6();
            nmsg.read(receiveData.GetMemoryStream());
            // Has no code check, so the decoded id update goes straight to UpdateHHHD.
            Singleton<LoveSeekingMode>.Instance.UpdateHHHD(nmsg);
        }

        private void Fun_122_7(INetData receiveData)
        {
            MarriageSeekingCancelIssueMsg_122_7 nmsg = new MarriageSeekingCancelIssueMsg_122_7();
            nmsg.read(receiveData.GetMemoryStream());
            if (nmsg.code != 0)
            {
                ErrorCodeManager.ShowError(nmsg.code);
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView((float) 0f);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("LoveSeekingController_500"), MessageManager.ShowType.NORMAL, 0, null, null);
                // A successful cancel only notifies the mode; it does not touch SendSeekingCD.
                Singleton<LoveSeekingMode>.Instance.UpdateCancelSend();
            }
        }

        private void Fun_122_8(INetData receiveData)
        {
            MarriageSeekingRumorFlowerMsg_122_8 nmsg = new MarriageSeekingRumorFlowerMsg_122_8();
            nmsg.read(receiveData.GetMemoryStream());
            if (nmsg.code != 0)
            {
                ErrorCodeManager.ShowError(nmsg.code);
                if (Singleton<WaitingView>.Instance.IsOpened)
                {
                    Singleton<WaitingView>.Instance.CloseView((float) 0f);
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("LoveSeekingController_600"), MessageManager.ShowType.NORMAL, 0, null, null);
                // The flower cooldown uses the same +60 offset on the server timestamp as
                // SendSeekingCD and BeLookCD.
                Singleton<LoveSeekingMode>.Instance.BeSendFlowerCD = ServerTime.Instance.Timestamp + 60;
            }
        }

        private void Fun_122_9(INetData receiveData)
        {
            MarriageSeekingNotifyCancelIssueMsg_122_9 nmsg = new MarriageSeekingNotifyCancelIssueMsg_122_9();
            nmsg.read(receiveData.GetMemoryStream());
            // Carries no result code; the id from the message is passed to UpdateCancelSeeking.
            Singleton<LoveSeekingMode>.Instance.UpdateCancelSeeking(nmsg.id);
        }

        /// <summary>
        /// Sends the request and returns nothing. Any result arrives later through the handlers
        /// registered above. The page and type are written exactly as given, with no range check.
        /// </summary>
        public void GetSeekingInfo(byte type, uint page)
        {
            MemoryStream stream = Module_122.write_122_1(type, page);
            AppNet.gameNet.send(stream);
        }

        public void SendSeekingInfo(string note)
        {
            // The note text is passed to the writer unchanged.
            MemoryStream stream = Module_122.write_122_2(note);
            AppNet.gameNet.send(stream);
        }

        public void Attention(ulong id)
        {
            MemoryStream stream = Module_122.write_122_3(id);
            AppNet.gameNet.send(stream);
        }

        public void CancelAttention(ulong id)
        {
            MemoryStream stream = Module_122.write_122_4(id);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Writes message 5 with no payload. It has no argument, unlike Attention and
        /// CancelAttention, which send an id.
        /// </summary>
        public void RequestAttention()
        {
            MemoryStream stream = Module_122.write_122_5();
            AppNet.gameNet.send(stream);
        }

        public void CancelSend()
        {
            MemoryStream stream = Module_122.write_122_7();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Writes message 8 with no payload.
        /// </summary>
        public void RequestSendFlower()
        {
            MemoryStream stream = Module_122.write_122_8();
            AppNet.gameNet.send(stream);
        }
    }
}
