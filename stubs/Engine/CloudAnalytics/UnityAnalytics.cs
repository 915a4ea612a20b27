// Stand-in for UnityEngine.Cloud.Analytics (Unity 4.6 Cloud Analytics): nothing is sent; each call is recorded in
// Calls (e.g. "StartSDK id", "Transaction product 1000 IRR").
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics {
	public enum AnalyticsResult { Ok }

	public static class UnityAnalytics {
		public static readonly List<string> Calls = new List<string>();

		public static AnalyticsResult StartSDK(string appId) {
			Calls.Add("StartSDK " + appId);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
			Calls.Add("Transaction " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}
	}
}
