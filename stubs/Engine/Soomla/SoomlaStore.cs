// Stand-in for Soomla Store's entry points (Soomla.Store.SoomlaStore, StoreInventory): a billing stand-in that never
// takes money. Initialize records the store's items by ItemId and reports the store initialized; BuyItem starts a
// market purchase of the item and then reports it cancelled (unpaid). Nothing here raises OnMarketPurchase.
using System.Collections.Generic;

namespace Soomla.Store {
	public static class SoomlaStore {
		internal static readonly Dictionary<string, PurchasableVirtualItem> Items = new Dictionary<string, PurchasableVirtualItem>();

		public static void Initialize(IStoreAssets storeAssets) {
			foreach (VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks()) Items[pack.ItemId] = pack;
			foreach (VirtualGood good in storeAssets.GetGoods()) Items[good.ItemId] = good;
			if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
		}

		/// <summary>There is no billing service to start or stop.</summary>
		public static void StartIabServiceInBg() { }

		public static void StopIabServiceInBg() { }
	}

	public static class StoreInventory {
		public static void BuyItem(string itemId, string payload) {
			PurchasableVirtualItem item = SoomlaStore.Items[itemId];
			if (StoreEvents.OnMarketPurchaseStarted != null) StoreEvents.OnMarketPurchaseStarted(item);
			if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(item);
		}
	}
}
