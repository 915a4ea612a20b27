/*
 * Listens to Soomla store events while its object lives and carries a real-money diamond purchase
 * from the market callback, through a server check, to the credit. Start subscribes every handler
 * and OnDestroy removes the same set. A static flag lets SoomlaStore.Initialize run once per
 * process. onMarketPurchase accepts an item and stores its payload, token and pack name in fields,
 * then asks Client to validate the token. PurchaseRealyComplete reads those fields when the server
 * answers, so it must follow an accepted onMarketPurchase. Most other handlers only append to an
 * optional debug text and write a timestamped line through SaveToFile.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class PurchaseManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances and outlives any one object. The first Start sets
    /// it, and later instances skip SoomlaStore.Initialize while still subscribing their own
    /// handlers.
    /// </summary>
    public static bool ISInitialize = false;

    /// <summary>
    /// Optional debug text. Each handler tests it with Unity's object truth check, which is false
    /// when it is unassigned or destroyed, before appending the event name.
    /// </summary>
    public Text AA;
    public AudioSource audiosource;
    public AudioClip clip;
    /// <summary>
    /// Payload of the last accepted market purchase, set by onMarketPurchase and read by
    /// PurchaseRealyComplete. It is either "8" for the special offer or a numeric string indexing
    /// Purchase.RialToDiamond.
    /// </summary>
    private string PayLoad;
    /// <summary>
    /// Loading overlay shown while the market or server is working. Purchase start and server
    /// validation show it; cancel, billing support, store errors and the server answer hide it.
    /// </summary>
    public GameObject InGameLoading;
    /// <summary>
    /// Token and pack name of the last purchase sent for validation, kept only so that later log
    /// lines can include them.
    /// </summary>
    private string LastTokken, LastPackgaeID;

    /// <summary>
    /// Removes exactly the handlers Start added. Without it, the static StoreEvents would keep
    /// calling into a destroyed component and keep a reference to it.
    /// </summary>
    private void OnDestroy()
    {
        StoreEvents.OnGoodUnEquipped -= onGoodUnequipped;
        StoreEvents.OnGoodUpgrade -= onGoodUpgrade;
        StoreEvents.OnBillingSupported -= onBillingSupported;
        StoreEvents.OnBillingNotSupported -= onBillingNotSupported;
        StoreEvents.OnMarketPurchaseStarted -= onMarketPurchaseStarted;
        StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
        StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
        StoreEvents.OnMarketPurchase -= onMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
        StoreEvents.OnMarketRefund -= onMarketRefund;
        StoreEvents.OnMarketItemsRefreshStarted -= onMarketItemsRefreshStarted;
        StoreEvents.OnMarketItemsRefreshFinished -= onMarketItemsRefreshFinished;
        StoreEvents.OnRestoreTransactionsStarted -= onRestoreTransactionsStarted;
        StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
        StoreEvents.OnItemPurchaseStarted -= onItemPurchaseStarted;
        StoreEvents.OnItemPurchased -= onItemPurchased;
        StoreEvents.OnGoodEquipped -= onGoodEquipped;
        StoreEvents.OnUnexpectedErrorInStore -= onUnexpectedErrorInStore;
        StoreEvents.OnIabServiceStarted -= onIabServiceStarted;
        StoreEvents.OnIabServiceStopped -= onIabServiceStopped;
    }

    private void Start()
    {
        #region Event callback
        StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
        StoreEvents.OnGoodUpgrade += onGoodUpgrade;
        StoreEvents.OnBillingSupported += onBillingSupported;
        StoreEvents.OnBillingNotSupported += onBillingNotSupported;
        StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
        StoreEvents.OnMarketRefund += onMarketRefund;
        StoreEvents.OnMarketItemsRefreshStarted += onMarketItemsRefreshStarted;
        StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
        StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
        StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
        StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnGoodEquipped += onGoodEquipped;
        StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
        StoreEvents.OnIabServiceStarted += onIabServiceStarted;
        StoreEvents.OnIabServiceStopped += onIabServiceStopped;
        #endregion

        if (!ISInitialize)
        {
            ISInitialize = true;
            SoomlaStore.Initialize(new Purchase());
        }
    }

    public void onSoomlaStoreInitialized()
    {
        if (AA)
        {
            AA.text += "soomlaInitilized\n";
        }
        string log = "onSoomlaStoreInitialized time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        if (AA)
        {
            AA.text += "onCurrencyBalanceChanged\n";
        }
        string log = "onCurrencyBalanceChanged time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
        if (AA)
        {
            AA.text += "onGoodBalanceChanged\n";
        }
    }

    /// <summary>
    /// Entry point for a completed market purchase. It maps the item id to a server pack name and
    /// checks that the payload agrees with the item. It then sends the purchase token for
    /// validation and leaves crediting to PurchaseRealyComplete. Any exception is logged to the
    /// file and the server rather than passed back to Soomla.
    /// </summary>
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        try
        {
            if (AA)
            {
                AA.text += "onMarketPurchase\n";
            }
            string m_Ok;
			// Only these eight item ids are accepted, each mapped to the pack name the server
			// receives; for example, Diamond_3_ID becomes Diamonds_C. An unknown id is logged and
			// dropped without validation, and the loading overlay is left as it was.
			switch (pvi.ItemId)
			{
				case "Diamond_1_ID":
					m_Ok = "Diamonds_A";
					break;
				case "Diamond_2_ID":
					m_Ok = "Diamonds_B";
					break;
				case "Diamond_3_ID":
					m_Ok = "Diamonds_C";
					break;
				case "Diamond_4_ID":
					m_Ok = "Diamonds_D";
					break;
				case "Diamond_5_ID":
					m_Ok = "Diamonds_E";
					break;
                case "Diamond_6_ID":
                    m_Ok = "Diamonds_F";
                    break;
                case "Diamond_7_ID":
                    m_Ok = "Diamonds_G";
                    break;
                case "SpecialOffer":
                    m_Ok = "SpecialPack_1";
                    break;
                default:
                    {
                        print("cheraa");
                        SaveToFile.Save("pvi error: " + pvi.ItemId);
                        Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " pvi error: " +
                                                        pvi.ItemId);
                        return;
                    }
			}
            
            // The payload must match the item bought. The special offer needs exactly "8". Every
            // other item needs a numeric payload whose RialToDiamond entry has this item id.
            // Example: Diamond_3_ID with payload "3" passes only if RialToDiamond[3] names
            // Diamond_3_ID. Payload "abc" fails TryParse, and an index outside the table throws
            // into the catch below.
            int packIndex;
            bool payloadMatchesItem = pvi.ItemId == "SpecialOffer"
                ? payload == "8"
                : int.TryParse(payload, out packIndex) && Purchase.RialToDiamond[packIndex].VirtualCurrencyID.ItemId == pvi.ItemId;
            if (!payloadMatchesItem)
            {
                SaveToFile.Save("payload mismatch: " + payload + " pvi: " + pvi.ItemId);
                Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " payload mismatch: " +
                                                payload + " pvi: " + pvi.ItemId);
                return;
            }
            // Stored only after both checks pass, so this call never hands PurchaseRealyComplete a
            // rejected payload.
            PayLoad = payload;

        InGameLoading.gameObject.SetActive(true);
      
            // Validation is asynchronous: the result arrives later through PurchaseRealyComplete.
            // The extra dictionary must contain purchaseToken and orderId, otherwise the
            // Dictionary indexer throws KeyNotFoundException into the catch.
            Client.Instance.ValidateTransacction(RegisterManager.username, m_Ok, extra["purchaseToken"], PurchaseRealyComplete, 1);
            SaveToFile.Save("onMarketPurchase after Sending to server orderId: " + extra["orderId"] + " purchaseToken: " + extra["purchaseToken"] + " ID: " + m_Ok);
            Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username +
            " onMarketPurchase after Sending to server orderId: " + extra["orderId"] + " purchaseToken: " + extra["purchaseToken"] + " ID: " + m_Ok);

            // These values are only read by log lines in PurchaseRealyComplete and its error
            // paths.
            LastTokken = extra["purchaseToken"];
            LastPackgaeID = m_Ok;

	}
	catch (System.Exception e)
	{
        
        // Failures inside the callback are written to the local file and the server so the
        // purchase can be traced, and the handler returns normally.
        string log = "error in Soomla Callback " + System.DateTime.Now.ToString() + " payload: " + payload + " Tokken: " + extra["purchaseToken"]
                    + " PAckageId: " + pvi.ItemId + "error:\n " + e.ToString();
	    SaveToFile.Save(log);
            Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " " +
            log);
     }
    }

    /// <summary>
    /// Handles the server's answer for the last validated purchase. True with a numeric payload
    /// closes the buy confirmation on the active screen and credits RialToDiamond[payload].Dis
    /// diamonds. True with "8" completes the special offer. False shows an error toast. Every
    /// branch logs the saved token and pack.
    /// </summary>
    private void PurchaseRealyComplete(bool State)
    {
        try
        {
            if (AA)
            {
                AA.text += "PurchaseRealyComplete\n";
            }
        // The overlay is hidden before anything else, so it goes away even on failure or when a
        // later step throws.
        InGameLoading.gameObject.SetActive(false);
            if (State)
        {
            if (PayLoad != "8")
            {
                // Only the first screen manager found is notified, in the order HUD, main menu,
                // map, workshop. PurchaseProduct.On_Clicked uses the same order to open the
                // confirmation.
                if (Hud_Manager.Instance)
                {
                    Hud_Manager.Instance.On_BuyConfirmationClicked_Confirmed();
                }
                else if (MainMenu.Instance)
                {
                    MainMenu.Instance.On_BuyConfirmationClicked_Confirmed();
                }
                else if (MapManager.Instance)
                {
                    MapManager.Instance.On_BuyConfirmationClicked_Confirmed();
                }
                else if (WorkShopScreenManager.Instance)
                {
                    WorkShopScreenManager.Instance.On_BuyConfirmationClicked_Confirmed();
                }

                // PayLoad passed the numeric check in onMarketPurchase, so this parse uses that
                // same index. For example, payload "2" credits RialToDiamond[2].Dis diamonds.
                int ID = int.Parse(PayLoad);

                MoneyManager.Instance.IncreaseDiamonds(Purchase.RialToDiamond[ID].Dis);


                UnityAndroidExtras.instance.makeToast("با تشکر از خرید شما", 3);

                string Str = "Complete Purchase: " + System.DateTime.Now.ToString() + " payload: " +
                            PayLoad + " Tokken: " + LastTokken + " PAckageId: " + LastPackgaeID;
                SaveToFile.Save(Str);
                Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " " +
                Str);
            }
            else
            {
                // The special offer checks the map before the main menu, which differs from the
                // regular-pack order, and it also plays the assigned clip.
                if (MapManager.Instance)
                {
                    MapManager.Instance.SpecialOfferPurchasecOmplete();
                }
                else if (MainMenu.Instance)
                {
                    MainMenu.Instance.SpecialOfferPurchasecOmplete();
                }
                UnityAndroidExtras.instance.makeToast("با تشکر از خرید شما", 3);
                AudioManager.Instance.PlayEffect(clip,audiosource,1,true);

                string Str = "Complete Purchase Special: " + System.DateTime.Now.ToString() + " payload: " +
                            PayLoad + " Tokken: " + LastTokken + " PAckageId: " + LastPackgaeID;
                SaveToFile.Save(Str);
                Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " " +
                Str);
            }
            }
            else
            {
                // A rejected validation credits nothing. It only logs the saved purchase details
                // and shows an error toast.
                string Str = "Error in PUrchasing Item: " + System.DateTime.Now.ToString() + " payload: " +
                            PayLoad + " Tokken: " + LastTokken + " PAckageId: " + LastPackgaeID;
                SaveToFile.Save(Str);
                UnityAndroidExtras.instance.makeToast("خطا در تراکنش، با پشتیبانی تماس بگیرید",5);
                Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " " +
                    Str);
            }
        }
        catch (System.Exception e)
        {
            string t = "Error in Purchasing Realy Complete: " + e +  "\n "+ System.DateTime.Now.ToString() + " payload: " +
                        PayLoad + " Tokken: " + LastTokken + " PAckageId: " + LastPackgaeID;
            SaveToFile.Save(t);
            Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " " +
                    t);
        }
    }

    /// <summary>
    /// Shows the loading overlay as soon as the market flow begins. The cancel, error and
    /// validation paths hide it again.
    /// </summary>
    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        InGameLoading.SetActive(true);
        if (AA)
        {
            AA.text += "onMarketPurchaseStarted\n";
        }
        string log = "onMarketPurchaseStarted time: " + System.DateTime.Now;
        SaveToFile.Save(log);
        Client.Instance.SendPurchaseLog("Version: " + MainMenu.Version + " username: " + RegisterManager.username + " " +
                    log);
    }

    /// <summary>
    /// A cancelled market purchase never reaches onMarketPurchase, so the overlay has to be hidden
    /// here.
    /// </summary>
    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        InGameLoading.SetActive(false);
        if (AA)
        {
            AA.text += "onMarketPurchaseCancelled\n";
        }
        string log = "onMarketPurchaseCancelled time: " + System.DateTime.Now;
        SaveToFile.Save(log);
        Client.Instance.SendPurchaseLog("username: " + RegisterManager.username +" "+
                    log);
    }

    /// <summary>
    /// Refunds are only logged; no balance is changed here.
    /// </summary>
    public void onMarketRefund(PurchasableVirtualItem pvi)
    {
        if (AA)
        {
            AA.text += "onMarketRefund\n";
        }
        string log = "onMarketRefund time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    public void onMarketItemsRefreshStarted()
    {
        if (AA)
        {
            AA.text += "onMarketItemsRefreshStarted\n";
        }
        string log = "onMarketItemsRefreshStarted time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    /// <summary>
    /// The refreshed item list is not read; only the event is logged.
    /// </summary>
    public void onMarketItemsRefreshFinished(List<MarketItem> items)
    {
        if (AA)
        {
            AA.text += "onMarketItemsRefreshFinished\n";
        }
        string log = "onMarketItemsRefreshFinished time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    public void onRestoreTransactionsStarted()
    {
        if (AA)
        {
            AA.text += "onRestoreTransactionsStarted\n";
        }
    }

    /// <summary>
    /// The success flag is not read.
    /// </summary>
    public void onRestoreTransactionsFinished(bool success)
    {
        if (AA)
        {
            AA.text += "onRestoreTransactionsFinished\n";
        }
   
		Debug.Log("KAVEH");
    }

    public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
        if (AA)
        {
            AA.text += "onItemPurchaseStarted\n";
        }
        string log = "onItemPurchaseStarted time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    /// <summary>
    /// Only logged. Market purchases are credited through onMarketPurchase and the server check
    /// instead.
    /// </summary>
    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        string log = "onItemPurchased time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    public void onGoodEquipped(EquippableVG good)
    {
        string log = "onGoodEquipped time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    public void onGoodUnequipped(EquippableVG good)
    {

    }

    public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
    {

    }

    /// <summary>
    /// Billing support hides the loading overlay, while lack of support leaves the overlay as it
    /// is.
    /// </summary>
    public void onBillingSupported()
    {
        InGameLoading.SetActive(false);
        if (AA)
        {
            AA.text += "onBillingSupported\n";
        }
        string log = "onBillingSupported time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    public void onBillingNotSupported()
    {
        if (AA)
        {
            AA.text += "onBillingNotSupported\n";
        }
        Debug.Log("onBillingNotSupported:** ");
        string log = "onBillingNotSupported time: " + System.DateTime.Now;
        SaveToFile.Save(log);
    }

    /// <summary>
    /// Store errors hide the overlay so the UI is not left blocked. The message goes to the debug
    /// text, the console, the file and the server.
    /// </summary>
    public void onUnexpectedErrorInStore(string message)
    {
        InGameLoading.SetActive(false);
        if (AA)
        {
            AA.text += "onUnexpectedErrorInStore:** " + message + "\n";
        }
        Debug.Log("onUnexpectedErrorInStore:** " + message + "\n");
        string log = "onUnexpectedErrorInStore time: " + System.DateTime.Now + " error: " + message;
        SaveToFile.Save(log);
        Client.Instance.SendPurchaseLog("username: " + RegisterManager.username + " " +
                    log);
    }

    public void onIabServiceStarted()
    {
    }

    public void onIabServiceStopped()
    {
    }
}
