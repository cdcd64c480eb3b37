/*
 * Shows a middle-layer popup listing the player's rentable trumps. Init keeps the grid's first
 * child as a template and wraps it in the first pool entry. Each time the view opens, setTrumpList
 * clones the template until the pool covers the list, then passes every pool entry either a trump
 * or null. Picking a trump closes the view and asks for confirmation through ConfirmMgr.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Bag;
using System.Collections.Generic;
using com.game.vo;
using com.game.Public.Confirm;
using Proto;
using com.game.Public.UICommon;
using com.game.Public.Message;
using com.game.consts;
using Com.Game.Module.Trump;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Guild
{
    public class TrumpSelectView : BaseView<TrumpSelectView>
    {
        /// <summary>
        /// Pool of row wrappers. It grows to the largest list seen and never shrinks; entry 0
        /// always wraps the template object.
        /// </summary>
        private List<TrumpSelectItem> trumpItems;
        private GameObject trumpObjItem;
        private UIGrid trumpListGrid;
        private UIScrollView trumpListScrollView;
        private Button btnClose;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            initView();
        }

        private void initView()
        {
            trumpListGrid = FindInChild<UIGrid>("ScrolView/grid");
            trumpListScrollView = FindInChild<UIScrollView>("ScrolView");

            // After each grid reposition, the scroll view resets to its start so the resized list
            // is shown from the top.
            trumpListGrid.onReposition += trumpListScrollView.ResetPosition;

            trumpObjItem = trumpListGrid.transform.Find("item").gameObject;

            trumpItems = new List<TrumpSelectItem>();
            TrumpSelectItem drawItem = new TrumpSelectItem();
            drawItem.Init(trumpObjItem);
            trumpItems.Add(drawItem);

            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = closeOnClick;
        }

        private void closeOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Closes the popup first, then shows an OK or Cancel alert. Only OK passes the chosen id
        /// on to ConfirmRentTrump.
        /// </summary>
        public void trumpOnClick(uint trumpId)
        {
            CloseView();

            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TrumpSelectView_100"), "OK_CANCEL", delegate ()
            {
                ConfirmRentTrump(trumpId);
            });

        }

        private void ConfirmRentTrump(uint trumpId)
        {
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            setTrumpList();
        }

        /// <summary>
        /// A null list returns early and leaves the rows as they were. An empty list creates no
        /// clones and gives every existing row null.
        /// </summary>
        public void setTrumpList()
        {
            List<TrumpVo> trumps = TrumpMode.Instance.GetMyRentTrumps(true);
            if (trumps == null)
            {
                return;
            }


            int drawItemNum = trumpItems.Count;
            int trumlen = trumps.Count;

            // Clones only the shortfall. For example, a pool of 1 with 4 trumps makes 3 clones.
            // The loop does not run when the pool is already as large as the list, because the
            // bound is then zero or negative.
            for (int i = 0; i < trumlen-drawItemNum ; i++)
            {
                GameObject go = GameObject.Instantiate(trumpObjItem);
                go.gameObject.name = trumpObjItem.gameObject.name;
                go.transform.parent = trumpObjItem.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                // Clones are put on the NGUI layer so they match the rest of the UI.
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                TrumpSelectItem extraItem = new TrumpSelectItem();
                extraItem.Init(go);
                trumpItems.Add(extraItem);
            }

            for (int i = 0; i < trumpItems.Count; i++)
            {
                // Rows past the end of the list receive null. For example, a pool of 4 with 2
                // trumps passes null to entries 2 and 3.
                trumpItems[i].SetTrumpInfo(i < trumps.Count ? trumps[i] : null, SelectFromMode.RentSelectVieMode);
            }
            // Repositioning after all rows are filled also fires onReposition, which resets the
            // scroll view.
            trumpListGrid.Reposition();

        }

    }
}
