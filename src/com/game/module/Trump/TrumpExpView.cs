/*
 * Lists the player's companions as rows and spends an experience item on the one chosen. Show
 * records the item's goods id and opens the view. HandleAfterOpenView fills one TrumpExpItem per
 * companion from TrumpMode. A row then calls UseExp, which asks the row how many items to use and
 * sends that count through TrumpControl.
 */
namespace Com.Game.Module.Trump
{
	using com.game.data;
	using com.game.manager;
	using com.game.module.test;
	using com.game.vo;
	using Com.Game.Module.Role;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// How the experience screen was opened: from an experience item (its goods id).
	/// </summary>
	public enum TrumpExpViewOpenType
	{
		BY_GOODSID,
	}

	/// <summary>
	/// Feeds an experience item to a companion: one row (TrumpExpItem) per companion; a tap or a
	/// hold on a row spends the item on that companion.
	/// </summary>
	public class TrumpExpView : BaseView<TrumpExpView>
	{
		public UIScrollView trumpScrollView;
		private UIGrid grid;
		private GameObject itemTemp;
		private uint goodsId;
		/// <summary>
		/// The rows built so far. They are reused on later opens until Clear empties the list.
		/// </summary>
		private List<TrumpExpItem> items = new List<TrumpExpItem>();

		public override string url
		{
			get { return "UI/Trump/TrumpExpView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (o) => CloseView();
			trumpScrollView = FindInChild<UIScrollView>("scroll");
			grid = FindInChild<UIGrid>("scroll/grid");
			itemTemp = FindChild("scroll/grid/item");
			// The template stays hidden; rows are copies of it.
			itemTemp.SetActive(false);
		}

		public void Show(uint goodsId, TrumpExpViewOpenType type)
		{
			this.goodsId = goodsId;
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			List<TrumpVo> trumps = Singleton<TrumpMode>.Instance.GetAllTrump();
			for (int i = 0; i < trumps.Count; i++)
			{
				// A new row is made from the template only when there are more companions than
				// rows.
				if (i >= items.Count)
				{
					TrumpExpItem item = new TrumpExpItem();
					item.Init(NGUITools.AddChild(grid.gameObject, itemTemp));
					items.Add(item);
				}
				items[i].SetTrumpInfo(trumps[i]);
			}
			// Rows past the companion count are hidden. With three companions and five rows, rows
			// 3 and 4 (counting from 0) are hidden.
			for (int i = trumps.Count; i < items.Count; i++)
			{
				items[i].trumpExpGameObejct.SetActive(false);
			}
			grid.Reposition();
		}

		internal void UseExp(TrumpExpItem item, TrumpVo trumpInfo)
		{
			SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
			int bagCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
			// CheckUseExp gets the item's feed experience and the count in the bag, and returns
			// how many items to use. A result of zero or less sends nothing.
			int count = item.CheckUseExp(itemVo.feed_exp, (uint)bagCount);
			if (count > 0)
			{
				Singleton<TrumpControl>.Instance.SendUseTrumpExpItem(0, (uint)trumpInfo.Id, goodsId, (ushort)count);
			}
		}

		public void disableTrumpScroll(bool disable)
		{
			trumpScrollView.enabled = !disable;
		}

		public override void Clear()
		{
			items.Clear();
			base.Clear();
		}
	}
}
