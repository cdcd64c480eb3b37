/*
 * Shows the warehouse contents as a paged bag grid, 20 cells per page and up to 7 pages, reading
 * goods by position and capacity from WarehouseMode. A toggle button flips between a save mode,
 * where clicking a stored item withdraws it, and a mode where cells open goods tips instead. Each
 * toggle passes the new mode to WarehouseRight so both panels agree. Clicking a locked cell asks
 * WarehouseMode to price and confirm unlocking up to that cell. While the handler is registered,
 * WarehouseMode update events refresh goods, capacity and lock state.
 */
using com.game.data;
using com.game.Public.Confirm;
using com.game.consts;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using Com.Game.Module.Tips;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.Public.LocalVar;

namespace com.game.module.Warehouse
{
    public class WarehouseLeft : BagBaseView<WarehouseLeft>
    {
        private Button btn_sort;
        public Button btn_get;
        private GameObject highlight;

        /// <summary>
        /// Starts true, as does WarehouseRight's own flag, which OnGetBtnClick keeps in step
        /// through ChangeSaveMode.
        /// </summary>
        public bool isSaveMode = true;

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
                Singleton<WarehouseMode>.Instance.ReqUnLockBag(cell.pos);
            }
            else if(isSaveMode && cell.item.GoodsInfo != null)
            {
                // Withdrawal needs both save mode and goods in the cell; a click on an empty
                // unlocked cell does nothing.
                Singleton<WarehouseControl>.Instance.GetFromWarehouse(cell.item.Id);
            }
        }

        protected override System.Collections.Generic.Dictionary<int, PGoods> GoodsDic
        {
            get
            {
                return Singleton<WarehouseMode>.Instance.GoodsPosDic;
            }
        }

        protected override int Capacity
        {
            get
            {
                return Singleton<WarehouseMode>.Instance.capacity;
            }
        }

        protected override void Init()
        {
            base.Init();
            btn_sort = FindInChild<Button>("btn_sort");
            btn_sort.onClick = OnSortBtnClick;
            btn_get = FindInChild<Button>("btn_get");
            btn_get.onClick = OnGetBtnClick;

            highlight = FindChild("highlight");
            // The highlight tracks the mode and is shown only while save mode is on.
            highlight.SetActive(isSaveMode);

            SetBtnName();
        }

        private void SetBtnName()
        {
            if (isSaveMode)
            {
                btn_get.label.text = LanguageManager.GetWord("WarehouseLeft_100");
            }
            else
            {
                btn_get.label.text = LanguageManager.GetWord("WarehouseLeft_200");
            }
        }

        private void OnGetBtnClick(GameObject go)
        {
            // The label, highlight and cells are updated from the new value before WarehouseRight
            // is told, so both panels switch together.
            isSaveMode = !isSaveMode;
            SetBtnName();

            highlight.SetActive(isSaveMode);
            UpdateGoodsInfo();

            Singleton<WarehouseRight>.Instance.ChangeSaveMode(isSaveMode);
        }

        private void OnSortBtnClick(GameObject go)
        {
            Singleton<GoodsControl>.Instance.ReqSort(3);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WarehouseMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WarehouseMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        /// <summary>
        /// A goods change can change the shown count, so both are refreshed; a bag count change
        /// alters capacity, so the lock state of cells is redrawn too.
        /// </summary>
        private void UpdateGoodsHandler(object sender, int code)
        {
            if (code == WarehouseMode.UPDATE_GOODS)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
            }
            else if (code == WarehouseMode.UPDATE_BAG_COUNT)
            {
                UpdateCapacity();
                UpdateLockState();
            }
        }

        protected override void OnAddCompleteEx(BagItemView cell)
        {
            // In save mode the cell's press handler is removed; otherwise tip-mode clicking is
            // turned off and goods tips open for this item using the automatic popup rule.
            if (cell.item != null && cell.item.GoodsInfo != null)
            {
                if (isSaveMode)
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
