/*
 * Connects the store screens to the game server. NetListener registers a handler for each of three
 * incoming command ids and then has StoreMode load its talk lines. Each handler parses the message
 * from the packet stream and, on success, passes the result to the StoreMode singleton. The three
 * send methods serialize a request through Module_5 and send it on AppNet.gameNet; replies come
 * back through those handlers. A handler that finds a nonzero code shows the error and leaves
 * StoreMode unchanged.
 */
using System.Collections.Generic;
using System.IO;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using PCustomDataType;

namespace com.game.module.Store
{
    public class StoreControl : BaseControl<StoreControl>
    {
        #region 协议相关

        // 监听网络事件
        protected override void NetListener()
        {
            AppNet.main.addCMD(1289u, Fun_5_9);
            AppNet.main.addCMD(1290u, Fun_5_10);
            AppNet.main.addCMD(1291u, Fun_5_11);

            // InitSayContent appends to any lists already present instead of replacing them, so
            // each call adds another copy of every line.
            Singleton<StoreMode>.Instance.InitSayContent();
        }

        /// <summary>
        /// 得到商店信息
        /// </summary>
        private void Fun_5_9(INetData data)
        {
            GoodsShopInfoMsg_5_9 msg = new GoodsShopInfoMsg_5_9();
            msg.read(data.GetMemoryStream());
            // UpdateStoreItems sorts this list in place and keeps the same list object as the
            // cached store contents.
            List<PShopItem> items = msg.items;
            //商店类型，商店中物品，刷新所需类型，刷新所需金钱，刷新次数
            Singleton<StoreMode>.Instance.UpdateStoreItems((StoreShopConst.StoreType)msg.type, items, msg.moneyType, msg.money,msg.refreshCount);
        }

        /// <summary>
        /// 购买成功
        /// </summary>
        private void Fun_5_10(INetData data)
        {
            GoodsBuyShopGoodsMsg_5_10 msg = new GoodsBuyShopGoodsMsg_5_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // pos is 1-based: UpdateBuy reads items[pos - 1].
            Singleton<StoreMode>.Instance.UpdateBuy((StoreShopConst.StoreType)msg.type, msg.pos);
        }

        /// <summary>
        /// 刷新成功
        /// </summary>
        private void Fun_5_11(INetData data)
        {
            GoodsRefreshShopMsg_5_11 msg = new GoodsRefreshShopMsg_5_11();
            msg.read(data.GetMemoryStream());
            // A successful reply changes no model state here; only a failure code has an effect.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

		#endregion

        #region 发送

		/// <summary>
		/// 获取商店物品信息
		/// </summary>
		/// <param name="storeType">Store type.</param>
		public void GetStoreInfo(StoreShopConst.StoreType storeType)
		{
            // The enum is narrowed to a byte for the wire format, so the enum values must fit in
            // 0–255.
            MemoryStream stream = Module_5.write_5_9((byte)storeType);
            AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// 刷新商店
		/// </summary>
		public void RefreshStore(byte storeType)
		{
            MemoryStream stream = Module_5.write_5_11(storeType);
            AppNet.gameNet.send(stream);
		}

		/// <summary>
		/// 购买物品
		/// </summary>
		public void BuyGoods(byte storeType, byte pos, uint goodsId)
		{
            MemoryStream stream = Module_5.write_5_10(storeType, pos, goodsId);
            AppNet.gameNet.send(stream);
		}

        #endregion
    }
}
