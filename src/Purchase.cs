/*
 * Describes the in-app store to the Soomla store library through IStoreAssets: one coin currency,
 * eight market-bought coin packs, a single-use good, a lifetime good and one category. Awake also
 * fills three static price tables keyed from 1, and SetLastPAckageDate later overwrites the seven
 * RialToDiamond entries with values passed in as strings. Static fields initialize in textual
 * order, so GENERAL_CATEGORY must stay below SHIELD_GOOD, which it reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;


public class Purchase : MonoBehaviour, IStoreAssets{

	/// <summary>
	/// Each pack below is sold through PurchaseWithMarket under one of these ids.
	/// </summary>
	public const string _1_PackMarketID = "Diamonds_A";
	public const string _2_PackMarketID = "Diamonds_B";
	public const string _3_PackMarketID = "Diamonds_C";
	public const string _4_PackMarketID = "Diamonds_D";
	public const string _5_PackMarketID = "Diamonds_E";
	public const string _6_PackMarketID = "Diamonds_F";
	public const string _7_PackMarketID = "Diamonds_G";
	public const string _8_PackMarketID = "SpecialPack_1";


	/** Virtual Currencies **/
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
		"Coin",											// name
		"Coin currency"						// description
		,"coin_currency_ID"					// item id
	);
	
	/** Virtual Currency Packs **/
	public static VirtualCurrencyPack _1_HUND_COIN_PACK = new VirtualCurrencyPack
	(
		"100 Coins",                                   // name
		"100 coin currency units",                     // description
		"Diamond_1_ID",								// item id
		100,                                                          // number of currencies in the pack
		"coin_currency_ID",                            // the currency associated with this pack
		new PurchaseWithMarket(_1_PackMarketID, 1.99));
	
	/// <summary>
	/// Each pack names its currency by the id string rather than the COIN_CURRENCY object, so the
	/// two strings must stay equal.
	/// </summary>
	public static VirtualCurrencyPack _2_HUND_COIN_PACK = new VirtualCurrencyPack
	(
		"100 Coins",
		"100 coin currency units",
		"Diamond_2_ID",
		100,
		"coin_currency_ID",
		new PurchaseWithMarket(_2_PackMarketID, 1.99));
	
	public static VirtualCurrencyPack _3_HUND_COIN_PACK = new VirtualCurrencyPack
	(
		"100 Coins",
		"100 coin currency units",
		"Diamond_3_ID",
		100,
		"coin_currency_ID",
		new PurchaseWithMarket(_3_PackMarketID, 1.99));
	
	public static VirtualCurrencyPack _4_HUND_COIN_PACK = new VirtualCurrencyPack
	(
		"100 Coins",
		"100 coin currency units",
		"Diamond_4_ID",
		100,
		"coin_currency_ID",
		new PurchaseWithMarket(_4_PackMarketID, 1.99));
	
	public static VirtualCurrencyPack _5_HUND_COIN_PACK = new VirtualCurrencyPack
	(
		"100 Coins",
		"100 coin currency units",
		"Diamond_5_ID",
		100,
		"coin_currency_ID",
		new PurchaseWithMarket(_5_PackMarketID, 1.99));
	
	public static VirtualCurrencyPack _6_HUND_COIN_PACK = new VirtualCurrencyPack
	(
		"100 Coins",
		"100 coin currency units",
		"Diamond_6_ID",
		100,
		"coin_currency_ID",
		new PurchaseWithMarket(_6_PackMarketID, 1.99));
	
	public static VirtualCurrencyPack _7_HUND_COIN_PACK = new VirtualCurrencyPack
	(
		"100 Coins",
		"100 coin currency units",
		"Diamond_7_ID",
		100,
		"coin_currency_ID",
		new PurchaseWithMarket(_7_PackMarketID, 1.99));
	
	/// <summary>
	/// Same amount and price as the other packs, but with its own item id and market id.
	/// </summary>
	public static VirtualCurrencyPack SpecialOffer = new VirtualCurrencyPack
	(
		"100 Coins",
		"100 coin currency units",
		"SpecialOffer",
		100,
		"coin_currency_ID",
		new PurchaseWithMarket(_8_PackMarketID, 1.99));

	/** Virtual Goods **/
	public static VirtualGood SHIELD_GOOD = new SingleUseVG(
		"Shield",                                   // name
		"Protect yourself from enemies",             // description
		"shield_ID",										// item id
		new PurchaseWithVirtualItem("coin_currency_ID", 225)
	);
	
	/** Lifetime Virtual Goods **/
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"No Ads",                       // name
		"No More Ads!",                       // description
		"no_ads_ID",								// item id
		new PurchaseWithMarket("no_ads_PROD_ID", 0.99));
	
	/** Virtual Categories **/
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new System.Collections.Generic.List<string>(new string[]{
			SHIELD_GOOD.ToString(),
		}
		)
	);


	/// <summary>
	/// The getters below build a new array on each call.
	/// </summary>
	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{COIN_CURRENCY};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{SHIELD_GOOD,
			NO_ADS_LTVG, 
		};
	}
	
	/// <summary>
	/// Listed in the same order as the market ids, and RialToDiamond entries 1 to 7 refer to the
	/// first seven packs.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{_1_HUND_COIN_PACK,
			_2_HUND_COIN_PACK,
			_3_HUND_COIN_PACK,
			_4_HUND_COIN_PACK,
			_5_HUND_COIN_PACK,
			_6_HUND_COIN_PACK,
			_7_HUND_COIN_PACK,
			SpecialOffer
		};
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{GENERAL_CATEGORY};
	}

	/// <summary>
	/// One price-table entry: Source and Dis hold the constructor's first and second amounts,
	/// Discount defaults to 0, and the pack stays null unless given.
	/// </summary>
	public struct Item{
		public int Source;
		public int Dis;
		public string Name;
		public VirtualCurrencyPack VirtualCurrencyID;
		public int Discount;
		
		public Item(
			int from,
			int to,
			string name,
			int dis = 0,
			VirtualCurrencyPack virtualCurrencyID = null
			)
		{
			Source = from;
			Dis = to;
			Name = name;
			VirtualCurrencyID = virtualCurrencyID;
			Discount = dis;
		}
		
		
		
	}
	/// <summary>
	/// These tables stay null until a Purchase instance runs Awake, and each Awake replaces them
	/// with new dictionaries.
	/// </summary>
	public static Dictionary<int,Item> DiamondToCoins;
	public static Dictionary<int,Item> DiamondToMoney;
	public static Dictionary<int,Item> RialToDiamond;

	
	void Awake()
	{
		DiamondToCoins = new Dictionary<int, Item>();
		DiamondToMoney = new Dictionary<int, Item>();
		RialToDiamond = new Dictionary<int, Item>();
		
		DiamondToCoins.Add(1,new Item(5,500,"چند تا سکه"));
		DiamondToCoins.Add(2,new Item(10,1200,"یک بسته کوچک سکه"));
		DiamondToCoins.Add(3,new Item(20,2500,"یک بسته بزرگ سکه"));
		DiamondToCoins.Add(4,new Item(50,7000,"دو بسته بزرگ سکه"));
		DiamondToCoins.Add(5,new Item(100,14000,"یک صندوق سکه"));
		DiamondToCoins.Add(6,new Item(200,30000,"دو صندوق سکه"));
		
		DiamondToMoney.Add(1,new Item(1,50,"یک دسته اسکنا س"));
		DiamondToMoney.Add(2,new Item(2,100,"دو دسته  اسکنا س"));
		DiamondToMoney.Add(3,new Item(4,300,"یک چمدو ن اسکنا س"));
		DiamondToMoney.Add(4,new Item(10,800,"دو چمدو ن اسکنا س"));
		DiamondToMoney.Add(5,new Item(15,1400,"یک گاو صندو ق اسکنا س"));
		DiamondToMoney.Add(6,new Item(20,1900,"دو گاو صندو ق اسکنا س"));
		
		// Entry n links to _n_HUND_COIN_PACK for n from 1 to 7.
		RialToDiamond.Add (1,new Item(1000,5,"یک فنجا ن الما س",virtualCurrencyID:_1_HUND_COIN_PACK));
		RialToDiamond.Add(2,new Item(2000,10,"یک سطل الما س",virtualCurrencyID:_2_HUND_COIN_PACK));
		RialToDiamond.Add(3,new Item(3500,20,"دو سطل الما س",virtualCurrencyID:_3_HUND_COIN_PACK));
		RialToDiamond.Add(4,new Item(8000,50,"یک صندو ق الما س",virtualCurrencyID:_4_HUND_COIN_PACK));
		RialToDiamond.Add(5,new Item(15000,100,"دو صندو ق الما س",virtualCurrencyID:_5_HUND_COIN_PACK));
		RialToDiamond.Add(6,new Item(28000,200,"یک خروار الما س",virtualCurrencyID:_6_HUND_COIN_PACK));
		RialToDiamond.Add(7,new Item(50000,400,"دو خروار الما س",virtualCurrencyID:_7_HUND_COIN_PACK));
		

		
		
		
	}

	/// <summary>
	/// Needs Awake to have run. It takes seven colon-separated strings, one per RialToDiamond key
	/// in order; field 0 is ignored and fields 1, 2 and 3 become Source, Dis and Discount. For
	/// example, "x:1500:12:10" at index 0 sets key 1 to Source 1500, Dis 12 and Discount 10. A
	/// string with fewer than four fields, or a field that is not numeric, throws.
	/// </summary>
	public static void SetLastPAckageDate(string[] data)
	{
		string[] array;
		Item temp;
		// Any other count leaves the table unchanged.
		if(data.Length != 7)
			return;

		for (int i = 0; i < 7; i++) {
			array = data[i].Split(':');
			// Item is a struct, so the indexer returns a copy. Changing temp alone would not alter
			// the stored entry, which is why it is written back below.
			temp = RialToDiamond[i+1];
			temp.Dis = int.Parse(array[2]);
			temp.Source = int.Parse(array[1]);
			temp.Discount = int.Parse(array[3]);
			// Removing and then adding stores the changed copy under the same key.
			RialToDiamond.Remove(i+1);
			RialToDiamond.Add(i+1,temp);
		}
	}
}
