/*
 * Reports gameplay and purchase events to Unity Analytics through static helpers, after Awake
 * starts the SDK with projectId. Most public methods build a one- or two-entry dictionary and pass
 * it to SetCustomEvent under an event name. SetBuyAPackage instead sends a OneSignal tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour {
	const string projectId = "YOUR_UNITY_ANALYTICS_PROJECT_ID";
	
	void Awake () {
		UnityAnalytics.StartSDK(projectId);
	}
	
	static void SetTransaction(string ItemId, decimal value)
	{
		// The value is reported in the "IRR" currency code, with the last two arguments left null.
		UnityAnalytics.Transaction(ItemId, value, "IRR", null, null);
	}
	
	static void SetCustomEvent(string name, IDictionary<string, object> eventData)
	{
		UnityAnalytics.CustomEvent(name, eventData);
	}
	
	public static void SetLastLevel(string lvelId)
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		// The level id gets a "Level" prefix: "7" is sent as "Level7".
		eventData.Add("LastLevel","Level" + lvelId);
		SetCustomEvent("LastLevel",eventData);
	}
	
	public static void SetBuyAPackage(int id)
	{
		string key = "Purchase";
		// id indexes Purchase.RialToDiamond directly, and the item's Source, as a string, becomes
		// the tag value under the key "Purchase".
		Purchase.Item item = Purchase.RialToDiamond [id];
		string value = item.Source.ToString();
		OneSignal.SendTag(key, value);
	}
	
	public static void SetBuyAGoldPackage(int id)
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		// Shares the "Convert" event name with SetBuyAMoneyPackage, and only the key tells them
		// apart: id 3 sends Coin = "Pack3".
		eventData.Add("Coin","Pack" + id);
		SetCustomEvent("Convert",eventData);
	}
	
	public static void SetBuyAMoneyPackage(int id)
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Money","Pack" + id);
		SetCustomEvent("Convert",eventData);
	}
	
	public static void SetUserCurrency(int Diamond,int Coin)
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Coin",Coin);
		eventData.Add("Diamond",Diamond);
		SetCustomEvent("Currency",eventData);
	}
	
	public static void CoinChange(int coin)
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Coin",coin);
		// DiamondChange also sends "Currency2", so the key, "Coin" or "Diamond", marks which
		// currency changed.
		SetCustomEvent("Currency2",eventData);
	}
	
	public static void DiamondChange(int diamond)
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Diamond",diamond);
		SetCustomEvent("Currency2",eventData);
	}
	
	public static void PurchasedCharacters(int Count)
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Character",Count);
		SetCustomEvent("Purchase",eventData);
	}
	
	public static void PurchasedSpectialPAck()
	{
		IDictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Pack","SpecialOffer");
		SetCustomEvent("Purchase",eventData);
	}

}
