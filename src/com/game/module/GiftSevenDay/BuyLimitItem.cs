/*
 * Fills one row of the limited-purchase list from a PLimitGoods record. It sets the name, the
 * limits, the prices with money icons, the item slot and an optional effect that loads in the
 * background. It then sets the buy button from how BuyLimitView's curtype compares with its
 * Nowtype, along with isCurType and the remaining count. When the row is enabled, the click
 * handler checks VIP level, stock and the sale time window before opening the view's buy dialog.
 */
using UnityEngine;
using com.game.module.test;
using Proto;
using com.game.vo;
using com.game.data;
using com.game.utils;
using com.game.consts;
using com.game.module.Mall;
using com.game.manager;
using com.game.module.effect;
using com.game.Public.Message;

namespace com.game.module.GiftSevenDay
{
    class BuyLimitItem
    {
        UILabel itemName;
        UILabel oneBuyLimitLabel;
        UILabel allBuyLimitLabel;
        UILabel oneBuyLimit;
        UILabel allBuyLimit;
        UILabel old_price;
        UILabel cur_price;
        Button btn_get;
        GameObject item;
        GameObject isGetOne;
        GameObject isGetALL;
        GameObject gameObj;

        /// <summary>
        /// Looks up child widgets by path once, because SetData can run many times on the same row.
        /// </summary>
        public BuyLimitItem(GameObject obj)
        {
            this.gameObj = obj;
            itemName = NGUITools.FindInChild<UILabel>(obj, "itemName");
            oneBuyLimitLabel = NGUITools.FindInChild<UILabel>(obj, "oneBuyLimit/oneBuyLimitLabel");
            allBuyLimitLabel = NGUITools.FindInChild<UILabel>(obj, "allBuyLimit/allBuyLimitLabel");
            oneBuyLimit = NGUITools.FindInChild<UILabel>(obj, "oneBuyLimit");
            allBuyLimit = NGUITools.FindInChild<UILabel>(obj, "allBuyLimit");
            old_price = NGUITools.FindInChild<UILabel>(obj, "old_price");
            cur_price = NGUITools.FindInChild<UILabel>(obj, "cur_price");
            btn_get = NGUITools.FindInChild<Button>(obj, "btn_get");
            isGetOne = NGUITools.FindChild(obj, "isGetOne");
            isGetALL = NGUITools.FindChild(obj, "isGetALL");
            item = NGUITools.FindChild(obj, "item");
        }

        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }

        public void SetData(PCustomDataType.PLimitGoods goods)
        {
            SysItemVo itemLog = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.id);

