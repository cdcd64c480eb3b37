/*
 * Shows the lucky-draw exchange shop: a grid of goods that can be bought with the player's lottery
 * score, plus the player's current score. On open, the view hides itself and asks LuckDrawMode for
 * the shop list. It becomes visible when the UPDATE_EXCHANGE_SHOP notification arrives and
 * updateItems builds the rows. Score notifications only recolour the cost labels gathered during
 * that build. Clicking a row opens an OK/Cancel confirmation, and confirming passes the item's id
 * and goods id to LuckDrawMode.exchange.
 */
using Com.Game.Module.LuckDraw;
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Confirm;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.LuckDraw
{
    class TreasureExchangeView : BaseView<TreasureExchangeView>
    {

        private UILabel labelMyScore;
        private Button btn_close;
        private UIGrid grid;
        private GameObject item;

		/// <summary>
		/// Cost labels of the visible rows, in row order, so that listLabelCost[i] belongs to
		/// listExchangeInfo[i]; updateScore recolours them without rebuilding the grid.
		/// </summary>
		private List<UILabel> listLabelCost;

        public TreasureExchangeView()
        {
            listLabelCost = new List<UILabel>();
        }

        public override string url
        {
            get { return "UI/LuckDraw/TreasureExchangeView.assetbundle"; }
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
                return ViewLayer.TopLayer;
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
                return 333;
            }
        }

        #region implemented abstract members of BaseView

        /// <summary>
        /// The template row "items/0" gets its ItemContainer here, before any copies exist, so rows
        /// cloned from it in updateItems already carry the component.
        /// </summary>
        protected override void Init()
        {
            btn_close = FindInChild<Button>("btnClose");
            btn_close.onClick = CloseTheView;
            labelMyScore = FindInChild<UILabel>("myScore");
            grid = FindInChild<UIGrid>("items");
            FindInChild<UILabel>("items/0/label").text = LanguageManager.GetWord("TreasureExchangeView_100");
            item = FindChild("items/0");
            NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "icon"));
        }

        /// <summary>
        /// Closing this view brings back the lucky-draw main view, but only when its gameObject
        /// reference is not null.
        /// </summary>
        private void CloseTheView(GameObject go)
        {
            CloseView();
            if (Singleton<LuckDrawView>.Instance.gameObject != null)
            {
                Singleton<LuckDrawView>.Instance.gameObject.SetActive( true );
            }
        }

        /// <summary>
        /// setInfo names each row after its list index, so the clicked row's name converts back
        /// into the index into listExchangeInfo; the exchange request is only sent when the player
        /// confirms the dialog.
        /// </summary>
        private void onExchange(GameObject go)
        {
            byte index = Convert.ToByte(go.name);
            PBetExchangeItem data = LuckDrawMode.Instance.listExchangeInfo[index];
            if (data == null)
            {
                return;
            }
            string goodsName;
            string colorCode;
            GoodsConst.GetNameColor(data.goodsId, out goodsName, out colorCode);
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TreasureExchangeView_200"), ColorUtils.GetColorText(colorCode,goodsName + " x" + data.num)), "Equip_Destory", () => { LuckDrawMode.Instance.exchange(data.id, data.goodsId); });
        }

        public override void RegisterUpdateHandler()
        {
            LuckDrawMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            LuckDrawMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only notifications sent by LuckDrawMode are handled; any other code is ignored.
        /// </summary>
        public override void DataUpdated(System.Object sender, Int32 code)
        {
            if (sender == LuckDrawMode.Instance)
            {
                if (code == LuckDrawMode.Instance.UPDATE_EXCHANGE_SHOP)
                {
                    updateItems();
                }
                else if (code == LuckDrawMode.Instance.UPDATE_CHOUJIANG_SCORE)
                {
                    updateScore();
                }
            }
        }

        /// <summary>
        /// The view stays hidden until the shop data arrives and updateItems reactivates it. Before
        /// updateItems has run, listLabelCost is empty, so updateScore only sets the score label.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.gameObject.SetActive(false);
            LuckDrawMode.Instance.GetExchangeShopInfos();
            updateScore();
        }

        #endregion

        /// <summary>
        /// Reuses grid children by their name (the row index), clones the template for extra rows,
        /// and hides leftover children. Example: with 3 children and 5 items, rows 0–2 are refilled
        /// and rows 3 and 4 are cloned; with 5 children and 3 items, rows 3 and 4 are hidden.
        /// </summary>
        private void updateItems()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);

            }
            List<PBetExchangeItem> listItemInfo = LuckDrawMode.Instance.listExchangeInfo;
            // Cleared so that setInfo can append labels in index order for this build; hidden rows
            // add nothing.
            listLabelCost.Clear();

            GameObject parent = grid.gameObject;
            int itemsChildCount = grid.transform.childCount;
            int realItemsCount = listItemInfo.Count;
            int realCount = itemsChildCount > realItemsCount ? itemsChildCount : realItemsCount;
            GameObject copyItem = item;
            for (int i = 0; i < realCount; i++)
            {
                if ((i + 1) > itemsChildCount)
                {
                    // Row 0 is the template itself, so it is filled directly and never cloned.
                    if (i != 0)
                    {
                        copyItem = NGUITools.AddChild(parent, item);
                    }
                    setInfo(copyItem, listItemInfo[i], i);
                }
                else if ((i + 1) > realItemsCount)
                {
                    NGUITools.FindChild(parent, i.ToString()).SetActive(false);
                }
                else
                {
                    setInfo(NGUITools.FindChild(parent, i.ToString()), listItemInfo[i], i);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Names the row after its index, which both the lookups in updateItems and the index
        /// parsing in onExchange rely on.
        /// </summary>
        private void setInfo(GameObject go, PBetExchangeItem pBetExchangeItem, int index)
        {
            go.SetActive(true);
            go.name = index.ToString();
            go.GetComponent<UIWidgetContainer>().onClick = onExchange;
            ItemContainer item = NGUITools.FindInChild<ItemContainer>(go, "icon").initContainer();
            uint itemId = pBetExchangeItem.goodsId;
            item.setGoods(itemId);
            item.setItemCount(pBetExchangeItem.num);
            item.updateGoodsSprite(true);
            item.Id = pBetExchangeItem.id;
            string goodsName;
            string colorCode;
            GoodsConst.GetNameColor(itemId, out goodsName, out colorCode);
            NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(colorCode, goodsName + " x" + pBetExchangeItem.num);
            Color color;
            // A price equal to the score still counts as affordable. Example: price 100 with score
            // 100 shows green, while score 99 shows red.
            if (pBetExchangeItem.price > LuckDrawMode.Instance.ChoujiangScore)
            {
                color = ColorConst.RED_COLOR;
            }
            else
            {
                color = ColorConst.GREEN_COLOR;
            }
            UILabel cost = NGUITools.FindInChild<UILabel>(go, "cost");
            listLabelCost.Add(cost);
            cost.text = pBetExchangeItem.price.ToString();
            cost.color = color;
        }

        /// <summary>
        /// Uses the same price-against-score colour rule as setInfo, applied only to the labels
        /// collected in the last updateItems call.
        /// </summary>
        private void updateScore()
        {
            List<PBetExchangeItem> listItemInfo = LuckDrawMode.Instance.listExchangeInfo;
            labelMyScore.text = ColorUtils.GetColorText("[5e4641]", LanguageManager.GetWord("TreasureExchangeView_300")) + ColorUtils.GetColorText("[8b7560]", LuckDrawMode.Instance.ChoujiangScore.ToString());
            for (int i = 0; i < listLabelCost.Count; i++)
            {
                PBetExchangeItem pBetExchangeItem = listItemInfo[i];               
                Color color;
                if (pBetExchangeItem.price > LuckDrawMode.Instance.ChoujiangScore)
                {
                    color = ColorConst.RED_COLOR;
                }
                else
                {
                    color = ColorConst.GREEN_COLOR;
                }
                listLabelCost[i].color = color;
            }
        }
    }
}
