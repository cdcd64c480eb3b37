using com.game.consts;

namespace com.game.vo
{
    /// <summary>
    /// What the quick-buy window sells: its title and text, the unit price and money kind, how
    /// many are picked (a step of addQuantity, at most maxNum; -1 for no limit) and their total.
    /// </summary>
    public class QuickBuyVo
    {
        public string title;
        public string desc;
        public int price;
        public int num;
        public int addQuantity;
        public int maxNum;
        public int priceTotal;
        public StoreShopConst.MoneyType priceType;

        public QuickBuyVo(string title, int price, int num, int addQuantity, int maxNum, StoreShopConst.MoneyType priceType, string desc)
        {
            this.title = title;
            this.price = price;
            this.num = num;
            this.addQuantity = addQuantity;
            this.maxNum = maxNum;
            this.priceType = priceType;
            this.desc = desc;
            priceTotal = num * price;
        }
    }
}
