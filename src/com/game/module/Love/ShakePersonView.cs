/*
 * Shows how many roles a zone shake found, from the list handed to OpenView(List) before the view
 * opens; the close button closes it.
 */
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;

namespace com.game.module.Love
{
    /// <summary>The roles a zone shake found: how many came up.</summary>
    class ShakePersonView : BaseView<ShakePersonView>
    {
        /// <summary>
        /// Empty until OpenView(List) replaces it, so a plain OpenView shows 0.
        /// </summary>
        private List<PZoneShake> list = new List<PZoneShake>();
        private UILabel countLabel;

        public override string url
        {
            get { return "UI/Love/ShakePersonView.assetbundle"; }
        }

        public void OpenView(List<PZoneShake> list)
        {
            this.list = list;
            OpenView();
        }

        protected override void Init()
        {
            countLabel = FindInChild<UILabel>("count");
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            countLabel.text = list.Count.ToString();
        }
    }
}
