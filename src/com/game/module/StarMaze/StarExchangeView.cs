/*
 * Shows the star maze exchange screen: a grid of exchangeable goods and the player's count of one
 * stone item. Opening the view wires the buttons, fills the stone count and asks StarMazeControl
 * for the exchange list. The grid is rebuilt only when StarMazeMode raises code 0x3e9. Refresh and
 * exchange clicks only send requests, and their results come back through that same model event.
 * Goods updates from GoodsMode refresh just the stone count.
 */
namespace com.game.module.StarMaze
{
    using com.game.module.test;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    public class StarExchangeView : BaseView<StarExchangeView>
    {
        private Button btn_close;
        private Button btn_refresh;
        private Button btn_exchange;
        private UILabel lab_currStone;
        private UILabel lab_currStone1;
        /// <summary>
        /// Created on the "grid" child in Init, with "grid/item" as its template, and
        /// UpdateRewardList takes entries from it by index.
        /// </summary>
        private ItemAsynCreater itemList;

        public override string url
        {
            get
            {
                return "UI/StarExchange/StarExchangeView.assetbundle";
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

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_refresh = FindInChild<Button>("btn_refresh");
            btn_exchange = FindInChild<Button>("btn_exchange");
            lab_currStone = FindInChild<UILabel>("lab_currStone");
            lab_currStone1 = FindInChild<UILabel>("lab_currStone1");
            // AddMissingComponent reuses a component that is already there, so running Init again
            // does not stack a second creator on the grid.
            itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("grid"));
            itemList.itemTemplete = FindChild("grid/item");
        }

        protected override void HandleAfterOpenView()
        {
            btn_close.onClick = delegate(UnityEngine.GameObject e)
            {
                CloseView();
            };
            btn_refresh.onClick = OnRefreshClick;
            btn_exchange.onClick = OnExchangeClick;
            // The count is filled straight away, but the grid stays as it was until the server
            // answers ReqExchangeList and the model raises code 0x3e9.
            UpdateCurrStone();
            Singleton<StarMazeControl>.Instance.ReqExchangeList();
        }

        private void UpdateCurrStone()
        {
            // Reads the bag count of goods id 100297 and passes -1 as the second argument
            // unchanged.
            lab_currStone.text = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100297u, -1).ToString();
        }

        public override void RegisterUpdateHandler()
        {
            // Each subscription has a matching removal in CancelUpdateHandler, and delegates built
            // from the same instance method compare equal, so -= detaches them.
            Singleton<StarMazeMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += new DataUpateHandler(UpdateGoodsHandler);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateGoodsHandler);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Any other StarMazeMode code is ignored, so the grid is not redrawn for it.
            if (code == 0x3e9)
            {
                UpdateRewardList();
                UpdateCurrStone();
            }
        }

        public void UpdateGoodsHandler(object sender, int code)
        {
            // Compares against GoodsMode's own UPDATE_GOODS value and not a literal, so other
            // goods events do not touch the label.
            if (Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS == code)
            {
                UpdateCurrStone();
            }
        }

        private void UpdateRewardList()
        {
            List<PKeyValue> exchangeGoodsList = Singleton<StarMazeMode>.Instance.exchangeGoodsList;
            int count = exchangeGoodsList.Count;
            // Entry i fills pooled item i. For example, with entries {key 5, val 3} and {key 8,
            // val 1}, item 0 shows goods 5 with count 3 and item 1 shows goods 8 with count 1.
            for (int i = 0; i < count; i++)
            {
                PKeyValue value2 = exchangeGoodsList[i];
                ItemContainer poolItem = itemList.GetPoolItem<ItemContainer>(i);
                poolItem.initContainer();
                poolItem.setGoods(value2.key, 0, true);
                poolItem.setItemCount(value2.val, true, false, null);
                poolItem.updateGoodsSprite(true);
            }
            // Reposition runs once after every item is set, so the grid lays out the final set of
            // items.
            itemList.Reposition();
        }

        private void OnRefreshClick(UnityEngine.GameObject go)
        {
            // Changes no local state; the new list comes back through DataUpdated.
            Singleton<StarMazeControl>.Instance.ReqRefreshExchange();
        }

        private void OnExchangeClick(UnityEngine.GameObject go)
        {
            Singleton<StarMazeControl>.Instance.ReqExchange();
        }

    }
}
