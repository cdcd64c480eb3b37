/*
 * Fills one limited-offer row of the seven-day panel from a PLimitGoods record. The constructor
 * caches the labels, buy button and item holder. SetData writes the name, the limit counter, both
 * prices with their currency icon and the item icon, then picks one of three button states from
 * saleType and count. An enabled button checks VIP level, stock for some sale types and the sale
 * window when clicked; if all pass, it hands the goods to GiftSevenDayView's buyView.
 */
using com.game;
using com.game.consts;
using com.game.module.Mall;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;
using com.game.manager;
using com.game.vo;
using com.game.data;

namespace com.game.module.GiftSevenDay
{
    class sevenBuyLimitItem
    {
        private UILabel itemName;                           //商品名字
        private UILabel oneBuyLimitLabel;                   //袍哥限购数量
        private UILabel oneBuyLabel;                        //单买限购
        private UILabel old_price;                          //原价
        private UILabel cur_price;                          //现价
        private Button btn_get;                             //领取按钮
        /// <summary>
        /// Holder that receives the ItemContainer drawing the goods icon.
        /// </summary>
        private GameObject item;
        GameObject gameObj;

        public sevenBuyLimitItem(GameObject obj)
        {
            gameObj = obj;
            itemName = obj.FindInChild<UILabel>("itemName");
            oneBuyLimitLabel = obj.FindInChild<UILabel>("oneBuyLimit/oneBuyLimitLabel");
            oneBuyLabel = obj.FindInChild<UILabel>("oneBuyLimit");
            old_price = obj.FindInChild<UILabel>("old_price");
            cur_price = obj.FindInChild<UILabel>("cur_price");
            btn_get = obj.FindInChild<Button>("btn_get");
            item = obj.FindChild("item");
        }

        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }

