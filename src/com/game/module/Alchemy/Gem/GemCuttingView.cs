/*
 * Lets the player pick a gem from a side bag and cut it. Opening the view also opens
 * SimpleBagView, filtered by GemMode.canCut. Choosing a gem fills the source slot, success rate,
 * material count and best possible result. The cut button checks the material against the carve
 * table, then sends the request, offers auto-buy or opens the guide for getting the material.
 * After a successful cut, GemMode reports code 1 with the new id; the view then clears the slot,
 * plays an effect for a perfect gem and reselects a gem that can still be cut. Handlers on GemMode
 * and GoodsMode are added and removed in pairs.
 */
namespace com.game.module.Alchemy.Gem
{
    using Assets.Scripts.com.game.consts;
    using Assets.Scripts.com.game.module.Role.Goods;
    using com.game.consts;
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.Public.UICommon;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.module.Mall;
    using com.game.module.test;
    using com.game.module.Alchemy.SimpleBag;
    using com.game.utils;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using Com.Game.Module.Tips;
    using Proto;
    using System;
    using UnityEngine;

#pragma warning disable CS0649
    internal class GemCuttingView : BaseView<GemCuttingView>
    {
        private ItemContainer itemBefore;
        private ItemContainer itemBest;

        private UILabel labelRate;
        private UILabel labelItemInfo;

        private UISprite spItemIcon;

        private UIToggle togAutoBuy;

        private Button btnRemove;

        /// <summary>
        /// Set when a gem is picked, from whether the bag shows the body tab. It decides how cut
        /// finds the owning equipment and which tab select returns to.
        /// </summary>
        private bool isEquip;

        /// <summary>
        /// For an inlaid gem, finds the first equip position whose gem list holds the id and sends
        /// the id of the item there. If there is no such position or no item in it, the id stays 0,
        /// the same value a cut from the bag sends.
        /// </summary>
        private void cut(uint goodsId)
        {
            if (isEquip)
            {
                uint equipId = 0;
                PCustomDataType.PEquipPos pos = Singleton<RoleMode>.Instance.equipPos.Find((PCustomDataType.PEquipPos e) => e.gemList.Contains(goodsId));
                if (pos != null)
                {
                    PCustomDataType.PGoods equipByPos = GoodsConst.GetEquipByPos(pos.pos);
                    if (equipByPos != null)
                        equipId = equipByPos.id;
                }
                Singleton<GemControl>.Instance.Cut(equipId, goodsId, togAutoBuy.value);
            }
            else
            {
                Singleton<GemControl>.Instance.Cut(0, goodsId, togAutoBuy.value);
            }
        }

        /// <summary>
        /// Removes exactly the two handlers RegisterUpdateHandler adds, so the models stop calling
        /// this view.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<GemMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Any bag change refreshes the material count, for example after an auto-buy adds
            // material.
            if ((sender == Singleton<GoodsMode>.Instance) && (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS))
            {
                this.setItemNeed(this.itemBefore.GoodsInfo);
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // GemControl calls GemMode with code 1 and the new gem id after a successful cut. The
            // parameter must hold a boxed uint or the cast throws.
            if ((sender == Singleton<GemMode>.Instance) && (code == 1))
            {
                // Clears the slot first, so select can reload the bag with the new gem as its
                // default.
                this.removeItem();
                uint goodsId = (uint) param;
                if (Singleton<GemMode>.Instance.IsPerfect(goodsId))
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    EffectMgr.Instance.CreateUIEffect("30002", Vector3.zero, null, true, null, false, false, false, false, true, false);
#pragma warning restore CS0618 // Type or member is obsolete
                }
                this.select(goodsId);
            }
        }

