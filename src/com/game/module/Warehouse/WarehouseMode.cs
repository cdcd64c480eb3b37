/*
 * Holds the warehouse's goods and slot capacity and raises update codes that the warehouse views
 * listen for. Goods lists go through UpdateGoodsInfo into AllGoods, keyed by goods id, and
 * GoodsPosDic reindexes them by slot position when read. ReqUnLockBag prices unlocking every slot
 * from capacity + 1 up to a chosen position, asks for confirmation and then sends the unlock
 * request.
 */
using System.Collections.Generic;
using System.IO;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.Warehouse
{
    internal class WarehouseMode : BaseMode<WarehouseMode>
    {
        public const int UPDATE_GOODS = 100;

        public const int UPDATE_BAG_COUNT = 101;

        /// <summary>
        /// Starts at CapacityStart and is replaced by UpdateWarehoseCount.
        /// </summary>
        public int capacity = CapacityStart;

        public const int CapacityStart = 20;

        public const int CapacityMax = 80;

        public Dictionary<uint, PGoods> AllGoods = new Dictionary<uint, PGoods>();

        private bool isUpdate;

        private Dictionary<int, PGoods> goodsPosDic = new Dictionary<int, PGoods>();

        public Dictionary<int, PGoods> GoodsPosDic
        {
            get
            {
                // isUpdate is set by the first UpdateGoodsInfo and is never cleared, so from then
                // on each read rebuilds the map from AllGoods; if two goods share a pos, the one
                // enumerated last wins.
                if (isUpdate)
                {
                    goodsPosDic.Clear();
                    foreach (PGoods pgoods in AllGoods.Values)
                    {
                        goodsPosDic[pgoods.pos] = pgoods;
                    }
                }
                return goodsPosDic;
            }
        }

        public PGoods UpdateGoodsExpire(uint id, uint expire)
        {
            bool exists = AllGoods.ContainsKey(id);
            PGoods result;
            if (exists)
            {
                PGoods pgoods = AllGoods[id];
                pgoods.expire = expire;
                result = pgoods;
            }
            else
            {
                result = null;
            }
            return result;
        }

        public void UpdateGoodsInfo(List<PGoods> goodsInfo)
        {
            isUpdate = true;
            foreach (PGoods pgoods in goodsInfo)
            {
                // Removing and then re-adding only when count is above 0 means a count of 0
                // deletes the entry, while a positive count replaces it.
                AllGoods.Remove(pgoods.id);
                if (pgoods.count > 0)
                {
                    AllGoods[pgoods.id] = pgoods;
                }
            }
            // 100 equals UPDATE_GOODS, which both warehouse panels handle by refreshing goods and
            // capacity.
            DataUpdate(100);
        }

        public void UpdateWarehoseCount(byte count)
        {
            capacity = count;
            DataUpdate(101);
        }

        public void ReqUnLockBag(int pos)
        {
            // Positions up to 20 produce no prompt and no request.
            if (!(pos <= 20))
            {
                uint[] diam = BaseDataMgr.instance.GetDataById<SysPriceVo>(4771U).diam;
                int cost = 0;
                int len = pos - capacity;
                for (int i = capacity + 1; i <= pos; i++)
                {
                    // Each slot i costs diam[0] plus (i - 20) times diam[1]. Example: capacity 20,
                    // pos 22, diam {10, 5}: slot 21 costs 15 and slot 22 costs 20, so the total is
                    // 35 for len 2.
                    cost += (int)((long)((ulong)diam[0]) + (i - 20) * (long)((ulong)diam[1]));
                }
                string message = LanguageManager.GetWord("WarehouseMode_100") + ColorConst.GreenText(cost.ToString()) + LanguageManager.GetWord("WarehouseMode_200") + ColorConst.GreenText(len.ToString()) + LanguageManager.GetWord("WarehouseMode_300");
                ConfirmMgr.Instance.ShowOkCancelAlert(message, "OK_CANCEL", delegate()
                {
                    // Sent only after the player confirms; len is the number of slots being added.
                    MemoryStream memoryStream = Module_5.write_5_16(3, (byte)len);
                    AppNet.gameNet.send(memoryStream);
                }, NGUIText.Alignment.Automatic);
            }
        }

        public void DeleteGoods(List<uint> ids)
        {
            foreach (uint key in ids)
            {
                // Remove skips unknown ids, and isUpdate is not set here, so GoodsPosDic reflects
                // the deletion only if an earlier UpdateGoodsInfo set it.
                AllGoods.Remove(key);
            }
            DataUpdate(100);
        }
    }
}
