/*
 * Shows the player's luck panel: stars and a progress bar built from two luck values read from
 * RoleMode's equipment data, the role's luck attribute as text, and a slot holding bag item 100017
 * with its count. Using that item goes through DoUseItem, which sends RoleControl.Request14_49 or,
 * with none in the bag and the auto toggle off, opens a guide view. RegisterUpdateHandler and
 * CancelUpdateHandler hook GoodsMode and RoleMode events, which refresh the panel and, while
 * isAutoUse is set, schedule the next use 0.3 seconds later. The view also parents the shared
 * EquipList singleton under itself while open and releases it in Clear.
 */
namespace Com.Game.Module.Role
{
    using Assets.Scripts.com.game.consts;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.vo;
    using Com.Game.Module.Role.Equip;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuckyView : BaseView<LuckyView>
    {
        private UILabel luckyLabel;
        private Button btn_UseOne;
        private UISprite expProgress;
        private ItemContainer Item;
        private UIToggle auto;
        /// <summary>
        /// Auto-repeat flag, kept apart from the auto toggle: the toggle only decides the empty-bag
        /// branch in DoUseItem, while this flag decides whether an item update schedules another
        /// use.
        /// </summary>
        private bool isAutoUse;
        private UIGrid StarGrid;
        /// <summary>
        /// Cached between refreshes so UpdateLucky can compare an incoming weapon luck value with
        /// the previous one.
        /// </summary>
        private int WeaponLucky;
        private int NeckLuncky;
        private Button btn_rule;
        private List<UISprite> StarList;
        /// <summary>
        /// Divisor for the progress bar; sums above it fill the bar completely.
        /// </summary>
        private static int MaxLucky = 9;

        public LuckyView()
        {
            this.StarList = new List<UISprite>();
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Removes exactly the two delegates added in RegisterUpdateHandler; delegates built on the
        /// same instance and method compare equal, so this detaches them, and the two methods must
        /// stay in step.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateRoleInfoHander);
            Singleton<RoleMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.UpdateLucky);
        }

