// Stand-in for UnityEngine.Cloud.Analytics (Unity 4.6 Cloud Analytics): nothing is sent; each call is recorded in
// Calls (e.g. "StartSDK id", "Transaction product 1000 IRR", "CustomEvent Currency Coin=280 Diamond=12") and
// printed to UnityEngine.Player.Output as "[analytics] call".
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics {
	public enum AnalyticsResult { Ok }

	public static class UnityAnalytics {
		public static readonly List<string> Calls = new List<string>();

		static AnalyticsResult Record(string call) {
			Calls.Add(call);
			Player.Output("[analytics] " + call);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult StartSDK(string appId) {
			return Record("StartSDK " + appId);
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
			return Record("Transaction " + productId + " " + amount + " " + currency);
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			var data = new List<string>();
			foreach (KeyValuePair<string, object> pair in eventData) data.Add(pair.Key + "=" + pair.Value);
			return Record("CustomEvent " + customEventName + " " + string.Join(" ", data));
		}
	}
}
