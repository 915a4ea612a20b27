/*
 * Plays the shop through the game's own scenes with Play clicks and waits. It then reads back the
 * shown pack rows, label texts, balances, the saved log and the lines the server received. Every
 * shop fills itself from a server answer and shows the root object Waiting until then, so each
 * test enters the menu, the map or a level and opens the shop through Open, which waits on Settle.
 * Paid purchases come only from RaisePaidPurchase, and the tests check that a refused or
 * mismatched one leaves every balance and saved value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

/// <summary>
/// Issue 9: the shop on the main menu and the map, as a player uses it. Every scene's shop downloads the price list at
/// its start, so the server stand-in runs in-process for every test. A paid purchase is raised only by a test's own
/// call of StoreEvents.OnMarketPurchase, and the stand-in server refuses it.
/// </summary>
public class ShopTests : SceneTest
{
    /// <summary>
    /// Parent path of the product rows; Pack(k) appends the k-th clone, so Pack(3) names
    /// ".../Product(Clone)#3".
    /// </summary>
    const string Packs = "MoneyScreen/FirstCulumnScrollVew/Packages";
    const string ErrorToast = "[toast] خطا در تراکنش، با پشتیبانی تماس بگیرید";

    public ShopTests()
    {
        StartServer();
    }

    static bool Waiting { get { return Player.Roots.Find(g => g.name == "Waiting").activeSelf; } }

    /// <summary>Until the waiting spinner is gone: the shop's price list (or a purchase check) has its answer.</summary>
    static void Settle() { Until(() => !Waiting); }

    /// <summary>
    /// Settle after StartGame lets the menu's price-list request finish before any shop click.
    /// </summary>
    void OnMenu() { StartGame(); Settle(); }

    void OnMap()
    {
        StartGame();
        // The three-second wait covers the scene load; the assert then confirms the map is loaded.
        Play("click Menu/Start", "wait 3");
        Assert.Equal("Map", Player.LoadedScene);
        Settle();
    }

    /// <summary>Taps a button that opens the shop and waits until it shows.</summary>
    void Open(string button)
    {
        Play("click " + button);
        Settle();
        Play("wait 0.5");
    }

    static string Pack(int k) { return Packs + "/Product(Clone)#" + k; }

    static int ShownPacks()
    {
        Transform packs = Find(Packs).transform;
        int n = 0;
        // Only active children are counted, so rows hidden for the other section are left out: the
        // tests expect 7 in the diamond section and 6 in the coin section.
        for (int i = 0; i < packs.childCount; i++) if (packs.GetChild(i).gameObject.activeSelf) n++;
        return n;
    }

    static int Coins { get { return MoneyManager.Instance.GetCurrentCoins(); } }
    static int Diamonds { get { return MoneyManager.Instance.GetCurrentDiamonds(); } }

    /// <summary>
    /// A missing Log.txt reads as empty, so a Contains check fails instead of throwing.
    /// </summary>
    string SavedLog { get { string f = Path.Combine(SaveDir, "Log.txt"); return File.Exists(f) ? File.ReadAllText(f) : ""; } }

    /// <summary>The test's own paid purchase (the billing stand-in never raises one).</summary>
    static void RaisePaidPurchase(PurchasableVirtualItem item, string payload)
    {
        // The token and order id set here show up in the server log line that one test later
        // asserts.
        StoreEvents.OnMarketPurchase(item, payload, new Dictionary<string, string> { { "purchaseToken", "test-token" }, { "orderId", "test-order" } });
    }

    [Fact]
    public void ShopOpensOnTheDiamondPacksSwitchesSectionsAndOkClosesIt()
    {
        OnMenu();
        Open("Menu/Shop");
        // The shop opens on diamond packs, and the counters show the fresh balances of 10 diamonds
        // and 200 coins.
        Assert.Equal(7, ShownPacks());
        Assert.Equal("10", TextOf("MoneyScreen/AlmasCount/Image/Dis"));
        Assert.Equal("200", TextOf("MoneyScreen/CoinCount/Image/Dis"));
        Play("click MoneyScreen/CoinsS");
        Assert.Equal(6, ShownPacks());
        Assert.Equal("500", TextOf(Pack(1) + "/Image/Dis"));
        Play("click MoneyScreen/DiamondsS");
        Settle();
        Assert.Equal(7, ShownPacks());
        Play("click MoneyScreen/Ok", "wait 0.5");
        Assert.Null(Actions.Find("MoneyScreen"));
        NoErrors();
    }

    [Fact]
    public void InTheLevelTheShopPausesItExchangesDiamondsForCashAndResumesIt()
    {
        OnMap();
        Play("click Map/Seasons/Spring/Button", "wait 1", "click Map/Seasons/Spring/LevelScroll/Panel/Levels_1/Level(Clone)#1",
            "wait 1", "click Card/Start", "wait 4");
        Assert.Equal("1", Player.LoadedScene);
        Settle();
        int cash = MoneyManager.Instance.GetCourrentMoney();
        Open("HUD/Money/Cash/Add");
        // A time scale of 0 while the shop is open, and Time.time not moving over a one-second
        // wait, together show the level is paused.
        Assert.Equal(0f, Time.timeScale);
        float time = Time.time;
        Play("wait 1");
        Assert.Equal(time, Time.time);
        Assert.Equal(6, ShownPacks());
        Play("click " + Pack(1) + "/DiamondButtton", "wait 0.5", "click BuyConfirmation/DiamondButtton", "wait 0.5");
        // The first coin pack trades one diamond, so 10 becomes 9, and cash grows by 50 both in
        // the money count and in the HUD label.
        Assert.Equal(9, Diamonds);
        Assert.Equal(cash + 50, MoneyManager.Instance.GetCourrentMoney());
        Assert.Equal((cash + 50).ToString(), TextOf("HUD/Money/Cash/Value"));
        Assert.Null(Actions.Find("MoneyScreen"));
        // Closing the shop after the exchange brings the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
        NoErrors();
    }

    [Fact]
    public void DiamondPackIsUnpaidAndARaisedPaidPurchaseIsRefusedByTheServer()
    {
        // With ISInitialize cleared, the menu's start must write the store's initialized event to
        // the saved log.
        PurchaseManager.ISInitialize = false;
        OnMenu();
        Assert.Contains("onSoomlaStoreInitialized", SavedLog);
        StoreEvents.OnBillingSupported();
        Assert.False(Waiting);
        Open("Menu/Shop");
        Play("click " + Pack(3) + "/DiamondButtton", "wait 0.5");
        Assert.Equal("3500", TextOf("BuyConfirmation/DiamondButtton/Value"));
        Play("click BuyConfirmation/DiamondButtton");
        // A click on the paid price ends as a cancelled purchase: no spinner, the confirmation
        // stays open and the diamonds stay at 10.
        Assert.Contains("onMarketPurchaseCancelled", SavedLog);
        Assert.False(Waiting);
        Assert.NotNull(Find("BuyConfirmation"));
        Assert.Equal(10, Diamonds);

        // Payload "3" matches pack 3, unlike the mismatch test, so this purchase goes to the
        // server: the spinner shows until the error toast appears.
        RaisePaidPurchase(Purchase._3_HUND_COIN_PACK, "3");
        Assert.True(Waiting);
        Until(() => Log.Contains(ErrorToast));
        Assert.False(Waiting);
        Assert.Equal(10, Diamonds);
        // The stored secure value also stays at "10", not only the count in memory.
        Assert.Equal("10", DataBase.GetSecureString(DataBase.Keys.Diamonds, MainMenu.FinalAppleId));
        // The purchase log reaches the server; nothing was bought: no analytics transaction, no purchase tag.
        Until(() => Server.Received.Length == 4);   // the cancelled purchase's two logs came first
        Assert.Contains(Server.Received, l => l.Contains("orderId: test-order purchaseToken: test-token ID: Diamonds_C"));
        Assert.Contains(Server.Received, l => l.Contains("Error in PUrchasing Item") && l.Contains("PAckageId: Diamonds_C"));
        Assert.DoesNotContain(UnityAnalytics.Calls, c => c.StartsWith("Transaction"));
        Assert.Empty(OneSignal.Tags);
        NoErrors();
    }

    [Fact]
    public void SpecialOfferPackIsUnpaidAndARaisedPaidPurchaseIsRefused()
    {
        OnMap();
        // The offer as the map shows it once the server sent it (the map draws lots for its prompts).
        MapManager.Instance.SpecialOfferRef.SetStringsAndShow("20000", "10000", "5000", "50");
        Play("click SpecialOffer/Buy");
        Assert.Contains("onMarketPurchaseCancelled", SavedLog);
        Assert.False(Waiting);

        // The special offer is raised with payload "8"; after the refusal, coins stay at 200, the
        // offer stays shown and its bought flag stays "0".
        RaisePaidPurchase(Purchase.SpecialOffer, "8");
        Until(() => Log.Contains(ErrorToast));
        Assert.Equal(200, Coins);
        Assert.NotNull(Find("SpecialOffer"));
        Assert.Equal("0", DataBase.GetSecureString(DataBase.Keys.BuySpecialOffer, MainMenu.FinalAppleId));
        NoErrors();
    }

    [Fact]
    public void ShopActionsFileExchangesDiamondsForCoins()
    {
        OnMenu();
        PlayFile("shop.txt");
        // The file trades five diamonds for 500 coins: 10 − 5 = 5 diamonds and 200 + 500 = 700
        // coins, shown on screen and saved.
        Assert.Contains("Value \"700\"", Screen.ToString());
        Assert.Equal("700", TextOf("Menu/Coins/Value"));
        Assert.Equal("5", TextOf("Menu/Diamonds/Value"));
        Assert.Equal(new[] { "700", "5" }, new[] { DataBase.GetSecureString(DataBase.Keys.Coins, MainMenu.FinalAppleId),
            DataBase.GetSecureString(DataBase.Keys.Diamonds, MainMenu.FinalAppleId) });
        // The file leaves both the confirmation and the shop closed.
        Assert.Null(Actions.Find("BuyConfirmation"));
        Assert.Null(Actions.Find("MoneyScreen"));
        // The shop's own counters follow too.
        Open("Menu/Diamonds/Add");
        Assert.Equal("700", TextOf("MoneyScreen/CoinCount/Image/Dis"));
        Assert.Equal("5", TextOf("MoneyScreen/AlmasCount/Image/Dis"));
        NoErrors();
    }

    [Fact]
    public void WithoutTheServersAnswerTheShopFallsBackToCoinsWithItsToast()
    {
        OnMenu();
        // Port 0 lets the system pick a free port. The listener accepts but never replies, so the
        // shop can only give up on its own, and the wait allows 12 seconds for that.
        var silent = new TcpListener(IPAddress.Loopback, 0);   // takes the connection, never answers
        silent.Start();
        try
        {
            Client.Port = ":" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
            Play("click Menu/Shop");
            Until(() => !Waiting, ms: 12000);
            Play("wait 0.5");
            Assert.Contains("[toast] خطا در اتصال به شبکه", Log);
            // After the network toast the shop shows the coin section, with 6 rows and 500 as the
            // first pack's amount.
            Assert.Equal(6, ShownPacks());
            Assert.Equal("500", TextOf(Pack(1) + "/Image/Dis"));
        }
        finally { silent.Stop(); }
        NoErrors();
    }

    [Fact]
    public void ServersDiscountShowsTheReducedPriceAndTheConfirmationAsksIt()
    {
        OnMenu();
        Open("Menu/Shop");
        // The discounted pack hides its plain button. The second button shows 8000 crossed against
        // 7200, which is 10 percent off: 8000 × 0.9 = 7200.
        Assert.Null(Actions.Find(Pack(4) + "/DiamondButtton"));
        Assert.Equal("8000", TextOf(Pack(4) + "/DiamondButtton2/OldSource"));
        Assert.Equal("7200", TextOf(Pack(4) + "/DiamondButtton2/NewSource"));
        Assert.Equal("%10", TextOf(Pack(4) + "/Discount/Sorce"));
        Play("click " + Pack(4) + "/DiamondButtton2", "wait 0.5");
        // The confirmation asks the reduced price, not the old one.
        Assert.Equal("7200", TextOf("BuyConfirmation/DiamondButtton/Value"));
        NoErrors();
    }

    [Fact]
    public void PaidPurchaseWithAnotherPacksPayloadIsNotSentForValidation()
    {
        OnMenu();
        // Payload "5" does not match the raised pack, so the mismatch is only logged: no spinner
        // shows and diamonds stay at 10.
        RaisePaidPurchase(Purchase._3_HUND_COIN_PACK, "5");
        Assert.False(Waiting);
        Assert.Contains("payload mismatch: 5 pvi: Diamond_3_ID", SavedLog);
        Assert.Equal(10, Diamonds);
        NoErrors();
    }

    [Fact]
    public void TooFewDiamondsKeepTheConfirmationOpenAndCancelClosesIt()
    {
        OnMap();
        Open("Map/Coins/Add");
        // Pack 3 costs more diamonds than the 10 held, so confirming leaves the dialog open and
        // both balances unchanged.
        Play("click " + Pack(3) + "/DiamondButtton", "wait 0.5", "click BuyConfirmation/DiamondButtton", "wait 0.5");
        Assert.NotNull(Find("BuyConfirmation"));
        Assert.Equal(10, Diamonds);
        Assert.Equal(200, Coins);
        Play("click BuyConfirmation/Cancel", "wait 0.5");
        Assert.Null(Actions.Find("BuyConfirmation"));
        // Cancel closes only the confirmation; the shop behind it stays open.
        Assert.NotNull(Find("MoneyScreen"));
        NoErrors();
    }
}
