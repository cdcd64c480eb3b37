/*
 * Drives the equipment job-change panel: the player picks a weapon of another job from an embedded
 * SimpleBagView, sees the item and gold cost, and sends a change request. Selecting an item sets
 * curEquip and costGoodsId, and updateItemCount, UpdateAttr and updateGold then redraw the cost
 * area from that state; clear resets it. While the view is registered, role fortune updates redraw
 * the gold and bag updates redraw the item count. The server reply arrives through
 * EquipZhuanZhiMode as code 1, which swaps the container to the new goods, reloads the bag and
 * opens the equipment tips.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role;
using Proto;
using com.game.manager;
using com.game.module.Alchemy.SimpleBag;
using Com.Game.Module.Tips;
using com.game.data;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Rules;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Com.Game.Module;

namespace Com.Game.Module.Equip
{
    class EquipZhuanZhiView : BaseView<EquipZhuanZhiView>
    {
        private UILabel itemCount;
        private UILabel gold;
        private UILabel txtDesc;
        private UISprite costItemIcon;
        private UISprite itemIcon;
        private UISprite goldIcon;
        private UIToggle autoBuy;                        //自动购买
        public Button btn;
        public Button rm;
        private ItemContainer equip;
        /// <summary>
        /// Null means no equipment is selected, and every refresh method then shows zero costs and
        /// hides the attribute block.
        /// </summary>
        private PGoods curEquip = null;
        /// <summary>
        /// Bag item id to preselect when the panel opens; Clear resets it to 0.
        /// </summary>
        private uint openId = 0;
        /// <summary>
        /// Starts at 100063, but updateCostGoods replaces it with the selected equipment's cost
        /// item, so this default holds only until the first selection.
        /// </summary>
        private uint costGoodsId = 100063;           //消耗的道具id
        private GameObject curAttr;
        private UILabel labCurAttr;
        public EquipZhuanZhiView()
        {
        }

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
                return 224;
            }
        }

        public void OpenView(uint id = 0)
        {
            // The id is stored first, and selectOpenId later searches the bag list for an item
            // with this id and selects it.
            openId = id;
            base.OpenView();
        }

        protected override void Init()
        {
            this.curAttr = FindChild("left/curAttr");
            this.labCurAttr = FindInChild<UILabel>("left/curAttr/label");
            itemCount = FindInChild<UILabel>("left/item/num");
            itemIcon = FindInChild<UISprite>("left/item/icon");
            gold = FindInChild<UILabel>("left/gold/num");
            goldIcon = FindInChild<UISprite>("left/gold/icon");
            txtDesc = FindInChild<UILabel>("left/Label");
            autoBuy = FindInChild<UIToggle>("left/autoBuy");
            // The toggle mirrors EquipZhuanXiMode.AutoBuyItem in both directions, so its state is
            // shared with that mode.
            autoBuy.value = Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem;
            autoBuy.onStateChange = (bool b) =>
            {
                Singleton<EquipZhuanXiMode>.Instance.AutoBuyItem = b;
                return;
            }
            ;
            rm = FindInChild<Button>("left/rm");
            rm.onClick = (go) => onRemove(go);
            // The remove button stays hidden until selectEquip picks an item.
            rm.SetActive(false);

            btn = FindInChild<Button>("left/btn");
            btn.onClick = (go) => onIdentify(go);

            equip = FindChild("left/equip").AddMissingComponent<ItemContainer>().initContainer();
            FindInChild<Button>("btn_rules").onClick =
                (GameObject e) => { RulesView.instance.ShowWindow(panelID); };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<EquipZhuanZhiMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<EquipZhuanZhiMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            // Dropping updateCallback here keeps it from firing after the view has stopped
            // listening.
            updateCallback = null;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<EquipZhuanZhiMode>.Instance)
            {
                if (code == 1)
                {
                    SmeltChangeJobMsg_14_36 data = (SmeltChangeJobMsg_14_36)param;
                    // Replies for other items are ignored, so a change to an item that has since
                    // been removed or replaced does not touch the panel.
                    if (data != null && curEquip != null && data.id == curEquip.id)
                    {
                        this.equip.setGoods(data.goodsId, data.id);
                        this.equip.updateGoodsSprite();
                        // curEquip is read back from the container so that later cost and
                        // attribute refreshes use the changed goods.
                        curEquip = this.equip.GoodsInfo;
                        Singleton<SimpleBagView>.Instance.UpdateCurItem(curEquip);
                        Singleton<SimpleBagView>.Instance.ReLoad(false);
                        //打开装备详情界面
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(this.equip.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule);
                        if (updateCallback != null)
                        {
                            // The callback runs at most once per reply and is cleared right after.
                            updateCallback();
                            updateCallback = null;
                        }
                    }
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
                {
                    updateGold();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // A bag change can alter both the owned count of the cost item and the selected
                // item's attributes, so both are redrawn; gold is left to the fortune update.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)//表示道具数量发生改变则都需要修改
                {
                    updateItemCount();
                    UpdateAttr();
                }
            }
        }

        private void updateGold()
        {
            // The gold icon container is created on the first refresh and reused after that.
            if (goldIcon.GetComponent<ItemContainer>() == null)
            {
                goldIcon.gameObject.AddComponent<ItemContainer>().initContainer();
                goldIcon.GetComponent<ItemContainer>().setGoods(900003);
                goldIcon.GetComponent<ItemContainer>().updateGoodsSprite();
            }
            if (curEquip != null)
            {
                uint priceId = 0;
                var equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquip.goodsId);
                // The price row depends on goods_price: POTENTIAL uses 4608, POTENTIAL_2 uses
                // 4609, and any other value uses 4610. For example, goods_price 26 falls through
                // to 4610.
                if (equip.goods_price == EquipZhuanZhiPGoods.POTENTIAL)
                {
                    priceId = 4608;
                }
                else if (equip.goods_price == EquipZhuanZhiPGoods.POTENTIAL_2)
                {
                    priceId = 4609;
                }
                else
                {
                    priceId = 4610;
                }
                SysPriceVo costGold = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceId);
                // Only gold[0] is read, and the label turns red when the player has less gold than
                // that; a cost of 500 against 300 gold shows red.
                if (costGold.gold[0] <= MeVo.instance.gold)
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                else
                {
                    gold.color = ColorConst.RED_COLOR;
                }

                gold.text = costGold.gold[0] + "";
                if (goldIcon.GetComponent<ItemContainer>() != null)
                    goldIcon.GetComponent<ItemContainer>().setItemCount(costGold.gold[0]);
            }
            else
            {
                gold.text = "0";
                gold.color = ColorConst.Color1_color;
                if (goldIcon.GetComponent<ItemContainer>() != null)
                    goldIcon.GetComponent<ItemContainer>().setItemCount(0);
            }
        }

        private void updateItemCount()
        {
            if (itemIcon.GetComponent<ItemContainer>() == null)
            {
                itemIcon.gameObject.AddComponent<ItemContainer>().initContainer();
                itemIcon.GetComponent<ItemContainer>().setGoods(costGoodsId);
                itemIcon.GetComponent<ItemContainer>().updateGoodsSprite();
            }
            if (curEquip != null)
            {
                // The label shows owned over required. With 3 owned and a cost of 5 it reads 3/5
                // in red, and with 5 or more it turns white.
                uint itemCost = Singleton<EquipZhuanZhiMode>.Instance.GetItemCost(curEquip);
                int havaCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId); ;
                itemCount.text = havaCount + "/" + itemCost;
                if (havaCount >= itemCost) {
                    itemCount.color = ColorConst.WHITE_COLOR;
                } else {
                    itemCount.color = ColorConst.RED_COLOR;
                }
            }
            else
            {
                itemCount.text = "0/0";
                itemCount.color = ColorConst.WHITE_COLOR;
            }
            // The icon is reset on every call because updateCostGoods may have changed costGoodsId
            // since the container was created.
            if (itemIcon.GetComponent<ItemContainer>() != null)
            {
                itemIcon.GetComponent<ItemContainer>().setGoods(costGoodsId);
                itemIcon.GetComponent<ItemContainer>().updateGoodsSprite();
            }
        }

        private void onIdentify(GameObject go)
        {
            if (curEquip == null)
            {
                return;
            }
            // Checks run in order of gold, job, then item count, and the first failure stops the
            // request. The gold amount here comes from EquipZhuanZhiMode.GetGoldCost, not from the
            // price table that updateGold uses.
            if (!GoodsConst.isGoldEnough((int)Singleton<EquipZhuanZhiMode>.Instance.GetGoldCost(curEquip))) {
                return;
            }
            // An item that the current job can already equip is refused with a message.
            if (VoUtils.IsJobCanEquip(curEquip))
            {
                MessageManager.Show(LanguageManager.GetWord("EquipZhuanZhiView_100"));
                return;
            }
            int havaCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(costGoodsId); ;
            uint itemCost = Singleton<EquipZhuanZhiMode>.Instance.GetItemCost(curEquip);
            // The uint and int values are compared as long, so a negative count cannot wrap
            // around.
            if (itemCost > havaCount)
            {
                //当物品准备数量不满足costCount时，打开引导页面，引导用户去获取道具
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

        private void request()
        {
            Singleton<EquipZhuanZhiControl>.Instance.Change(
                GoodsConst.GetGoodsRepos(curEquip),
                curEquip.id);
            // Opens the waiting view with btn, and the server result returns through
            // DataUpdatedWithParam with code 1.
            Singleton<WaitingView>.Instance.DelayOpenView(btn);
        }

        private void onRemove(GameObject go)
        {
            clear();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        protected override void HandleAfterOpenView()
        {
            // The bag is filtered by showRule and reports picks to selectEquip, and selectOpenId
            // is passed to it as well.
            Singleton<SimpleBagView>.Instance.OpenView(
                gameObject.GetComponent<UIPanel>(),
                SimpleBagState.BAG_OTHER_JOB, new Vector3(-478, 5.7f, 0),
                selectEquip,
                showRule,
                false,
                selectOpenId);
            // clear runs before selectOpenId so that the preselected item is not wiped by the
            // reset.
            clear();
            selectOpenId();
            setUIByViewType();
        }

        #region
        private void setUIByViewType()
        {
            btn.label.text = LanguageManager.GetWord("EquipZhuanZhiView_200");
            txtDesc.text = LanguageManager.GetWord("EquipZhuanZhiView_300");
            // The auto-buy toggle is hidden in this panel even though Init wires it to the mode.
            autoBuy.SetActive(false);
        }

        private void selectOpenId()
        {
            List<PGoods> list = Singleton<SimpleBagView>.Instance.CurList;
            // Nothing is preselected when the bag has no list yet, and only the first item with a
            // matching id is taken.
            if (list == null)
            {
                return;
            }
            foreach (PGoods goods in list)
            {
                if (goods.id == openId)
                {
                    selectEquip(goods);
                    break;
                }
            }
        }
        #endregion
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        private void selectEquip(PGoods pGoods)
        {
            SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            // Items whose job equals the player's job are refused and leave the current selection
            // unchanged.
            if (equip.job == MeVo.instance.job)
            {
                MessageManager.Show(LanguageManager.GetWord("EquipZhuanZhiView_400"));
                return;
            }
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            curEquip = pGoods;
            rm.SetActive(true);
            this.equip.setGoods(pGoods.goodsId, pGoods.id);
            this.equip.updateGoodsSprite();
            Singleton<SimpleBagView>.Instance.UpdateCurItem(pGoods);
            // updateCostGoods must come after the curEquip assignment, since it reads curEquip to
            // pick the cost item.
            updateCostGoods();
        }

        private void UpdateAttr()
        {
            if (curEquip != null)
            {
                curAttr.SetActive(true);
                this.labCurAttr.text = GoodsConst.getEquipAttrStr(curEquip);
            }
            else
            {
                curAttr.SetActive(false);
            }
        }

        //更新消耗品数量
        private void updateCostGoods()
        {
            costGoodsId = Singleton<EquipZhuanZhiMode>.Instance.GetGoodsCostId(curEquip);           //消耗的道具id
            // updateItemCount runs after costGoodsId is replaced, so the count and the icon use
            // the new cost item.
            updateItemCount();
            UpdateAttr();
            updateGold();
        }

        private void clear()
        {
            equip.Clear();
            curEquip = null;
            rm.SetActive(false);
            updateItemCount();
            UpdateAttr();
            updateGold();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        public override void Clear()
        {
            // Only openId is reset here; the selection itself is cleared by the private clear on
            // each open.
            openId = 0;
        }

        /// <summary>
        /// An item is listed in the bag only if CanZhuanZhi accepts it and its SysEquipVo type is
        /// 1, so items of other types stay hidden even when their price tier qualifies.
        /// </summary>
        private bool showRule(PGoods goods)
        {
            if (!goods.CanZhuanZhi())
                return false;
            SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (equip.type == 1)//武器
            {
                return true;
            }
            return false;
        }
    }
}
