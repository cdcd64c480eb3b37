/*
 * Shows a dialog for editing the player's community note. OpenView keeps the current text, Init
 * puts it into the input, OK sends the edited text through SetNote and closes, and cancel only
 * closes.
 */
using com.game.module.test;
using com.game.module.Community;

using UnityEngine;
using com.game;
using com.game.vo;

namespace com.game.module.Community
{
    class CommunitySetDescView : BaseView<CommunitySetDescView>
    {
        UIInput inputDesc;
        public override string url
        {
            get
            {
                return "UI/Community/CommunitySetDescView.assetbundle";
            }
        }

        public override bool isDestroy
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
                return ViewLayer.MiddleLayer;
            }
        }

        string lastDesc;

        public void OpenView(string desc)
        {
            // The text is stored before base.OpenView so Init can copy it into the input.
            lastDesc = desc;
            base.OpenView();
        }

        protected override void Init()
        {
            inputDesc = this.FindInChild<UIInput>("desc");
            inputDesc.value = lastDesc;
            this.FindInChild<Button>("btn_quxiao").onClick = (go) => { CloseView(); };
            this.FindInChild<Button>("btn_queding").onClick = OnOk;
        }

        void OnOk(GameObject go)
        {
            Singleton<CommunityControl>.Instance.SetNote(inputDesc.value);
            CloseView();
        }

    }
}
