/*
 * Settings popup where the OK button sends the "friends only" toggle to LoveControl.SetFriLimit
 * and closes, while the close button closes without sending anything.
 */
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.Love;

namespace com.game.module.Community
{
    /// <summary>The zone's settings: whether only friends may leave messages.</summary>
    class CommunitySettingView : BaseView<CommunitySettingView>
    {
        private UIToggle friendOnly;

        public override string url
        {
            get { return "UI/Community/CommunitySettingView.assetbundle"; }
        }

        protected override void Init()
        {
            friendOnly = FindInChild<UIToggle>("friendOnly");
            FindInChild<Button>("btn_ok").onClick = go =>
            {
                // The toggle's value is sent first, then the view closes, so the setting goes out
                // even though the popup is gone before any reply.
                Singleton<LoveControl>.Instance.SetFriLimit(friendOnly.value);
                CloseView();
            };
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }
    }
}