            itemName.text = goods.name;
            // The name colour and the item slot both use goods.items[0], so goods must carry at
            // least one item.
            itemName.color = GoodsConst.GetColor(goods.items[0].id);
            oneBuyLimitLabel.text = goods.count.ToString();
            allBuyLimitLabel.text = goods.sum.ToString();
            old_price.text = goods.value.ToString();
            cur_price.text = goods.price.ToString();
            NGUITools.FindInChild<UISprite>(old_price.gameObject, "icon").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)goods.moneyType);
            NGUITools.FindInChild<UISprite>(cur_price.gameObject, "icon").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)goods.moneyType);

            item.AddComponent<ItemContainer>().initContainer();
            item.GetComponent<ItemContainer>().setGoods(goods.items[0].id, 0, true);
            item.GetComponent<ItemContainer>().updateGoodsSprite(true);

            // An existing effect child is renamed before Destroy because Unity destroys objects at
            // the end of the frame. The new name stops later "effect" lookups, including the one
            // in the load callback, from finding the dying object.
            GameObject effect = NGUITools.FindChild(gameObj.gameObject, "effect");
            if (effect != null)
            {
                effect.name = "_effect";
                MonoBehaviour.Destroy(effect);
                effect = null;
            }
            if (goods.effect > 0)
            {
                string url = UrlUtils.GetUIEffectUrl(goods.effect + "");

                // The load finishes later. The callback returns if the row object is gone and
                // removes any effect added in the meantime, so overlapping loads keep at most one
                // effect.
                AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject obj)
                {
                    if (gameObj == null)
                    {
                        return;
                    }

                    GameObject effect1 = NGUITools.FindChild(gameObj.gameObject, "effect");
                    if (effect1 != null)
                    {
                        effect1.name = "_effect";
                        MonoBehaviour.Destroy(effect1);
                        effect1 = null;
                    }
                    if (obj != null)
                    {
                        // The copy stays inactive while it is named and parented. It keeps its own
                        // local scale, its position and rotation are zeroed, and then it is
                        // activated.
                        GameObject e = MonoBehaviour.Instantiate(obj);
                        CommonEffectControler.DoGameObject(e, url);
                        e.SetActive(false);
                        e.name = "effect";
                        var scale = e.transform.localScale;
                        e.transform.parent = gameObj.transform;
                        e.transform.localPosition = Vector3.zero;
                        e.transform.localScale = scale;
                        e.transform.localEulerAngles = Vector3.zero;
                        e.SetActive(true);
                    }
                }, null, true, true, false, false, true);
            }
            // The per-player limit row is hidden whenever count equals sum and sum is not
            // negative. For example, 3 of 3 or 0 of 0 hides it, and 1 of 3 shows it.
            if (goods.count == goods.sum && goods.sum > 0 && goods.count > 0 || goods.count == goods.sum && goods.sum == 0)
            {

                NGUITools.SetActive(oneBuyLimit, false);
            }
            else
            {
                NGUITools.SetActive(oneBuyLimit, true);
            }
            // When curtype is below Nowtype, the button is disabled with one label. When the two
            // are equal, isCurType and count decide the state. When Nowtype is 0 or curtype is
            // above it, the button is disabled with another label.
            if (Singleton<BuyLimitView>.Instance.curtype < Singleton<BuyLimitView>.Instance.Nowtype)
            {
                isGetOne.SetActive(false);
                btn_get.SetActive(true);
                btn_get.isEnabled = false;
                btn_get.FindChild("label").GetComponent<UILabel>().text = LanguageManager.GetWord("BuyLimitView_900");
            }
            else if (Singleton<BuyLimitView>.Instance.curtype == Singleton<BuyLimitView>.Instance.Nowtype)
            {
                if (Singleton<BuyLimitView>.Instance.isCurType == true)
                {
                    // Only with stock left is the button enabled, its background reset to opaque
                    // white and the click handler attached.
                    if (goods.count > 0)
                    {
                        btn_get.SetActive(true);
                        btn_get.isEnabled = true;
                        btn_get.background.color = new UnityEngine.Color(1, 1, 1, 1);
                        btn_get.FindChild("label").GetComponent<UILabel>().text = LanguageManager.GetWord("BuyLimitView_1100");
                        isGetOne.SetActive(false);
                        // The checks run in order, and each one stops the purchase with a message.
                        // They cover a VIP level below vipLimit, no stock for sale types 2–3 or
                        // 4–6 when gifting is unavailable, and a server time outside startTime to
                        // endTime. If all pass, the buy view opens with this goods.
                        btn_get.onClick = delegate (GameObject obj)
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
                                    // 当前道具剩余数量
                                    if (goods.count <= 0)
                                    {
                                        MessageManager.Show(LanguageManager.GetWord("MallView_1000"), MessageManager.ShowType.NORMAL);
                                        return;
                                    }
                                }
                            }
                            if (!Singleton<MallMode>.Instance.CanGif || goods.giveMax <= 0)
                            {
                                if (goods.saleType == 4 || goods.saleType == 5 || goods.saleType == 6)
                                {
                                    // 当前道具剩余数量
                                    if (goods.count <= 0)
                                    {
                                        MessageManager.Show(LanguageManager.GetWord("MallView_1100"), MessageManager.ShowType.NORMAL);
                                        return;
                                    }
                                }
                            }
                            // For example, startTime 100, endTime 200 and server time 250 reject
                            // the purchase. A startTime of 0 skips the window check.
                            if (goods.startTime > 0)
                            {
                                if (goods.startTime > com.game.module.SystemData.ServerTime.Instance.Timestamp || goods.endTime < com.game.module.SystemData.ServerTime.Instance.Timestamp)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("MallView_1200"), MessageManager.ShowType.NORMAL);
                                    return;
                                }
                            }

                            Singleton<BuyLimitView>.Instance.buyView.OpenView(goods, 4);
                        };
                    }
                    else
                    {
                        // No stock left: the button is hidden and the bought marker follows the
                        // per-player limit row. If that row is hidden, the marker is hidden too
                        // and a disabled button with its own label is shown.
                        btn_get.SetActive(false);
                        isGetOne.SetActive(oneBuyLimit.gameObject.activeSelf);
                        if (oneBuyLimit.gameObject.activeSelf == false)
                        {
                            isGetOne.SetActive(false);
                            btn_get.SetActive(true);
                            btn_get.isEnabled = false;
                            btn_get.FindChild("label").GetComponent<UILabel>().text = LanguageManager.GetWord("BuyLimitView_1200");
                        }
                    }

                }
                else
                {
                    // Same type but isCurType is false: a disabled button with its own label is
                    // shown.
                    isGetOne.SetActive(false);
                    btn_get.SetActive(true);
                    btn_get.isEnabled = false;
                    btn_get.FindChild("label").GetComponent<UILabel>().text = LanguageManager.GetWord("BuyLimitView_1300");
                }
            }
            else if (Singleton<BuyLimitView>.Instance.Nowtype == 0 || Singleton<BuyLimitView>.Instance.curtype > Singleton<BuyLimitView>.Instance.Nowtype)
            {
                isGetOne.SetActive(false);
                btn_get.SetActive(true);
                btn_get.isEnabled = false;
                btn_get.FindChild("label").GetComponent<UILabel>().text = LanguageManager.GetWord("BuyLimitView_1400");
            }
        }

    }

}
