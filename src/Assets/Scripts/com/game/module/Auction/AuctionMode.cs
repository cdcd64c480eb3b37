using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// The auction house's data. Codes told to the views: 0 a page of goods, 1 my stall, 2 a
    /// goods' market (SellVo), 3 the watched goods, 4 the trade log, 5 the kinds and filters,
    /// 6 the goods that can be sold, 7 a watch changed (AttentionVo), 8 bought, 9 put on sale,
    /// 10 search results (SearchVo), 11 taken off, 12 the buy limit.
    /// </summary>
    public class AuctionMode : BaseMode<AuctionMode>
    {
        public enum Opr
        {
            On,
            Off,
            OnAgain
        }

        public enum Tag
        {
            Buy = 1,
            Sell = 2
        }

        public enum AttentionType
        {
            Attention = 1,
            Cancel = 2
        }

        public List<PAuctionHouse> listAuction = new List<PAuctionHouse>();
        public byte pageCur = 1;
        public byte pageSum = 1;
        public List<PAuctionHouse> listMyStall = new List<PAuctionHouse>();
        public List<PAuctionHouse> listAttention = new List<PAuctionHouse>();
        public List<PAuctionHouseType> listTypeInfo = new List<PAuctionHouseType>();
        public List<PAuctionHouseFilter> listScreeningInfo = new List<PAuctionHouseFilter>();
        public List<string> listSaleLog = new List<string>();
        public List<string> listBuyLog = new List<string>();
        private List<uint> sellIds = new List<uint>();

        public uint BuyLimit;
        public uint buyGoodsId;

        /// <summary>The trade password typed this session, and whether one is set on the server.</summary>
        public string psw = string.Empty;
        public bool isSetPsw;
        /// <summary>Not asking for the password again this session (Tmp: the box ticked in the ask).</summary>
        public bool noMoreTipAuctionPsw;
        public bool noMoreTipAuctionPswTmp;

        public void UpdateInfo(byte page, byte pageSum, List<PAuctionHouse> items)
        {
            pageCur = page;
            this.pageSum = pageSum;
            listAuction = items;
            DataUpdate(0);
        }

        public void UpdateMyStallInfo(List<PAuctionHouse> items)
        {
            listMyStall = items;
            DataUpdate(1);
        }

        public void UpdateSellInfo(uint num, uint minPrice, uint maxPrice, uint avePrice, uint minPriceLimit, uint maxPriceLimit)
        {
            SellVo vo = new SellVo();
            vo.num = num;
            vo.minPrice = minPrice;
            vo.maxPrice = maxPrice;
            vo.avePrice = avePrice;
            vo.minLimit = minPriceLimit;
            vo.maxLimit = maxPriceLimit;
            DataUpdateWithParam(2, vo);
        }

        public void UpdateAttentionInfo(List<PAuctionHouse> items)
        {
            listAttention = items;
            DataUpdate(3);
        }

        public void UpdateAttentionInfo(uint itemId, byte type)
        {
            AttentionVo vo = new AttentionVo();
            vo.itemId = itemId;
            vo.type = type;
            DataUpdateWithParam(7, vo);
        }

        public void UpdateRecordInfo(List<string> saleLog, List<string> buyLog)
        {
            listSaleLog = saleLog;
            listBuyLog = buyLog;
            DataUpdate(4);
        }

        public void ClearRecord()
        {
            listSaleLog.Clear();
            listBuyLog.Clear();
            DataUpdate(4);
        }

        public void UpdateScreeningInfo(List<PAuctionHouseType> typeInfo, List<PAuctionHouseFilter> filter)
        {
            listTypeInfo = typeInfo;
            listScreeningInfo = filter;
            DataUpdate(5);
        }

        public void UpdateSellIds(List<uint> list)
        {
            sellIds = list;
            DataUpdate(6);
        }

        /// <summary>The bag's goods whose kind may be sold on the auction house.</summary>
        public List<PGoods> GetEquipsSellFromBag()
        {
            List<PGoods> list = new List<PGoods>();
            foreach (PGoods goods in Singleton<GoodsMode>.Instance.GoodsDic.Values)
            {
                if (sellIds.Contains(goods.goodsId))
                {
                    list.Add(goods);
                }
            }
            return list;
        }

        public void BuySuccess()
        {
            DataUpdate(8);
        }

        public void SellSuccess()
        {
            DataUpdate(9);
        }

        public void UpdateSearchInfos(byte tag, byte type, byte subtype, byte filter, List<PAuctionHouse> items)
        {
            SearchVo vo = new SearchVo();
            vo.tag = tag;
            vo.type = type;
            vo.subType = subtype;
            vo.filter = filter;
            vo.items = items;
            DataUpdateWithParam(10, vo);
        }

        public void OffStallSuccess()
        {
            DataUpdate(11);
        }

        public void UpdateBuyLimit(uint num)
        {
            BuyLimit = num;
            DataUpdate(12);
        }
    }

    /// <summary>Search results of the auction house, with the kind they fall in.</summary>
    public class SearchVo
    {
        public byte tag;
        public byte type;
        public byte subType;
        public byte filter;
        public List<PAuctionHouse> items;
    }
}
