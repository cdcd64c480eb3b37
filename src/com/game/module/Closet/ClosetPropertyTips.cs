/*
 * Shows a popup that lists the wardrobe's summed attribute bonuses. Init wires the close button
 * and caches the label. Each time the view opens, HandleAfterOpenView rebuilds the text from
 * ClosetMode's total attribute dictionary.
 */
namespace Com.Game.Module.Closet
{
    using Assets.Scripts.com.game.consts;
    using com.game.module.test;
    using System.Collections.Generic;
    using UnityEngine;

    internal class ClosetPropertyTips : BaseView<ClosetPropertyTips>
    {
        private UILabel txt;

        protected override void Init()
        {
            base.FindInChild<Button>("window/btn_close").onClick = delegate (UnityEngine.GameObject e) {
                CloseView();
            };
            this.txt = base.FindInChild<UILabel>("window/attr");
        }

        protected override void HandleAfterOpenView()
        {
            string txt1 = string.Empty;
            // Each entry adds one formatted line ending in a newline. An empty dictionary leaves
            // the label blank, and any other dictionary leaves a trailing newline.
            foreach (KeyValuePair<PropertyConst, int> pair in Singleton<ClosetMode>.Instance.GetTotalAttrDic())
            {
                txt1 = txt1 + VoUtils.RoleAttrFormat1((int) pair.Key, (pair.Value).ToString()) + "\n";
            }
            this.txt.text = txt1;
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
    }
}
