// Stand-in for the Soomla Store item model (Soomla.Store): currencies, currency packs, goods, categories and the ways
// to pay for them. Only the item id is kept; nothing here has a price that is ever charged.
using System.Collections.Generic;

namespace Soomla.Store {
	public class VirtualItem {
		public string ItemId;
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) { ItemId = itemId; }
	}

	public class PurchasableVirtualItem : VirtualItem { }

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		/// <summary>
		/// currencyAmount and currencyItemId are ignored here, whereas Soomla's pack keeps them and
		/// credits that amount of the currency once the pack is bought.
		/// </summary>
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) {
			ItemId = itemId;
		}
	}

	public class VirtualGood : PurchasableVirtualItem { }

	public class SingleUseVG : VirtualGood {
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) { ItemId = itemId; }
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) { ItemId = itemId; }
	}

	public class EquippableVG : LifetimeVG {
		public EquippableVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class UpgradeVG : LifetimeVG {
		public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory {
		public VirtualCategory(string name, List<string> goodItemIds) { }
	}

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType {
		/// <summary>
		/// productId and price are ignored here, whereas Soomla builds the market item from them.
		/// </summary>
		public PurchaseWithMarket(string productId, double price) { }
	}

	public class PurchaseWithVirtualItem : PurchaseType {
		public PurchaseWithVirtualItem(string targetItemId, int amount) { }
	}

	public class MarketItem { }

	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}
}
