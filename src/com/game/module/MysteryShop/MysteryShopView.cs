/*
 * Shows the mystery shop as a grid of MysteryShopItem rows copied from a hidden template. On open
 * it rebuilds the rows from MysteryShopMode.ShopList, one per item in each shop. While registered,
 * it listens to the mode. An expiry notice takes the matching row out of its list and hides it. A
 * buy notice only hides the matching row. Either notice shows the empty marker once the mode's
 * list is empty.
 */
namespace Com.Game.Module.MysteryShop
{
    using com.game.Public;
    using com.game.Public.Message;
    using com.game.module.test;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    public class MysteryShopView : BaseView<MysteryShopView>
    {
        private Button btn_clsoe;
        private UIGrid Grid;
        /// <summary>
        /// These are the rows currently built; ReMoveObject and CloseShowItem match them by shop id
        /// and item index.
        /// </summary>
        private List<MysteryShopItem> ShowList;
        private GameObject TempItem;
        private GameObject None;

        public MysteryShopView()
        {
            this.ShowList = new List<MysteryShopItem>();
        }

        protected override void Init()
        {
            this.btn_clsoe = base.FindInChild<Button>("btn_close");
            this.None = base.FindChild("None");
            // The empty marker starts hidden and is shown only by the removal handlers, when no
            // shops remain.
            this.None.SetActive(false);
            this.btn_clsoe.onClick = delegate (GameObject e) {
                base.CloseView();
            };
            this.Grid = base.FindInChild<UIGrid>("ScrollView/Grid");
            // The child named "0" is the template: it stays hidden, and each row is a copy of it.
            this.TempItem = NGUITools.FindChild(this.Grid.gameObject, "0");
            this.TempItem.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateShowList();
        }

        private void UpdateShowList()
        {
            // Old rows are destroyed first so that reopening does not stack duplicates.
            for (int k = 0; k < this.ShowList.Count; k++)
            {
                if (this.ShowList[k] != null)
                {
                    NGUITools.Destroy(this.ShowList[k].gameObject);
                }
            }
            this.ShowList.Clear();
            List<PMysteryShop> _list = Singleton<MysteryShopMode>.Instance.ShopList;
            // Each shop adds one row per entry in its goods list, in shop order.
            for (int i = 0; i < _list.Count; i++)
            {
                List<PMysteryItem> _items = _list[i].goodsList;
                for (int j = 0; j < _items.Count; j++)
                {
                    // Init has to run before SetInfo, because SetInfo writes into the widgets that
                    // Init looks up.
                    MysteryShopItem item = NGUITools.AddMissingComponent<MysteryShopItem>(NGUITools.AddChild(this.Grid.gameObject, this.TempItem));
                    item.Init();
                    this.ShowList.Add(item);
                    item.SetInfo(_list[i], _items[j]);
                    item.gameObject.SetActive(true);
                }
            }
            // Lays out the grid once all rows are added.
            this.Grid.Reposition();
        }

        private void ReMoveObject(uint id, uint index)
        {
            for (int i = 0; i < this.ShowList.Count; i++)
            {
                if ((this.ShowList[i].ShopInfo.id == id) && (this.ShowList[i].Mine.index == index))
                {
                    // Hides the row and drops it from ShowList; unlike CloseShowItem, this method
                    // does not reposition the grid.
                    this.ShowList[i].gameObject.SetActive(false);
                    this.ShowList.Remove(this.ShowList[i]);
                }
            }
            if (Singleton<MysteryShopMode>.Instance.ShopList.Count == 0)
            {
                this.None.SetActive(true);
            }
        }

        public void CloseShowItem(uint PanalID, uint index)
        {
            for (int i = 0; i < this.ShowList.Count; i++)
            {
                MysteryShopItem _item = this.ShowList[i];
                if ((_item.ShopInfo.id == PanalID) && (_item.Mine.index == index))
                {
                    // A bought row stays in ShowList and is only hidden.
                    _item.gameObject.SetActive(false);
                }
            }
            if (Singleton<MysteryShopMode>.Instance.ShopList.Count == 0)
            {
                this.None.SetActive(true);
            }
            this.Grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            // Both events are subscribed here, and CancelUpdateHandler removes the same two
            // handlers.
            Singleton<MysteryShopMode>.Instance.dataUpdated += new DataUpateHandler(this.DateUpdate);
            Singleton<MysteryShopMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.UpdateWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MysteryShopMode>.Instance.dataUpdated -= new DataUpateHandler(this.DateUpdate);
            Singleton<MysteryShopMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.UpdateWithParam);
        }

        public void DateUpdate(object sender, int code = 0)
        {
            // Reacts only to the mode's list code. A full rebuild replaces the rows with ones for
            // the whole current list.
            if ((sender == Singleton<MysteryShopMode>.Instance) && (code == Singleton<MysteryShopMode>.Instance.UPDATE_SHOP_LIST_IN_VIEW))
            {
                this.UpdateShowList();
            }
        }

        public void UpdateWithParam(object sender, int code = 0, object param = null)
        {
            if (sender == Singleton<MysteryShopMode>.Instance)
            {
                if (code == Singleton<MysteryShopMode>.Instance.UPDATE_VIEW_AFTER_BUG_BACK)
                {
                    // The param is the PKeyValue built by the mode: key is the shop id and val the
                    // item index.
                    PKeyValue _value = param as PKeyValue;
                    this.CloseShowItem(_value.key, _value.val);
                }
                else if (code == Singleton<MysteryShopMode>.Instance.UPDATE_SHOP_LIST_IN_VIEW)
                {
                    PKeyValue _value2 = param as PKeyValue;
                    this.ReMoveObject(_value2.key, _value2.val);
                }
            }
        }

        public override string url
        {
            get
            {
                return "UI/MysteryShop/MysteryShopView.assetbundle";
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

        public override int panelID
        {
            get
            {
                return 0x171;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
