/*
 * Shows one SysTrumpFetter record as a closable popup, with one FetterItemView row per entry in
 * its fetter_trump array. OpenView(vo) stores the record before the base OpenView runs, because
 * Init reads fetterVo to build the rows.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;


namespace com.game.module.Trump
{
	public class FetterView : BaseView<FetterView> 
	{

		private SysTrumpFetter fetterVo;
		private ItemAsynCreater itemList;

		public override string url
		{
			get {
				return "UI/Trump/FetterView.assetbundle";
			}
		}
		public override bool isDestroy
		{
			get {
				return true;
			}
		}
		public override ViewLayer layerType
		{
			get {
				return ViewLayer.TopUILabyer;
			}
		}
		public override bool IsShowMoney
		{
			get {
				return true;
			}
		}

		protected override void Init ()
		{
			FindInChild<Button>("btn_close").onClick = delegate(GameObject e) 
			{
				CloseView();
			};

			itemList = FindChild ("panel/grid").AddMissingComponent<ItemAsynCreater> ();
			itemList.itemTemplete = FindChild ("panel/grid/item");
			// Each row gets the same record plus its index into fetter_trump.
			for (int i = 0; i < fetterVo.fetter_trump.Length; i++) 
			{
				FetterItemView item = itemList.Add<FetterItemView> ();
				item.SetInfo (fetterVo, i);
			}

			itemList.Reposition ();
		}

		public void OpenView(SysTrumpFetter vo)
		{
			fetterVo = vo;
			OpenView ();
		}
	}
}
