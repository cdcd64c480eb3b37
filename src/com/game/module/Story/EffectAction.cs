/*
 * Plays a story effect that waits delay seconds, loads its asset, then moves from the start point
 * to the target over time seconds. Run starts the timer, and Show places the object and stamps
 * startTime. Update then moves it each frame until it arrives, and finally clears and finishes.
 */
using System;
using com.game.manager;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// "effect": after delay seconds an effect shows at a start point and travels to its
    /// target in time seconds; then it goes.
    /// </summary>
    public class EffectAction : BaseAction
    {
        protected string effectId;
        protected float time;
        protected float delay;
        protected float startX;
        protected float startY;
        protected float startZ;
        protected float targetX;
        protected float targetY;
        protected float targetZ;

        private GameObject effect;
        /// <summary>
        /// -1 means the effect is not on screen yet, which keeps Update idle.
        /// </summary>
        private float startTime = -1f;

        public override bool CanInterrupt
        {
            // A non-blocking action can always be interrupted; a blocking one only once finished.
            get { return !block || finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            BaseParseNode(node);
            effectId = node.GetValue("@key");
            // @time is divided by 30, so 60 gives 2 seconds. A missing @time reads as 0, which
            // makes Update jump to the target at once.
            time = Convert.ToSingle(node.GetValue("@time")) / 30;
            delay = Convert.ToSingle(node.GetValue("@delay") ?? "0");
            block = Convert.ToBoolean(node.GetValue("@block") ?? "false");
            startX = Convert.ToSingle(node.GetValue("@startX") ?? "0");
            startY = Convert.ToSingle(node.GetValue("@startY") ?? "0");
            startZ = Convert.ToSingle(node.GetValue("@startZ") ?? "0");
            targetX = Convert.ToSingle(node.GetValue("@targetX") ?? "0");
            targetY = Convert.ToSingle(node.GetValue("@targetY") ?? "0");
            targetZ = Convert.ToSingle(node.GetValue("@targetZ") ?? "0");
        }

        /// <summary>
        /// Reads the attributes every action has, leaving out this class's own.
        /// </summary>
        protected void BaseParseNode(XMLNode node)
        {
            base.ParseNode(node);
        }

        public override void Run()
        {
            base.Run();
            vp_Timer.In(delay, Show);
        }

        private void Show()
        {
            AssetManager.Instance.LoadAsset<GameObject>("Effect/Story/" + effectId + ".assetbundle", o =>
            {
                // Without the asset, an empty object named effectId is used instead, so the
                // movement and finish still happen.
                effect = o != null ? UnityEngine.Object.Instantiate(o) : new GameObject(effectId);
                effect.SetActive(true);
                effect.transform.position = new Vector3(startX, startY, startZ);
                startTime = Time.time;
            });
        }

        public override void Update()
        {
            if (effect == null || startTime < 0)
            {
                return;
            }
            // With time 2 and 1 second passed, t is 0.5 and the effect is halfway. A time of 0 or
            // less gives 1 straight away.
            float t = time > 0 ? Mathf.Clamp01((Time.time - startTime) / time) : 1f;
            effect.transform.position = Vector3.Lerp(new Vector3(startX, startY, startZ), new Vector3(targetX, targetY, targetZ), t);
            if (t >= 1f)
            {
                // Clear comes before Finish so the object is gone and startTime is reset.
                Clear();
                Finish();
            }
        }

        public override void Clear()
        {
            if (effect != null)
            {
                UnityEngine.Object.Destroy(effect);
                effect = null;
            }
            startTime = -1f;
        }
    }
}
