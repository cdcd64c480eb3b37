/*
 * Connects the quiz feature to the network. NetListener registers six server commands; each
 * handler decodes its message from the packet stream and passes the result to the QuizMode
 * singleton, which holds the quiz state. Only the answer goes the other way: QuizAnswer encodes it
 * and sends it to the game server.
 */
using com.game;
using com.game.module.Quiz;
using com.game.module.test;
using Proto;
using com.net;
using com.net.interfaces;
using System.IO;

namespace com.game.module.Quiz
{
    class QuizControl : BaseControl<QuizControl>
    {
        protected override void NetListener()
        {
            // Each command id is paired with a handler that decodes the matching message type; a
            // mismatch would decode the stream as the wrong message.
            AppNet.main.addCMD(11777u, Fun_46_1);
            AppNet.main.addCMD(11778u, Fun_46_2);
            AppNet.main.addCMD(11779u, Fun_46_3);
            AppNet.main.addCMD(11786u, Fun_46_10);
            AppNet.main.addCMD(11787u, Fun_46_11);
            AppNet.main.addCMD(11788u, Fun_46_12);
        }

        private void Fun_46_1(INetData data)
        {
            Proto.QuizQuizInfoMsg_46_1 msg = new Proto.QuizQuizInfoMsg_46_1();
            msg.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.UpdateQuizInfo(msg);
        }

        private void Fun_46_2(INetData data)
        {
            Proto.QuizQuizAnswerMsg_46_2 msg = new Proto.QuizQuizAnswerMsg_46_2();
            msg.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.Answer(msg.result, msg.gold);
        }

        private void Fun_46_3(INetData data)
        {
            Proto.QuizQuizResultMsg_46_3 msg = new Proto.QuizQuizResultMsg_46_3();
            msg.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.QuizResult(msg);
        }

        private void Fun_46_10(INetData data)
        {
            Proto.QuizQuizPrepareMsg_46_10 msg = new Proto.QuizQuizPrepareMsg_46_10();
            msg.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.ReadyQuiz(msg);
        }

        private void Fun_46_11(INetData data)
        {
            Proto.QuizQuizStartMsg_46_11 msg = new Proto.QuizQuizStartMsg_46_11();
            msg.read(data.GetMemoryStream());
            // The start message passes its remaining time to QuizMode.
            Singleton<QuizMode>.Instance.SetIsStart(msg.remainTime);
        }

        private void Fun_46_12(INetData data)
        {
            Proto.QuizQuizEndMsg_46_12 msg = new Proto.QuizQuizEndMsg_46_12();
            msg.read(data.GetMemoryStream());
            // The end message is decoded, but none of its fields are used; passing a remaining
            // time of 0 marks the quiz as not running.
            Singleton<QuizMode>.Instance.SetIsStart(0);
        }

        /// <summary>
        /// Sends one answer byte; the result comes back later through the answer handler, Fun_46_2.
        /// </summary>
        public void QuizAnswer(byte answer)
        {
            MemoryStream stream = Proto.Module_46.write_46_2(answer);
            AppNet.gameNet.send(stream);
        }
    }
}
