/*
 * Shows a story effect over the whole screen. Run loads the asset and starts a timer of time
 * seconds; when it fires, Finish ends the action and destroys the effect.
 */
using System;
using com.game.manager;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// "full_effect": an effect over the whole screen for time seconds.
    /// </summary>
    public class FullEffectAction : BaseAction
    {
        private string effectId;
        private float time;
        private GameObject effect;

        public override bool CanInterrupt
        {
            get { return !block || finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            effectId = node.GetValue("@key");
            // Here @time is read as seconds as written, with no division.
            time = Convert.ToSingle(node.GetValue("@time") ?? "0");
            block = Convert.ToBoolean(node.GetValue("@block") ?? "false");
        }

        public override void Run()
        {
            base.Run();
            AssetManager.Instance.LoadAsset<GameObject>("Effect/Story/" + effectId + ".assetbundle", o =>
            {
                effect = o != null ? UnityEngine.Object.Instantiate(o) : new GameObject(effectId);
                effect.SetActive(true);
            });
            // The timer starts at Run, not when the asset arrives, so a slow load shortens how
            // long the effect shows.
            vp_Timer.In(time, Finish);
        }

        protected override void Finish()
        {
            base.Finish();
            Clear();
        }

        public override void Clear()
        {
            if (effect != null)
            {
                UnityEngine.Object.Destroy(effect);
                effect = null;
            }
        }
    }
}
