/*
 * Drives a bag screen of power items: five tab toggles choose a power type, and a scrolling grid
 * of cloned item cells shows the contents. Opening the view sets the starting tab, and turning
 * that toggle on runs onTogChange, which rebuilds the grid through UpdateBag. PowerMode update
 * notifications also rebuild the grid, without moving the scroll position; RegisterUpdateHandler
 * and CancelUpdateHandler attach and detach that listener as a pair. Grid cells are created on
 * demand and kept in icList for reuse, so the grid only grows and surplus cells are hidden.
 */
namespace Assets.Scripts.com.game.module.Power
{
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using Com.Game.Module.Manager;
    using global::com.game.module.PowerStar;
    using global::com.game.module.test;
    using global::com.game.Public.Message;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class PowerBagView : BaseView<PowerBagView>
    {
        /// <summary>
        /// Holds five toggles whose object names are "1" to "5", indexed from zero, so tab number n
        /// is at index n-1.
        /// </summary>
        private UIToggle[] togList;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        private Transform leftTrans;
        private Button btnClose;
        public Button btnGotoCollect;
        public Button btnCombineAll;
        /// <summary>
        /// Grows as cells are cloned and is never trimmed, so cells built for a larger bag are
        /// reused later.
        /// </summary>
        public List<ItemContainer> icList = new List<ItemContainer>();
        private List<PPower> powerList = new List<PPower>();
        private PPower leftPPower;
        /// <summary>
        /// One-based tab number; it must stay between 1 and 5 because HandleAfterOpenView indexes
        /// togList with it minus one.
        /// </summary>
        private int selectTogIndex = 1;
        private uint selectPowerType = 1;

        public override string url
        {
            get
            {
                return "UI/Power/PowerBagView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Other senders and other codes are ignored, so only this update code refreshes the
            // bag.
            if ((sender == Singleton<PowerMode>.Instance) && (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1))
            {
                // Passing false keeps the current scroll position while the contents change.
                this.UpdateBag(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            if (this.leftPPower != null)
            {
                this.leftPPower = null;
            }
            // Setting the toggle fires onStateChange, which runs onTogChange and so rebuilds the
            // grid; this is how the grid is filled on open.
            this.togList[this.selectTogIndex - 1].value = true;
        }

        protected override void HandleBeforeCloseView()
        {
            // Resets to the first tab, so a later open that does not pick a tab starts there.
            this.selectTogIndex = 1;
            this.leftPPower = null;
        }

        protected override void Init()
        {
            this.togList = new UIToggle[5];
            for (int i = 1; i <= 5; i++)
            {
                // Each toggle is found by its number in the path, which must match the "1" to "5"
                // names that onTogChange parses.
                this.togList[i - 1] = base.FindInChild<UIToggle>("bag/function/" + i);
                this.togList[i - 1].onStateChange = new UIToggle.OnStateChange(this.onTogChange);
            }
            this.leftTrans = base.FindInChild<Transform>("left");
            this.scrollView = base.FindInChild<UIScrollView>("bag/ScrollView");
            this.grid = base.FindInChild<UIGrid>("bag/ScrollView/Grid");
            this.gridItemTemplate = base.FindChild("bag/ScrollView/Grid/item");
            // The template gets its ItemContainer set up before it is cloned, so every clone from
            // UpdateBag already carries an initialized container.
            NGUITools.AddMissingComponent<ItemContainer>(this.gridItemTemplate).initContainer();
            // The template stays hidden so it never shows as a cell of its own.
            this.gridItemTemplate.SetActive(false);
            this.btnGotoCollect = base.FindInChild<Button>("bag/btn_goto_collect");
            this.btnCombineAll = base.FindInChild<Button>("bag/btn_onekey_combian");
            this.btnClose = base.FindInChild<Button>("bag/btn_close");
            this.btnGotoCollect.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnGotoCollect);
            this.btnCombineAll.onClick = new UIWidgetContainer.VoidDelegate(this.onBtnCombineAll);
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.onCloseClick);
        }

        private void onBtnCombineAll(GameObject go)
        {
            List<PKeyValue> combinePowerList = new List<PKeyValue>();
            if (combinePowerList.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("PowerBagView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
            }
        }

        private void onBtnGotoCollect(GameObject go)
        {
            Singleton<PowerStarView>.Instance.OpenView();
            this.CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            this.CloseView();
        }

        private void onItemClick(GameObject go)
        {
            int index = int.Parse(go.name);
        }

        private void onTogChange(bool state)
        {
            if (state)
            {
                // The type comes from the active toggle's name, so a toggle whose name is not a
                // number would throw here.
                this.selectPowerType = uint.Parse(UIToggle.current.name);
                this.UpdateBag(true);
            }
        }

        public void OpenView(PPower pPower)
        {
            this.leftPPower = pPower;
            // The item's type is used as the tab number, so it must be in 1 to 5 or the toggle
            // lookup in HandleAfterOpenView fails.
            this.selectTogIndex = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId).type;
            base.OpenView();
        }

        public void OpenView(int index)
        {
            this.selectTogIndex = index;
            this.leftPPower = null;
            base.OpenView();
        }

        private void prepareData()
        {
            this.powerList = new List<PPower>();
            foreach (PPower power in Singleton<PowerMode>.Instance.bagList)
            {
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        private void setPowerTipsPos()
        {
        }

        private void UpdateBag(bool needReposition = true)
        {
            this.prepareData();
            int count = this.powerList.Count;
            // Rounds a partial last row up: with 8 per line and 13 items, 13 - 5 + 8 gives 16.
            if ((count % this.grid.maxPerLine) != 0)
            {
                count = (count - (count % this.grid.maxPerLine)) + 8;
            }
            // Sets a floor of six rows, so with 8 per line any smaller count becomes 48 cells.
            if (count < (this.grid.maxPerLine * 6))
            {
                count = this.grid.maxPerLine * 6;
            }
            while (this.icList.Count < count)
            {
                GameObject child = NGUITools.AddChild(this.grid.gameObject, this.gridItemTemplate);
                // Zero-padded index names such as "0007" record each cell's position in icList.
                child.name = string.Format("{0:D4}", this.icList.Count);
                child.transform.localScale = this.gridItemTemplate.transform.localScale;
                ItemContainer item = child.GetComponent<ItemContainer>();
                item.setTipsActive(false);
                this.icList.Add(item);
            }
            int index = 0;
            int cellCount = this.icList.Count;
            while (index < cellCount)
            {
                ItemContainer container = this.icList[index];
                // Cells beyond the needed count are hidden instead of destroyed.
                if (index >= count)
                {
                    container.SetActive(false);
                }
                else if (index >= this.powerList.Count)
                {
                    container.SetActive(true);
                    // Cells past the last item show an empty icon, and their zero id, no click
                    // handler and no button type keep them inert.
                    Singleton<ItemManager>.Instance.InitItem(container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods, true);
                    container.buttonType = Button.ButtonType.None;
                    container.setItemCount(0, true, false);
                    container.GoodsId = 0;
                    container.onClick = null;
                }
                else
                {
                    PPower power = this.powerList[index];
                    container.SetActive(true);
                    if (power.count > 1)
                    {
                        // The count label is filled only when more than one is held; a single item
                        // shows no number.
                        container.FindInChild<UILabel>("num").text = string.Empty + power.count;
                    }
                    else
                    {
                        container.FindInChild<UILabel>("num").text = string.Empty;
                    }
                    container.setGoods(power.powerId, 0, true);
                    container.setItemCount(power.count, true, false);
                    container.updateGoodsSprite(true);
                    container.buttonType = Button.ButtonType.Normal;
                    container.onClick = new UIWidgetContainer.VoidDelegate(this.onItemClick);
                }
                index++;
            }
            // Scrolling is reset only on a tab change, not on data refreshes.
            if (needReposition)
            {
                this.scrollView.ResetPosition();
                this.grid.Reposition();
            }
        }
    }
}
