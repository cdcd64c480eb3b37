/*
 * Shows the award table for one stage of the king war, choosing either the qualifier table
 * (SysKingwarRank rows) or the finals table (SysKingwarFinals rows) by showType. OpenView stores
 * the mode, Init finds the widgets and calls showView, and showView sets the titles and the
 * player's own standing, then clones one hidden row template per config row. setItemInfo fills
 * each clone with its rank text or medal icon and up to three reward slots. A row is highlighted
 * when the player's current rank or phase falls inside the span of ranks that row covers.
 */
namespace Assets.Scripts.com.game.module.KingWar
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.Public.UICommon;
    using global::com.game.module.test;
    using global::com.game.vo;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    internal class KingWarAwardsShowView : BaseView<KingWarAwardsShowView>
    {
        private UILabel txtTitle;
        private UILabel lab_myRank;
        private UILabel lab_title;
        private UILabel lab_timeDesc;
        private UIGrid itemGrid;
        private GameObject rankItemTemplate;
        /// <summary>
        /// Defaults to initial, so opening the view without a mode shows the qualifier table.
        /// </summary>
        private ShowType showType = ShowType.initial;

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) {
                this.CloseView();
            };
            this.txtTitle = this.FindInChild<UILabel>("title");
            this.lab_title = this.FindInChild<UILabel>("title");
            this.lab_myRank = this.FindInChild<UILabel>("lab_myRank");
            this.lab_timeDesc = this.FindInChild<UILabel>("lab_timeDesc");
            this.itemGrid = this.FindInChild<UIGrid>("panel/grid");
            // The template stays inactive so it never shows as a row itself; showView clones it
            // and activates each clone.
            this.rankItemTemplate = base.FindChild("panel/grid/rankItem");
            this.rankItemTemplate.SetActive(false);
            // Rows are built once here from the current showType, so the mode must already be set
            // when Init runs.
            this.showView();
        }

        public void OpenView(ShowType _showType)
        {
            // Stored before base.OpenView, so showView reads the requested mode rather than the
            // previous one.
            this.showType = _showType;
            base.OpenView();
        }

        /// <summary>
        /// Fills one cloned row from either config type and turns on its "select" highlight when
        /// inner is true.
        /// </summary>
        private void setItemInfo(GameObject item, object vo, bool inner)
        {
            int ranking = 0;
            string desc = string.Empty;
            int[][] awardsArr;
            if (vo is SysKingwarFinals)
            {
                SysKingwarFinals finals = vo as SysKingwarFinals;
                ranking = finals.ranking;
                desc = finals.desc;
                awardsArr = finals.awards;
            }
            else
            {
                SysKingwarRank rank = vo as SysKingwarRank;
                ranking = rank.rank;
                desc = rank.name;
                awardsArr = rank.rank_awards;
            }
            UISprite icon = item.FindInChild<UISprite>("icon");
            UILabel label = item.FindInChild<UILabel>("label");
            UISprite select = item.FindInChild<UISprite>("select");
            NGUITools.SetActive(select, inner);
            // Finals ranks 1 to 3 get a medal sprite and hide the label. Finals rank 0, finals
            // rank 4 and up, and every qualifier row show the desc text instead. For example,
            // ranking 2 shows a sprite and ranking 5 shows the label.
            if (((vo is SysKingwarFinals) && (ranking != 0)) && (ranking < 4))
            {
                NGUITools.SetActive(label, false);
                NGUITools.SetActive(icon, true);
                icon.spriteName = UIUtils.GetRankSpriteName((byte) ranking);
            }
            else
            {
                NGUITools.SetActive(label, true);
                NGUITools.SetActive(icon, false);
                label.text = desc;
            }
            // Each award entry is a pair of goods id and count, shown in fixed slots btn_item1 to
            // btn_item3. Unused slots are hidden, and entries past the third are not shown. With
            // two awards, btn_item3 is deactivated.
            for (int i = 0; i < 3; i++)
            {
                GameObject itemObj = item.FindChild("items/btn_item" + (i + 1));
                if (i < awardsArr.Length)
                {
                    itemObj.SetActive(true);
                    // AddMissingComponent reuses an ItemContainer already on the slot or adds one.
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemObj).initContainer();
                    container.setGoods((uint) awardsArr[i][0], 0u, true);
                    container.setItemCount((uint) awardsArr[i][1], true, false, null);
                    container.updateGoodsSprite(true);
                }
                else
                {
                    itemObj.SetActive(false);
                }
            }
            // Repositioning packs the visible slots together after hidden ones drop out.
            item.FindInChild<UIGrid>("items").Reposition();
        }

        private void showView()
        {
            bool isFinals = this.showType == ShowType.finals;
            if (isFinals)
            {
                this.lab_timeDesc.text = LanguageManager.GetWord("KingWarAwardsShowView_100");
                this.txtTitle.text = LanguageManager.GetWord("KingWarAwardsShowView_200");
            }
            else
            {
                this.lab_timeDesc.text = LanguageManager.GetWord("KingWarAwardsShowView_300");
                this.txtTitle.text = LanguageManager.GetWord("KingWarAwardsShowView_400");
            }
            // Rows come in the order of the dictionary's Values. The highlight logic below
            // compares each row only with the one just before it in this list.
            List<object> source = !isFinals ? BaseDataMgr.instance.GetDicByType<SysKingwarRank>().Values.ToList<object>() : BaseDataMgr.instance.GetDicByType<SysKingwarFinals>().Values.ToList<object>();
            int myRank = 0;
            if (isFinals)
            {
                // A finals rank of zero or less is shown with a fallback word instead of the
                // number.
                myRank = Singleton<KingWarMode>.Instance.FinalsRankInfo.myRank;
                string key = myRank.ToString();
                if (myRank <= 0)
                {
                    key = LanguageManager.GetWord("PVPDuelRankView_100");
                }
                this.lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + key;
            }
            else
            {
                // In the qualifier table the player's phase serves two purposes: it is the id used
                // to look up the displayed name, and it is the value compared against each row's
                // rank.
                myRank = Singleton<KingWarMode>.Instance.MyPrimaryInfo.phase;
                this.lab_myRank.text = LanguageManager.GetWord("KingWarAwardsShowView_500") + BaseDataMgr.instance.GetDataById<SysKingwarRank>((uint) myRank).name;
            }
            for (int i = 0; i < source.Count; i++)
            {
                object row = source[i];
                object previous = null;
                bool inner = false;
                int rank = (row as SysKingwarFinals) != null ? (row as SysKingwarFinals).ranking : (row as SysKingwarRank).rank;
                int previousRank = 0;
                int rangeStart = rank;
                int rangeEnd = rank;
                if (i > 0)
                {
                    previous = source[i - 1];
                    previousRank = (previous as SysKingwarFinals) != null ? (previous as SysKingwarFinals).ranking : (previous as SysKingwarRank).rank;
                }
                // When the previous row's rank is more than one lower, this row covers the gap.
                // For example, a previous rank of 3 and this rank of 10 give a span of 4 to 10, so
                // myRank 7 is highlighted. Ranks 4 then 5 give a span of just 5.
                if ((previous != null) && ((rank - previousRank) > 1))
                {
                    rangeStart = previousRank + 1;
                }
                // A rank-0 row acts as a catch-all. It is highlighted when the player is beyond
                // the previous row's rank or has rank 0. With a previous rank of 100, myRank 150
                // or myRank 0 highlights it.
                if (rank == 0)
                {
                    inner = (myRank > previousRank) || (myRank == 0);
                }
                else if ((myRank >= rangeStart) && (myRank <= rangeEnd))
                {
                    inner = true;
                }
                else
                {
                    inner = false;
                }
                // Each clone is parented under the grid, so rows stack in list order.
                GameObject gameObject = NGUITools.AddChild(this.itemGrid.gameObject, this.rankItemTemplate);
                gameObject.SetActive(true);
                this.setItemInfo(gameObject, row, inner);
            }
        }

        protected override void HandleAfterOpenView()
        {
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
        }

        public override string url
        {
            get
            {
                return "UI/KingWar/KingWarAwardsShowView.assetbundle";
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

        public enum ShowType : byte
        {
            initial = 0,
            finals = 1
        }
    }
}