        public override void Clear()
        {
            // Detaches and closes the shared EquipList only when this view is its current parent,
            // so the list is released from this view before the base cleanup runs.
            if ((Singleton<EquipList>.Instance.gameObject != null) && (Singleton<EquipList>.Instance.gameObject.transform.parent != null) && (Singleton<EquipList>.Instance.gameObject.transform.parent.gameObject == base.gameObject))
            {
                Singleton<EquipList>.Instance.gameObject.transform.parent = null;
                Singleton<EquipList>.Instance.CloseView();
            }
            base.Clear();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateRoleInfoHander);
            Singleton<RoleMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.UpdateLucky);
        }

        private void SetStar(int count)
        {
            // StarList holds the seven sprites gathered in Init; for example SetStar(3) gives
            // stars 0 to 2 the first sprite name and stars 3 to 6 the second.
            for (int i = 0; i < this.StarList.Count; i++)
            {
                if (i < count)
                {
                    this.StarList[i].spriteName = "star_xy_1";
                }
                else
                {
                    this.StarList[i].spriteName = "star_xy_2";
                }
            }
        }

        public void showRolePropEquipList()
        {
            // Runs only while the view is active in the hierarchy, so opening the list under an
            // inactive view is skipped.
            if ((base.gameObject != null) && base.gameObject.activeInHierarchy)
            {
                Singleton<EquipList>.Instance.setParent(base.transform, EquipList.OpenMode.LuckyMode);
                ViewManager.UnRegister(Singleton<EquipList>.Instance);
                Singleton<EquipList>.Instance.OpenView();
            }
        }

        private void DoUseItem()
        {
            // Set on every attempt; UpdateRoleInfoHander later reads this flag and stops auto use
            // when it has become false.
            Singleton<GoodsMode>.Instance.canUseZhufu = true;
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100017, -1) <= 0)
            {
                // The toggle picks the empty-bag path: off opens the guide view for the item, on
                // sends the request with true.
                if (!this.auto.value)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100017, true);
                }
                else
                {
                    Singleton<RoleControl>.Instance.Request14_49(true);
                }
            }
            else
            {
                // With items in the bag, the request goes out only if GoodsMode also returns a
                // goods record for the id.
                PCustomDataType.PGoods goodsByGoodsId = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100017);
                if (goodsByGoodsId != null)
                {
                    Singleton<RoleControl>.Instance.Request14_49(false);
                }
            }
        }

        private string MeVoAttrFormat(PropertyConst type)
        {
            return VoUtils.RoleAttrFormat(MeVo.instance, type, true);
        }

        private void UpdateItem()
        {
            this.Item.setGoods(100017, 0, true);
            this.Item.updateGoodsSprite(true);
            this.SetItemCount();
        }

        private void SetItemCount()
        {
            // Label reads as the bag count over one, for example "4/1".
            NGUITools.FindInChild<UILabel>(this.Item.gameObject, "num").text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100017, -1) + "/1";
        }

        private void UpdateLuckAttr()
        {
            List<PCustomDataType.PEquipPos> equipPos = Singleton<RoleMode>.Instance.equipPos;
            List<PCustomDataType.PGoods> equipList = Singleton<RoleMode>.Instance.equipList;
            // Weapon luck comes from the equip position with pos 1 and neck luck from the equipped
            // goods with pos 5; either may be missing.
            PCustomDataType.PEquipPos posData = equipPos.Find(o => o.pos == 1);
            PCustomDataType.PGoods playerEquip = equipList.Find(o => o.pos == 5);
            // With neither record, the label shows the word and 0 and the method returns without
            // touching the stars or the bar.
            if ((posData == null) && (playerEquip == null))
            {
                this.luckyLabel.text = string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("LuckyView_600")) + string.Format("[5e4641]{0}[-]", 0);
                return;
            }
            if (playerEquip != null)
            {
                // Each appraise entry of type 7 overwrites NeckLuncky, so the last such entry on
                // the first equip record wins.
                for (int i = 0; i < playerEquip.equip[0].appraiseAttr.Count; i++)
                {
                    PCustomDataType.PEquipAppraise appraise = playerEquip.equip[0].appraiseAttr[i];
                    if (appraise.type == 7)
                    {
                        this.NeckLuncky = (int) appraise.val;
                    }
                }
            }
            if (posData != null)
            {
                this.WeaponLucky = posData.luck;
            }
            // Stars follow weapon luck only, while the label shows the role's luck attribute, not
            // the sum.
            this.SetStar(this.WeaponLucky);
            this.luckyLabel.text = MeVo.instance.GetAttrValueById(PropertyConst.luck).ToString();
            // Bar from the sum: weapon 3 plus neck 2 gives 5/9, about 0.56; a sum of 0 shows a
            // small 0.125 stub, and any other sum, such as 12, fills the bar.
            if ((this.WeaponLucky + this.NeckLuncky <= 9) && (this.WeaponLucky + this.NeckLuncky > 0))
            {
                this.expProgress.fillAmount = ((this.WeaponLucky + this.NeckLuncky)) / ((float) MaxLucky);
            }
            else if (this.WeaponLucky + this.NeckLuncky == 0)
            {
                this.expProgress.fillAmount = 0.125f;
            }
            else
            {
                this.expProgress.fillAmount = 1f;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Auto use is reset on every open, both the flag and the visible toggle, so a previous
            // session never continues.
            this.isAutoUse = false;
            this.auto.value = false;
            this.UpdateItem();
            this.UpdateLuckAttr();
            this.showRolePropEquipList();
            this.UpdateButtonState();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            this.isAutoUse = false;
            this.auto.value = false;
            // Cancels any pending DoUseItem timer so a scheduled auto use does not fire after the
            // view closes.
            vp_Timer.CancelAll("DoUseItem");
        }

        protected override void Init()
        {
            this.btn_UseOne = base.FindInChild<Button>("btn_UseOne");
            this.btn_rule = base.FindInChild<Button>("rule");
            this.btn_rule.onClick = new UIWidgetContainer.VoidDelegate(e => RulesView.instance.ShowWindow(361, null));
            this.luckyLabel = base.FindInChild<UILabel>("LuckyLabel/Label");
            this.expProgress = base.FindInChild<UISprite>("expBg/exp");
            this.StarGrid = base.FindInChild<UIGrid>("stars");
            // Looks up children named "stars/1" through "stars/7", giving seven star sprites in
            // that order.
            for (int i = 1; i < 8; i++)
            {
                UISprite item = base.FindInChild<UISprite>("stars/" + i.ToString());
                this.StarList.Add(item);
            }
            this.Item = FindChild("Item").AddComponent<ItemContainer>();
            this.Item.initContainer();
            this.auto = base.FindInChild<UIToggle>("auto");
            this.btn_UseOne.onClick = new UIWidgetContainer.VoidDelegate(this.LuckyBtnOnClick);
        }

        private void LuckyBtnOnClick(GameObject Go)
        {
            this.DoUseItem();
        }

        private void LuckyBtnOnClickAuto(GameObject Go)
        {
            this.isAutoUse = !this.isAutoUse;
            this.UpdateButtonState();
            this.DoUseItem();
        }

        private void UpdateButtonState()
        {
        }

        private void UpdateLucky(object sender, int code, object param)
        {
            if ((sender == Singleton<RoleMode>.Instance) && (code == RoleMode.WEAPON_LUCKY_UPDATE))
            {
                // The comparison uses the cached WeaponLucky, so it must run before UpdateLuckAttr
                // overwrites that field below.
                ushort newLucky = (ushort) param;
                // Picks a message for a drop, no change or a rise in weapon luck.
                if (newLucky < this.WeaponLucky)
                {
                    MessageManager.Show(LanguageManager.GetWord("LuckyView_300"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else if (newLucky == this.WeaponLucky)
                {
                    MessageManager.Show(LanguageManager.GetWord("LuckyView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("LuckyView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                this.UpdateLuckAttr();
            }
        }

        private void UpdateRoleInfoHander(object sender, int code)
        {
            if ((code == Singleton<GoodsMode>.Instance.UPDATE_BUTANDUSEITEM) && (base.gameObject != null) && base.gameObject.activeSelf)
            {
                this.UpdateLuckAttr();
                this.SetItemCount();
                // When the role's luck is from 70 up to but not including 100, auto use stops and
                // a confirm dialog decides: confirming turns it back on and schedules the next use
                // in 0.3 seconds, cancelling leaves it off.
                if ((MeVo.instance.GetAttrValueById(PropertyConst.luck) >= 70UL) && (MeVo.instance.GetAttrValueById(PropertyConst.luck) < 100UL))
                {
                    this.isAutoUse = false;
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("LuckyView_1300"), "luckyView", () => {
                        isAutoUse = true;
                        vp_Timer.In(0.3f, new vp_Timer.Callback(this.DoUseItem), null);
                    }, LanguageManager.GetWord("LuckyView_1400"), () => {
                        isAutoUse = false;
                    }, LanguageManager.GetWord("LuckyView_1500"));
                }
                // DoUseItem sets this flag to true; if GoodsMode has cleared it by the time the
                // update arrives, auto use ends here.
                if (!Singleton<GoodsMode>.Instance.canUseZhufu)
                {
                    this.isAutoUse = false;
                }
                // Each completed use schedules the next one, so auto use runs as a chain of 0.3
                // second timers until a check above clears the flag; in the 70 to 99 case the flag
                // is already false, so only the dialog can continue the chain.
                if (this.isAutoUse)
                {
                    vp_Timer.In(0.3f, new vp_Timer.Callback(this.DoUseItem), null);
                }
                this.UpdateButtonState();
            }
            // A plain goods update only refreshes the display and never schedules a use.
            if ((code == Singleton<GoodsMode>.Instance.UPDATE_GOODS) && (base.gameObject != null) && base.gameObject.activeSelf)
            {
                this.UpdateLuckAttr();
                this.SetItemCount();
            }
        }
    }
}
