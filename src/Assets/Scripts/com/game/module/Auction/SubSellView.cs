/*
 * Runs the auction sell tab, with one grid of bag goods that can be listed and another of the
 * player's own stall entries. Init binds the scene children once. Opening the view requests stall
 * data, fills the bag grid and starts a one-second countdown refresh, and closing cancels that
 * refresh. AuctionMode and RoleMode updates go through DataUpdated, which rebuilds one grid or the
 * other. A bag item click and a stall entry click both end in AuctionSellView: the first through a
 * tip with a sell button, the second directly, to relist or take the entry off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.consts;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.manager;
using com.game.module;
using com.game.utils;
using com.game.Public.Message;
using com.game.module.Role;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;
using com.game;
using com.net;
using Proto;
using Com.Game.Utils;
using com.game.data;
using Com.Game.Module.Waiting;
using Com.Game.Module.Trump;
using com.game.vo;
using Com.Game.Module.Role;



namespace Assets.Scripts.com.game.module.Auction
{
    class SubSellView : BaseView<SubSellView>
    {
        private UILabel labelCount;
        private UIGrid gridEquip;
        /// <summary>
        /// Stall slot views in child-index order; slot i shows listMyStall[i] in updateMyStall.
        /// </summary>
        List<AuctionItemView> listItemStall = new List<AuctionItemView>();
        private const byte ITEM_COUNT_MAX = 8;
        private GameObject goNoItem;


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Children of both grids are looked up by their index as a name ("0", "1", ...), so slots
        /// must keep that naming for these lookups and for updateMyGoods.
        /// </summary>
        protected override void Init()
        {
            

            labelCount = FindInChild<UILabel>("count");
            gridEquip = FindInChild<UIGrid>("itemsMy");
            goNoItem = FindChild("noItem");

           
            this.FindInChild<Button>("btnRecord").onClick = delegate(GameObject o) 
            { 
                Singleton<AuctionRecordView>.Instance.OpenView(); 
            };

            //背包出售装备
            for (int i = 0, iMax = gridEquip.transform.childCount; i < iMax; ++i)
            {
                NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gridEquip.gameObject, i.ToString())).initContainer();
            }

            // Cleared first so that running Init again does not append duplicate slot views.
            listItemStall.Clear();
            GameObject item;
            GameObject goItems = FindChild("itemsStall");
            for(int i=0;i<goItems.transform.childCount;i++)
            {
                item = FindChild("itemsStall/"+i);

                AuctionItemView itemView = NGUITools.AddMissingComponent<AuctionItemView>(item);
                itemView.initItem();

                listItemStall.Add(itemView);

                // onStall finds the AuctionItemView on the clicked object's parent, so "item" must
                // stay a direct child of its stall slot.
                NGUITools.FindInChild<UIWidgetContainer>(item, "item").onClick = onStall;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Both models feed the same handler; these subscriptions must match the removals in
            // CancelUpdateHandler so DataUpdated is not left attached after close.
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }
        //开启界面时调用

        protected override void HandleAfterOpenView()
        {
            // The stall grid is redrawn only when AuctionMode reports code 1 in DataUpdated, while
            // the bag grid is filled right away from local data.
            Singleton<AuctionControl>.Instance.GetStallInfo();
            updateMyGoods();
            // Fires subSellTimeChange after one second with a very large repeat count, so the
            // stall countdowns keep ticking until HandleBeforeCloseView cancels them.
            vp_Timer.In(1f, subSellTimeChange, 1000000000, null); 
        }
        //关闭界面时调用
        protected override void HandleBeforeCloseView()
        {
            // Passes the refresh method's name to pair with the timer started in
            // HandleAfterOpenView.
            vp_Timer.CancelAll("subSellTimeChange");

        }

        private void subSellTimeChange()
        {
            // Ticks every stall slot, hidden ones included.
            foreach (var item in listItemStall)
            {
                item.UpdateLeftTime();
            }
        }
        /// <summary>
        /// AuctionMode code 1 redraws the stall, code 6 redraws the bag, and codes 9 and 11 both
        /// re-request stall info and redraw the bag; from RoleMode only UPDATE_EQUIP redraws the
        /// bag, and all other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == 1)
                {
                    updateMyStall();
                }
                else if (code == 6)
                {
                    updateMyGoods();
                }
                else if (code == 9)
                {
                    Singleton<AuctionControl>.Instance.GetStallInfo();
                    updateMyGoods();
                }
                else if (code == 11)
                {
                    Singleton<AuctionControl>.Instance.GetStallInfo();
                    updateMyGoods();
                }
            }
            else if( sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
                {
                    updateMyGoods();
                }
            }
        }

        //摊位展示
        private void updateMyStall()
        {
            List<PAuctionHouse> listStall = Singleton<AuctionMode>.Instance.listMyStall;

            // The label shows the full entry count even when it exceeds the number of slots, in
            // which case the extra entries get no slot.
            int stallCount = listStall.Count;

            labelCount.text =string.Format( LanguageManager.GetWord("SubSellView_100"), stallCount);

            if (stallCount == 0)
            {
                goNoItem.SetActive(true);
            }
            else
            {
                goNoItem.SetActive(false);
            }
           

            // With 3 entries and 8 slots, slots 0–2 get data and are shown, and slots 3–7 are
            // hidden.
            for (int i = 0; i < listItemStall.Count; i++)
            {
                if (stallCount > i)
                {
                    listItemStall[i].Data = listStall[i];
                    listItemStall[i].gameObject.SetActive(true);
                    listItemStall[i].NeedAutoGray = true;
                    // Status 2 entries are drawn gray; the same status picks relist over take-off
                    // in onStall.
                    listItemStall[i].setIconGray(listStall[i].status == 2); 
                }
                else
                {
                    listItemStall[i].gameObject.SetActive(false);
                }
            }
        }

        private void onStall(GameObject go)
        {
            AuctionItemView item = go.transform.parent.GetComponent<AuctionItemView>();
            // Status 2 opens the sell view in OnAgain mode and any other status in Off mode, each
            // with the entry's goods id, entry id and current price.
            if (item.Data.status == 2)
            {
                Singleton<AuctionSellView>.Instance.Open(item.Data.goodsId, item.Data.id, 
                    AuctionMode.Opr.OnAgain, item.Data.price);
            }
            else
            {
                Singleton<AuctionSellView>.Instance.Open(item.Data.goodsId, item.Data.id, 
                    AuctionMode.Opr.Off, item.Data.price);
            }
        }

        //装备展示
        private void updateMyGoods()
        {
            // At least 15 slots are always kept, even when fewer goods are listed.
            byte itemMax = 15;

            int oldCount = gridEquip.transform.childCount;
            List<PGoods> goodsList = Singleton<AuctionMode>.Instance.GetEquipsSellFromBag();
            int newCount = goodsList.Count;
            // With oldCount 15 and 18 goods, displayCount is 18: slots 0–14 are refilled and 15–17
            // are cloned. If the bag then drops to 4 goods with oldCount 18, slots 0–3 are filled,
            // 4–14 are cleared and 15–17 are hidden.
            int displayCount = Math.Max(Math.Max(oldCount, newCount), itemMax);

            // Slot "0" is the template for every new slot.
            GameObject proto = NGUITools.FindChild(gridEquip.gameObject, "0");

            for (int i = 0; i < displayCount; i++)
            {
                if (i + 1 > newCount && i + 1 <= itemMax)
                {
                    setInfo(NGUITools.FindInChild<ItemContainer>(gridEquip.gameObject, i.ToString()), null);

                }
                else if (i + 1 > newCount && i + 1 > itemMax)
                {
                    NGUITools.FindChild(gridEquip.gameObject, i.ToString()).SetActive(false);
                }
                else if ( i + 1 <= newCount && i + 1 <= oldCount)
                {
                    setInfo(NGUITools.FindInChild<ItemContainer>(gridEquip.gameObject, i.ToString()), goodsList[i]);
                }
                else
                {
                    // Named by its index so that later index lookups, here and in Init-style
                    // searches, find the clone; the scale is copied from the template.
                    GameObject itemObj = NGUITools.AddChild(gridEquip.gameObject, proto);
                    itemObj.name = i.ToString();
                    itemObj.transform.localScale = proto.transform.localScale;
                    setInfo(itemObj.GetComponent<ItemContainer>(), goodsList[i]);

                }

            }
            // Re-lays out the grid after slots were added or hidden.
            gridEquip.Reposition();
        }

      
        /// <summary>
        /// A null pGoods clears the slot and drops its click but leaves it active as an empty cell.
        /// Otherwise the slot shows the goods, opens a tip on click and, while the goods is still
        /// inside its waiting window, shows a gray icon with a clickable mask.
        /// </summary>
        private void setInfo(ItemContainer itemContainer, PGoods pGoods)
        {

            GameObject go = NGUITools.FindChild(itemContainer.gameObject, "mask");
            if (pGoods == null)
            {
                itemContainer.Clear();
                itemContainer.onClick = null;

                go.SetActive(false);
            }
            else
            {
                itemContainer.gameObject.SetActive(true);
                itemContainer.setGoods(pGoods.goodsId, pGoods.id, true);
                itemContainer.SetBind(pGoods.bind);
                itemContainer.updateGoodsSprite(true);
                itemContainer.onPress = null;
                // Both tip kinds get a sell button that closes the tip and opens AuctionSellView
                // in On mode with price 0.
                itemContainer.onClick = delegate(GameObject o)
                {
                    if (GoodsConst.IsEquip(pGoods.goodsId))
                    {
                        Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("SubSellView_200"),
                        (btn) =>
                        {
                            Singleton<EquiptTipsView>.Instance.CloseView();
                            Singleton<AuctionSellView>.Instance.Open(pGoods.goodsId, pGoods.id, AuctionMode.Opr.On, 0);
                        });
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(pGoods, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, o, 0, false, null);
                    }
                    else
                    {
                        Singleton<GoodsTipsView>.Instance.openViewByGoodsId(pGoods.goodsId, PopupRule.B_ManualRule, 0f, 0f, (btn) =>
                        {
                            Singleton<GoodsTipsView>.Instance.CloseView();
                            Singleton<AuctionSellView>.Instance.Open(pGoods.goodsId, pGoods.id, AuctionMode.Opr.On, 0);
                        },LanguageManager.GetWord("SubSellView_300"));
                        Singleton<GoodsTipsView>.Instance.SetBind(pGoods.bind);
                    }
                };

                // The remaining wait is 1296000 minus the time since auctionTime; with auctionTime
                // 1000 and Timestamp 2000 it is 1295000, so the mask shows.
                int leftTime = (int)(1296000 - ServerTime.Instance.Timestamp + pGoods.auctionTime);
                if (leftTime > 0)
                {


                    go.SetActive(true);
                    go.GetComponent<UIWidgetContainer>().onClick = delegate(GameObject a) 
                    {
                        uint time = a.transform.parent.GetComponent<ItemContainer>().GoodsInfo.auctionTime;
                        // Recomputed at click time, so the message shows the current remaining
                        // wait rather than the value from when the slot was filled.
                        int leftTimeIn = (int)(1296000 - ServerTime.Instance.Timestamp + pGoods.auctionTime);
                        MessageManager.Show(LanguageManager.GetWord("SubSellView_400") + TimeUtil.GetTimeDdHhmmss(leftTimeIn) + LanguageManager.GetWord("SubSellView_500"));
                    };

                    NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON).IsGray = true;

                }
                else
                {
                    go.SetActive(false);
                    // Goods whose wait has run out get the mask hidden and the icon un-grayed,
                    // which also resets slots reused from earlier goods.
                    NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON).IsGray = false;

                }
            }
        }
    }
}
