/*
 * Dialog for buying a chosen quantity of something described by a QuickBuyVo. The caller passes
 * the vo and a callback through the two-argument OpenView. The plus and minus buttons change
 * vo.num in place, and UpdateCost recomputes vo.priceTotal and turns the price red when the
 * player's money of vo.priceType falls short. Fortune updates from RoleMode re-run UpdateCost
 * while the view is registered. Buying hands the same vo to the callback and closes the dialog.
 */
using UnityEngine;

namespace com.game.module.SkillViewNew
{
    using System;
    using com.game.consts;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Role;

    public class QuickBuyWindow : BaseView<QuickBuyWindow>
    {
        private Button btn_buy;
        private UILabel lab_value;

        private Button btn_close;

        private Button btn_a;
        private UILabel lab_num;
        private Button btn_d;
        private UILabel lab_title;

        private UILabel lab_desc;
        private UISprite sp_priceIcon;

        /// <summary>
        /// Shared with the caller; num and priceTotal are changed on this same object, which the
        /// callback later receives.
        /// </summary>
        QuickBuyVo vo;

        private Action<QuickBuyVo> OnBuyFunc;

        public override string url
        {
            get { return "UI/Role/QuickBuyWindow.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.SCALE; }
        }


        protected override void Init()
        {
            btn_buy = FindInChild<Button>("btn_buy");
            lab_value = FindInChild<UILabel>("need/value");

            btn_close = FindInChild<Button>("btn_close");

            btn_a = FindInChild<Button>("num/btn_a");
            lab_num = FindInChild<UILabel>("num/lab_num");
            btn_d = FindInChild<Button>("num/btn_d");
            lab_title = FindInChild<UILabel>("title/label");
            lab_desc = FindInChild<UILabel>("desc");
            sp_priceIcon = FindInChild<UISprite>("need/icon");

            btn_a.onClick = OnAddBtn;
            btn_d.onClick = OnDelBtn;
            btn_buy.onClick = OnBuyClick;
            btn_close.onClick = (go) =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            lab_title.text = vo.title;
            lab_desc.text = vo.desc;
            // Diam_Bind_First gets one icon, every other price type the other.
            sp_priceIcon.spriteName = vo.priceType == StoreShopConst.MoneyType.Diam_Bind_First? "icon_bz_1":"icon_yb_1";
            UpdateCost();
        }

        public void OpenView()
        {
            // This overload only logs an error and opens nothing; callers must supply a vo and a
            // callback.
            Debug.LogError("OpenView必须传入QuickBuyVo");
        }

        public void OpenView(QuickBuyVo vo, Action<QuickBuyVo> callback)
        {
            OnBuyFunc = callback;
            this.vo = vo;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so the handler is removed again.
            RoleMode.Instance.dataUpdated += this.OnMoneyUpdate;
        }
        public override void CancelUpdateHandler()
        {
            RoleMode.Instance.dataUpdated -= this.OnMoneyUpdate;
        }

        private void OnMoneyUpdate(object sender, int code)
        {
            // Only fortune updates change the balance shown, so other codes are ignored.
            if (RoleMode.Instance.UPDATE_FORTUNE == code)
            {
                UpdateCost();
            }
        }


        private void OnAddBtn(GameObject go)
        {
            // A maxNum of -1 means no cap. Example: num 8, addQuantity 5, maxNum 10 goes to 13,
            // then is clamped to 10.
            vo.num += vo.addQuantity;
            if (vo.num > vo.maxNum && vo.maxNum != -1)
            {
                vo.num = vo.maxNum;
            }
            UpdateCost();
        }

        private void OnDelBtn(GameObject go)
        {
            // Example with addQuantity 5: num 12 drops to 7, num 5 drops by 1 to 4, and num 0
            // stays 0 through the clamp.
            int step = vo.addQuantity;
            if (vo.num <= vo.addQuantity)
            {
                step = 1;
            }
            vo.num -= step;
            if (vo.num < 0)
            {
                vo.num = 0;
            }
            UpdateCost();
        }

        private void UpdateCost()
        {
            lab_num.text = vo.num.ToString();
            // Example: price 30 and num 4 give priceTotal 120.
            vo.priceTotal = vo.num * vo.price;
            lab_value.text = vo.priceTotal.ToString();

            uint totalMeney = MeVo.instance.GetMoneyByType(vo.priceType);
            // A short balance only turns the total red; buying is not blocked here.
            if (totalMeney < vo.priceTotal)
            {
                lab_value.color = ColorConst.red;
            }
            else
            {
                lab_value.color = ColorConst.Color1_color;
            }
        }

        private void OnBuyClick(GameObject go)
        {
            // Only non-Diamond price types are checked against gold before buying; when gold is
            // short, panel 140 opens instead.
            if (vo.priceType == StoreShopConst.MoneyType.Diamond)
            {
                //钻石

            }
            else
            {
                //金币
                if (MeVo.instance.gold < vo.priceTotal)
                {
                    CommonMode.Instance.OpenPanel(140);
                    return;
                }
            }

            // The callback gets the vo with the chosen num and priceTotal, and then the dialog
            // closes.
            OnBuyFunc(vo);
            CloseView();
        }
    }


}
