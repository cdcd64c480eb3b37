using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// The notice (gonggao) window the main screen's notice button opens; opening it clears the
    /// button's tip.
    /// </summary>
    public class ActivityNoticeView : BaseView<ActivityNoticeView>
    {
        public override string url => "UI/Activity/ActivityNoticeView.assetbundle";

        public override ViewLayer layerType => ViewLayer.MiddleLayer;

        public override bool isDestroy => true;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ActivityMode>.Instance.ShowGongGaoTips = false;
        }
    }
}