        public void SetData(PCustomDataType.PLimitGoods goods)
        {
            SysItemVo itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.id);
            itemName.text = goods.name;
            // The name colour and the icon both come from the first bundled item, so goods.items
            // needs at least one entry.
            itemName.color = GoodsConst.GetColor(goods.items[0].id);
            // A sum of zero or less hides the limit row. At 400000 or above, only the count is
            // shown: with count 3 it reads "3", while a sum of 10 gives "3/10".
            if (goods.sum > 0)
            {
                oneBuyLabel.SetActive(true);
                if (goods.sum >= 400000)
                {
                    oneBuyLimitLabel.text = goods.count.ToString();
                }
                else
                {
                    oneBuyLimitLabel.text = goods.count.ToString() + "/" + goods.sum.ToString();
                }
            }
            else
            {
                oneBuyLabel.SetActive(false);
            }
            old_price.text = goods.value.ToString();
            // Both prices share the currency icon from moneyType cast to StoreShopConst.MoneyType;
            // value fills the old price and price the current one.
            old_price.gameObject.FindInChild<UISprite>("icon").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)goods.moneyType);
            cur_price.gameObject.FindInChild<UISprite>("icon").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)goods.moneyType);
            cur_price.text = goods.price.ToString();

            item.AddComponent<ItemContainer>().initContainer();
            item.GetComponent<ItemContainer>().setGoods(goods.items[0].id, 0, true);
            item.GetComponent<ItemContainer>().updateGoodsSprite(true);
            // saleType 1 gets an active, enabled button whatever the count. Other sale types get
            // one only while count is positive; otherwise the button is left disabled.
            if (goods.saleType == 1)
            {
                //绑钻购买
                btn_get.SetActive(true);
                btn_get.isEnabled = true;
                // Showing, enabling and re-tinting the button here restores it if an earlier
                // SetData left it disabled.
                btn_get.FindInChild<UISprite>("background").color = new Color(1f, 1f, 1f, 1f);
                btn_get.FindChild("label").GetComponent<UILabel>().text = LanguageManager.GetWord("GiftSevenDayView_3300");
                btn_get.onClick = delegate(GameObject obj)
                {
                    // The click checks run in order and stop at the first failure. A VIP level
                    // below vipLimit shows an error that includes the required level.
                    if (MeVo.instance.vip < goods.vipLimit)
                    {
                        MessageManager.ShowError(string.Format(LanguageManager.GetWord("MallView_900"), goods.vipLimit));
                        return;
                    }

                    // Stock is checked only when MallMode's CanGif is false or giveMax is zero or
                    // less. In that case a count of zero or less blocks saleTypes 2 and 3 with one
                    // message, and 4 to 6 with another.
                    if (!Singleton<MallMode>.Instance.CanGif || goods.giveMax <= 0)
                    {
                        if (goods.saleType == 2 || goods.saleType == 3)
                        {
                            if (goods.count <= 0)
                            {
                                MessageManager.Show(LanguageManager.GetWord("MallView_1000"));
                                return;
                            }
                        }
                    }
                    if (!Singleton<MallMode>.Instance.CanGif || goods.giveMax <= 0)
                    {
                        if (goods.saleType == 4 || goods.saleType == 5 || goods.saleType == 6)
                        {
                            if (goods.count <= 0)
                            {
                                MessageManager.Show(LanguageManager.GetWord("MallView_1100"));
                                return;
                            }
                        }
                    }
                    // A startTime of zero means no sale window. Otherwise the server timestamp
                    // must lie between startTime and endTime, both ends included.
                    if (goods.startTime > 0)
                    {
                        if (goods.startTime > com.game.module.SystemData.ServerTime.Instance.Timestamp ||
                                goods.endTime < com.game.module.SystemData.ServerTime.Instance.Timestamp)
                        {
                            MessageManager.Show(LanguageManager.GetWord("MallView_1200"));
                            return;
                        }
                    }
                    // All checks passed, so buyView opens with the goods and 6 as its second
                    // argument.
                    Singleton<GiftSevenDayView>.Instance.buyView.OpenView(goods, 6);
                };
            }//限量购买
            else if (goods.count > 0)
            {
                btn_get.SetActive(true);
                btn_get.isEnabled = true;
                btn_get.FindInChild<UISprite>("background").color = new Color(1f, 1f, 1f, 1f);
                btn_get.FindChild("label").GetComponent<UILabel>().text = LanguageManager.GetWord("GiftSevenDayView_3400");
                btn_get.onClick = delegate(GameObject obj)
                {
                    if (MeVo.instance.vip < goods.vipLimit)
                    {
                        MessageManager.ShowError(string.Format(LanguageManager.GetWord("MallView_900"), goods.vipLimit));
                        return;
                    }

                    if (!Singleton<MallMode>.Instance.CanGif || goods.giveMax <= 0)
                    {
                        if (goods.saleType == 2 || goods.saleType == 3)
                        {
                            if (goods.count <= 0)
                            {
                                MessageManager.Show(LanguageManager.GetWord("MallView_1000"));
                                return;
                            }
                        }
                    }
                    if (!Singleton<MallMode>.Instance.CanGif || goods.giveMax <= 0)
                    {
                        if (goods.saleType == 4 || goods.saleType == 5 || goods.saleType == 6)
                        {
                            if (goods.count <= 0)
                            {
                                MessageManager.Show(LanguageManager.GetWord("MallView_1100"));
                                return;
                            }
                        }
                    }
                    if (goods.startTime > 0)
                    {
                        if (goods.startTime > com.game.module.SystemData.ServerTime.Instance.Timestamp ||
                            goods.endTime < com.game.module.SystemData.ServerTime.Instance.Timestamp)
                        {
                            MessageManager.Show(LanguageManager.GetWord("MallView_1200"));
                            return;
                        }
                    }
                    Singleton<GiftSevenDayView>.Instance.buyView.OpenView(goods, 6);
                };
            }
            else
            {
                // No stock left for a sale type other than 1: the button stays visible but is
                // disabled.
                btn_get.isEnabled = false;
            }
        }
    }
}
