/*
 * Hosts the imprint screen's three tabs: imprint, resolve and exchange. Each tab toggle opens or
 * closes the matching sub-view singleton, whose gameObject is bound to a named child of this view.
 * On open, all three sub-views are closed first. Then the tab chosen by currentClickNavID, set
 * through openViewByType, is opened and its toggle is turned on one frame later. The two badge
 * sprites are recomputed on open and whenever ImpressMode reports codes 1, 2, 3, 4, 5 or 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.data;
using com.game.module.test;

namespace com.game.module.FightAwake
{
    public class MainImpressView : BaseView<MainImpressView>
    {
        public UIToggle ckb_Impress;
        public UIToggle ckb_ReSolve;
        public UIToggle ckb_Exchange;
        private UIToggle currentTab;
        /// <summary>
        /// Starts at NAV_IMPRESS and is overwritten by openViewByType and by every tab switch.
        /// Without an explicit type, a reopen returns to the last tab used.
        /// </summary>
        private MainImpressView.MainImpressType currentClickNavID;
        private UISprite impressHHHD;
        private UISprite exchangeHHHD;
        /// <summary>
        /// The cheapest material cost among exchange rows, cached on each open for the exchange
        /// badge.
        /// </summary>
        private uint MinNum;

        public MainImpressView()
        {
            this.currentClickNavID = MainImpressView.MainImpressType.NAV_IMPRESS;
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        override public bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            this.ckb_Impress = this.FindInChild<UIToggle>("function/chb_impress");
            this.ckb_ReSolve = this.FindInChild<UIToggle>("function/chb_resolve");
            this.ckb_Exchange = this.FindInChild<UIToggle>("function/chb_exchange");

            this.ckb_Impress.onStateChange = new UIToggle.OnStateChange(OnStateImpress);
            this.ckb_ReSolve.onStateChange = new UIToggle.OnStateChange(OnStateResolve);
            this.ckb_Exchange.onStateChange = new UIToggle.OnStateChange(OnStateRechange);

            Singleton<ImpressExchangeView>.Instance.gameObject = FindChild("ImpressExchangeView");
            Singleton<ImpressResolveView>.Instance.gameObject = FindChild("ImpressResolveView");
            Singleton<ImpressView>.Instance.gameObject = FindChild("ImpressView");

            impressHHHD = this.FindInChild<UISprite>("function/chb_impress/hhhd");
            exchangeHHHD = this.FindInChild<UISprite>("function/chb_exchange/hhhd");
        }

        /// <summary>
        /// The type must be stored before OpenView because HandleAfterOpenView reads it to choose
        /// the tab.
        /// </summary>
        public void openViewByType(MainImpressView.MainImpressType type = MainImpressView.MainImpressType.NAV_IMPRESS)
        {
            this.currentClickNavID = type;
            this.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The sub-views are bound again on every open before they are closed, so CloseView
            // acts on this view's current children.
            Singleton<ImpressExchangeView>.Instance.gameObject = FindChild("ImpressExchangeView");
            Singleton<ImpressResolveView>.Instance.gameObject = FindChild("ImpressResolveView");
            Singleton<ImpressView>.Instance.gameObject = FindChild("ImpressView");
            // All three are closed first so that only the chosen sub-view is left open.
            Singleton<ImpressExchangeView>.Instance.CloseView();
            Singleton<ImpressResolveView>.Instance.CloseView();
            Singleton<ImpressView>.Instance.CloseView();
            switch (this.currentClickNavID)
            {
                case MainImpressView.MainImpressType.NAV_IMPRESS:
                    // The coroutine runs on the toggle's own component and turns it on one frame
                    // later.
                    this.ckb_Impress.StartCoroutine(delayToChangeToggle(this.ckb_Impress));
                    Singleton<ImpressView>.Instance.OpenView();
                    break;
                case MainImpressView.MainImpressType.NAV_RESOLVE:
                    this.ckb_ReSolve.StartCoroutine(delayToChangeToggle(this.ckb_ReSolve));
                    Singleton<ImpressResolveView>.Instance.OpenView();
                    break;
                case MainImpressView.MainImpressType.NAV_EXCHANGE:
                    this.ckb_Exchange.StartCoroutine(delayToChangeToggle(this.ckb_Exchange));
                    Singleton<ImpressExchangeView>.Instance.OpenView();
                    break;
            }
            // MinNum must be refreshed before UpdateHHHD, because the exchange badge compares
            // against it.
            MinNum = GetMinExchange();
            UpdateHHHD();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// When a tab turns on, it records itself and its nav id and opens its sub-view. The toggle
        /// turning off closes its own sub-view. The other two handlers follow the same pattern.
        /// </summary>
        private void OnStateImpress(bool state)
        {
            if (state)
            {
                this.currentTab = UIToggle.current;
                this.currentClickNavID = MainImpressView.MainImpressType.NAV_IMPRESS;
                Singleton<ImpressView>.Instance.OpenView();
            }
            else
            {
                Singleton<ImpressView>.Instance.CloseView();
            }
        }

        private void OnStateResolve(bool state)
        {
            if (state)
            {
                this.currentTab = UIToggle.current;
                this.currentClickNavID = MainImpressView.MainImpressType.NAV_RESOLVE;
                Singleton<ImpressResolveView>.Instance.OpenView();
            }
            else
            {
                Singleton<ImpressResolveView>.Instance.CloseView();
            }
        }

        private void OnStateRechange(bool state)
        {
            if (state)
            {
                this.currentTab = UIToggle.current;
                this.currentClickNavID = MainImpressView.MainImpressType.NAV_EXCHANGE;
                Singleton<ImpressExchangeView>.Instance.OpenView();
            }
            else
            {
                Singleton<ImpressExchangeView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// yield return 0 waits one frame before setting startsActive and value.
        /// </summary>
        private IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Paired with CancelUpdateHandler so the handler is added and removed symmetrically.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ImpressMode>.Instance.dataUpdated -= DataUpdated;
        }

        private void UpdateHHHD()
        {
            // The imprint badge lights when open slots exceed equipped imprints and the bag has
            // items, or when any equipped imprint can be upgraded. For example, 4 open slots, 3
            // equipped and 2 bag items light it.
            NGUITools.SetActive(this.impressHHHD.gameObject, (getCurNum() < GetOpenNum() && Singleton<ImpressMode>.Instance.BagList.Count > 0) || isCanUp());
            // Strictly greater: with MinNum 10, a ChipNum of 10 leaves the exchange badge off.
            NGUITools.SetActive(this.exchangeHHHD.gameObject, Singleton<ImpressMode>.Instance.ChipNum > (long)((ulong)MinNum));
        }

        /// <summary>
        /// Scans each imprint of each fighter and skips those at the end of their cost table. It
        /// returns true at the first imprint whose next cost is covered by EssenceNum, and found
        /// exits the outer loop too.
        /// </summary>
        private bool isCanUp()
        {
            bool result = false;
            bool found = false;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int j = 0; j < Singleton<ImpressMode>.Instance.FightIdList[i].imprint.Count; j++)
                {
                    SysImprinting dataById = BaseDataMgr.instance.GetDataById<SysImprinting>(Singleton<ImpressMode>.Instance.FightIdList[i].imprint[j].goodsId);
                    if (Singleton<ImpressMode>.Instance.FightIdList[i].imprint[j].lvl - 1 >= dataById.exp.Length)
                    {
                        continue;
                    }
                    if (Singleton<ImpressMode>.Instance.EssenceNum >= (long)((ulong)dataById.exp[Singleton<ImpressMode>.Instance.FightIdList[i].imprint[j].lvl - 1]))
                    {
                        result = true;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// For each fighter, counts the opening rows whose level the fighter has reached, and sums
        /// the counts. With rows at 10, 20 and 30 and fighters at 25 and 5, the result is 2 + 0 =
        /// 2. Reading row 0 requires the table to have at least one row.
        /// </summary>
        private int GetOpenNum()
        {
            int result = 0;
            int firstLevel = 0;
            int entryLevel = 0;
            List<SysImprintingOpen> dataListByType = BaseDataMgr.instance.GetDataListByType<SysImprintingOpen>();
            firstLevel = dataListByType[0].lvl;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                for (int j = 0; j < dataListByType.Count; j++)
                {
                    entryLevel = Singleton<ImpressMode>.Instance.FightIdList[i].lvl;
                    if (entryLevel >= dataListByType[j].lvl)
                    {
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Total imprints equipped across all fighters, compared against GetOpenNum.
        /// </summary>
        private int getCurNum()
        {
            int equippedCount = 0;
            for (int i = 0; i < Singleton<ImpressMode>.Instance.FightIdList.Count; i++)
            {
                equippedCount += Singleton<ImpressMode>.Instance.FightIdList[i].imprint.Count;
            }
            return equippedCount;
        }

        /// <summary>
        /// Returns the smallest material cost, or 0 when the table is null or empty. Costs of 30,
        /// 10 and 20 give 10.
        /// </summary>
        private uint GetMinExchange()
        {
            List<SysImprintingExchange> dataListByType = BaseDataMgr.instance.GetDataListByType<SysImprintingExchange>();
            uint minMaterial = 0u;
            if (dataListByType != null && dataListByType.Count > 0)
            {
                minMaterial = dataListByType[0].material;
                for (int i = 0; i < dataListByType.Count; i++)
                {
                    if (dataListByType[i].material < minMaterial)
                    {
                        minMaterial = dataListByType[i].material;
                    }
                }
            }
            return minMaterial;
        }

        /// <summary>
        /// Each listed code refreshes the badges only when the view's gameObject exists. Any other
        /// code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                if (this.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 3)
            {
                if (this.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 4)
            {
                if (this.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 5)
            {
                if (this.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 2)
            {
                if (this.gameObject != null)
                {
                    this.UpdateHHHD();
                }
            }
            else if (code == 7 && this.gameObject != null)
            {
                this.UpdateHHHD();
            }
        }

        /// <summary>
        /// Numbering starts at 1, so the default type NAV_IMPRESS is 1.
        /// </summary>
        public enum MainImpressType
        {
            NAV_IMPRESS = 1,
            NAV_RESOLVE,
            NAV_EXCHANGE
        }
    }
}
