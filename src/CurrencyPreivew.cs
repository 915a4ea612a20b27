/*
 * Shows one balance, chosen by kind, and keeps it current without polling. Start reads the
 * starting value from MoneyManager once. After that, the matching pair of static MoneyManager
 * events pushes deltas, which the handlers add to or subtract from a local copy before rewriting
 * the label. Only the Text field of the chosen kind is needed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CurrencyPreivew : MonoBehaviour
{
	public enum Type
	{
		coin,
		diamond,
		money,
	}
	
	public Type kind;
	public Text CoinText;
	public Text DiamondText;
	public Text MoneyText;
	
	private int CoinCount;
	private int DiamondCount;
	private int MoneyCount;
	// Use this for initialization
	void Start ()
	{
		print ("currencyPreview");
		print (name);
		// Any kind other than coin or diamond falls through to the money branch.
		if (kind == Type.coin) {
			CoinCount = MoneyManager.Instance.GetCurrentCoins ();
			CoinText.text = CoinCount.ToString ();

			MoneyManager.CoinDecreased += UpdateCoin_Dec;
			MoneyManager.CoinIncreased += UpdateCoin_Inc;
		}
		else if (kind == Type.diamond) {
			DiamondCount = MoneyManager.Instance.GetCurrentDiamonds ();
			DiamondText.text = DiamondCount.ToString ();

			MoneyManager.DiamondDecreased += UpdateDiamond_Dec;
			MoneyManager.DiamondIncreased += UpdateDiamond_Inc;
		}
		else {
			MoneyCount = MoneyManager.Instance.GetCourrentMoney ();
			MoneyText.text = MoneyCount.ToString ();

			MoneyManager.MoneyDecreased += UpdateMoney_Dec;
			MoneyManager.MoneyIncreased += UpdateMoney_Inc;
		}
	}

	/// <summary>
	/// All six handlers are removed whatever the kind, and removing one that was never added does
	/// nothing. Without this, the static events would keep calling handlers on a destroyed
	/// component.
	/// </summary>
	private void OnDestroy (){
		MoneyManager.DiamondDecreased -= UpdateDiamond_Dec;
		MoneyManager.DiamondIncreased -= UpdateDiamond_Inc;

		MoneyManager.CoinDecreased -= UpdateCoin_Dec;
		MoneyManager.CoinIncreased -= UpdateCoin_Inc;

		MoneyManager.MoneyDecreased -= UpdateMoney_Dec;
		MoneyManager.MoneyIncreased -= UpdateMoney_Inc;
	}
	
	private void UpdateCoin_Dec(int value){
		CoinCount -= value;
		CoinText.text = CoinCount.ToString ();
	}
	
	private void UpdateCoin_Inc(int value){
		CoinCount += value;
		CoinText.text = CoinCount.ToString ();
	}
	
	private void UpdateDiamond_Dec(int value){
		DiamondCount -= value;
		DiamondText.text = DiamondCount.ToString ();
	}
	
	private void UpdateDiamond_Inc(int value){
		DiamondCount += value;
		DiamondText.text = DiamondCount.ToString ();
	}
	
	private void UpdateMoney_Dec(int value){
		MoneyCount -= value;
		MoneyText.text = MoneyCount.ToString ();
	}
	
	private void UpdateMoney_Inc(int value){
		MoneyCount += value;
		MoneyText.text = MoneyCount.ToString ();
	}

}
