/*
 * Shows the player's bag items as the other half of the warehouse screen, with the same 20-cell,
 * 7-page layout and with goods and capacity taken from GoodsMode. Its save mode is never toggled
 * here; WarehouseLeft sets it through ChangeSaveMode. In save mode, clicking a bag item stores it
 * through WarehouseControl.PutInWarehouse. Clicking a locked cell goes to the bag's own unlock
 * request in GoodsControl. GoodsMode update events refresh goods, capacity and lock state.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.Bag;
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Tips;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Warehouse
{
    public class WarehouseRight : BagBaseView<WarehouseRight>
    {
        private bool isSaveMode = true;

        private Button btn_sort;

        private GameObject highlight;

        protected override int PageItemNum
        {
            get
            {
                return 20;
            }
        }

        protected override int PageNumMax
        {
            get
            {
                return 7;
            }
        }

        protected override void OnItemClick(BagItemView cell)
        {
            if (cell.isLock)
            {
                Singleton<GoodsControl>.Instance.ReqUnLockBag(cell.pos);
            }
            else if (this.isSaveMode && cell.item.GoodsInfo != null)
            {
                Singleton<WarehouseControl>.Instance.PutInWarehouse(cell.item.Id);
            }
        }

        protected override Dictionary<int, PGoods> GoodsDic
        {
            get
            {
                // Only the Item category of the bag is listed.
                return Singleton<GoodsMode>.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.Item);
            }
        }

        protected override int Capacity
        {
            get
            {
                return Singleton<GoodsMode>.Instance.capacity;
            }
        }

        protected override void Init()
        {
            base.Init();
            this.btn_sort = base.FindInChild<Button>("btn_sort");
            this.btn_sort.onClick = new UIWidgetContainer.VoidDelegate(this.OnSortBtnClick);
            this.highlight = base.FindChild("highlight");
            this.highlight.SetActive(this.isSaveMode);
        }

        /// <summary>
        /// Uses highlight, which only Init assigns, so this must not run before Init; the cells are
        /// then redrawn for the new mode.
        /// </summary>
        public void ChangeSaveMode(bool isSaveMode)
        {
            this.isSaveMode = isSaveMode;
            this.highlight.SetActive(isSaveMode);
            this.UpdateGoodsInfo();
        }

        private void OnSortBtnClick(GameObject go)
        {
            // Sorts the bag with argument 1, where the warehouse panel passes 3.
            Singleton<GoodsControl>.Instance.ReqSort(1);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += this.UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= this.UpdateGoodsHandler;
        }

        private void UpdateGoodsHandler(object sender, int code)
        {
            // The update codes here are read from the GoodsMode instance, not from WarehouseMode's
            // constants.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                this.UpdateGoodsInfo();
                this.UpdateCapacity();
            }
            else
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
                {
                    this.UpdateCapacity();
                    this.UpdateLockState();
                }
            }
        }

        protected override void OnAddCompleteEx(BagItemView cell)
        {
            if (cell.item != null && cell.item.GoodsInfo != null)
            {
                // Same press and tips handling as WarehouseLeft, driven by the mode that
                // WarehouseLeft passes in.
                if (this.isSaveMode)
                {
                    cell.item.onPress = null;
                }
                else
                {
                    cell.item.equipTipsModeClick = false;
                    Singleton<TipsManager>.Instance.openTipsByGoodsId(cell.item.GoodsId, cell.item, PopupRule.A_AutoRule, cell.item.GoodsInfo);
                }
            }
        }
    }
}
