/*
 * A container panel for the activity system that hosts GamiView inside its own GamiView child
 * object. OpenView(type, showArrow) stores both arguments; after the base view opens, they are
 * forwarded to GamiView and then reset to 0 and false. Closing this view closes GamiView first.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.sound;

namespace Com.Game.Module.ActivitySystem
{
    /// <summary>
    /// 活动系统
    /// </summary>
    public class ActivitySystemView : BaseView<ActivitySystemView>
    {
        public UILabel title;
        private int currentId;
        private UIToggle currentTab;
        public UIToggle ckb_Gami, ckb_Resource;

        public UISprite hhhd_Gami;
        public UISprite hhhd_Resource;

        private Button btn_close;

        private bool isInit = false;

        int winType;
        private bool showArrow;

        enum ACTIVITY_TYPE : int
        {
            NAV_GAMI = 1,
            NAV_RESOURCE = 2
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override int panelID
        {
            get { return 305; }
        }

        protected override void Init()
        {
            title = FindInChild<UILabel>("bg/title_bg/title");
            // Points the GamiView singleton at this panel's child object before
            // HandleAfterOpenView opens it.
            Singleton<GamiView>.Instance.gameObject = FindChild("GamiView");
            isInit = true;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GamiView>.Instance.OpenView(winType, showArrow);
            // The reset means a later open through the inherited OpenView, without arguments,
            // passes type 0 and no arrow.
            showArrow = false;
            winType = 0;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GamiView>.Instance.CloseView();
        }

        public void OpenView(int type, bool showArrow)
        {
            this.showArrow = showArrow;
            winType = type;
            base.OpenView();
        }
    }
}
