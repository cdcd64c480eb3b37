/*
 * Registers handlers for three module-64 replies and sends the floor-info and count-purchase
 * requests. Each handler decodes its message and passes it to ShenMoDianMode, which is the only
 * state the handlers touch.
 */
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.ShenMoDian
{
    /// <summary>
    /// Listens for the challenge-god messages of module 64 (0x4000 plus the sub-id) and sends
    /// the floor and try requests of ShenMoDianView.
    /// </summary>
    public class ShenMoDianControl : BaseControl<ShenMoDianControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x4001, Fun_64_1);
            AppNet.main.addCMD(0x4002, Fun_64_2);
            AppNet.main.addCMD(0x4003, Fun_64_3);
        }

        void Fun_64_1(INetData receiveData)
        {
            ChallengeGodInfoMsg_64_1 msg = new ChallengeGodInfoMsg_64_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ShenMoDianMode>.Instance.SetInfo(msg);
        }

        void Fun_64_2(INetData receiveData)
        {
            ChallengeGodResultMsg_64_2 msg = new ChallengeGodResultMsg_64_2();
            msg.read(receiveData.GetMemoryStream());
            // Stored without checking a code, so whatever reads ResultMsg sees the latest reply.
            Singleton<ShenMoDianMode>.Instance.ResultMsg = msg;
        }

        void Fun_64_3(INetData receiveData)
        {
            ChallengeGodBuyNumMsg_64_3 msg = new ChallengeGodBuyNumMsg_64_3();
            msg.read(receiveData.GetMemoryStream());
            // On a non-zero code the error is shown and the mode's maximum count stays as it was.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ShenMoDianMode>.Instance.SetCountMax(msg.countMax);
        }

        /// <summary>
        /// Layer 0 asks for the floor the player has reached.
        /// </summary>
        public void ReqInfo(int layer)
        {
            // The layer is sent as a ushort, so it must fit 0 to 65535.
            AppNet.gameNet.send(Module_64.write_64_1((ushort)layer));
        }

        public void ReqBuyNum()
        {
            AppNet.gameNet.send(Module_64.write_64_3());
        }
    }
}
