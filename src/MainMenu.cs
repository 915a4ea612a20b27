using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: start (to the map), credits, the shop with its buy confirmation panel, and the
/// main menu tutorial. Also holds the secret for the saved game and the version text.
/// </summary>
public class MainMenu : MonoBehaviour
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
    public RectTransform BuyConfirmation;

    Image BuyConf_Image;
    Image BuyConf_But_Icon;
    Text BuyConf_Descrip;
    Text BuyConf_Value;
    Text BuyConf_Title;
    PurchaseProduct BuyConf_SelectedProduct;

    /// <summary>
    /// Hex text of a hash, e.g. { 0x0A, 0xFF } gives "0AFF".
    /// </summary>
    public static string ByteTostring(byte[] bytes)
    {
        return Convert.ToHexString(bytes);
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Moneyroot.Ini();
        BuyConf_But_Icon = BuyConfirmation.FindChild("DiamondButtton").GetChild(1).GetComponent<Image>();
        BuyConf_Value = BuyConfirmation.FindChild("DiamondButtton").GetChild(0).GetComponent<Text>();
        BuyConf_Title = BuyConfirmation.FindChild("Back/Border/Title/Title").GetComponent<Text>();
        BuyConf_Descrip = BuyConfirmation.FindChild("Description").GetComponent<Text>();
        BuyConf_Image = BuyConfirmation.FindChild("Icone").GetComponent<Image>();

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

    //--------------------Buy Confimation (as on the map)

    public void CreateBuyConfimation(Sprite buttonIcon, Sprite Icon, string value, string Desc, string title, PurchaseProduct Selectedpr)
    {
        BuyConf_But_Icon.sprite = buttonIcon;
        BuyConf_Descrip.text = Desc;
        BuyConf_Image.sprite = Icon;
        BuyConf_Title.text = title;
        BuyConf_Value.text = value;
        BuyConf_SelectedProduct = Selectedpr;
        JuiceUp.Instance.Scale(BuyConfirmation, 1.2f, 0.5f, false);
        Move.Instance.TweenfloatCAnvasGroupAlpha(BuyConfirmation.GetComponent<CanvasGroup>(), 0, 1f, 0.25f, false);
        BuyConfirmation.gameObject.SetActive(true);
    }

    public void On_BuyConfirmationClicked()
    {
        AudioManager.Instance.ButtonDown();
        // The panel closes only when the product reports a finished trade; a diamond pack waits
        // for the purchase check, which calls On_BuyConfirmationClicked_Confirmed.
        if (BuyConf_SelectedProduct.PurchacedConfirmed())
            On_BuyConfirmationClicked_Confirmed();
    }

    public void On_BuyConfirmationClicked_Confirmed()
    {
        MoneyManager.Instance.SaveCurrencyToDB();
        CloseBuyConfirmation(true);
    }

    public void On_Buyconfirmation_Cancel_clicked()
    {
        AudioManager.Instance.ButtonDown();
        CloseBuyConfirmation(false);
    }

    /// <summary>
    /// Fades the panel out, then hides it and resets alpha and scale for the next opening; after a
    /// purchase the shop closes too.
    /// </summary>
    void CloseBuyConfirmation(bool closeShop)
    {
        var temp = BuyConfirmation.GetComponent<CanvasGroup>();
        MyTime.IInvoke_Not_Global(() =>
        {
            BuyConfirmation.gameObject.SetActive(false);
            temp.alpha = 1f;
            BuyConfirmation.localScale = new Vector3(1, 1, 1);
            if (closeShop)
                Moneyroot.MoneyScreenOkClecked();
        }, 0.25f);
        Move.Instance.TweenfloatCAnvasGroupAlpha(temp, 1f, 0f, 0.25f, false);
    }

    /// <summary>
    /// The special offer is sold only on the map; the menu has no offer panel to close.
    /// </summary>
    public void SpecialOfferPurchasecOmplete()
    {
    }
}
