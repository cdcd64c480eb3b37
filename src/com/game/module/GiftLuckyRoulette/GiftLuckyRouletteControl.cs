using System.IO;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.GiftLuckyRoulette
{
    /// <summary>
    /// Sends the lucky roulette draws (29_36) and hands their results to GiftLuckyRouletteMode.
    /// </summary>
    public class GiftLuckyRouletteControl : BaseControl<GiftLuckyRouletteControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7460u, Fun_29_36);
        }

        private void Fun_29_36(INetData data)
        {
            GiftLuckyRouletteOpenMsg_29_36 msg = new GiftLuckyRouletteOpenMsg_29_36();
            msg.read(data.GetMemoryStream());
            Singleton<GiftLuckyRouletteMode>.Instance.UpdateOpen(msg);
        }

        public void SendOpenRoulette(uint id)
        {
            MemoryStream stream = Module_29.write_29_36(id, 1);
            AppNet.gameNet.send(stream);
        }

        public void SendOpenTenRoulette(uint id)
        {
            MemoryStream stream = Module_29.write_29_36(id, 10);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The code names no log request; the mode shows the log it keeps.
        /// </summary>
        public void GetLog()
        {
            Singleton<GiftLuckyRouletteMode>.Instance.UpdateLog();
        }
    }
}
