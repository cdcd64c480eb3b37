/*
 * Sends requests and handles replies for two features: a lucky cat, written with Module_29, and a
 * gold roulette, written with Module_79. NetListener binds one handler per message id. Each
 * request method builds a stream and sends it on AppNet.gameNet. Each handler reads its reply from
 * the data's stream and passes it to FortunecatMode. The two draw replies check code first and
 * show the error instead of updating the model.
 */
using Proto;
using System.IO;
using com.game.Public.Message;
using com.net.interfaces;
using com.game.module.test;

namespace com.game.module.Fortunecat
{
    class FortunecatControl : BaseControl<FortunecatControl>
    {
        public FortunecatControl() { }


        // 监听消息
        protected override void NetListener()
        {
            // The first three ids go to the lucky cat handlers Fun_29_68 to Fun_29_70, and the
            // last three go to the roulette handlers Fun_79_5 to Fun_79_7.
            AppNet.main.addCMD(7492u, Fun_29_68);
            AppNet.main.addCMD(7493u, Fun_29_69);
            AppNet.main.addCMD(7494u, Fun_29_70);
            AppNet.main.addCMD(20229u, Fun_79_5);
            AppNet.main.addCMD(20230u, Fun_79_6);
            AppNet.main.addCMD(20231u, Fun_79_7);
        }

        public void GiftLuckyCatInfoMsg()
        {
            MemoryStream ms = Module_29.write_29_68();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Requests a lucky cat draw with the given id and price; the reply is handled by
        /// Fun_29_69.
        /// </summary>
        public void GiftDrawLuckyCatMsg(uint id, uint price)
        {
            MemoryStream ms = Module_29.write_29_69(id, price);
            AppNet.gameNet.send(ms);
        }

        public void GiftLuckyCatLogMsg(uint id)
        {
            MemoryStream ms = Module_29.write_29_70(id);
            AppNet.gameNet.send(ms);
        }

        //********* 福猫 ***************

        void Fun_29_68(INetData data)
        {
            GiftLuckyCatInfoMsg_29_68 msg = new GiftLuckyCatInfoMsg_29_68();
            msg.read(data.GetMemoryStream());
            Singleton<FortunecatMode>.Instance.UpdataGiftLuckyCatInfoMsg(msg);
        }

        void Fun_29_69(INetData data)
        {
            GiftDrawLuckyCatMsg_29_69 msg = new GiftDrawLuckyCatMsg_29_69();
            msg.read(data.GetMemoryStream());
            // A non-zero code is shown through ErrorCodeManager, and FortunecatMode keeps its
            // previous draw state.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FortunecatMode>.Instance.UpdataGiftDrawLuckyCatMsg(msg);

        }

        void Fun_29_70(INetData data)
        {
            GiftLuckyCatLogMsg_29_70 msg = new GiftLuckyCatLogMsg_29_70();
            msg.read(data.GetMemoryStream());
            Singleton<FortunecatMode>.Instance.UpdataGiftLuckyCatLogMsg(msg);
        }

        //********** 聚宝盆 ************

        public void GiftLuckyGoldInfoMsg()
        {
            MemoryStream ms = Module_79.write_79_5();
            AppNet.gameNet.send(ms);
        }

        void Fun_79_5(INetData data)
        {
            DivineGoldRouletteInfoMsg_79_5 msg = new DivineGoldRouletteInfoMsg_79_5();
            msg.read(data.GetMemoryStream());
            // The roulette info reply is passed to UpdataLuckyGoldLogMsg.
            Singleton<FortunecatMode>.Instance.UpdataLuckyGoldLogMsg(msg);
        }

        /// <summary>
        /// Requests a roulette draw with id and n; the reply is handled by Fun_79_6.
        /// </summary>
        public void Send_79_6(uint id, byte n)
        {
            MemoryStream ms = Module_79.write_79_6(id, n);
            AppNet.gameNet.send(ms);
        }

        void Fun_79_6(INetData data)
        {
            DivineDrawGoldRouletteMsg_79_6 msg = new DivineDrawGoldRouletteMsg_79_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FortunecatMode>.Instance.UpdataLuckyGoldRoulette(msg);
        }

        /// <summary>
        /// The roulette times message has no code check and goes straight to FortunecatMode.
        /// </summary>
        void Fun_79_7(INetData data)
        {
            DivineGoldRouletteTimesMsg_79_7 msg = new DivineGoldRouletteTimesMsg_79_7();
            msg.read(data.GetMemoryStream());
            Singleton<FortunecatMode>.Instance.UpdataLuckyGoldRouletteMsg(msg);
        }
    }
}
