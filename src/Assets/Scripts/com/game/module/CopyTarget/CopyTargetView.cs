/*
 * Shows a copy target description on top of a UI effect, then fades the view out and closes it
 * when that effect finishes. showTargetView stores the text, opens the view and starts the effect.
 * HandleAfterOpenView then copies the stored text into the label, so the text must be set before
 * the view opens. The effect's callback tweens alpha to zero over 0.3 seconds and closes the view
 * when the tween ends.
 */
using com.game.module.effect;
using com.game.vo;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.CopyTarget
{
    using global::com.game.module.test;
    using UnityEngine;

    public class CopyTargetView : BaseView<CopyTargetView>
    {
        private UILabel lblCopyTargetDescription;

        private string _description;

        public override string url
        {
            get { return "UI/CopyTarget/CopyTargetDescView.assetbundle"; }
        }

        protected override void Init()
        {
            lblCopyTargetDescription = FindInChild<UILabel>("copy_target_description");
            // Init moves the view 50 units below where its prefab places it.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 50);
        }

        public void setDescription(string description)
        {
            _description = description;
        }

        protected override void HandleAfterOpenView()
        {
            lblCopyTargetDescription.text = _description;
            // Alpha is reset to 1 on each open because the closing fade in
            // copyTargetDescPlayedCallback leaves the panel at 0.
            gameObject.GetComponent<UIPanel>().alpha = 1;
        }

        public void showTargetView(string type, string desc)
        {
            setDescription(desc);
            OpenView();
            EffectMgr.Instance.CreateUIEffect(type, Vector3.zero,
                Singleton<CopyTargetView>.Instance.copyTargetDescPlayedCallback, true, null);
        }

        public void copyTargetDescPlayedCallback()
        {
            var alpha = TweenAlpha.Begin(gameObject, 0.3f, 0.0f);
            EventDelegate.Add(alpha.onFinished, () => { Singleton<CopyTargetView>.Instance.CloseView(); });
        }
    }
}
