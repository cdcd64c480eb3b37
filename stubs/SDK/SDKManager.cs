// Stand-in for the phone platform's sign-in and billing SDK: there is no platform account, so
// the game's own login runs, and every payment stays unpaid unless a test marks it paid.
using System;
using System.Collections.Generic;

namespace com.game.manager
{
	public class SDKManager
	{
		/// <summary>
		/// The platform's channel id; empty means no platform (the plain server list is used).
		/// </summary>
		public static class SDKType
		{
			public static string GetValue()
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Pay results as JSON text ("retCode" "0" = paid, "1" = unpaid, "saveNum" = amount).
		/// </summary>
		public Action<string> onPayResult;

		private static readonly Dictionary<string, int> orders = new Dictionary<string, int>();
		private static readonly List<string> paid = new List<string>();
		private static SDKManager current;

		public SDKManager()
		{
			current = this;
		}

		/// <summary>
		/// Signed-in platform account, or null when there is none (always null here).
		/// </summary>
		public string GetAccount()
		{
			return null;
		}

		public void Logout()
		{
		}

		public void UserCenter()
		{
		}

		public void ExtFunc(string name, string json)
		{
		}

		public void PayFeedback(string info)
		{
		}

		/// <summary>
		/// Records the order and answers unpaid.
		/// </summary>
		public void Pay(string orderId, int amount)
		{
			orders[orderId] = amount;
			Answer(orderId);
		}

		/// <summary>
		/// Orders asked for so far, oldest first.
		/// </summary>
		public static List<string> Orders()
		{
			return new List<string>(orders.Keys);
		}

		public static bool IsPaid(string orderId)
		{
			return paid.Contains(orderId);
		}

		/// <summary>
		/// For tests only: marks an order paid and sends the paid answer.
		/// </summary>
		public static void SetPaid(string orderId)
		{
			if (!orders.ContainsKey(orderId) || paid.Contains(orderId))
			{
				return;
			}
			paid.Add(orderId);
			if (current != null)
			{
				current.Answer(orderId);
			}
		}

		private void Answer(string orderId)
		{
			if (onPayResult != null)
			{
				string code = paid.Contains(orderId) ? "0" : "1";
				onPayResult("{\"retCode\":\"" + code + "\",\"saveNum\":\"" + orders[orderId] + "\",\"orderId\":\"" + orderId + "\"}");
			}
		}
	}
}
