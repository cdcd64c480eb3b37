/*
 * A result panel shown after a dungeon clear, listing the total exp, the total gold, the clear
 * count and up to five reward goods. OpenView stores the clear count, the reward list and the
 * extra goods. Once the base view reports it is open, HandleAfterOpenView calls UpdateView.
 * UpdateView merges every goods entry by id through MergeItems, which routes two fixed ids into
 * the exp and gold totals. It then sorts the merged goods by color through SortByColor and
 * GetColor, and fills the slots found by Init. Each member first defers to its XLua hotfix bridge
 * when one is registered.
 */
namespace Com.Game.Module.Copy
{
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public class CopyClearResult : BaseView<CopyClearResult>
    {
        /// <summary>
        /// The number of reward slots looked up in Init. Merged goods beyond this count are not
        /// shown.
        /// </summary>
        private int MAX_AWARD_GOOD_NUM = 5;
        private List<GameObject> items;
        private UIGrid grid;
        private UILabel time;
        private UILabel exp;
        private UILabel gold;
        private UILabel tip;
        private int clearNum;
        private List<PDungeonReward> awards;
        private List<PGoodsSimple> extraAward;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_IsCloseCantrol;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_UpdateView;
        private static DelegateBridge __Hotfix0_OpenView;
        private static DelegateBridge __Hotfix0_SortByColor;
        private static DelegateBridge __Hotfix0_GetColor;
        private static DelegateBridge __Hotfix0_MergeItems;
        /// <summary>
        /// Each of these static bridges, when non-null, replaces the matching member's C# body with
        /// a hotfix.
        /// </summary>
        private static DelegateBridge __Hotfix0_showExtraAward;

        public CopyClearResult()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        /// <summary>
        /// Equipment takes its color from SysEquipVo. Any other id takes it from SysItemVo, and an
        /// id missing from that table gives color 0.
        /// </summary>
        private int GetColor(uint id)
        {
            DelegateBridge bridge = __Hotfix0_GetColor;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp488(this, id);
            }
            if (GoodsConst.IsEquip(id))
            {
                return BaseDataMgr.instance.GetDataById<SysEquipVo>(id).color;
            }
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
            return ((dataById != null) ? dataById.color : 0);
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                int slotIndex;
                this.time = base.FindInChild<UILabel>("time");
                this.exp = base.FindInChild<UILabel>("exp");
                this.gold = base.FindInChild<UILabel>("gold");
                this.tip = base.FindInChild<UILabel>("items/tip");
                this.grid = base.FindInChild<UIGrid>("items/grid");
                base.FindInChild<Button>("btn_close").onClick = delegate (GameObject o) {
                    this.CloseView();
                };
                this.items = new List<GameObject>();
                // The slots are the children named items/grid/1 through items/grid/5, added to
                // items in that order.
                for (slotIndex = 1; slotIndex <= this.MAX_AWARD_GOOD_NUM; slotIndex++)
                {
                    this.items.Add(base.FindChild("items/grid/" + slotIndex));
                }
            }
        }

        /// <summary>
        /// Goods with id 900000 add their count to exp and goods with id 900003 add to gold, so
        /// neither is ever stored in goodsDic. The first entry seen for any other id is stored by
        /// reference, and later counts are added to it. This means the input PGoodsSimple objects
        /// are changed in place.
        /// </summary>
        private void MergeItems(PGoodsSimple goods, Dictionary<uint, PGoodsSimple> goodsDic, ref uint exp, ref uint gold)
        {
            DelegateBridge bridge = __Hotfix0_MergeItems;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1379(this, goods, goodsDic, ref exp, ref gold);
            }
            else if (goods.id == 900000u)
            {
                exp += goods.count;
            }
            else if (goods.id == 900003u)
            {
                gold += goods.count;
            }
            else if (goodsDic.ContainsKey(goods.id))
            {
                goodsDic[goods.id].count += goods.count;
            }
            else
            {
                goodsDic[goods.id] = goods;
            }
        }

        /// <summary>
        /// UpdateView reads the clearNum, awards and extraAward fields that OpenView set, so
        /// OpenView has to be called before the view finishes opening.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                base.HandleAfterOpenView();
                this.UpdateView();
            }
        }

        public void OpenView(int num, List<PDungeonReward> awards, List<PGoodsSimple> extraAward)
        {
            DelegateBridge bridge = __Hotfix0_OpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp752(this, num, awards, extraAward);
            }
            else
            {
                // awards and extraAward are kept by reference and must not be null, because
                // UpdateView goes through both lists.
                base.OpenView();
                this.clearNum = num;
                this.awards = awards;
                this.extraAward = extraAward;
            }
        }

        private void showExtraAward(List<PGoodsSimple> extraAward)
        {
            DelegateBridge bridge = __Hotfix0_showExtraAward;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, extraAward);
            }
            else
            {
                // Fills one slot per merged goods entry and hides the rest. For example, three
                // goods fill slots 1 to 3 and hide slots 4 and 5. Any goods past the last slot are
                // left out.
                for (int i = 0; i < this.items.Count; i++)
                {
                    GameObject slot = this.items[i];
                    if (i < extraAward.Count)
                    {
                        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(slot).initContainer();
                        container.setGoods(extraAward[i].id, 0, true);
                        container.setItemCount(extraAward[i].count, true, false);
                        container.SetBind(extraAward[i].bind);
                        container.updateGoodsSprite(true);
                        slot.gameObject.SetActive(true);
                    }
                    else
                    {
                        slot.SetActive(false);
                    }
                }
                // Reposition lays out only the active slots again, so the hidden ones leave no
                // gaps.
                this.grid.Reposition();
                // The tip label shows only when there are no goods at all.
                NGUITools.SetActive(this.tip, extraAward.Count == 0);
            }
        }

        /// <summary>
        /// Higher colors sort first. List.Sort is not stable, so goods with equal colors can come
        /// out in any order.
        /// </summary>
        private int SortByColor(PGoodsSimple a, PGoodsSimple b)
        {
            DelegateBridge bridge = __Hotfix0_SortByColor;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp113(this, a, b);
            }
            int colorA = this.GetColor(a.id);
            int colorB = this.GetColor(b.id);
            if (colorA == colorB)
            {
                return 0;
            }
            return ((colorA >= colorB) ? -1 : 1);
        }

        private void UpdateView()
        {
            DelegateBridge bridge = __Hotfix0_UpdateView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Dictionary<uint, PGoodsSimple> mergedGoods = new Dictionary<uint, PGoodsSimple>();
                uint exp = 0;
                uint gold = 0;
                // exp and gold add up each reward's own fields, plus any goods that MergeItems
                // routes into them. For example, rewards with exp 100 and 50 plus a goods entry
                // 900000 with count 20 show 170.
                for (int i = 0; i < this.awards.Count; i++)
                {
                    PDungeonReward reward = this.awards[i];
                    exp += reward.exp;
                    gold += reward.gold;
                    for (int j = 0; j < reward.goods.Count; j++)
                    {
                        PGoodsSimple goods = reward.goods[j];
                        this.MergeItems(goods, mergedGoods, ref exp, ref gold);
                    }
                }
                foreach (PGoodsSimple extraGoods in this.extraAward)
                {
                    this.MergeItems(extraGoods, mergedGoods, ref exp, ref gold);
                }
                // The local list hides the extraAward field here. It holds the merged goods, not
                // only the extra ones.
                List<PGoodsSimple> extraAward = new List<PGoodsSimple>(mergedGoods.Values);
                extraAward.Sort(new Comparison<PGoodsSimple>(this.SortByColor));
                this.showExtraAward(extraAward);
                this.time.text = this.clearNum.ToString();
                this.gold.text = gold.ToString();
                this.exp.text = exp.ToString();
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsCloseCantrol;
                // Both this and isDestroy return true unless a hotfix bridge supplies another
                // value.
                return ((bridge == null) || bridge.__Gen_Delegate_Imp38(this));
            }
        }

        public override string url
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_url;
                return ((bridge == null) ? "UI/Copy/CopyClearResult.assetbundle" : bridge.__Gen_Delegate_Imp35(this));
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                return ((bridge == null) ? ViewLayer.TopUILabyer : bridge.__Gen_Delegate_Imp37(this));
            }
        }

        public override bool isDestroy
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_isDestroy;
                return ((bridge == null) || bridge.__Gen_Delegate_Imp38(this));
            }
        }
    }
}
