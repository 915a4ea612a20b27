using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// The special offer panel on the map. The buy button starts the "SpecialOffer" pack purchase;
/// PurchaseManager validates it and MapManager.SpecialOfferPurchasecOmplete calls OnBuyConfirmReturn.
/// </summary>
public class SpecialOffer : MonoBehaviour
{
    public int CoinValue;
    public Text CoinText, RealCostText, FinalValueText, DiscountText;

    public void SetStringsAndShow(string coin, string realCost, string finalValue, string discount)
    {
        CoinText.text = coin;
        RealCostText.text = realCost;
        FinalValueText.text = finalValue;
        DiscountText.text = discount;
        gameObject.SetActive(true);
    }

    public void OnBuyClicked()
    {
        AudioManager.Instance.ButtonDown();
        SoomlaStore.StopIabServiceInBg();
        SoomlaStore.StartIabServiceInBg();
        // "8" is the payload PurchaseManager expects for the special offer.
        StoreInventory.BuyItem(Purchase.SpecialOffer.ItemId, "8");
    }

    // Called only after the server validated the purchase. The offer is then never shown again.
    public void OnBuyConfirmReturn()
    {
        MoneyManager.Instance.IncreaseCoins(CoinValue);
        DataBase.SetSecureString(DataBase.Keys.BuySpecialOffer, "1", MainMenu.FinalAppleId);
        UnityAnalyticsIntegration.PurchasedSpectialPAck();
        gameObject.SetActive(false);
    }

    public void OnCloseClicked()
    {
        AudioManager.Instance.ButtonDown();
        gameObject.SetActive(false);
    }
}
