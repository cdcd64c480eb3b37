/*
 * Holds the client's cached store state, keyed by store type: item lists, refresh cost info, next
 * refresh timestamps and talk lines. shopType marks the store on screen, and the parameterless
 * getters read it. StoreControl's handlers write through UpdateStoreItems and UpdateBuy, which
 * notify listeners with DataUpdate and one of the UPDATE_ codes. CheckAndGetStoreItems asks the
 * server again only when no list is cached or the cached list's refresh time has passed. Refresh
 * times fall at fixed server-clock hours of 9, 12, 18 and 21.
 */
using com.game.module.test;
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.data;
using System;
using com.game.utils;
using com.game.module.SystemData;
using com.game.vo;
using com.game.Public.Message;
using PCustomDataType;

namespace com.game.module.Store
{
    public class StoreMode : BaseMode<StoreMode>
    {
		/// <summary>
		/// Codes passed to DataUpdate; in this class only UPDATE_GOODS and UPDATE_BUYGOODS are
		/// sent.
		/// </summary>
		public readonly int UPDATE_LIMITED = 1;
		public readonly int UPDATE_GOODS = 2;
		public readonly int UPDATE_GOLDGOODS = 3;
		public readonly int UPDATE_REFRESH = 4;
		public readonly int UPDATE_BUYGOODS = 5;
        /// <summary>
        /// Set by UpdateBuy to the 1-based slot of the last confirmed purchase.
        /// </summary>
        public byte buyPos;
        //当前商店类型
        public StoreShopConst.StoreType shopType;
        //刷新信息
        public Dictionary<StoreShopConst.StoreType,RefreshVo> refreshInfos = new Dictionary<StoreShopConst.StoreType, RefreshVo>();
        //各个商店内商品信息
        public Dictionary<StoreShopConst.StoreType, List<PShopItem>> storeItems = new Dictionary<StoreShopConst.StoreType, List<PShopItem>>();
        //说话内容
        public Dictionary<StoreShopConst.StoreType, List<string>> sayContents = new Dictionary<StoreShopConst.StoreType, List<string>>();
        //下次刷新时间
        public Dictionary<StoreShopConst.StoreType, uint> nextRefreshTimes = new Dictionary<StoreShopConst.StoreType, uint>();

        //排序
        static Comparison<PShopItem> ftb = (PShopItem right, PShopItem left) => {
            // The parameter names are swapped, but the call compares the first argument's pos to
            // the second's, so the sort is ascending by pos: slots 3, 1, 2 become 1, 2, 3.
            // UpdateBuy's items[pos - 1] lookup depends on this order and on positions running
            // 1..n.
            return right.pos.CompareTo(left.pos);
				
        };

        //得到指定类型商店内容
        public List<PShopItem> GetStoreItems(StoreShopConst.StoreType shopType)
        {
            if (storeItems.ContainsKey(shopType))
            {
                return storeItems[shopType];
            }

            // null means the store has never been loaded, so callers must check for it.
            return null;
        }

        //检查并获取商品信息
        public void CheckAndGetStoreItems()
        {
            if (storeItems.ContainsKey(shopType))
            {
                // UpdateStoreItems always fills nextRefreshTimes together with storeItems, so this
                // key is present whenever the first test passes.
                uint refreshTimes = nextRefreshTimes[shopType];
                // The test is strict, so a timestamp equal to the refresh time does not trigger a
                // new request.
                if (refreshTimes < ServerTime.Instance.Timestamp)
                {
                    Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
                }
            }
            else
            {
                Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
            }
        }

        //设置商店物品
        public void UpdateStoreItems(StoreShopConst.StoreType shopType, List<PShopItem> items, byte refreshType, uint refreshMoney, ushort num)
        {
            items.Sort(ftb);

            // The next refresh time comes from the local server clock when the reply arrives, not
            // from the message.
            uint nextTime = GetNextRefreshTime();
            if (!storeItems.ContainsKey(shopType))
            {
                storeItems.Add(shopType, items);
                nextRefreshTimes.Add(shopType, nextTime);
                RefreshVo vo = new RefreshVo();
                vo.moneyType = refreshType;
                vo.money = refreshMoney;
                vo.num = num;
                refreshInfos.Add(shopType, vo);
            }
            else
            {
                storeItems[shopType] = items;
                nextRefreshTimes[shopType] = nextTime;
                // The existing RefreshVo is changed in place, so any reference returned earlier by
                // GetRefreshInfo sees the new values.
                refreshInfos[shopType].moneyType = refreshType;
                refreshInfos[shopType].money =refreshMoney;
                refreshInfos[shopType].num = num;
            }

            // Listeners are notified for any store type, even one not on screen; UpdateBuy
            // notifies only for the current store.
            DataUpdate(UPDATE_GOODS);
        }

