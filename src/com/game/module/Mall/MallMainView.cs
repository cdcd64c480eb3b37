using com.game.module.test;
using UnityEngine;

namespace com.game.module.Mall
{
	/// <summary>
	/// The recharge window: the pay list (PayView) and, unless opened as onlyPay, a button on to
	/// the mall. The money bar's recharge button and every "not enough diamonds" opens it.
	/// </summary>
	public class MallMainView : BaseView<MallMainView>
	{
		public enum OpenType
		{
			Pay,
			onlyPay
		}

		/// <summary>The pay mode chosen on the pay page, handed to the SDK with each order.</summary>
		public static int currSelectPayMode;

		public UILabel LabTitle;
		private Button btn_close;
		private Button btn_mall;
		private OpenType openType = OpenType.Pay;

		public override string url
		{
			get { return "UI/Mall/MallMainView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

		protected override void Init()
		{
			LabTitle = FindInChild<UILabel>("title");
			btn_close = FindInChild<Button>("btn_close");
			btn_close.onClick = delegate(GameObject go) { CloseView(); };
			btn_mall = FindInChild<Button>("btn_mall");
			btn_mall.onClick = onMallClick;
			Singleton<PayView>.Instance.gameObject = FindChild("pay");
			Singleton<PayView>.Instance.gameObject.SetActive(false);
		}

		public void OpenView(OpenType type = OpenType.Pay)
		{
			openType = type;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			LabTitle.text = LanguageManager.GetWord("MallMainView_100");
			btn_mall.SetActive(openType != OpenType.onlyPay);
			Singleton<PayView>.Instance.OpenView();
		}

		protected override void HandleBeforeCloseView()
		{
			Singleton<PayView>.Instance.CloseView();
		}

		private void onMallClick(GameObject go)
		{
			CloseView();
			Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item);
		}
	}
}
