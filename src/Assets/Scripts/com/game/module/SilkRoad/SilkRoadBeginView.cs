/*
 * Shows the rewards of a silk-road run for one role before loading starts, with an OK button that
 * closes the view and asks the control to begin loading. Open stores the role id and opens the
 * view. After opening, and again whenever the mode raises code 0 with a role id, updateInfo
 * fetches that role's record and refreshes the cooldown text and the eight item slots. Clear drops
 * the slots and the record, and Init builds the slots again.
 */
using Proto;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;




namespace Assets.Scripts.com.game.module.SilkRoad
{
    class SilkRoadBeginView : BaseView<SilkRoadBeginView>
    {
        #region  各种 必备回调
        public override string url { get { return "UI/SilkRoad/SilkRoadBeginView.assetbundle"; } }

        public override bool IsShowMoney { get { return true; } }

        public override bool isDestroy { get { return true; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        #endregion

        /// <summary>
        /// The list is made only once, here. Init fills it and Clear empties it, so each open
        /// starts with eight new containers.
        /// </summary>
        public SilkRoadBeginView()
        {
            listItems = new List<ItemContainer>();
        }

        private List<ItemContainer> listItems;//需要显示的物品列表

        private PCustomDataType.PSilkRoads vo;

        protected override void Init()
        {

            this.FindInChild<Button>("btnClose").onClick = (o) => { CloseView(); };
            btn = this.FindInChild<Button>("btnOK");
            btn.onClick = (o) =>
            {
                CloseView();
                Singleton<SilkRoadControl>.Instance.BeginLoad();
            };
            labelDesc = this.FindInChild<UILabel>("info1/Label");
            labelDesc.text = string.Empty;
            // The slots are the children named "0" to "7" under ScrollView/items. setItem reads
            // boxes by the same index, so the record needs at least eight boxes.
            for (int i = 0; i < 8; i++)
            {
                ItemContainer icon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("ScrollView/items/" + i));
                icon.initContainer();
                listItems.Add(icon);
            }
            this.FindInChild<UIWidgetContainer>("rule").onClick = (o) => { global::com.game.Public.Rules.RulesView.instance.ShowWindow(141); };
        }



        public override void RegisterUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SilkRoadMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Only code 0 from the mode is handled, and its param must be a boxed ulong role id or the
        /// cast throws.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<SilkRoadMode>.Instance && code == 0)
            {
                updateInfo((ulong)param);
            }
        }


        public override void Clear()
        {
            base.Clear();
            listItems.Clear();
            vo = null;
        }

        private void setCD(bool isCD = true)
        {
            labelDesc.text = isCD ? LanguageManager.GetWord("SilkRoadBeginView_100") : LanguageManager.GetWord("SilkRoadBeginView_200");
            btn.isEnabled = !isCD;
        }

        private void updateInfo(ulong roleId)
        {
            vo = Singleton<SilkRoadMode>.Instance.GetInfo(roleId);
            // A role with no record leaves the text and slots as they were.
            if (vo == null)
            {
                return;
            }
            // Status 3 shows the first text and disables OK; any other status shows the second
            // text and enables OK.
            setCD(vo.status == 3);
            setItem();
        }

        private void setItem()
        {
            for (int i = 0; i < listItems.Count; i++)
            {
                PCustomDataType.PSilkRoadsBox box = vo.boxes[i];
                ItemContainer item = listItems[i];
                item.setGoods(box.goodsId);
                item.setItemCount(box.num);
                item.updateGoodsSprite();
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo(roleId);
        }

        ulong roleId;
        Button btn;

        public void Open(ulong roleId)
        {
            this.roleId = roleId;
            base.OpenView();
        }

        /// <summary>
        /// Left empty so the view opens only through Open, which sets roleId before base.OpenView
        /// leads to HandleAfterOpenView.
        /// </summary>
        public override void OpenView()
        {
        }


        UILabel labelDesc;

        static UIWidgetContainer.VoidDelegate fok;





    }
}
