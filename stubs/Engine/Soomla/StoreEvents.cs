// Stand-in for Soomla.Store.StoreEvents: the store's static event delegates, raised by the stand-in's SoomlaStore and
// StoreInventory (a test may invoke any of them itself).
using System;
using System.Collections.Generic;

namespace Soomla.Store {
	/// <summary>
	/// Every delegate here starts null, unlike Soomla, whose events start as empty delegates, so
	/// raising an unassigned one throws unless the caller checks for null.
	/// </summary>
	public static class StoreEvents {
		public static Action OnBillingSupported;
		public static Action OnBillingNotSupported;
		public static Action OnSoomlaStoreInitialized;
		public static Action OnMarketItemsRefreshStarted;
		public static Action OnRestoreTransactionsStarted;
		public static Action OnIabServiceStarted;
		public static Action OnIabServiceStopped;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<EquippableVG> OnGoodEquipped;
		public static Action<EquippableVG> OnGoodUnEquipped;
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<PurchasableVirtualItem> OnMarketRefund;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<bool> OnRestoreTransactionsFinished;
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static Action<string> OnUnexpectedErrorInStore;
	}
}