        public void UpdateBuy(StoreShopConst.StoreType shopType, byte pos)
        {
            buyPos = pos;
            // Requires that this store was loaded and that pos lies in 1..Count; otherwise the
            // dictionary or list indexer throws.
            List<PShopItem> items = storeItems[shopType];
            PShopItem item = items[pos - 1];
            // The remaining count is lowered only locally; the server is not asked for the list
            // again.
            item.count -= 1;
            //购买后弹出框
            uint id = item.goodsId;
            long amount = item.num;
            
            //输出购买信息
            string itemName = "";
            if (GoodsConst.IsEquip(id))
            {
                itemName = BaseDataMgr.instance.getEquipVo(id).name;
            }
            else
            {
                itemName = BaseDataMgr.instance.getGoodsVo(id).name;
            }

            // The message is the localized prefix, then the item name, then a colored "X" and the
            // stack amount, for example "…PotionX5".
            MessageManager.Show(LanguageManager.GetWord("StoreMode_200") + itemName + "[1aba00]X" + amount);

            // The buy is always recorded in the cache, but the view is refreshed only when it
            // shows the same store.
            if (this.shopType == shopType)
            {
                DataUpdate(UPDATE_BUYGOODS);
            }
        }

        public int GetGridNum()
        {
            // Reads cell_number from the config row returned for the current shop type.
            SysStoresVo vo = BaseDataMgr.instance.GetStoreVo((byte)shopType, 100);

            return vo.cell_number;
        }

        public RefreshVo GetRefreshInfo()
        {
            if (refreshInfos.ContainsKey(shopType))
            {
                return refreshInfos[shopType];
            }

            return null;
        }

        public RefreshVo GetRefreshInfo(StoreShopConst.StoreType type)
        {
            if (refreshInfos.ContainsKey(type))
            {
                return refreshInfos[type];
            }

            return null;
        }

        public void InitSayContent()
        {
            // Each SysStoresVo row adds its talk string to the list for its type, so a type with
            // several rows gets several lines.
            Dictionary<uint, object>.ValueCollection svc = BaseDataMgr.instance.GetDicByType<SysStoresVo>().Values;
            foreach (SysStoresVo vo in svc)
            {
                string content = vo.talk;
                StoreShopConst.StoreType storeType = (StoreShopConst.StoreType)(byte)vo.type;
                List<string> list = null;
                if (sayContents.ContainsKey(storeType))
                {
                    list = sayContents[storeType];
                }
                else
                {
                    list = new List<string>();
                    sayContents[storeType] = list;
                }
                list.Add(content);
            }
        }

        public string GetRandomContent()
        {
            // Needs a non-empty list for the current shopType; int Random.Range excludes its upper
            // bound, so the index is always below Count.
            List<string> list = sayContents[shopType];
            int index = UnityEngine.Random.Range(0, list.Count);
            return list[index];
        }

        /// <summary>
        /// Returns the next slot of 9, 12, 18 or 21 o'clock as an int timestamp, built from 09:00
        /// of the current server day. At 13:30, hour 13 adds 9 hours to give 18:00. At 22:00 it
        /// adds 24 hours to give 09:00 the next day. At 08:00 no branch applies, so the result is
        /// 09:00 today.
        /// </summary>
        public uint GetNextRefreshTime()
        {
            DateTime dt = TimeUtil.GetServerDateTime();
            DateTime next = new DateTime(dt.Year, dt.Month, dt.Day, 9, 0, 0);
            DateTime result = next;
            if (dt.Hour >= 21)
            {
                result = result.AddHours(24);
            }
            else if (dt.Hour >= 18)
            {
                result = result.AddHours(12);
            }
            else if (dt.Hour >= 12)
            {
                result = result.AddHours(9);
            }
            else if (dt.Hour >= 9)
            {
                result = result.AddHours(3);
            }
            uint resultInt = TimeUtil.ConvertDateTimeInt(result);
            return resultInt;
        }

        /// <summary>
        /// Uses the same hour brackets as GetNextRefreshTime to pick the localized label for that
        /// time, so the two must change together.
        /// </summary>
        public string GetNexRefreshTimeStr()
        {
            DateTime dt = TimeUtil.GetServerDateTime();
            string resulttStr = LanguageManager.GetWord("StoreShopView.today9Hour");
            if (dt.Hour >= 21)
            {
                resulttStr = LanguageManager.GetWord("StoreShopView.tomorrow9Hour");
            }
            else if (dt.Hour >= 18)
            {
                resulttStr = LanguageManager.GetWord("StoreShopView.today21Hour");
            }
            else if (dt.Hour >= 12)
            {
                resulttStr = LanguageManager.GetWord("StoreShopView.today18Hour");
            }
            else if (dt.Hour >= 9)
            {
                resulttStr = LanguageManager.GetWord("StoreShopView.today12Hour");
            }

            return resulttStr;
        }
    }
}
