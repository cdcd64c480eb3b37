/*
 * Hosts the warehouse screen by binding WarehouseRight and WarehouseLeft to its right and left
 * child objects and opening them. It closes both panels before it closes itself. When a locally
 * stored flag is still unset, opening the screen sets it and starts a guide script.
 */
using Com.Game.Module.Role;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.elrinia.bases.debug;
using Proto;
using UnityEngine;
using com.game.Public.LocalVar;
using com.game.module.Guide;

namespace com.game.module.Warehouse
{
    class WarehouseView : BaseView<WarehouseView>
    {
        public override string url
        {
            get
            {
                return "UI/Warehouse/WarehouseView.assetbundle";
            }
        }

        public override bool IsShowMoney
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
                return ViewLayer.HighLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 175;
            }
        }

        protected override void Init()
        {
            base.FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                this.CloseView();
            };
            // Each panel's gameObject is assigned before its OpenView, so the panel works within
            // this view's hierarchy; the right panel opens before the left.
            Singleton<WarehouseRight>.Instance.gameObject = base.FindChild("right");
            Singleton<WarehouseRight>.Instance.OpenView();
            Singleton<WarehouseLeft>.Instance.gameObject = base.FindChild("left");
            Singleton<WarehouseLeft>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            // Both panels are closed before this view, ending their use of its child objects.
            Singleton<WarehouseRight>.Instance.CloseView();
            Singleton<WarehouseLeft>.Instance.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            if (!LocalVarManager.GetBool("GUIDE_WAREHOUSE"))
            {
                // The flag is set before the script starts, so the guide begins only on an open
                // that finds the flag unset.
                LocalVarManager.SetBool("GUIDE_WAREHOUSE", true);
                GuideScriptManager.Instance.BeginScript(123, 0f);
            }
        }
    }
}
