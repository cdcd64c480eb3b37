/*
 * Keeps the mystery shop list received from the server and whether any shop is open.
 * UpdateShopInfo replaces the whole list. RemoveOutTimeInfo and UpdateViewAfterBack each delete
 * one item matched by shop id and item index. Each also drops a shop once its goods list is empty
 * and recomputes isActivityOpen. Each then notifies listeners under its own update code, with a
 * PKeyValue holding the shop id and item index.
 */
namespace Com.Game.Module.MysteryShop
{
    using com.game.module.test;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;

    public class MysteryShopMode : BaseMode<MysteryShopMode>
    {
        /// <summary>
        /// These codes are passed to DataUpdateWithParam. The view branches on them to remove an
        /// expired row or to hide a bought one.
        /// </summary>
        public readonly byte UPDATE_SHOP_LIST_IN_VIEW;

        public readonly byte UPDATE_VIEW_AFTER_BUG_BACK;

        public bool isActivityOpen;
        public List<PMysteryShop> ShopList;

        public MysteryShopMode()
        {
            this.UPDATE_VIEW_AFTER_BUG_BACK = 1;
            this.UPDATE_SHOP_LIST_IN_VIEW = 2;
        }

        public void UpdateShopInfo(MysteryShopInfoMsg_127_1 msg)
        {
            // The message's list is stored by reference, so later removals change that same list;
            // an empty list marks the activity closed.
            this.ShopList = msg.shop;
            if (msg.shop.Count > 0)
            {
                this.isActivityOpen = true;
            }
            else
            {
                this.isActivityOpen = false;
            }
        }

        public void RemoveOutTimeInfo(PMysteryItem Mine, PMysteryShop ShopInfo)
        {
            uint _PanelID = ShopInfo.id;
            uint _index = Mine.index;
            // Key is the shop id and val the item index, which is the pair ReMoveObject in the
            // view matches on.
            PKeyValue _value = new PKeyValue();
            _value.key = ShopInfo.id;
            _value.val = Mine.index;
            if (this.ShopList != null)
            {
                for (int i = 0; i < this.ShopList.Count; i++)
                {
                    if (this.ShopList[i].id == _PanelID)
                    {
                        for (int j = 0; j < this.ShopList[i].goodsList.Count; j++)
                        {
                            if (this.ShopList[i].goodsList[j].index == _index)
                            {
                                this.ShopList[i].goodsList.Remove(this.ShopList[i].goodsList[j]);
                            }
                        }
                        // A shop left with no goods is removed, so isActivityOpen turns false once
                        // the last item is gone.
                        if (this.ShopList[i].goodsList.Count == 0)
                        {
                            this.ShopList.Remove(this.ShopList[i]);
                        }
                    }
                }
            }
            if (this.ShopList.Count > 0)
            {
                this.isActivityOpen = true;
            }
            else
            {
                this.isActivityOpen = false;
            }
            base.DataUpdateWithParam(this.UPDATE_SHOP_LIST_IN_VIEW, _value);
        }

        public void UpdateViewAfterBack(MysteryShopBuyMsg_127_2 msg)
        {
            PKeyValue _value = new PKeyValue();
            _value.key = msg.id;
            _value.val = msg.index;
            // Expects UpdateShopInfo to have set ShopList before any buy reply arrives.
            for (int i = 0; i < this.ShopList.Count; i++)
            {
                if (this.ShopList[i].id == msg.id)
                {
                    for (int j = 0; j < this.ShopList[i].goodsList.Count; j++)
                    {
                        if (this.ShopList[i].goodsList[j].index == msg.index)
                        {
                            this.ShopList[i].goodsList.Remove(this.ShopList[i].goodsList[j]);
                        }
                    }
                    if (this.ShopList[i].goodsList.Count == 0)
                    {
                        this.ShopList.Remove(this.ShopList[i]);
                    }
                }
            }
            if (this.ShopList.Count > 0)
            {
                this.isActivityOpen = true;
            }
            else
            {
                this.isActivityOpen = false;
            }
            // Uses the buy code, which the view answers by hiding the row rather than taking it
            // out of its list.
            base.DataUpdateWithParam(this.UPDATE_VIEW_AFTER_BUG_BACK, _value);
        }
    }
}
