// Stand-in for the Unity scene file "Map": the four seasons with their 120 level buttons (made by MapManager from
// the level prefab below), the level card, the account window, the leaderboard, the shop, the characters and the
// prompts (special offer, rate us, share); the map's tutorials are built by Tutorials.Map.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class SceneMap
{
    /// <summary>
    /// Resources path of the level button prefab that Build loads for MapManager.
    /// </summary>
    public const string LevelPrefabPath = "Host/Map/Level";
    /// <summary>
    /// This order fixes the season index for backgrounds, trucks, icons, scroll roots and the open
    /// actions.
    /// </summary>
    static readonly string[] Seasons = { "Spring", "Summer", "Fall", "Winter" };

    public static void Build()
    {
        GameObject waiting = Common.Services();
        GameObject map = Node("Map", null);
        var mm = map.AddComponent<MapManager>();
        map.AddComponent<Share>().PackageName = "com.example.farmfactory";
        mm.mapClip = new AudioClip { name = "map", length = 60 };
        mm.InGameLoading = waiting;
        // Resources.Load returns null if nothing is stored at the path.
        mm.LevelPrefab = Resources.Load<Transform>(LevelPrefabPath);
        // Indexed by the saved level status: 1 finished without a medal, 2 bronze, 3 silver, 4 gold (End_G_P_M).
        mm.Medals = new[] { Spr("medal_none"), Spr("medal_metal"), Spr("medal_bronze"), Spr("medal_silver"), Spr("medal_gold") };
        // One icon per season in Seasons order, "icon_Spring" to "icon_Winter".
        mm.Season_4_Icon = Array.ConvertAll(Seasons, s => Spr("icon_" + s));

        GameObject backs = Node("Backgrounds", map), trucks = Node("Trucks", map);
        GameObject seasons = Node("Seasons", map, typeof(ScrollRect));
        mm.FirstScroll = seasons.GetComponent<ScrollRect>();
        // Scrolling the seasons fades their backgrounds (OnValuChange); scrolling a season's panels fills its dots
        // (OnValuChange_2).
        mm.FirstScroll.onValueChanged.AddListener(mm.OnValuChange);
        // Four snap points for the four seasons; each season's own scroll gets two, one for
        // Levels_1 and one for Levels_2.
        mm.snap = Snap(seasons, 4);
        mm.SeasonBack = new SpriteRenderer[4];
        mm.AnimatedTrucks = new GameObject[4];
        mm.Season_Root = new Transform[4];
        mm.ScrollsInLevel = new ScrollRect[4];
        mm.LevelSnap = new ScrollRectSnap[4];
        mm.TraktorButton = new Button[4];
        // Indexed like Seasons, so open[2] is Fall_Clicked.
        Action[] open = { mm.Spring_Clicked, mm.Summer_Clicked, mm.Fall_Clicked, mm.Winter_Clicked };
        for (int i = 0; i < 4; i++)
        {
            mm.SeasonBack[i] = Node(Seasons[i], backs).AddComponent<SpriteRenderer>();
            // Backgrounds load by index, "BackGround/0" for Spring to "BackGround/3" for Winter.
            mm.SeasonBack[i].sprite = Resources.Load<Sprite>("BackGround/" + i);
            mm.AnimatedTrucks[i] = Img(Seasons[i], trucks).gameObject;
            GameObject season = Node(Seasons[i], seasons);
            mm.Season_Root[i] = season.transform;
            Img("Icon", season, mm.Season_4_Icon[i]);
            // Each season's level scroll starts hidden and reports its movement to OnValuChange_2.
            GameObject scroll = Off(Node("LevelScroll", season, typeof(ScrollRect)));
            mm.ScrollsInLevel[i] = scroll.GetComponent<ScrollRect>();
            mm.ScrollsInLevel[i].onValueChanged.AddListener(mm.OnValuChange_2);
            mm.LevelSnap[i] = Snap(scroll, 2);
            GameObject panel = Node("Panel", scroll);
            Node("Levels_1", panel);
            Node("Levels_2", panel);
            mm.TraktorButton[i] = Btn("Button", season, open[i]);
            // Off hides the season's button itself and returns its GameObject, which gets the
            // season icon.
            Img("Icon", Off(mm.TraktorButton[i].gameObject), mm.Season_4_Icon[i]);
        }
        // The scroll position dots: four for the seasons, two for the panels of an open season; a tap scrolls there.
        mm.S_S_I_O = Dots(Node("SeasonDots", map), mm.On_Season_Part1_Clicked, mm.On_Season_Part2_Clicked, mm.On_Season_Part3_Clicked, mm.On_Season_Part4_Clicked);
        // The panel dots start hidden with their parent.
        mm.S_S_I_O_2 = Dots(Off(Node("PanelDots", map)), mm.On_Level_Part1_Clicked, mm.On_Level_Part2_Clicked);

        // Unlike the level scene, the map calls Common.Shop without the second argument.
        mm.Moneyroot = Common.Shop(waiting);
        mm.MoneyScreenRoot = mm.Moneyroot.transform;
        mm.BuyConfirmation = Common.BuyConfirmation(mm.On_BuyConfirmationClicked, mm.On_Buyconfirmation_Cancel_clicked);
        RegisterManager account = Account(waiting);
        // Activates the account window before calling OnLogInClicked, since it hides itself at
        // start; the Account button and the card's register button share this one action.
        Action login = () => { account.gameObject.SetActive(true); account.OnLogInClicked(); };
        Btn("Back", map, mm.OnBackClicked);
        Btn("Workshop", map, mm.OnWorkShopClicked);
        Btn("Technology", map, mm.OnTechnologyClicked);
        Btn("Characters", map, mm.OnCharecterClicked);
        Btn("Account", map, login);
        // The Shop button opens page 2, the same page as the diamond counter.
        Btn("Shop", map, () => mm.Moneyroot.MoneyScreen(2));
        Common.Counter("Coins", map, CurrencyPreivew.Type.coin, () => mm.Moneyroot.MoneyScreen(0));
        Common.Counter("Diamonds", map, CurrencyPreivew.Type.diamond, () => mm.Moneyroot.MoneyScreen(2));

        Card(login);
        // The returned board is not kept here; the level scene builds its own and gives it the
        // results page.
        Leaderboard();
        var error = Node("Error", null).AddComponent<Error>();
        error.ErrorText = Txt("Text", error.gameObject);
        mm.CharceterRoot = Characters();
        // The offer, rate and share prompts all start hidden.
        mm.SpecialOfferRef = Off(Node("SpecialOffer", null)).AddComponent<SpecialOffer>();
        var offer = mm.SpecialOfferRef;
        offer.CoinText = Txt("Coins", offer.gameObject);
        offer.RealCostText = Txt("RealCost", offer.gameObject);
        offer.FinalValueText = Txt("FinalValue", offer.gameObject);
        offer.DiscountText = Txt("Discount", offer.gameObject);
        Btn("Buy", offer.gameObject, offer.OnBuyClicked);
        Btn("Close", offer.gameObject, offer.OnCloseClicked);
        mm.RateUS = Off(Node("RateUs", null)).AddComponent<RateUseManager>();
        Btn("Rate", mm.RateUS.gameObject, mm.RateUS.OnRateUsClicked);
        Btn("Later", mm.RateUS.gameObject, mm.RateUS.OnRemindMeLaterCLicked);
        Btn("Never", mm.RateUS.gameObject, mm.RateUS.OnNeverRemoindMeCLicked);
        mm.Share = Off(Node("SharePrompt", null)).AddComponent<ShareManager>();
        mm.Share.ShareText = "A farm and factory game: com.example.farmfactory";
        Btn("Share", mm.Share.gameObject, mm.Share.OnShareClicked);
        Btn("Close", mm.Share.gameObject, mm.Share.OnCloseClicked);
        Tutorials.Map();
    }

    /// <summary>
    /// Adds the snap to the scroll's own object and points it at that object's ScrollRect, so the
    /// object must already carry one, as every caller here gives it.
    /// </summary>
    static ScrollRectSnap Snap(GameObject scroll, int points)
    {
        var snap = scroll.AddComponent<ScrollRectSnap>();
        snap.Scroll = scroll.GetComponent<ScrollRect>();
        snap.PointCount = points;
        return snap;
    }

    static Image[] Dots(GameObject root, params Action[] taps)
    {
        GameObject dots = Node("Dots", root);
        // Names come from each action's position, so the second action gives "Dot_2";
        // Array.IndexOf compares delegates by equality, so a repeated action would reuse the first
        // one's number, and the images return in the order of the actions.
        return Array.ConvertAll(taps, tap => Btn("Dot_" + (Array.IndexOf(taps, tap) + 1), dots, tap).GetComponent<Image>());
    }

    /// <summary>One level button: child 0 "Lock" (the next level shows its number, the others a padlock), child 1 "Ok" (number and medal).</summary>
    public static GameObject LevelPrefab()
    {
        GameObject root = Node("Level", null, typeof(Image));
        var level = root.AddComponent<OneLevel>();
        root.AddComponent<Button>().onClick.AddListener(level.OnClicked);
        // Both Lock and Ok start hidden; under Lock the Image holding the Dis text is hidden too,
        // while Frame and Padlock are not.
        GameObject locked = Off(Node("Lock", root));
        Txt("Dis", Off(Img("Image", locked).gameObject));
        Img("Frame", locked);
        Img("Padlock", locked);
        GameObject ok = Off(Node("Ok", root));
        Txt("Dis", Img("Image", ok).gameObject);
        Img("Medal", ok);
        return root;
    }

    /// <summary>The level card (LevelsInformation): best local time, best player, ranks, requirements, start.</summary>
    static void Card(Action login)
    {
        GameObject card = Node("Card", null);
        var info = card.AddComponent<LevelsInformation>();
        info.Title = Txt("Title", card);
        // The local and best times both use Digits, so each array starts at the seconds' units.
        info.LocalTimeDigits = Digits(Node("LocalTime", card));
        info.GlobalRoot = Node("Global", card);
        info.BestPlayerName = Txt("BestPlayer", info.GlobalRoot);
        info.GlobalTimeDigits = Digits(Node("BestTime", info.GlobalRoot));
        info.LevelRank = Txt("LevelRank", info.GlobalRoot);
        info.GlobalRank = Txt("GlobalRank", info.GlobalRoot);
        info.GetRankButton = Btn("Ranks", info.GlobalRoot, info.OnShowBestPlayerLciked).gameObject;
        // The level error, the connection error and the requirement box all start hidden.
        info.LevelError = Off(Txt("LevelError", info.GlobalRoot, "Finish the level to get a rank").gameObject);
        info.RegisterRoot = Node("Register", card);
        Btn("Button", info.RegisterRoot, login);
        info.ConnectionError = Off(Txt("ConnectionError", card, "No connection").gameObject);
        info.ErrorRepository = Off(Node("Requirement", card));
        info.ErrorRepositoryText = Txt("Text", info.ErrorRepository);
        info.StartLevelButton = Btn("Start", card, info.On_Start_Level_Clicked).gameObject;
        Btn("Close", card, info.OnCloseClicked);
    }

    /// <summary>Four digits shown mm:ss, left to right; the array runs from the right (units of seconds first).</summary>
    static Text[] Digits(GameObject root)
    {
        // Children are created in display order M10, M, S10, S; only the array is reversed, so the
        // hierarchy keeps that order while digits[0] is S.
        Text[] digits = { Txt("M10", root), Txt("M", root), Txt("S10", root), Txt("S", root) };
        Array.Reverse(digits);
        return digits;
    }

    /// <summary>The account window (RegisterManager): it hides itself at start; the register buttons show it.</summary>
    static RegisterManager Account(GameObject waiting)
    {
        GameObject root = Node("Account", null);
        var account = root.AddComponent<RegisterManager>();
        account.InGameLoading = waiting;
        GameObject login = Off(Node("Login", root));
        account.LoginRoot = login.transform;
        account.LoginDetails = new Text[3];
        string[] fields = { "Username", "Email", "Password" };
        // LoginDetails follows fields: 0 Username, 1 Email, 2 Password, each the Text inside that
        // field's input.
        for (int i = 0; i < 3; i++)
            account.LoginDetails[i] = Txt("Text", Field("InputField", Node(fields[i], login)).gameObject);
        Btn("Button", login, account.OnRegisterClicked);
        Btn("Exit", login, account.OnOginExitClicked);
        account.LoginError = Txt("Error", login);
        return account;
    }

    /// <summary>The leaderboard (LeaderBoradsScreen), also on the level's results page.</summary>
    public static LeaderBoradsScreen Leaderboard()
    {
        GameObject root = Node("Leaderboard", null);
        var board = root.AddComponent<LeaderBoradsScreen>();
        board.Tab1Root = Node("Level", root);
        board.Tab2Root = Node("Overall", root);
        board.Tab1Names = new Text[5]; board.Tab1Times = new Text[5]; board.Tab2Names = new Text[5]; board.Tab2Times = new Text[5];
        // Five rows per tab, Row_1 to Row_5; the overall tab's text is named Score but stored in
        // Tab2Times.
        for (int i = 0; i < 5; i++)
        {
            GameObject row1 = Node("Row_" + (i + 1), board.Tab1Root), row2 = Node("Row_" + (i + 1), board.Tab2Root);
            board.Tab1Names[i] = Txt("Name", row1); board.Tab1Times[i] = Txt("Time", row1);
            board.Tab2Names[i] = Txt("Name", row2); board.Tab2Times[i] = Txt("Score", row2);
        }
        board.LevelRankText = Txt("LevelRank", root);
        board.GlobalRankText = Txt("GlobalRank", root);
        Btn("LevelTab", root, board.OnTab1Clicked);
        Btn("OverallTab", root, board.OnTab2Clicked);
        Btn("Close", root, board.OnCloseClicked);
        return board;
    }

    /// <summary>The farmer characters (CharecterStore), the panel MapManager.CharceterRoot opens.</summary>
    static GameObject Characters()
    {
        GameObject root = Off(Node("CharacterStore", null, typeof(CanvasGroup)));
        var store = root.AddComponent<CharecterStore>();
        // Prices line up with Charecters: the first farmer costs 0, the others 500 and 1000.
        store.Prices = new[] { 0, 500, 1000 };
        store.Charecters = new CharecterPrefab[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject farmer = Node("Farmer_" + (i + 1), root);
            var c = store.Charecters[i] = farmer.AddComponent<CharecterPrefab>();
            // IDs 1 to 3 match the "Farmer/1" to "Farmer/3" prefab keys and the "farmer_<id>"
            // sprites the level uses.
            c.ID = i + 1;
            c.MainState = Img("Main", farmer, Spr("farmer_" + c.ID)).gameObject;
            // The selected look starts hidden over the main image.
            c.IsSelected = Off(Img("Selected", farmer, Spr("farmer_" + c.ID + "_selected")).gameObject);
            c.ButtonText = Txt("Text", Btn("Button", farmer, c.OnButtonClicked).gameObject);
        }
        Btn("Close", root, store.OnCloseClicked);
        return root;
    }
}
