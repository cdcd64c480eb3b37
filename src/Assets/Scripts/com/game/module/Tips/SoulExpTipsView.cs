/*
 * Shows a tooltip for one soul item with its colored name, the experience it gives when swallowed,
 * and an item slot drawn by SoulItemBase. A caller passes the PSoul to openView, which looks up
 * the matching SysSoul config by soulId, records the popup rule and click position, then opens the
 * view. HandleAfterOpenView reads those stored fields to fill the labels, so openView has to run
 * before the view shows. Clicking the mask or the close button closes the view, and the panel size
 * comes from the background sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.vo;
using com.game.utils;
using PCustomDataType;
using com.game.manager;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Soul;
using Com.Game.Module.Tips;
using XLua;
using com.game.module.test;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Tips
{
    class SoulExpTipsView : BaseView<SoulExpTipsView>
    {
        private GameObject soulItemGo;
        private UILabel txtName;
        private UILabel txtExp;//吞噬经验
        private Button btnClose;
        private UISprite tipsbg;

        /// <summary>
        /// Both are set by openView, and sysSoul is the config row found by pSoul.soulId;
        /// HandleAfterOpenView reads them to fill the labels.
        /// </summary>
        PSoul pSoul;
        SysSoul sysSoul;


        #region 重写
        public override string url
        {
            get { return "UI/Tips/SoulTips/SoulExpTipsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool IsAdaptive
        {
            get { return true; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.ALPHA; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }


        protected override void Init()
        {
			FindInChild<UIWidgetContainer>("mask").onClick = (e) =>
			{
				CloseView();
			};
            soulItemGo = NGUITools.FindChild(gameObject, "window/hole");
            txtName = FindInChild<UILabel>("window/title");
            txtExp = FindInChild<UILabel>("window/exp");
            btnClose = FindInChild<Button>("window/btn_close");
            tipsbg = FindInChild<UISprite>("window/bg/diban");

            btnClose.onClick = go =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            // The close button is shown only under the manual popup rule; under other rules the
            // mask click still closes the tip.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            txtName.text = ColorUtils.GetEquipColor((int)sysSoul.color, sysSoul.name);
            txtExp.text = string.Format(LanguageManager.GetWord("SoulExpTipsView_100"), sysSoul.swallow_exp);

            // AddMissingComponent reuses any SoulItemBase already on the slot, so reopening the
            // tip initialises the same component again instead of adding another.
            SoulItemBase soulItemBase = soulItemGo.AddMissingComponent<SoulItemBase>();
            soulItemBase.Init(soulItemGo, pSoul);
        }

        /// <summary>
        /// Formats each attribute as one line and puts a newline only between entries, so two
        /// entries give "line1\nline2" and an empty dictionary gives an empty string.
        /// </summary>
        private string GetAttrStr(Dictionary<PropertyConst, int> dic)
        {
            string s = string.Empty;
            foreach (KeyValuePair<PropertyConst, int> kp in dic)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s += "\n";
                }
                s += VoUtils.RoleAttrFormat1((int)kp.Key, kp.Value + "");
            }
            return s;
        } 
        #endregion


        #region extern interface

        public void openView(PSoul data, PopupRule rule, float clickX = 0, float clickY = 0)
        {
            pSoul = data;
            // The config lookup happens before OpenView so that the name color, name and swallow
            // experience are ready when the labels are filled.
            sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(pSoul.soulId);
            popupRule = rule;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        #endregion


        #region 副本外框
        /// <summary>
        /// The background sprite's size is reported as the panel size, not the size of the whole
        /// window.
        /// </summary>
        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
        #endregion
    }
}
