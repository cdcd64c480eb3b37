using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.LuckDraw
{
	/// <summary>
	/// The lucky draw's tips popup. While it is open the diamond ten-pull is held back and the
	/// equipment identify popup hides.
	/// </summary>
	public class LuckDrawTipsView : BaseView<LuckDrawTipsView>
	{
		public override string url
		{
			get { return "UI/LuckDraw/LuckDrawTipsView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopLayer; }
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
		}
	}
}
