/*
 * Drives a panel where the player picks one equipment from a SimpleBagView opened beside it, sees
 * the item and gold costs from EquipZhuanXiMode in red when unaffordable, and sends a change
 * request through EquipZhuanXiControl. The panel reads curEquip to work out costs and to send
 * requests, and costGoodsId to count the cost items owned. When EquipZhuanXiMode reports code 1
 * with a message for the current equipment, the slot is reloaded with the new goods and a tips
 * window opens. Role and goods updates refresh the gold and item labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.module.Alchemy.SimpleBag;
using com.game.Public.Rules;
using com.game.Public.Message;
using com.game.consts;
using com.game.vo;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Equip
{
    partial class EquipZhuanXiView : BaseView<EquipZhuanXiView>
    {
        private UILabel itemCount;
        private UILabel gold;
        private UILabel txtDesc;
        private UISprite costItemIcon;

        private UIToggle autoBuy;
        public Button btn;
        public Button rm;

        private ItemContainer equip;
        private PCustomDataType.PGoods curEquip;

        /// <summary>
        /// Bag item id to preselect once the panel has opened; the public Clear resets it to 0.
        /// </summary>
        uint openId;
        /// <summary>
        /// Replaced by updateCostGoods on every selection. The labels ignore it while nothing is
        /// selected, because updateItemCount then shows "0/0".
        /// </summary>
        uint costGoodsId = 100062;
        //特效
        private UISprite ChangePzk;
        private UISprite ChangeBg;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 187;
            }
        }

        /// <summary>
        /// The id is stored before the base open logic runs, so selectOpenId can match it against
        /// the bag list after opening.
        /// </summary>
        public void OpenView(uint id = 0)
        {
            openId = id;
            base.OpenView();
        }

        protected override void Init()
        {
            itemCount = FindInChild<UILabel>("left/item/num");
            gold = FindInChild<UILabel>("left/gold/num");
            txtDesc = FindInChild<UILabel>("left/Label");
            autoBuy = FindInChild<UIToggle>("left/autoBuy");
            // The toggle starts from the mode's AutoBuyItem flag and writes each change back to
            // it. setUIByViewType hides the toggle after opening.
            autoBuy.value = EquipZhuanXiMode.Instance.AutoBuyItem;
            autoBuy.onStateChange = (b)=>
            {
                EquipZhuanXiMode.Instance.AutoBuyItem = b;
            };
            rm = FindInChild<Button>("left/rm");
            rm.onClick = onRemove;
            rm.SetActive(false);
            btn = FindInChild<Button>("left/btn");
            btn.onClick = onIdentify;
            // AddMissingComponent reuses an existing ItemContainer on "left/equip" or adds one
            // before initContainer is called.
            equip = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/equip")).initContainer();
            ChangePzk = FindInChild<UISprite>("left/equip/pzk");
            ChangeBg = FindInChild<UISprite>("left/equip/background");
            ChangeBg.SetDimensions(65,65);
            ChangePzk.SetDimensions(62,62);
            costItemIcon = FindInChild<UISprite>("left/item/icon");
            costItemIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            // The icon stays blank until updateCostGoods sets it from the chosen equipment's cost
            // item.
            costItemIcon.spriteName = string.Empty;
            FindInChild<Button>("btn_rules").onClick =
              (GameObject e) => { RulesView.instance.ShowWindow(panelID); };
        }

        /// <summary>
        /// These three subscriptions must stay paired with the removals in CancelUpdateHandler, or
        /// handlers would pile up across openings.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
           RoleMode.Instance.dataUpdated+= DataUpdated;
           GoodsMode.Instance.dataUpdated+= DataUpdated;
            EquipZhuanXiMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;

        }

        public override void CancelUpdateHandler()
        {
            RoleMode.Instance.dataUpdated -= DataUpdated;
            GoodsMode.Instance.dataUpdated -= DataUpdated;
            EquipZhuanXiMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            // Dropping the pending callback means no result arriving after cancellation can run
            // it.
            updateCallback = null;
        }

        /// <summary>
        /// Only code 1 from EquipZhuanXiMode is handled, and its param is cast to
        /// SmeltChangeGroupMsg_14_32. A result for any equipment other than the one in the slot is
        /// ignored.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == EquipZhuanXiMode.Instance)
            {
                if (code == 1)
                {
                    Proto.SmeltChangeGroupMsg_14_32 data = (Proto.SmeltChangeGroupMsg_14_32) param;
                    if (data != null && data.id == curEquip.id)
                    {
                        equip.setGoods(data.goodsId, data.id, true);
                        equip.updateGoodsSprite(true);
                        // curEquip is taken from the refreshed container, so later cost lookups
                        // and requests use the new goods data.
                        curEquip = equip.GoodsInfo;
                        EquiptTipsView.Instance.OpenViewByVo(equip.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule);
                        if (updateCallback != null)
                        {
                            // The callback runs at most once: it is cleared right after the call.
                            updateCallback();
                            updateCallback = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A fortune change refreshes the gold label and a goods change refreshes the owned item
        /// count. Other codes and senders are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == RoleMode.Instance)
            {
                if (code == RoleMode.Instance.UPDATE_FORTUNE)
                {
                    updateGold();
                }
            }
            else if (sender == GoodsMode.Instance)
            {
                if (code == GoodsMode.Instance.UPDATE_GOODS)
                {
                    updateItemCount();
                }
            }
        }

        private void updateGold()
        {
            if (curEquip != null)
            {
                uint cost = EquipZhuanXiMode.Instance.GetGoldCost(curEquip);
                // For example, a cost of 500 with 300 gold shows "500" in red. With 500 or more
                // gold it shows in the normal color.
                if (cost <= MeVo.instance.gold)
                    gold.color = ColorConst.Color1_color;
                else
                    gold.color = ColorConst.RED_COLOR;
                gold.text = cost.ToString();
            }
            else
            {
                gold.text = "0";
                gold.color = ColorConst.Color1_color;
            }
        }

        private void updateItemCount()
        {
            if (curEquip != null)
            {
                uint cost = EquipZhuanXiMode.Instance.GetItemCost(curEquip);
                int count = GoodsMode.Instance.getGoodsCountInBag(costGoodsId);
                // Shown as owned/needed: with 3 owned and a cost of 1 this is "3/1" in the normal
                // color, while 0 owned gives "0/1" in red.
                itemCount.text = count + "/" + cost;
                if (count >= cost)
                    itemCount.color = ColorConst.Color1_color;
                else
                    itemCount.color = ColorConst.RED_COLOR;
            }
            else
            {
                itemCount.text = "0/0";
                itemCount.color = ColorConst.Color1_color;
            }


        }

        /// <summary>
        /// Handler for the main button. It does nothing without a selected equipment or when the
        /// gold check fails, and the gold cost is cast to int for that check.
        /// </summary>
        private void onIdentify(GameObject go)
        {
            if (curEquip == null)
                return;
            if (!GoodsConst.isGoldEnough((int) EquipZhuanXiMode.Instance.GetGoldCost(curEquip)))
                return;
            if (!GoodsConst.isGoldEnough((int) EquipZhuanXiMode.Instance.GetGoldCost(curEquip)))
                return;
            int total = GoodsMode.Instance.getGoodsCountInBag(costGoodsId);
            uint cost = EquipZhuanXiMode.Instance.GetItemCost(curEquip);
            // When too few cost items are owned, the guide-to-get view opens if a SysGuideProduct
            // entry exists for the cost item, otherwise a message is shown. No request is sent in
            // either case.
            if (cost > total)
            {

                if (BaseDataMgr.instance.GetDataById<SysGuideProduct>(costGoodsId) != null)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costGoodsId, true);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("EquipZhuanXiView_100"));
                }
                return;
            }

            request();
        }

        void request()
        {
          EquipZhuanXiControl.Instance.Change(curEquip.GetGoodsRepos(), curEquip.id);
            // The request uses the equipment's repository and id; a waiting view is then opened on
            // the button.
            WaitingView.Instance.DelayOpenView(btn);
        }

        /// <summary>
        /// Empties the slot and cost labels, then reloads the bag list.
        /// </summary>
        void onRemove(GameObject go)
        {
            clear();
            SimpleBagView.Instance.ReLoad(false);
        }

        /// <summary>
        /// selectEquip becomes the bag's selection callback and showRule its filter. The panel is
        /// reset before selectOpenId preselects the item given to OpenView, and the button and
        /// description texts are set last.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SimpleBagView.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_BODY,
                new Vector3(-478, 5.7f, 0), selectEquip, showRule,false,selectOpenId);
            clear();
            selectOpenId();
            setUIByViewType();

        }

        void setUIByViewType()
        {
                btn.label.text = LanguageManager.GetWord("EquipZhuanXiView_300");
                txtDesc.text = LanguageManager.GetWord("EquipZhuanXiView_400");
          autoBuy.SetActive(false);
        }

        /// <summary>
        /// Linear search of the bag's current list; the first item whose id equals openId is
        /// selected. A null list or no match leaves the slot empty.
        /// </summary>
        void selectOpenId()
        {
            List<PCustomDataType.PGoods> tList = SimpleBagView.Instance.CurList;
            if (tList == null)
                return;
            for (int i = 0; i < tList.Count; ++i)
            {
                PCustomDataType.PGoods goods = tList[i];
                if (goods.id == openId)
                {
                    selectEquip(goods);
                    break;
                }
            }
        }


        protected override void HandleBeforeCloseView()
        {

            // The bag panel opened in HandleAfterOpenView is closed together with this view.
            SimpleBagView.Instance.CloseView();

        }

        /// <summary>
        /// The bag is reloaded before the newly chosen item is removed from it. The cost id and
        /// labels are then refreshed for the new choice.
        /// </summary>
        private void selectEquip(PCustomDataType.PGoods pGoods)
        {
            SimpleBagView.Instance.ReLoad(false);
            curEquip = pGoods;
            rm.SetActive(true);
            equip.setGoods(pGoods.goodsId, pGoods.id, true);
            equip.updateGoodsSprite(true);
            SimpleBagView.Instance.RemoveItem(pGoods);
            updateCostGoods();
        }

        void updateCostGoods()
        {

            // costGoodsId must be updated before updateItemCount runs, because that method counts
            // this id in the bag.
            costGoodsId = EquipZhuanXiMode.Instance.GetGoodsCostId(curEquip);
            costItemIcon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(costGoodsId).icon.ToString();

            updateItemCount();
            updateGold();
        }

        void clear()
        {
            equip.Clear();
            curEquip = null;
            rm.SetActive(false);
            updateItemCount();
            updateGold();
            SimpleBagView.Instance.ReLoad(false);
        }

        /// <summary>
        /// Only the preselect id is reset here; clearing the slot and labels is done by the private
        /// clear.
        /// </summary>
        public override void Clear()
        {
            openId = 0;
        }

        /// <summary>
        /// Bag filter: an item is listed only if it is equipment, passes CanZhuanXi, and its
        /// SysEquipVo type is 1.
        /// </summary>
        bool showRule(PCustomDataType.PGoods goods)
        {
            if (!GoodsConst.IsEquip(goods.goodsId))
                return false;
            if (!goods.CanZhuanXi())
                return false;
            SysEquipVo data = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (data.type == 1)
                return true;

            return false;
        }
    }
}
