using System;
using com.game.data;
using com.game.manager;
using LitJson;

namespace com.game.sdk
{
	/// <summary>
	/// The game's wrapper of the platform's sign-in and billing SDK (Main.MySDKManager).
	/// Pay results come back through payCallback as JSON with "retCode" ("0" = paid) and "saveNum".
	/// </summary>
	public class MySDKManager
	{
		private readonly SDKManager sdk = new SDKManager();

		public Action<JsonData> payCallback;

		public MySDKManager()
		{
			sdk.onPayResult = OnPayResult;
		}

		/// <summary>
		/// The platform channel id; empty when the game runs without a platform.
		/// </summary>
		public string SDKType
		{
			get { return SDKManager.SDKType.GetValue(); }
		}

		public void extFunc(string funcName, string json)
		{
			sdk.ExtFunc(funcName, json);
		}

		public void PayFeedback(string info)
		{
			sdk.PayFeedback(info);
		}

		public void SDKLogout()
		{
			sdk.Logout();
		}

		public void SDKUserCenter()
		{
			sdk.UserCenter();
		}

		public void SDKPay(SDKPayData data)
		{
			sdk.Pay(data.orderId, data.amount);
		}

		private void OnPayResult(string json)
		{
			if (payCallback != null)
			{
				payCallback(JsonMapper.ToObject(json));
			}
		}
	}
}
