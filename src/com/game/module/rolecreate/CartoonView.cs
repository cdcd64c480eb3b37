/*
 * Shows a two-step screen before role creation. The first tap, or ten seconds without one, hides
 * map1. The next tap or timeout opens RoleCreateView, whose completion callback closes this view.
 * Update drives the timeout by calling the click handler once nexTime has passed.
 */
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.rolecreate
{
    class CartoonView : BaseView<CartoonView>
    {
        private GameObject map1;
        private GameObject map2;
        private float nexTime;

        private bool _hasClosed = false;

        public override string url
        {
            get
            {
                return "UI/RoleCreate/CartoonView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            map1 = FindChild("map1");
            map2 = FindChild("map2");

            var btn = this.FindInChild<UIWidgetContainer>("bg");

            btn.onClick = OnClick;

            nexTime = Time.time + 10f;
        }

        public override void OpenView()
        {
            _hasClosed = false;
            base.OpenView();
        }

        private void OnClick(GameObject obj)
        {
            if (map1.gameObject.activeSelf)
            {
                map1.SetActive(false);
                // Restarting the timer gives the second step its own ten seconds.
                nexTime = Time.time + 10f;
            }
            else
            {
                // Once the time has passed, Update calls OnClick on every frame. This flag stops
                // repeated opens of RoleCreateView until OpenView resets it.
                if (!_hasClosed)
                {
                    _hasClosed = true;
                    Singleton<RoleCreateView>.Instance.OpenView(false,()=>
                    {
                        CloseView();
                    });
                }
            }
        }

        public override void Update()
        {
            if (Time.time > nexTime)
            {
                OnClick(null);
            }
        }
    }
}
