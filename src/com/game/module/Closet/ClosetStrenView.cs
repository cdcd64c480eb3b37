/*
 * Drives the strengthening panel for the selected wardrobe item: icon, base and enchant
 * attributes, current and next-level values, stars, experience bar, material and gold cost, and
 * buttons that request 1 or 10 upgrades. OnWardrobeSelect loads the player's record and the static
 * config for an id and fills the panel. UpdateGoldItemTxt fills the cost part and rebinds both
 * upgrade buttons to a closure built from that record. DataUpdated is subscribed in OnRegiest and
 * removed in OnRemove. It redraws on closet changes and refreshes costs when bag goods or fortune
 * change. The data field holds the last shown record, so OnWardrobeSelect must run before
 * UpdateGoldItemTxt can show anything.
 */
namespace Com.Game.Module.Closet
{
    using Assets.Scripts.com.game.module.Role.Goods;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Mall;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.UICommon;
    using com.game.vo;
    using PCustomDataType;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class ClosetStrenView : SimpleView
    {
        private UILabel txtEquipName;
        private UILabel txtAttrBase;
        private UILabel txtAttrFumo;
        private Button btnFumo;
        private GameObject itemGo;
        private GameObject costGo;
        private UILabel txtAttr1;
        private UILabel txtAttr2;
        private UILabel txtGold;
        private UILabel txtItemCount;
        private UILabel txtExp;
        private UILabel txtFull;
        private UISlider slider;
        private Button btnStren;
        private Button btnStren10;
        private UIToggle togAutoBuy;
        private ItemContainer iconCost;
        private ItemContainer GoldCost;
        private UILabel labDesc;
        /// <summary>
        /// Record returned by getMyWardrobe for the last selected id. UpdateGoldItemTxt returns
        /// early while it is null.
        /// </summary>
        private PWardrobe data;

        protected override void Init()
        {
            this.txtEquipName = base.FindInChild<UILabel>("part1/title");
            this.txtAttrBase = base.FindInChild<UILabel>("part1/attrbase");
            this.txtAttrFumo = base.FindInChild<UILabel>("part1/attrfumo");
            this.btnFumo = base.FindInChild<Button>("part1/btn_fumo");
            this.btnFumo.onClick = new UIWidgetContainer.VoidDelegate(this.onFumoClick);
            this.itemGo = base.FindChild("part2/item");
            this.costGo = base.FindChild("part2/cost");
            this.txtAttr1 = base.FindInChild<UILabel>("part2/compare/1/attr");
            this.txtAttr2 = base.FindInChild<UILabel>("part2/compare/2/attr");
            this.txtGold = base.FindInChild<UILabel>("part2/cost/gold");
            this.txtItemCount = base.FindInChild<UILabel>("part2/cost/item");
            this.txtExp = base.FindInChild<UILabel>("part2/slider/label");
            this.txtFull = base.FindInChild<UILabel>("part2/full");
            this.slider = base.FindInChild<UISlider>("part2/slider");
            this.btnStren = base.FindInChild<Button>("part2/btn_qianghua");
            this.btnStren10 = base.FindInChild<Button>("part2/btn_qianghua10");
            this.togAutoBuy = base.FindInChild<UIToggle>("part2/cost/chkAutoBuy");
            // Auto-buy starts unchecked whenever Init runs.
            this.togAutoBuy.value = false;
            GameObject goFormGo = base.FindChild("part2/cost/item/item/icon");
            // Attaches an ItemContainer to the material icon object so setGoods can draw the cost
            // item there. The gold icon below is set up the same way.
            this.iconCost = goFormGo.AddComponent<ItemContainer>().initContainer().GetComponent<ItemContainer>();
            goFormGo = base.FindChild("part2/cost/gold/icon");
            this.GoldCost = goFormGo.AddComponent<ItemContainer>().initContainer().GetComponent<ItemContainer>();
            this.labDesc = base.FindInChild<UILabel>("part2/stars/desc");
        }

        protected override void OnRegiest()
        {
            // One handler serves all three sources, and DataUpdated tells them apart by sender and
            // code.
            Singleton<ClosetMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        protected override void OnRemove()
        {
            // Delegate removal matches by target and method, so these new delegate instances undo
            // the subscriptions made in OnRegiest.
            Singleton<ClosetMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        private void DataUpdated(object sender, int code)
        {
            // Closet codes UPDATE_1 and UPDATE_6 redraw the whole panel for ClosetView's current
            // selection.
            if ((sender == Singleton<ClosetMode>.Instance) && ((code == Singleton<ClosetMode>.Instance.UPDATE_1) || (code == Singleton<ClosetMode>.Instance.UPDATE_6)))
            {
                this.OnWardrobeSelect(Singleton<ClosetView>.Instance.curSelectId);
            }
            if ((sender == Singleton<GoodsMode>.Instance) && (code == Singleton<GoodsMode>.Instance.UPDATE_OTHER_GOODS))
            {
                // A bag change is forwarded as ClosetMode's UPDATE_TIPS_BY_GOODS code. The cost
                // text is then redrawn only while ClosetView is open. The fortune case below does
                // the same.
                Singleton<ClosetMode>.Instance.DataUpdate(Singleton<ClosetMode>.Instance.UPDATE_TIPS_BY_GOODS);
                if (Singleton<ClosetView>.Instance.IsOpened)
                {
                    this.UpdateGoldItemTxt();
                }
            }
            if ((sender == Singleton<RoleMode>.Instance) && (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE))
            {
                Singleton<ClosetMode>.Instance.DataUpdate(Singleton<ClosetMode>.Instance.UPDATE_TIPS_BY_GOODS);
                if (Singleton<ClosetView>.Instance.IsOpened)
                {
                    this.UpdateGoldItemTxt();
                }
            }
        }

        /// <summary>
        /// Clears the atlas of the icon, frame and effect sprites so the item slot draws nothing.
        /// </summary>
        public void SetItemIconNull()
        {
            UISprite componentInChildren = NGUITools.FindInChild<UISprite>(this.itemGo, "icon");
            UISprite spriteb = NGUITools.FindInChild<UISprite>(this.itemGo, "pzk");
            UISprite spritec = NGUITools.FindInChild<UISprite>(this.itemGo, "effect2_background");
            componentInChildren.atlas = null;
            spriteb.atlas = null;
            spritec.atlas = null;
        }

        /// <summary>
        /// Blanks every label and disables both upgrade buttons. Unlike showEmpty, it clears the
        /// icon atlases instead of showing the empty icon, and it leaves stars untouched.
        /// </summary>
        public void SetNullStrenInfo()
        {
            this.SetItemIconNull();
            this.txtEquipName.text = this.txtAttr1.text = this.txtAttr2.text = this.txtAttrBase.text = this.txtAttrFumo.text = this.txtGold.text = this.txtItemCount.text = this.txtExp.text = string.Empty;
            this.slider.value = 0f;
            NGUITools.SetActive(this.txtFull, false);
            NGUITools.SetActive(this.labDesc, true);
            this.txtAttrFumo.text = string.Empty;
            this.btnStren.isEnabled = false;
            this.btnStren10.isEnabled = false;
        }

        /// <summary>
        /// With no config entry for the id, the panel shows the empty state. With config but no
        /// player record, it only clears the enchant text and returns, leaving the rest as it was.
        /// </summary>
        public void OnWardrobeSelect(uint id)
        {
            NGUITools.SetActive(this.labDesc, true);
            this.data = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            SysWardrobeVo sysClosetVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            if (sysClosetVo == null)
            {
                this.showEmpty();
            }
            else
            {
                this.txtAttrFumo.text = string.Empty;
                if (this.data == null)
                {
                    return;
                }
                // One line per enchant attribute, each ending in a newline.
                foreach (PWardrobeEnchant fumoAttr in this.data.enchantAttr)
                {
                    this.txtAttrFumo.text = this.txtAttrFumo.text + Singleton<ClosetMode>.Instance.GetFumoAttrDesc(fumoAttr) + "\n";
                }
                Singleton<ItemManager>.Instance.InitItem(this.itemGo, id, ItemType.Wardrobe, null, true);
                UISprite spriteef = NGUITools.FindInChild<UISprite>(this.itemGo, "effect2_background");
                spriteef.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
                spriteef.spriteName = UIUtils.getItemFrameNameByColor(5) + "1";
                // Only the first entry of att is shown as the item's property.
                int propertyId = (int) sysClosetVo.att[0];
                uint baseAttr = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(id);
                this.txtEquipName.text = sysClosetVo.name;
                UILabel tempLab = this.txtAttrBase;
                // The base value appears twice: in the base label and in the left compare column.
                string baseTxt = this.txtAttr1.text = VoUtils.GetRoleAttr((int) sysClosetVo.att[0]) + "：" + baseAttr.ToString();
                tempLab.text = baseTxt;
                // strenLvl indexes str, so at or past its length there is no next level and the
                // panel switches to its maxed state. Example: with 7 entries in str, strenLvl 7
                // shows the ClosetStrenView_100 word and the full label and hides cost, slider and
                // buttons. With strenLvl 3, base 120 and str[3] = 30, the right column shows 150.
                bool touzi = this.data.strenLvl >= sysClosetVo.str.Length;
                if (touzi)
                {
                    this.txtAttr2.text = LanguageManager.GetWord("ClosetStrenView_100");
                }
                else
                {
                    this.txtAttr2.text = VoUtils.GetRoleAttr(propertyId) + "：" + ((baseAttr + sysClosetVo.str[this.data.strenLvl]));
                }
                Singleton<ClosetView>.Instance.SetStar(base.FindChild("part2/stars"), this.data.strenLvl);
                // The description is hidden from level 7 upward.
                NGUITools.SetActive(this.labDesc, this.data.strenLvl < 7);
                NGUITools.SetActive(this.txtFull, touzi);
                this.slider.SetActive(!touzi);
                this.costGo.SetActive(!touzi);
                this.btnStren.isEnabled = !touzi;
                this.btnStren10.isEnabled = !touzi;
                this.btnStren.SetActive(!touzi);
                this.btnStren10.SetActive(!touzi);
                // When maxed, the cost part is not refreshed and the buttons keep their earlier
                // handlers, but both are hidden.
                if (!touzi)
                {
                    this.UpdateGoldItemTxt();
                }
            }
        }

        private void UpdateGoldItemTxt()
        {
            if (this.data == null)
            {
                return;
            }
            // The strengthening config is looked up by the current level, so the cost and
            // experience cap are those of the next upgrade.
            SysWardrobeStr sysClosetStren = BaseDataMgr.instance.GetDataById<SysWardrobeStr>((uint) this.data.strenLvl);
            if (sysClosetStren == null)
            {
                return;
            }
            // Types 1 and 2 pick their own cost lists, and any other type uses goods_re3. Element
            // 0 is read as the material id and element 1 as the count needed per upgrade.
            uint[] costIdArr = (this.data.type == 1) ? sysClosetStren.goods_re1 : ((this.data.type == 2) ? sysClosetStren.goods_re2 : sysClosetStren.goods_re3);
            uint ownCount = (uint) Singleton<GoodsMode>.Instance.getGoodsCountInBag(costIdArr[0], -1);
            // Multiplying by 1f forces float division. Example: strenExp 40 with exp 100 gives
            // 0.4.
            this.slider.value = (this.data.strenExp) / ((sysClosetStren.exp) * 1f);
            this.txtExp.text = string.Format("{0}/{1}", this.data.strenExp, sysClosetStren.exp);
            this.iconCost.setGoods(costIdArr[0], 0, true);
            this.iconCost.updateGoodsSprite(true);
            // Shown as owned/needed, red when below one upgrade's need and white otherwise.
            // Example: owning 3 of 5 shows a red 3/5.
            this.txtItemCount.text = string.Format((ownCount < costIdArr[1]) ? "[ee0001]{0}[-]" : "[FFFFFF]{0}[-]", string.Format("{0}/{1}", ownCount, costIdArr[1]));
            this.GoldCost.setGoods(900003, 0, true);
            this.GoldCost.updateGoodsSprite(true);
            // The gold cost turns red when the player's gold is below gold_re.
            this.txtGold.text = string.Format((MeVo.instance.gold < sysClosetStren.gold_re) ? "[ee0001]{0}[-]" : "[FFFFFF]{0}[-]", sysClosetStren.gold_re);
            // The closure captures ownCount, costIdArr and sysClosetStren from this call, so a
            // click uses the counts from the last refresh. times is 1 or 10, depending on the
            // button.
            Action<byte> onStrenClick = delegate (byte times) {
                // A selected id of 0 only shows a message and sends no request.
                if (Singleton<ClosetView>.Instance.curSelectId == 0)
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetStrenView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                }
                else if (GoodsConst.isGoldEnough((int) sysClosetStren.gold_re, null))
                {
                    // The first branch that matches wins. With too little material for one
                    // upgrade and no auto-buy, the player is sent to the view that shows where to
                    // get it.
                    if ((ownCount < costIdArr[1]) && !this.togAutoBuy.value)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(costIdArr[0], true);
                    }
                    else if ((ownCount < costIdArr[1]) && this.togAutoBuy.value)
                    {
                        // The flag given to ShowAutoBuyView is whether the mall entry for the
                        // material has moneyType 11. After buying, the callback sends the request
                        // with the original times.
                        bool type = Singleton<MallMode>.Instance.GetPLimitgoods(1, costIdArr[0]).moneyType == 11;
                        Singleton<MallMode>.Instance.ShowAutoBuyView(costIdArr[0], "ClosetStrenBuy" + costIdArr[0], type, delegate {
                            Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, times, this.togAutoBuy.value);
                        }, null);
                    }
                    else if (ownCount >= (costIdArr[1] * times))
                    {
                        // Enough material for every requested upgrade. Example: needing 5 each,
                        // owning 50, times 10 sends 10.
                        Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, times, this.togAutoBuy.value);
                    }
                    else if ((ownCount < (costIdArr[1] * times)) && ((ownCount > 0) && !this.togAutoBuy.value))
                    {
                        // Sends as many upgrades as the owned material covers. Example: needing 5
                        // each, owning 23, times 10 sends 23 / 5 = 4. The quotient is always below
                        // times, so it fits in a byte.
                        Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, (byte) (ownCount / costIdArr[1]), this.togAutoBuy.value);
                    }
                    else if ((ownCount < (costIdArr[1] * times)) && ((ownCount > 0) && this.togAutoBuy.value))
                    {
                        Singleton<ClosetControl>.Instance.request5(Singleton<ClosetView>.Instance.curSelectId, (byte) ownCount, this.togAutoBuy.value);
                    }
                }
            };
            // Assignment replaces any earlier handler, so each refresh rebinds the buttons to the
            // newest closure instead of adding to them.
            this.btnStren.onClick = go => onStrenClick(1);
            this.btnStren10.onClick = go => onStrenClick(10);
        }

        /// <summary>
        /// Shows the empty icon with the common frame, resets stars to 0 and blanks the labels. It
        /// does not change the buttons or the cost section.
        /// </summary>
        private void showEmpty()
        {
            Singleton<ItemManager>.Instance.InitItem(this.itemGo, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.Wardrobe, null, true);
            UISprite sprite1 = NGUITools.FindInChild<UISprite>(this.itemGo, "effect2_background");
            sprite1.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            sprite1.spriteName = UIUtils.getItemFrameNameByColor(5) + "1";
            Singleton<ClosetView>.Instance.SetStar(base.FindChild("part2/stars"), 0);
            this.txtEquipName.text = this.txtAttr1.text = this.txtAttr2.text = this.txtAttrBase.text = this.txtAttrFumo.text = this.txtGold.text = this.txtItemCount.text = this.txtExp.text = string.Empty;
            this.slider.value = 0f;
            NGUITools.SetActive(this.txtFull, false);
        }

        /// <summary>
        /// With no selection (id 0) it shows a message. Otherwise it opens ClosetEnhanceView in its
        /// Fumo mode for the current selection.
        /// </summary>
        private void onFumoClick(GameObject go)
        {
            if (Singleton<ClosetView>.Instance.curSelectId == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetStrenView_300"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
            else
            {
                Singleton<global::com.game.module.Closet.ClosetEnhanceView>.Instance.OpenView(global::com.game.module.Closet.ClosetEnhanceView.OpenType.Fumo, Singleton<ClosetView>.Instance.curSelectId);
            }
        }
    }
}
