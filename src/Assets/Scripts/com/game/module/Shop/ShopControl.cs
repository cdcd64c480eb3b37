/*
 * Sends shop requests to the server and turns its replies into updates on the shared ShopMode
 * singleton. GetInfo and Buy write outgoing messages, while the two handlers registered in
 * NetListener read the matching replies. A reply's data is handed to ShopMode, which then notifies
 * its listeners.
 */
using System.IO;
using Com.Game.Module.CommonNewItemsAlert;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;
namespace Assets.Scripts.com.game.module.Shop
{
    class ShopControl : BaseControl<ShopControl>
    {
        protected override void NetListener()
        {
            // Each command number is tied to the handler that reads that reply, so the handler's
            // message class must match the command's wire layout.
            AppNet.main.addCMD(1298, this.Fun_5_18);
            AppNet.main.addCMD(1299, this.Fun_5_19);
        }


        private void Fun_5_18(INetData receiveData)
        {
            GoodsNpcShopInfoMsg_5_18 goodsNpcShopInfoMsg_5_ = new GoodsNpcShopInfoMsg_5_18();
            goodsNpcShopInfoMsg_5_.read(receiveData.GetMemoryStream());
            // Every info reply replaces the main list. A reply of type 2, which is
            // ShopMode.Type.Medcine, is also kept as the medicine list, the one AutoBuyMedcineByID
            // searches.
            Singleton<ShopMode>.Instance.UpdateShopInfo(goodsNpcShopInfoMsg_5_.list);
            if (goodsNpcShopInfoMsg_5_.type == 2)
            {
                Singleton<ShopMode>.Instance.UpdateShopMedcineInfo(goodsNpcShopInfoMsg_5_.list);
            }
        }
        private void Fun_5_19(INetData receiveData)
        {
            GoodsBuyNpcShopGoodsMsg_5_19 goodsBuyNpcShopGoodsMsg_5_ = new GoodsBuyNpcShopGoodsMsg_5_19();
            goodsBuyNpcShopGoodsMsg_5_.read(receiveData.GetMemoryStream());
            // A code of 0 means the purchase went through: a localized notice is shown and the
            // bought entry is marked. Any other code goes to the shared error display instead.
            if (goodsBuyNpcShopGoodsMsg_5_.code == 0)
            {
                 MessageManager.Show(LanguageManager.GetWord("ShopControl_100"));
                Singleton<ShopMode>.Instance.UpdateShopBuy(goodsBuyNpcShopGoodsMsg_5_.id);
            }
            else
            {
                ErrorCodeManager.ShowError(goodsBuyNpcShopGoodsMsg_5_.code);
            }
        }

        internal void GetInfo(ShopMode.Type type)
        {
            // The enum is declared on byte, so the cast keeps its value: Normal sends 1 and
            // Medcine sends 2.
            MemoryStream sendStream = Module_5.write_5_18((byte)type);
            AppNet.gameNet.send(sendStream);
        }

        internal void Buy(ushort id, uint goodsId, ushort num)
        {
            // The id is the shop entry's id, not the goods id; the reply to 5_19 sends that same
            // entry id back to UpdateShopBuy.
            MemoryStream sendStream = Module_5.write_5_19(id, goodsId, num);
            AppNet.gameNet.send(sendStream);
        }
    }
}
