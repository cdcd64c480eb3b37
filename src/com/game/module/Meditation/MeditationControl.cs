/*
 * Wires five server command ids to reply handlers and offers request methods that build packets
 * through Proto.Module_83 and send them over gameNet. Each reply is read from the packet's memory
 * stream into its message type. The result then goes to the MeditationMode singleton as new info
 * or a meditating/not-meditating flag, or it becomes an error popup or a reward message. The
 * request methods change no local state: state moves only when the matching reply arrives.
 */
using static com.game.AppNet;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace com.game.module.Meditation
{
    class MeditationControl : BaseControl<MeditationControl>
    {

        /// <summary>
        /// Each id is bound to the handler with the same position in the list, so the first id goes
        /// to Fun_83_1 and the last to Fun_83_5.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(21249, Fun_83_1);
            AppNet.main.addCMD(21250, Fun_83_2);
            AppNet.main.addCMD(21251, Fun_83_3);
            AppNet.main.addCMD(21252, Fun_83_4);
            AppNet.main.addCMD(21253, Fun_83_5);
        }

        /// <summary>
        /// Only a state value of exactly 1 counts as meditating; 0 or any other value passes false.
        /// </summary>
        void Fun_83_5(INetData data)
        {
            MeditationStateMsg_83_5 msg = new MeditationStateMsg_83_5();
            msg.read(data.GetMemoryStream());
            Singleton<MeditationMode>.Instance.UpDateState(msg.state == 1);
        }

        void Fun_83_1(INetData data)
        {
            MeditationInfoMsg_83_1 msg = new MeditationInfoMsg_83_1();
            msg.read(data.GetMemoryStream());

            Singleton<MeditationMode>.Instance.UpDateMeditationInfo(msg);
        }

        /// <summary>
        /// A nonzero code shows the error and returns before UpDateState, so a refused start leaves
        /// the current state as it was.
        /// </summary>
        void Fun_83_2(INetData data)
        {
            MeditationStartMsg_83_2 msg = new MeditationStartMsg_83_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MeditationMode>.Instance.UpDateState(true);
        }

        void Fun_83_3(INetData data)
        {
            MeditationStopMsg_83_3 msg = new MeditationStopMsg_83_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MeditationMode>.Instance.UpDateState(false);
        }

        /// <summary>
        /// On success, exp is first converted through RoleMode.GetWorldExpAdd and then formatted
        /// with spirit into the localized reward text.
        /// </summary>
        void Fun_83_4(INetData data)
        {
            MeditationGetRewardMsg_83_4 msg = new MeditationGetRewardMsg_83_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
			MessageManager.Show(
                string.Format(LanguageManager.GetWord("MeditationControl_100"),
                    Singleton<RoleMode>.Instance.GetWorldExpAdd(msg.exp), msg.spirit),
                MessageManager.ShowType.NORMAL, 0, null, null);
        }

        #region  CALL

        public void CallStartMeditation()
        {
            var mem = Proto.Module_83.write_83_2();
            gameNet.send(mem);
        }

        public void CallStopMeditation()
        {
            var mem = Proto.Module_83.write_83_3();
            gameNet.send(mem);
        }

        public void GetReward(byte type)
        {
            var mem = Proto.Module_83.write_83_4(type);
            gameNet.send(mem);
        }

        public void GetMeditationInfo()
        {
            var mem = Proto.Module_83.write_83_1();
            gameNet.send(mem);
        }

        #endregion

    }
}
