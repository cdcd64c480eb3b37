/*
 * Connects the network layer to MysteryShopMode for the shop. NetListener registers two handlers.
 * The info handler reads the shop list and passes it to the mode. The buy handler shows the error
 * for a nonzero code, or else lets the mode drop the bought entry. Buy sends the purchase request
 * that the buy handler answers.
 */
namespace Com.Game.Module.MysteryShop
{
    using com.game;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;

    public class MysteryShopControl : BaseControl<MysteryShopControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x7f01, new NetMsgCallback(this.Fun_127_1));
            AppNet.main.addCMD(0x7f02, new NetMsgCallback(this.Fun_127_2));
        }

        private void Fun_127_1(INetData data)
        {
            MysteryShopInfoMsg_127_1 _s = new MysteryShopInfoMsg_127_1();
            _s.read(data.GetMemoryStream());
            Singleton<MysteryShopMode>.Instance.UpdateShopInfo(_s);
        }

        private void Fun_127_2(INetData data)
        {
            MysteryShopBuyMsg_127_2 _s = new MysteryShopBuyMsg_127_2();
            _s.read(data.GetMemoryStream());
            if (_s.code != 0)
            {
                ErrorCodeManager.ShowError(_s.code);
            }
            else
            {
                Singleton<MysteryShopMode>.Instance.UpdateViewAfterBack(_s);
            }
        }

        public void Buy(uint id, uint index)
        {
            AppNet.gameNet.send(Module_127.write_127_2(id, index));
        }
    }
}
