/*
 * Lists every SysTrumpFetter record from the data manager as a grid of FetterShowItem rows. Init
 * loads the records and wires the grid's item template once. Each time the view opens, InitGrid
 * fills pooled items by index and repositions the grid. Because isDestroy is false, the loaded
 * list persists across openings.
 */
using com.game.module.Trump.Fetter;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.Trump
{
	public class FetterShowView : BaseView<FetterShowView> 
	{


		private ItemAsynCreater fetterList;
		private List<SysTrumpFetter> voList;

		public override ViewLayer layerType
		{
			get {
				return ViewLayer.NoneLayer;
			}
		}
		public override bool isDestroy
		{
			get {
				return false;
			}
		}
		public override int panelID
		{
			get {
				return 190;
			}
		}

		protected override void Init ()
		{
			voList = (BaseDataMgr.instance.GetDataListByType<SysTrumpFetter>());

			fetterList = FindChild ("panel/grid").AddMissingComponent<ItemAsynCreater> ();
			fetterList.itemTemplete = FindChild ("panel/grid/item");
		}

		protected override void HandleAfterOpenView ()
		{
			InitGrid ();
		}

		private void InitGrid()
		{
			for (int i = 0; i < voList.Count; i++) 
			{
				SysTrumpFetter vo = voList [i];
				FetterShowItem item = fetterList.GetPoolItem<FetterShowItem> (i);
				item.SetInfo (vo);
			}

			fetterList.Reposition ();
		}
	}
}
