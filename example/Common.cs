// Stand-in for the objects the game's scene files share (in Unity, the same prefab instances placed in each scene):
// the server client, the sound, money, tweens, purchases, push notifications, analytics, the shop panel with its
// buy confirmation, the currency counters and the waiting spinner.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Common
{
    public const string ProductPrefabPath = "Host/Shop/Product";

    static AudioClip Clip(string name) { return new AudioClip { name = name, length = 60 }; }

    /// <summary>The sound object alone (scenes without money or server).</summary>
    public static void Audio()
    {
        var audio = Node("AudioManager", null).AddComponent<AudioManager>();
        audio.SpringMusic = Clip("spring"); audio.FallMusic = Clip("fall"); audio.WinterMusic = Clip("winter");
        audio.RainMusic = Clip("rain"); audio.SnowMusic = Clip("snow"); audio.RainAmbience = Clip("rain_amb");
        audio.FallWindAmbience = Clip("fall_wind"); audio.WinterWindAmbience = Clip("winter_wind");
        audio.ClickClip = Clip("click"); audio.ThunderClip = Clip("thunder");
        audio.BirdClips = new[] { Clip("bird_0"), Clip("bird_1") };
    }

    /// <summary>Client, sound, money, tweens, purchases, notifications and analytics; returns the waiting spinner.</summary>
    public static GameObject Services()
    {
        var client = Node("Client", null).AddComponent<Client>();
        client.Pie = "example-key";
        client.PieNumber = 3;
        Audio();
        Node("Money", null, typeof(MoneyManager));
        Node("Tweens", null, typeof(JuiceUp), typeof(Move));
        // The waiting overlay: kept on in the scene file, hidden by its Deactivator at the first frame; its icon turns.
        GameObject waiting = Node("Waiting", null, typeof(Image), typeof(Deactivator));
        Node("Spinner", waiting, typeof(Image), typeof(LoaderRotator));
        GameObject purchase = Node("Purchase", null, typeof(Purchase), typeof(AudioSource));
        var pm = purchase.AddComponent<PurchaseManager>();
        pm.audiosource = purchase.GetComponent<AudioSource>();
        pm.clip = Clip("purchase");
        pm.InGameLoading = waiting;
        Node("GCM", null, typeof(GCM));
        Node("Analytics", null, typeof(UnityAnalyticsIntegration));
        return waiting;
    }

    /// <summary>A coin or diamond counter with its "+" button that opens the shop on that section.</summary>
    public static void Counter(string name, GameObject parent, CurrencyPreivew.Type kind, Action add)
    {
        GameObject go = Node(name, parent);
        var counter = go.AddComponent<CurrencyPreivew>();
        counter.kind = kind;
        Text value = Txt("Value", go);
        value.gameObject.AddComponent<_3DigitSeperator>();
        counter.CoinText = counter.DiamondText = counter.MoneyText = value;
        Btn("Add", go, add);
    }

    /// <summary>
    /// The shop (MoneyScreenManager): coin packs for diamonds, with cash the level's cash packs for diamonds, and diamond
    /// packs for money; hidden after its first silent load.
    /// </summary>
    public static MoneyScreenManager Shop(GameObject waiting, bool cash = false)
    {
        GameObject root = Node("MoneyScreen", null, typeof(CanvasGroup));
        var shop = root.AddComponent<MoneyScreenManager>();
        shop.MoneyScreenRoot = (RectTransform)root.transform;
        shop.ProductForPurchase = (RectTransform)Resources.Load<Transform>(ProductPrefabPath);
        shop.SelectionColor = Color.yellow;
        shop.CoineStore = shop.DiamondStore = true;
        shop.MoneyStore = cash;
        shop.defoultActive = PurchaseProduct.PurchaseType.Tooman_To_Diamond;
        shop.InGameLoading = waiting;
        foreach (string count in new[] { "MoneyCount", "CoinCount", "AlmasCount" })
            Txt("Dis", Img("Image", Off(Node(count, root))).gameObject);
        Node("Scrollbar", root, typeof(Scrollbar));
        Img("Top", root);
        Btn("CoinsS", root, shop.OnCoinsSectionClicked);
        Btn("MoneyS", root, shop.OnMoneySectionClicked);
        Btn("DiamondsS", root, shop.OnDiamondNormalClicked);
        Node("Packages", Node("FirstCulumnScrollVew", root, typeof(ScrollRect)));
        Btn("Ok", root, shop.MoneyScreenOkClecked);
        return shop;
    }

    /// <summary>One shop pack (PurchaseProduct); MoneyScreenManager makes its copies.</summary>
    public static GameObject ProductPrefab()
    {
        GameObject root = Node("Product", null);
        var pp = root.AddComponent<PurchaseProduct>();
        pp.Title = Txt("Title", root);
        Img("MainIcon", root);
        pp.Value = Txt("Dis", Img("Image", root).gameObject);
        GameObject buy = Btn("DiamondButtton", root, pp.On_Clicked).gameObject;
        pp.Cost = Txt("Sorce", buy);
        Img("Icon", buy);
        GameObject discounted = Off(Btn("DiamondButtton2", root, pp.On_Clicked).gameObject);
        Txt("OldSource", discounted);
        Txt("NewSource", discounted);
        Txt("Sorce", Off(Img("Discount", root).gameObject));
        return root;
    }

    /// <summary>The panel that confirms a shop pack (hidden until a pack is tapped).</summary>
    public static RectTransform BuyConfirmation(Action buy, Action cancel)
    {
        GameObject root = Off(Node("BuyConfirmation", null, typeof(CanvasGroup)));
        Txt("Title", Node("Title", Node("Border", Node("Back", root))));
        Txt("Description", root);
        Img("Icone", root);
        GameObject button = Btn("DiamondButtton", root, buy).gameObject;
        Txt("Value", button);
        Img("Icon", button);
        Btn("Cancel", root, cancel);
        return (RectTransform)root.transform;
    }
}
