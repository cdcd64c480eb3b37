/*
 * Queues gained goods and shows them as one text list in a high-layer window. SetPGoods appends
 * each PGoods. OpenView goes ahead only when the static CanNotOpen flag is off and something is
 * queued. Once the view is open, HandleAfterOpenView turns the queue into text lines and empties
 * it, so goods held back by a blocked open are shown by the next one.
 */
using System.Collections.Generic;
using System.Text;
using com.game.consts;
using com.game.data;
using com.game.manager;
using PCustomDataType;

namespace com.game.module.test
{
	/// <summary>
	/// Lists the goods just gained (SetPGoods collects them, OpenView shows and clears the list),
	/// unless CanNotOpen holds it back while the bag is being sorted.
	/// </summary>
	public class GetItemView : BaseView<GetItemView>
	{
		/// <summary>
		/// Static, so it blocks every instance at once; while it is true, goods keep piling up in
		/// goodsList.
		/// </summary>
		public static bool CanNotOpen;

		private List<PGoods> goodsList = new List<PGoods>();
		private UILabel itemsLabel;

		public override string url
		{
			get { return "UI/GetItem/GetItemView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.HighLayer; }
		}

		public void SetPGoods(PGoods goods)
		{
			goodsList.Add(goods);
		}

		public override void OpenView()
		{
			// With nothing queued the window stays shut rather than opening empty.
			if (CanNotOpen || goodsList.Count == 0)
			{
				return;
			}
			base.OpenView();
		}

		protected override void Init()
		{
			itemsLabel = FindInChild<UILabel>("items");
			FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
		}

		protected override void HandleAfterOpenView()
		{
			StringBuilder itemsText = new StringBuilder();
			foreach (PGoods goods in goodsList)
			{
				// Equipment and other goods are looked up in separate tables, chosen by
				// GoodsConst.IsEquip on the id.
				string name = GoodsConst.IsEquip(goods.goodsId) ? BaseDataMgr.instance.getEquipVo(goods.goodsId).name : BaseDataMgr.instance.getGoodsVo(goods.goodsId).name;
				itemsText.Append(name).Append(" x").Append(goods.count).Append('\n');
			}
			// Clearing only after the text is built means each opening shows just the goods gained
			// since the previous one.
			goodsList.Clear();
			itemsLabel.text = itemsText.ToString().TrimEnd('\n');
		}
	}
}
