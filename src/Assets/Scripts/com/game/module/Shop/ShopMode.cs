/*
 * Holds the shop lists that ShopControl receives and tells listeners when they change.
 * UPDATE_INFOS fires when a new main list arrives, and UPDATE_BUY fires after a purchase succeeds.
 * The medicine list is stored without any event and is used only by AutoBuyMedcineByID, which
 * turns a wanted quantity into a Buy request through ShopControl.
 */
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
namespace Assets.Scripts.com.game.module.Shop
{
    class ShopMode : BaseMode<ShopMode>
    {
        public enum Type : byte
        {
            Normal = 1,
            Medcine = 2,
        }

        public const int UPDATE_INFOS = 1;
        public const int UPDATE_BUY = 2;
        private List<PNpcShopGoods> infos;
        public List<PNpcShopGoods> m_Medcines;
        public List<PNpcShopGoods> Infos
        {
            get
            {
                return infos;
            }
        }

        /// <summary>
        /// Index into Infos of the entry bought most recently. It is read after UPDATE_BUY.
        /// </summary>
        public int ShopBuyIndex;

        internal void UpdateShopInfo(List<PNpcShopGoods> list)
        {
            infos = list;
            DataUpdate(UPDATE_INFOS);
        }

        internal void UpdateShopMedcineInfo(List<PNpcShopGoods> list)
        {
            m_Medcines = list;
        }

        internal void UpdateShopBuy(ushort id)
        {
            // When no entry has the given id, ShopBuyIndex keeps its previous value, and
            // UPDATE_BUY is still raised.
            for (int i = 0; i < infos.Count; i++)
            {
                if (infos[i].id == id)
                {
                    ShopBuyIndex = i;
                    break;
                }
            }
            DataUpdate(UPDATE_BUY);
        }

        public void AutoBuyMedcineByID(uint id, ushort num)
        {
            foreach (var item in this.m_Medcines)
            {
                if (item.goodsId == id)
                {
                    // When the full quantity costs more than the player holds in that currency,
                    // the count is cut to what the player can afford. For example, with price 30,
                    // a wanted count of 5 and 100 money, the cost is 150, so num becomes 100 / 30
                    // = 3.
                    if (item.price * num > MeVo.instance.GetMoneyByType((StoreShopConst.MoneyType)item.priceType))
                    {
                        num = (ushort)(MeVo.instance.GetMoneyByType((StoreShopConst.MoneyType)item.priceType) / item.price);
                    }
                    // If the player cannot afford even one unit, num is 0 and no request is sent.
                    // Only the first matching goods entry is ever used.
                    if (num > 0)
                    {
                        Singleton<ShopControl>.Instance.Buy(item.id, item.goodsId, num);
                    }
                    break;
                }
            }
        }
    }
}