        /// <summary>
        /// Moves the panel to a fixed offset and opens the bag beside it, resetting the bag's
        /// default selection to 0 first.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Vector3 localPosition = base.gameObject.transform.localPosition;
            localPosition.x = 10f;
            localPosition.y = -10f;
            base.gameObject.transform.localPosition = localPosition;
            Singleton<SimpleBagView>.Instance.SetDefaultSelect(0);
            Singleton<SimpleBagView>.Instance.OpenView(base.gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_BODY_GEM, Vector3.zero, new SimpleBagView.SelectItemDelegate(this.onSelectItem), new SimpleBagView.ShowRule(this.showRule),false,null,null,null,null);

        }

        /// <summary>
        /// The bag is opened by this view, so it is closed together with it.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        protected override void Init()
        {
            base.Init();
            this.itemBefore = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("itemBefore")).initContainer();
            this.itemBest = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("itemAfter")).initContainer();
            this.itemBefore.Clear();
            this.itemBest.Clear();
            this.labelRate=  base.FindInChild<UILabel>("rate");
            this.labelItemInfo= base.FindInChild<UILabel>("itemInfo");
            this.spItemIcon=  base.FindInChild<UISprite>("itemIcon");
            this.togAutoBuy=  base.FindInChild<UIToggle>("autoBuy");
            base.FindInChild<Button>("btnClose").onClick = go => {
                this.CloseView();
            };
            base.FindInChild<Button>("btnCut").onClick = this.onCut;
            this.btnRemove= base.FindInChild<Button>("btnRemove");
            this.btnRemove.onClick = go => {
                this.removeItem();
            };
            this.btnRemove.SetActive(false);
            base.FindInChild<UIWidgetContainer>("rule").onClick = go => {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
        }

        /// <summary>
        /// Needs a selected gem. The carve row is keyed by the item's value parsed as a byte, so
        /// that value must be an integer from 0 to 255. goods[0] is the material id and goods[1]
        /// the amount needed. With 3 in the bag and 5 needed, auto-buy on opens the purchase view
        /// with a callback that performs the cut, and auto-buy off opens the guide.
        /// </summary>
        private void onCut(GameObject go)
        {
            if (this.itemBefore.GoodsId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GemCuttingView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                // Copied to a local, so the auto-buy callback cuts the gem chosen at click time.
                uint goodsId = this.itemBefore.GoodsId;
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                SysGemCarve vo2 = BaseDataMgr.instance.GetDataById<SysGemCarve>((byte.Parse(dataById.value)));
                int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo2.goods[0], -1);
                if (goodsCountInBag < vo2.goods[1])
                {
                    if (this.togAutoBuy.value)
                    {
                        Singleton<MallMode>.Instance.ShowAutoBuyView(vo2.goods[0], "GEM_CUTTING", true, () => this.cut(goodsId), null);
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo2.goods[0], true);
                    }
                }
                else
                {
                    this.cut(goodsId);
                }
            }
        }

        /// <summary>
        /// Called by the bag when an item is picked. Fills the source slot with count 1, opens the
        /// item's tips and refreshes the rate, material and best-result displays.
        /// </summary>
        private void onSelectItem(PCustomDataType.PGoods pGoods)
        {
            this.isEquip = Singleton<SimpleBagView>.Instance.IsShowBody();
            this.itemBefore.setGoods(pGoods.goodsId, pGoods.id, true);
            this.itemBefore.updateGoodsSprite(true);
            this.itemBefore.setItemCount(1, true, false, null);
            this.itemBefore.setGemEffect(pGoods);
            Singleton<TipsManager>.Instance.openTipsByGoodsId(pGoods.goodsId, itemBefore, PopupRule.A_AutoRule, null);
            this.setRate(pGoods);
            this.setItemNeed(pGoods);
            this.showBest(pGoods.goodsId);
        }


        private void removeItem()
        {
            this.itemBefore.Clear();
            this.btnRemove.SetActive(false);
            this.setItemNeed(null);
            this.setRate(null);
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<GemMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        /// <summary>
        /// Called with the new gem id after a cut. A gem that can still be cut is reselected on the
        /// tab it came from. A perfect gem sets the bag's default selection to -1 and empties the
        /// slot.
        /// </summary>
        private void select(uint goodsId)
        {
            SimpleBagView.ShowType showBag = this.isEquip ? SimpleBagView.ShowType.Body : SimpleBagView.ShowType.Bag;
            if (!Singleton<GemMode>.Instance.IsPerfect(goodsId))
            {
                Singleton<SimpleBagView>.Instance.SwitchToggle(showBag);
                Singleton<SimpleBagView>.Instance.SetDefaultSelect((int) goodsId);
                Singleton<SimpleBagView>.Instance.ReLoad(false);
            }
            else
            {
                Singleton<SimpleBagView>.Instance.SetDefaultSelect(-1);
                this.removeItem();
            }
        }

        /// <summary>
        /// Blank for no gem or a perfect gem. Otherwise shows the material's icon, named by its
        /// item id, from the CommonIcon atlas, plus its name and count/needed. The count uses one
        /// color below the requirement and another at or above it, so 3/5 and 5/5 differ.
        /// </summary>
        private void setItemNeed(PCustomDataType.PGoods pGoods = null)
        {
            if (pGoods == null)
            {
                this.spItemIcon.spriteName = string.Empty;
                this.labelItemInfo.text = string.Empty;
            }
            else if (Singleton<GemMode>.Instance.IsPerfect(pGoods))
            {
                this.labelItemInfo.text = string.Empty;
                this.spItemIcon.spriteName = string.Empty;
            }
            else
            {
                SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(pGoods.goodsId);
                SysGemCarve vo2 = BaseDataMgr.instance.GetDataById<SysGemCarve>(byte.Parse(dataById.value));
                this.spItemIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                this.spItemIcon.spriteName = vo2.goods[0].ToString();
                int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo2.goods[0], -1);
                // dataById is reused here for the material's own item data, whose name is shown.
                dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(vo2.goods[0]);
                string color = (goodsCountInBag < vo2.goods[1]) ? "[ee0001]" : "[1aba00]";
                this.labelItemInfo.text = ColorUtils.GetColorText("[5e4641]", dataById.name + " " + ColorUtils.GetColorText(color, goodsCountInBag.ToString()) + "/" + vo2.goods[1]);
            }
        }

        /// <summary>
        /// Blank for no gem or a perfect gem. Otherwise the last need_goods row's second value is
        /// multiplied by 0.01 and truncated, so 2550 becomes 25 and shows as 25%.
        /// </summary>
        private void setRate(PCustomDataType.PGoods goods = null)
        {
            if (goods == null)
            {
                this.labelRate.text = string.Empty;
            }
            else if (Singleton<GemMode>.Instance.IsPerfect(goods))
            {
                this.labelRate.text = string.Empty;
            }
            else
            {
                SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                var need_goods = StringUtils.GetArrayStringToInt2(goodsVo.need_goods);
                int ratePercent = (int) (need_goods[need_goods.Length - 1][1] * 0.01);
                this.labelRate.text = string.Format(LanguageManager.GetWord("GemCuttingView_100"), ratePercent + "%");
            }
        }

        /// <summary>
        /// An id of 0 clears the slot. Otherwise it shows the item whose id is the first value of
        /// the last need_goods row, the same row setRate reads.
        /// </summary>
        private void showBest(uint goodsId = 0)
        {
            if (goodsId.Equals(0))
            {
                this.itemBest.Clear();
            }
            else
            {
                var need_goods = StringUtils.GetArrayStringToInt2(BaseDataMgr.instance.getGoodsVo(goodsId).need_goods);
                uint bestGoodsId = (uint) need_goods[need_goods.Length - 1][0];
                this.itemBest.setGoods(bestGoodsId, 0, true);
                this.itemBest.updateGoodsSprite(true);
                this.itemBest.setGemEffect(bestGoodsId);
            }
        }

        /// <summary>
        /// Passed to the bag as its ShowRule; an item passes when GemMode.canCut accepts it.
        /// </summary>
        private bool showRule(PCustomDataType.PGoods goods)
        {
            return Singleton<GemMode>.Instance.canCut(goods);
        }

        public override string url
        {
            get
            {
                return "UI/Alchemy/GemCuttingView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Also the key the rule button passes to the rules window.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 0xe1;
            }
        }
    }
}
