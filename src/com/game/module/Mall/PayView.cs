/*
 * Builds the mall's pay list from the SysPay table and turns a clicked row into an SDK payment.
 * Rows are clones of a hidden template, kept in items and reused each time the view opens. Each
 * clone's name holds its SysPay unikey, which the click handler parses back to find the row's
 * data. GoToPay fills an SDKPayData from MeVo and the login and mall modes, registers PayComplete
 * as the callback, and then hands the order either to MallMode or to MySDKManager.SDKPay. The
 * order-clearing method edits two '#'-joined lists in local storage that keep order ids and their
 * amounts at matching positions.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.start;
using com.game.vo;
using LitJson;
using UnityEngine;
using static com.game.Main;

namespace com.game.module.Mall
{
	/// <summary>
	/// The pay page of MallMainView: one row per SysPay entry; a click pays through the SDK.
	/// The other pay pages (investment, gifts) pay through GoToPay too.
	/// </summary>
	public class PayView : BaseView<PayView>
	{
		private UIGrid grid;
		private GameObject item;
		private List<GameObject> items = new List<GameObject>();

		protected override void Init()
		{
			grid = FindInChild<UIGrid>("grid");
			item = FindChild("grid/item");
			// The template is hidden so the grid lays out only clones; AddChild copies it
			// inactive, which is why the SetActive(true) below is needed.
			item.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			List<SysPay> list = BaseDataMgr.instance.GetDataListByType<SysPay>();
			for (int i = 0; i < list.Count; i++)
			{
				// Clones are made only when the table has more rows than earlier openings created,
				// so reopening the view reuses the same objects in order.
				if (i >= items.Count)
				{
					items.Add(NGUITools.AddChild(grid.gameObject, item));
				}
				SysPay vo = list[i];
				GameObject go = items[i];
				go.name = vo.unikey.ToString();
				go.SetActive(true);
				NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
				NGUITools.FindInChild<UILabel>(go, "money").text = vo.money.ToString();
				go.GetComponent<Button>().onClick = onItemClick;
			}
			grid.Reposition();
		}

		private void onItemClick(GameObject go)
		{
			if (!Singleton<LoginMode>.Instance.PaymentOpened)
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_3000"));
				return;
			}
			// uint.Parse reads back the unikey written into go.name, so renaming a row object
			// breaks this lookup.
			SysPay vo = BaseDataMgr.instance.GetDataById<SysPay>(uint.Parse(go.name));
			GoToPay((int)vo.unikey, vo.money, vo.diamond.ToString(), vo.name);
		}

		/// <summary>
		/// Pays money for productNum of productName through the SDK; debug builds and desktop
		/// players never reach it.
		/// </summary>
		public void GoToPay(int amount, int money, string productNum, string productName, bool IsTouzi = false)
		{
			if (AppStart.IsDebug())
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_1900"));
				return;
			}
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_2200"));
				return;
			}
			SDKPayData data = new SDKPayData();
			data.amount = money;
			// Every attempt gets a new 32-hex-digit id without hyphens ("N" format).
			data.orderId = Guid.NewGuid().ToString("N");
			data.serverId = MeVo.instance.serverId.ToString();
			data.serverName = Singleton<LoginMode>.Instance.serverName;
			data.productId = Singleton<MallMode>.Instance.GetGoodsCode(money);
			data.roleId = MeVo.instance.Id.ToString();
			data.roleLevel = MeVo.instance.Level.ToString();
			data.roleName = MeVo.instance.Name;
			data.productNum = productNum;
			data.productName = productName;
			data.extInfo = Singleton<LoginMode>.Instance.PayExtentInfo;
			data.extInfo2 = MeVo.instance.accountName;
			data.payMode = MallMainView.currSelectPayMode;
			// Set before the pay call so the result of this order reaches PayComplete.
			MySDKManager.payCallback = PayComplete;
			// With this SDK type the order goes to MallMode.ApplyPayOrderInfo instead of straight
			// to the SDK.
			if (MySDKManager.SDKType == "000000")
			{
				Singleton<MallMode>.Instance.ApplyPayOrderInfo(data);
			}
			else
			{
				MySDKManager.SDKPay(data);
			}
		}

		private void PayComplete(JsonData data)
		{
			// Only a paid order ("0") is told; the diamonds come with the server's 45_32.
			if (data["retCode"].ToString() != "0")
			{
				// Any retCode other than "0" shows the PayView_2300 text; on "0" nothing is shown
				// here.
				MessageManager.Show(LanguageManager.GetWord("PayView_2300"));
			}
		}

		/// <summary>A charged order the server confirmed is dropped from the ones kept to confirm again.</summary>
		public void ClearTencentOrder(string orderId)
		{
			List<string> orders = new List<string>(LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty).Split('#'));
			List<string> moneys = new List<string>(LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty).Split('#'));
			// Example: with orders "a#b#c", moneys "10#20#30" and orderId "b", index is 1 and the
			// stored lists become "a#c" and "10#30". An id that is not in the list leaves storage
			// untouched.
			int index = orders.IndexOf(orderId);
			if (index < 0)
			{
				return;
			}
			orders.RemoveAt(index);
			// The bound check keeps a shorter money list from throwing, and the order is still
			// removed.
			if (index < moneys.Count)
			{
				moneys.RemoveAt(index);
			}
			LocalVarManager.SetString("Tencent_Pay_Order_List", string.Join("#", orders.ToArray()));
			LocalVarManager.SetString("Tencent_Pay_Money_List", string.Join("#", moneys.ToArray()));
		}
	}
}
