/*
 * Shows a tip panel for one item, with its coloured name, description, icon, bind state and an
 * optional action button. Callers use openViewByGoodsId, which stores the item id, popup rule,
 * click position, button callback and caption, then opens the view. Init looks up the widgets once
 * and wires both close paths and the action button. HandleAfterOpenView then fills the widgets
 * from the stored state. SetBind can run at any time, because the bind value is kept and applied
 * again on each opening.
 */
using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;
using com.game.data;
using com.game;
using com.game.vo;
using com.elrinia.bases.display.character;
using Com.Game.Module.Tips;
using com.game.manager;
using com.game.consts;
using Com.Game;

namespace Assets.Scripts.com.game.module.Tips
{
    class GoodsTipsView : BaseView<GoodsTipsView>
    {
        private UILabel lblGoodsName;
        private UILabel lblRequiredLevel;
        private UILabel lblGoodsTip;
        private ItemContainer goodsIcon;
        private uint currentGoodsId;
        private Button btnClose;
        private Button btnFun;
        private UISprite tipsbg;

        /// <summary>
        /// Per-opening state written by openViewByGoodsId and read in HandleAfterOpenView; a null
        /// function hides btnFun.
        /// </summary>
        private UIWidgetContainer.VoidDelegate function;
        private string label;
        private byte bind;

        public GoodsTipsView() : base()
        {

        }

        public override string url
        {
            get
            {
                return "UI/Tips/GoodsTips/GoodsTipsView.assetbundle";
            }
        }

        public override bool IsAdaptive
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
                return ViewLayer.TopUILabyer;
            }
        }
        /// <summary>
        /// Both the close button and the inner background widget close the view, so a tap on either
        /// dismisses the tip.
        /// </summary>
        protected override void Init()
        {
            tipsbg = FindInChild<UISprite>("background");
            lblGoodsName = this.FindInChild<UILabel>("background/label_goods_name_value");
            lblRequiredLevel = this.FindInChild<UILabel>("background/label_level_requried_value");
            NGUITools.SetActive(lblRequiredLevel, false);
            this.lblGoodsTip = this.FindInChild<UILabel>("background/label_goods_tip");
            GameObject goods = FindChild("background/sprite_icon");
            goodsIcon = NGUITools.AddMissingComponent<ItemContainer>(goods);
            goodsIcon.initContainer();
            btnClose = this.FindInChild<Button>("background/btn_close");
            btnClose.onClick += CloseView;
            this.FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;
            btnFun = FindInChild<Button>("background/btnFun");
            // The lambda reads function when clicked, not when wired, so each openViewByGoodsId
            // call can change the action without rewiring the listener.
            btnFun.onClick = (GameObject o) =>
            {
                if (function != null)
                {
                    function(o);
                }
            };
            btnFun.SetActive(false);
        }

        /// <summary>
        /// goodsIcon is null until Init runs, so the value is stored here and applied again by
        /// HandleAfterOpenView.
        /// </summary>
        public void SetBind(byte bind)
        {
            this.bind = bind;
            if (goodsIcon != null)
                goodsIcon.SetBind(bind);
        }

        protected override void HandleAfterOpenView()
        {
            // The close button is only visible under the manual popup rule.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            // A zero id, or one with no SysItemVo entry, leaves the name, tip and icon showing
            // whatever they showed before.
            if (currentGoodsId != 0)
            {
                SysItemVo itemvo = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoodsId);
                if (null != itemvo)
                {
                    // ConvertColorFormat gives a format string for the item's colour, and the item
                    // name is inserted into it.
                    lblGoodsName.text = string.Format(GoodsConst.ConvertColorFormat(itemvo.color), itemvo.name);
                    lblGoodsTip.text = itemvo.desc;
                    goodsIcon.setGoods(currentGoodsId);
                    goodsIcon.updateGoodsSprite();
                    goodsIcon.SetBind(bind);
                    goodsIcon.setGemEffect(currentGoodsId);
                }
            }

            btnFun.SetActive(!Equals(function, null));
            btnFun.label.text = label;

        }

        private void CloseView(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// All state must be stored before OpenView, because HandleAfterOpenView reads it; with the
        /// default empty label and null function the button stays hidden.
        /// </summary>
        public void openViewByGoodsId(uint goodsId, PopupRule rule, float clickX = 0, float clickY = 0, UIWidgetContainer.VoidDelegate function = null, string label = "")//按照物品ID调用弹出
        {
            this.function = function;
            this.label = label;
            popupRule = rule;
            this.currentGoodsId = goodsId;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Panel size comes from the background sprite, so the tip's placement follows that
        /// sprite's dimensions.
        /// </summary>
        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
