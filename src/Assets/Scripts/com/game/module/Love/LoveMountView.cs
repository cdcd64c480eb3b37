/*
 * Hosts a nested DoubleMountView on its "double" child, requests mount data when opened and stays
 * hidden behind a waiting view until SetVisible is called. Init wires the close button and opens
 * the nested view; HandleAfterOpenView sends the request, shows the waiting view and hides this
 * view. SetVisible reverses both steps, and CloseView shuts the nested view before this one.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.Bag;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Love
{
    class LoveMountView :BaseView<LoveMountView>
    {
        public override string url
        {
            get
            {
                return "UI/Love/LoveMountView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };
            // The nested view is given this view's "double" child as its object before it is
            // opened.
            Singleton<DoubleMountView>.Instance.gameObject = this.FindChild("double");
            Singleton<DoubleMountView>.Instance.OpenView();

        }
        protected override void HandleAfterOpenView()
        {
            Singleton<LoveControl>.Instance.GetMountInfo();
            Singleton<WaitingView>.Instance.OpenView();
            // Stays hidden until SetVisible runs, which also closes the waiting view opened just
            // above.
            gameObject.SetActive(false);
        }

        public void SetVisible()
        {
            gameObject.SetActive(true);
            Singleton<WaitingView>.Instance.CloseView();
        }

        public override void CloseView()
        {
            // The nested view is closed first, so it is shut before the base close of this view
            // runs.
            Singleton<DoubleMountView>.Instance.CloseView();
            base.CloseView();
        }
    }
}
