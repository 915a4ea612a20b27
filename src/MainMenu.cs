using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: start (to the map), credits, the shop with its buy confirmation panel, and the
/// main menu tutorial. Also holds the secret for the saved game and the version text.
/// </summary>
public class MainMenu : BuyConfirmationScreen
{
    public static MainMenu Instance;

    /// <summary>
    /// Secret for DataBase secure strings and the products XML hash.
    /// </summary>
    public static string FinalAppleId = "Mazrae-Karkhane-1394";

    /// <summary>
    /// The VersionCode of VersionXml, written into the purchase logs.
    /// </summary>
    public static string Version
    {
        get { return XMLParsing.ReadVersionCode(); }
    }

    public MoneyScreenManager Moneyroot;

    /// <summary>
    /// Hex text of a hash, e.g. { 0x0A, 0xFF } gives "0AFF".
    /// </summary>
    public static string ByteTostring(byte[] bytes)
    {
        return BitConverter.ToString(bytes).Replace("-", "");
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        IniBuyConfirmation(Moneyroot);

        // The tutorial shows until its start click is recorded.
        if (DataBase.GetInt(DataBase.Keys.MainMenuTutorial) == 0 && Tutorial.Instance)
            Tutorial.Instance.StartMainMenuTutorial();
    }

    public void OnStartClicked()
    {
        AudioManager.Instance.ButtonDown();
        if (Tutorial.Instance)
            Tutorial.Instance.MainMenu_OnStartButtonClicked();
        // The map then stays on the season view instead of opening the last played season.
        MapManager.ISFROMMENU = true;
        GoTo("Map");
    }

    public void OnCreditsClicked()
    {
        AudioManager.Instance.ButtonDown();
        GoTo("Credits");
    }

    void GoTo(string scene)
    {
        AudioManager.Instance.SavePlaybackTime();
        LoadingLEvel.LevelName = scene;
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// The special offer is sold only on the map; the menu has no offer panel to close.
    /// </summary>
    public void SpecialOfferPurchasecOmplete()
    {
    }
}
