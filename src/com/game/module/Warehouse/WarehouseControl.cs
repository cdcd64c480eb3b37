/*
 * Handles the warehouse network messages and sends put-in and take-out requests as single item
 * ids. Put and take replies only report a nonzero result code as an error. Goods info replies
 * update WarehouseMode only when their repos value is 3; other values are dropped here.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;

using Proto;

using UnityEngine;

namespace com.game.module.Warehouse
{ 
    class WarehouseControl : BaseControl<WarehouseControl>
    {
        protected override void NetListener()
        {
            // Each command id is mapped to the handler that reads that reply type.
            AppNet.main.addCMD(1281u, Fun_5_1);  //仓库数据
            AppNet.main.addCMD(1302u, Fun_5_22); //放入仓库
            AppNet.main.addCMD(1303u, Fun_5_23); //取出仓库
        }


        private void Fun_5_23(INetData data)
        {
            var msg = new GoodsTakeoutStoreMsg_5_23();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_5_22(INetData data)
        {
            var msg = new GoodsPutinStoreMsg_5_22();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }

        private void Fun_5_1(INetData data)
        {
            var msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());

            // Goods info with any other repos value is ignored here.
            if (msg.repos == 3)
            {
                Singleton<WarehouseMode>.Instance.UpdateGoodsInfo(msg.goodsInfo);
            }

        }

        /// <summary>
        /// Sends the put-in request for the item id. The reply comes back to Fun_5_22, which only
        /// reports errors.
        /// </summary>
        public void PutInWarehouse(uint id)
        {
            var data = Module_5.write_5_22(id);
            AppNet.gameNet.send(data);
        }

        public void GetFromWarehouse(uint id)
        {
            var data = Module_5.write_5_23(id);
            AppNet.gameNet.send(data);
        }
    }
}
