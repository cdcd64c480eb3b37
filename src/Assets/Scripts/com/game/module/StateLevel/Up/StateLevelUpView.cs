/*
 * A top-layer popup that scales in and closes when its mask is clicked. Init caches the title
 * label, the power label and two reward slots, then starts an asynchronous load of a UI effect.
 * When the load finishes, BgEffectCreatedCallback parents the effect under the view, enlarges its
 * particles and moves it onto the TopUI layer. SetMode places a copy of a given model under the
 * window's NPC_bust node and scales it up.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.consts;
using com.game.data;
using com.game.module.effect;
namespace Assets.Scripts.com.game.module.StateLevel.Up
{
    class StateLevelUpView : BaseView<StateLevelUpView>
    {
        /// <summary>
        /// Title and power labels, found in Init from fixed child paths.
        /// </summary>
        private UILabel lblTtile;
        private UILabel lblPower;
        /// <summary>
        /// Reward slots; each gets its own ItemContainer component in Init.
        /// </summary>
        private ItemContainer item1;
        private ItemContainer item2;
        Button mask;

        public StateLevelUpView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/StateLevel_Up/StateLevelUpView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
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
            mask = this.FindInChild<Button>("mask");
            // Clicking the mask closes the popup.
            mask.onClick = delegate (GameObject go)
            {
                CloseView();
            };
            lblTtile = this.FindInChild<UILabel>("window/body/info/txt_title");
            lblPower = this.FindInChild<UILabel>("window/body/info/zhanli");
            // AddComponent attaches a new ItemContainer to the slot's GameObject, and
            // initContainer returns the container that is stored.
            item1 = this.FindInChild<Transform>("window/body/reward/1").gameObject.AddComponent<ItemContainer>().initContainer();
            item2 = this.FindInChild<Transform>("window/body/reward/2").gameObject.AddComponent<ItemContainer>().initContainer();

            // The load completes later through the callback, so the view may already be closed by
            // the time the effect arrives.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback);

        }
        private void BgEffectCreatedCallback(GameObject obj)
        {
            // Unity's == null is also true for a destroyed object, so an effect that loads after
            // the view is gone is not attached.
            if (gameObject == null)
            {
                return;
            }
            var go = NGUITools.AddChild(gameObject, obj);
            CommonEffectControler.DoGameObject(go, UrlUtils.GetUIEffectUrl("30017"));
            go.transform.localPosition = new Vector3(-12.5f, 200);

            // Passing true also collects particle systems on inactive children.
            var allParticle = go.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var pa in allParticle)
            {
                // For example, a start size of 1 becomes 1.2, and a start speed of 5 becomes 6.
                pa.startSize *= 1.2f;
                pa.startSpeed *= 1.2f;
            }
            // SetLayer recurses, so every child of the effect ends up on TopUI, not just its root.
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
        }

        // 关闭窗口
        public override void CloseView()
        {
            base.CloseView();
        }
        void SetMode(GameObject obj)
        {
            var npc = NGUITools.FindChild(this.gameObject, "window/NPC_bust");
            // The given object is cloned, so the caller keeps its own instance.
            GameObject modeObj = GameObject.Instantiate(obj);
            modeObj.transform.parent = npc.transform;
            modeObj.transform.localPosition = new Vector3(-6, -254, 0);
            modeObj.transform.localScale = new Vector3(125, 125, 0);
            // The layer is set on the NPC_bust node recursively, which also covers the newly
            // parented clone.
            NGUITools.SetLayer(npc.gameObject, LayerMask.NameToLayer("TopUI"));

        }

        protected override void HandleAfterOpenView()
        {

        }
    }
}
