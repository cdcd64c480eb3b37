/*
 * Drives one row of the mystery shop list. Init must run first: it finds the child widgets and
 * hooks the buy button. SetInfo then fills the row from a shop and one of its items. Each frame,
 * Update shows the time left until the shop's expire timestamp; once that runs out, the row asks
 * MysteryShopMode once to drop the item. Clicking buy builds a confirmation text from localized
 * pieces, and confirming asks MysteryShopControl to send the purchase.
 */
namespace Com.Game.Module.MysteryShop
{
    using com.game.Public.Confirm;
    using com.game.data;
    using com.game.manager;
    using com.game.module.SystemData;
    using com.game.module.test;
    using PCustomDataType;
    using UnityEngine;

    public class MysteryShopItem : MonoBehaviour
    {
        public PMysteryItem Mine;
        private UILabel Name;
        private UILabel LastTime;
        private ItemContainer Goods_Item;
        private UILabel Price;
        private UILabel NowPrice;
        private Button Btn_Buy;
        public PMysteryShop ShopInfo;
        private SysItemVo GoodsVo;
        /// <summary>
        /// Set once the expiry removal has been requested, so RemoveOutTimeInfo runs once per row
        /// instead of every frame; Init clears it.
        /// </summary>
        private bool SendOverState = false;

        public void Init()
        {
            this.Mine = null;
            this.ShopInfo = null;
            this.GoodsVo = null;
            this.SendOverState = false;
            this.Goods_Item = NGUITools.FindChild(base.gameObject, "goods").GetComponent<ItemContainer>();
            // If the goods child has no ItemContainer, one is added so initContainer always has a
            // target.
            if (this.Goods_Item == null)
            {
                this.Goods_Item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(base.gameObject, "goods"));
            }
            this.Goods_Item.initContainer();
            this.Name = NGUITools.FindInChild<UILabel>(base.gameObject, "name");
            this.Price = NGUITools.FindInChild<UILabel>(base.gameObject, "Price");
            this.NowPrice = NGUITools.FindInChild<UILabel>(base.gameObject, "NowPrice");
            this.LastTime = NGUITools.FindInChild<UILabel>(base.gameObject, "LastTime");
            this.Btn_Buy = NGUITools.FindInChild<Button>(base.gameObject, "btn_Buy");
            this.Btn_Buy.onClick = new UIWidgetContainer.VoidDelegate(this.OnBuyClick);
        }

        public void Update()
        {
            if (this.ShopInfo != null)
            {
                // The difference is tested before the int cast, so an expired shop never has a
                // negative time formatted.
                if (((this.ShopInfo.expire) - ServerTime.Instance.Timestamp) > 0L)
                {
                    this.LastTime.text = GetTimeMmss((int) (this.ShopInfo.expire - ServerTime.Instance.Timestamp));
                }
                else
                {
                    this.LastTime.text = LanguageManager.GetWord("MysteryShopView_100");
                    if (!this.SendOverState)
                    {
                        Singleton<MysteryShopMode>.Instance.RemoveOutTimeInfo(this.Mine, this.ShopInfo);
                        this.SendOverState = true;
                    }
                }
            }
        }

        public void SetInfo(PMysteryShop Fa, PMysteryItem info)
        {
            this.ShopInfo = Fa;
            this.Mine = info;
            // GoodsVo is kept because the buy confirmation reads its name.
            SysItemVo _item = BaseDataMgr.instance.GetDataById<SysItemVo>(info.goodsId);
            this.GoodsVo = _item;
            this.Goods_Item.setGoods(info.goodsId, 0, true);
            this.Goods_Item.updateGoodsSprite(true);
            this.Goods_Item.setItemCount(info.n, true, true, null);
            this.Name.text = _item.name;
            this.Price.text = LanguageManager.GetWord("MysteryShopView_200") + info.originalPrice;
            this.NowPrice.text = LanguageManager.GetWord("MysteryShopView_300") + info.realPrice;
        }

        public static string GetTimeMmss(int leftTime)
        {
            string hourText;
            string minuteText;
            string secondText;
            // 0x15180 is the number of seconds per day and 0xe10 the number per hour. Whole days
            // are stripped before hours are taken, so only hours, minutes and seconds reach the
            // text: 3725 gives 01:02:05, and 90061 (one day, one hour, one minute, one second)
            // gives 01:01:01.
            int days = leftTime / 0x15180;
            int hours = (leftTime - (days * 0x15180)) / 0xe10;
            int minutes = ((leftTime - (days * 0x15180)) - (hours * 0xe10)) / 60;
            int seconds = leftTime % 60;
            // Each part is padded to two digits, and zero becomes 00.
            if (hours >= 1)
            {
                if (hours >= 10)
                {
                    hourText = hours.ToString();
                }
                else
                {
                    hourText = "0" + hours;
                }
            }
            else
            {
                hourText = "00";
            }
            if (minutes >= 1)
            {
                if (minutes >= 10)
                {
                    minuteText = minutes.ToString();
                }
                else
                {
                    minuteText = "0" + minutes;
                }
            }
            else
            {
                minuteText = "00";
            }
            if (seconds >= 1)
            {
                if (seconds >= 10)
                {
                    secondText = seconds.ToString();
                }
                else
                {
                    secondText = "0" + seconds;
                }
            }
            else
            {
                secondText = "00";
            }
            return (hourText + ":" + minuteText + ":" + secondText);
        }

        private void OnBuyClick(GameObject go)
        {
            // The message places the real price, the count and the item name, in that order,
            // between localized fragments.
            object[] args = new object[] { LanguageManager.GetWord("MysteryShopView_400"), this.Mine.realPrice, 
                LanguageManager.GetWord("MysteryShopView_500"), this.Mine.n, LanguageManager.GetWord("MysteryShopView_600"), 
                this.GoodsVo.name, LanguageManager.GetWord("MysteryShopView_700") };
            string msg = string.Concat(args);
            ConfirmMgr.Instance.ShowCommonAlert2(msg, "MySteryShopView_Buy", () => {
                // ShopInfo and Mine are read when the player confirms. The row goes away only
                // after a success reply reaches MysteryShopMode.UpdateViewAfterBack.
                Singleton<MysteryShopControl>.Instance.Buy(this.ShopInfo.id, this.Mine.index);
            }, string.Empty, null, string.Empty);
        }
    }
}
