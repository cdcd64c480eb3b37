/*
 * Shows a pop-up list of the player's other trumps so one can be chosen against a given main
 * trump. A caller passes the main trump and an optional change id to OpenTheView, which stores
 * them before opening. Once the view is open, HandleAfterOpenView reads those stored values and
 * fills a fixed pool of item slots made in Init. The list leaves out the main trump and the trumps
 * in its assist list, and is ordered by fight point from highest to lowest.
 */
namespace Com.Game.Module.Trump
{
    using com.game.module.test;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class ChooseTrumpView : BaseView<ChooseTrumpView>
    {
        private UIScrollView ScrollView;
        private UIGrid Grid;
        private Button btn_Close;
        private UIWidgetContainer mask;
        private GameObject None;
        private uint TrumpID;
        private uint ChangeID;
        private TrumpVo MainTrump;
        /// <summary>
        /// Fixed pool of 0x1b item slots, filled once in Init and reused on each open.
        /// </summary>
        private List<ChooseTrumpItem> ItemList = new List<ChooseTrumpItem>();
        private List<TrumpVo> OtherTrumpList = new List<TrumpVo>();

        public ChooseTrumpView()
        {
        }

        private void CloseTheView(GameObject go)
        {
            base.CloseView();
        }

        /// <summary>
        /// The Change argument is not read; the change id given to items comes from the ChangeID
        /// field set by OpenTheView.
        /// </summary>
        private void DoAfterOpenView(TrumpVo MainTrump, uint Change)
        {
            List<TrumpVo> otherList = this.GetOtherList(MainTrump);
            this.OtherTrumpList = otherList;
            // With no candidates, the "None" hint is shown and the method returns before any
            // slot's visibility is changed.
            if (otherList.Count < 1)
            {
                this.None.SetActive(true);
                return;
            }
            // Slot i shows candidate i. Slots past the candidate count are hidden, and candidates
            // past the slot count are never shown.
            for (int i = 0; i < this.ItemList.Count; i++)
            {
                ChooseTrumpItem item = this.ItemList[i];
                if (i < this.OtherTrumpList.Count)
                {
                    item.SetInfo(this.OtherTrumpList[i], MainTrump.pTrump.id, this.ChangeID);
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Uses the fields stored by OpenTheView, so OpenTheView must set them before the base open
        /// reaches this hook.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.DoAfterOpenView(this.MainTrump, this.ChangeID);
        }

        protected override void Init()
        {
            this.ScrollView = base.FindInChild<UIScrollView>("ScrollView");
            this.Grid = base.FindInChild<UIGrid>("ScrollView/Grid");
            this.btn_Close = base.FindInChild<Button>("btn_close");
            this.mask = base.FindInChild<UIWidgetContainer>("mask");
            // Clicking the mask behind the panel closes the view, just as the close button does.
            this.mask.onClick = new UIWidgetContainer.VoidDelegate(this.CloseTheView);
            this.btn_Close.onClick = new UIWidgetContainer.VoidDelegate(this.CloseTheView);
            this.None = base.FindChild("None");
            this.None.SetActive(false);
            this.ItemList.Clear();
            for (int i = 0; i < 0x1b; i++)
            {
                // Each slot is the Grid child named by its index ("0", "1", …). A ChooseTrumpItem
                // component is added to it if it has none.
                ChooseTrumpItem item = NGUITools.AddMissingComponent<ChooseTrumpItem>(this.Grid.FindChild(i.ToString()));
                item.Init();
                this.ItemList.Add(item);
            }
            this.OtherTrumpList.Clear();
        }

        /// <summary>
        /// Change defaults to 0 when omitted, and that value is passed on to every item.
        /// </summary>
        public void OpenTheView(TrumpVo Main, uint Change = 0)
        {
            this.MainTrump = Main;
            this.ChangeID = Change;
            base.OpenView();
        }

        private List<TrumpVo> GetOtherList(TrumpVo Main)
        {
            List<TrumpVo> list = new List<TrumpVo>();
            foreach (TrumpVo vo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                // The main trump is matched by pTrump.id, but assist membership is checked against
                // vo.Id.
                if ((vo.pTrump.id != Main.pTrump.id) && !Main.assist.Contains((uint) vo.Id))
                {
                    list.Add(vo);
                }
            }
            // The comparison has b before a, so the sort is descending: fight points 300, 500, 100
            // end up as 500, 300, 100.
            list.Sort(new Comparison<TrumpVo>((a, b) => b.pTrump.fightPoint.CompareTo(a.pTrump.fightPoint)));
            return list;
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
                return ViewLayer.TopUILabyer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Trump/ChooseTrumpView.assetbundle";
            }
        }
    }
}
