// Stand-in for the Unity scene file "1", the one level scene (Levels.SceneName carries the level's id): the world
// (four farms of four plots, each farm bought at its sign; the seed bar; three factory places with their product
// slots; the builders; the warehouse), the HUD (cash and currency counters, warehouse capacity, the goal panel with
// the medal times, the clock, settings, the factory card, the warehouse panel with the truck, the results page),
// the weather, the shop and the leaderboard. Levels' Start joins them; the level tutorials are built by Tutorials.Level.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class SceneLevel
{
    /// <summary>
    /// Builds the level scene in dependency order: the HUD and its pop-ups first, then the world,
    /// which takes references to them, then the pool, weather and win page, and last the hand-off
    /// to Levels and the tutorials.
    /// </summary>
    public static void Build()
    {
        // The object Common.Services returns is handed on to the shop as its waiting object.
        GameObject waiting = Common.Services();
        Node("Main Camera", null, typeof(Camera), typeof(CameraMove));
        GameObject world = Node("Level", null);
        // levels is filled in only at the end, once the repository, goal, results page and factory
        // card all exist.
        var levels = world.AddComponent<Levels>();
        Node("Products", null, typeof(ProductManager));
        // Objects is shared: the pool parents its items under it and the results page receives the
        // same node as PoolBuilder.
        GameObject objects = Node("Objects", null);
        GameObject export = Node("Export", null, typeof(AudioSource), typeof(Export));
        var ex = export.GetComponent<Export>();
        ex.Clip_CarGo = new AudioClip { name = "car_go", length = 4 }; ex.Clip_CarCame = new AudioClip { name = "car_came", length = 3 };
        // A chained assignment gives Clip_out, Clip_Full and Clip_Register one and the same clip
        // object, not three separate clips.
        ex.Clip_out = ex.Clip_Full = ex.Clip_Register = new AudioClip { name = "tick", length = 1 };
        var pause = Node("Pause", null, typeof(AudioSource)).AddComponent<Pouse>();
        // Pause ends up holding two audio sources: its own as Import and the Export object's as
        // EXport.
        pause.Import = pause.GetComponent<AudioSource>();
        pause.EXport = export.GetComponent<AudioSource>();

        // The HUD canvas first: the world's parts point at its pop-ups.
        GameObject hud = Node("HUD", null, typeof(Canvas));
        ((RectTransform)hud.transform).sizeDelta = new Vector2(800, 480);
        var h = hud.AddComponent<Hud_Manager>();
        // Every Anchor rect below lives under this one node, so their y values are measured from
        // the same origin.
        GameObject anchors = Node("Anchors", hud);
        h.UpHud = Node("Top", hud);
        h.DownHud = Node("Bottom", hud);
        h.MoneyHud = Node("Money", hud);
        h.PopUps = Node("PopUps", hud);
        // Order matters for Icons: the coin sprite first, cash second.
        h.Icons = new[] { Spr("coin"), Spr("cash") };
        h.SelverMedal = Spr("medal_silver"); h.BronzeMedal = Spr("medal_bronze"); h.MetalMedal = Spr("medal_metal");

        MoneyScreenManager shop = Common.Shop(waiting, true);
        h.MoneyScreenRoot = shop.transform;
        h.BuyConfirmation = Common.BuyConfirmation(h.On_BuyConfirmationClicked, h.On_Buyconfirmation_Cancel_clicked);
        // The shop page each counter opens: cash 1, coins 0, diamonds 2, the same numbers the map
        // scene passes to MoneyScreen.
        Common.Counter("Cash", h.MoneyHud, CurrencyPreivew.Type.money, () => shop.MoneyScreen(1));
        Common.Counter("Coins", h.MoneyHud, CurrencyPreivew.Type.coin, () => shop.MoneyScreen(0));
        Common.Counter("Diamonds", h.MoneyHud, CurrencyPreivew.Type.diamond, () => shop.MoneyScreen(2));

        Btn("Settings", h.UpHud, h.OnSettingClicked);
        h.RepositoryCapacity = Txt("Capacity", h.UpHud);
        // The full warning starts hidden; Off hands back the GameObject so it can be stored
        // directly.
        h.RepoFullWarning = Off(Txt("Full", h.UpHud, "Warehouse full").gameObject);
        var clock = Node("Clock", h.UpHud).AddComponent<GameTimeManager>();
        clock.GameTime = Txt("Time", clock.gameObject);
        // A local helper: each digit is a child of the clock cast to RectTransform, and each place
        // gets a "_Next" twin, giving eight rects for the four places S, S10, M and M10.
        RectTransform Digit(string name) { return (RectTransform)Node(name, clock.gameObject).transform; }
        clock.FirstDigit = Digit("S"); clock.FirstDigit_BackUp = Digit("S_Next");
        clock.SecondDigit = Digit("S10"); clock.SecondDigit_backUp = Digit("S10_Next");
        clock.ThirdDigit = Digit("M"); clock.ThirdDigit_backUp = Digit("M_Next");
        clock.FourDigit = Digit("M10"); clock.FourDigit_backUp = Digit("M10_Next");
        // The goal sits at the scene root, outside the HUD, and reads its time from the clock
        // built just above.
        var goal = Node("Goal", null).AddComponent<GameGoal>();
        goal._GameTime = clock;

        // The goal panel: the goal's products (and cash), the medal times; the tutorial finds its parts by path.
        GameObject preview = Node("GoalPreview", h.PopUps);
        h.GoalPreview = Node("Products", preview).AddComponent<GoalItemPreview>();
        // Loaded from "Host/Level/GoalItem", the prefab with Current, Goal, Back and Icon
        // children.
        h.GoalPreview.PreviewItem = PrefabsLevel.Load("GoalItem");
        Node("RepoProducts", preview);
        GameObject times = Node("TimeFrame", preview);
        // Medal times in order gold, silver, bronze; the gold medal sprite appears only as the
        // GoldenSlot image below.
        h.MedalTimes = new[] { Txt("Gold", times), Txt("Silver", times), Txt("Bronze", times) };
        Img("GoldenSlot", preview, Spr("medal_gold"));

        // Hidden at start; Resume, Restart and Map are its three actions.
        h.SettingPanel = Off(Node("Setting", hud));
        Btn("Resume", h.SettingPanel, h.OnSettingCloseClicked);
        Btn("Restart", h.SettingPanel, h.OnSettingReStartClicked);
        Btn("Map", h.SettingPanel, h.OnBackClicked);

        // The warehouse panel: a row per product (a tap loads one on the truck, All loads all of it), the truck's
        // slots (a tap takes one back), sell and close.
        h.RepositoryPanel = Off(Node("Repository", hud));
        // The panel moves between two anchors, y 480 (the canvas height set above) and y 0, with
        // an UpDown_Anim_Time of 0.3; the results page uses the same three values.
        h.RepositoryAnimation = h.RepositoryPanel.AddComponent<RepositoryAnimationManager>();
        h.RepositoryAnimation.RootTransform = (RectTransform)h.RepositoryPanel.transform;
        h.RepositoryAnimation.UpDown_Anim_S_Y = Anchor("RepositoryUp", anchors, 480);
        h.RepositoryAnimation.UpDown_Anim_E_Y = Anchor("RepositoryDown", anchors, 0);
        h.RepositoryAnimation.UpDown_Anim_Time = 0.3f;
        h.RepositoryItems = Node("Items", h.RepositoryPanel).transform;
        h.TruckItems = Node("Truck", h.RepositoryPanel).transform;
        // Six hidden truck slots named Slot1 to Slot6; slot holds a per-iteration copy so the
        // buttons report 0 to 5, where the loop variable itself would read 6 in every callback.
        for (int s = 0; s < 6; s++)
        {
            int slot = s;
            GameObject b = Off(Btn("Slot" + (s + 1), h.TruckItems.gameObject, () => h.OnTruckSlotClicked(slot)).gameObject);
            Img("Icon", b); Txt("Count", b);
        }
        h.TruckSlots = Txt("Slots", h.RepositoryPanel);
        h.TruckValue = Txt("Value", h.RepositoryPanel);
        h.SellButton = Btn("Sell", h.RepositoryPanel, h.OnSellClicked);
        Btn("Close", h.RepositoryPanel, h.OnCloseRepositoryClicked);

        GameObject truck = Node("Truck", h.DownHud);
        h.Truck = truck.AddComponent<TruckHudMove>();
        h.Truck.StartPOs = Anchor("TruckHome", anchors, 0);
        h.Truck.EndPos = Anchor("TruckTown", anchors, 0);
        // Anchor first places TruckTown at y 0, then anchoredPosition moves it to x 400, half the
        // 800 canvas width, while TruckHome stays at the origin.
        h.Truck.EndPos.anchoredPosition = new Vector2(400, 0);
        Node("Body", Img("Image", truck, Spr("truck")).gameObject);
        // The truck's value text sits under a hidden Value node, so it shows only when Value is
        // activated.
        h.Truck.valueText = Txt("Text", Off(Node("Value", truck)));

        // The factory card is built now because the Planet_Manager and Levels below both take it.
        var popup = FactoryCard(hud);
        var alarm = Node("Alarm", hud).AddComponent<FactoryAlarm>();
        // The alarm's items come from the "Missing" prefab, a node with an Icon.
        alarm.ItemPrefab = PrefabsLevel.Load("Missing");
        // Hidden at start; it becomes the builders' Alarm further down.
        GameObject noBuilder = Off(Txt("NoBuilder", hud, "No free builder").gameObject);

        // The power-ups (PowerUpManager) on their board: the time freeze and the endless warehouse; a tap opens the
        // dialog (the game pauses), Buy pays two diamonds, Cancel closes it. Each one's parent goes when it is used.
        var power = Node("PowerUps", h.DownHud).AddComponent<PowerUpManager>();
        power.GameTime = clock;
        // Two boards: Board visible, BoardOne hidden.
        power.Takhteback = new[] { Img("Board", power.gameObject).gameObject, Off(Img("BoardOne", power.gameObject).gameObject) };
        power.PowerUps = new RectTransform[2];
        power.Glow = new GameObject[2];
        // k selects the power-up, 0 building Freeze and 1 Warehouse; index is copied so Clecked
        // receives 0 or 1 rather than the final loop value 2.
        for (int k = 0; k < 2; k++)
        {
            int index = k;
            Button b = Btn("Button", Node(k == 0 ? "Freeze" : "Warehouse", power.gameObject), () => power.Clecked(index));
            power.PowerUps[k] = (RectTransform)b.transform;
            power.Glow[k] = Off(Node("Glow", b.gameObject));
        }
        // Two frozen markers, both hidden: one on the clock with a Fill image inside, one across
        // the HUD.
        power.FrozenIcons = new[] { Off(Node("Frozen", clock.gameObject)), Off(Node("Frost", hud)) };
        Img("Fill", power.FrozenIcons[0]);
        power.InfinityAnbarLogo = Off(Img("Infinity", h.UpHud).gameObject);
        power.OkScreenRoot = Off(Node("PowerUp", hud));
        power.Title = Txt("Title", power.OkScreenRoot);
        power.Discription = Txt("Description", power.OkScreenRoot);
        power.LogoImage = Img("Logo", power.OkScreenRoot);
        power.OkScreen_Time_Logo = Spr("time_machine"); power.OkScreen_Anbar_Logo = Spr("magic_warehouse");
        // The cost text is a child of the Buy button, not of the dialog.
        power.Cost = Txt("Cost", Btn("Buy", power.OkScreenRoot, power.OnBuyButtonClicked).gameObject);
        Btn("Cancel", power.OkScreenRoot, power.OnCancelClicked);
        // The results page is built before the world and receives the world and Objects nodes as
        // its roots.
        End_G_P_M end = ResultsPage(hud, anchors, world, objects);

        // The world: farms, seeds, warehouse, factories, builders.
        levels.Farm1 = (ImplantManager)Farm(world, 1, typeof(ImplantManager));
        levels.Farms = new[] { (ImplantManager2)Farm(world, 2, typeof(ImplantManager2)),
            (ImplantManager2)Farm(world, 3, typeof(ImplantManager3)), (ImplantManager2)Farm(world, 4, typeof(ImplantManager4)) };
        Seeds(world);
        // The door skeleton and the warehouse both stand at x 42, past the last farm, whose plots
        // reach x 34.5.
        var door = Node("AnBar", world, typeof(SkeletonAnimation)).AddComponent<AnbarAnimation>();
        door.transform.position = new Vector3(42, 0, 0);
        door.Idle = "idle"; door.Tap = "tap"; door.Open = "open"; door.Close = "close";
        // The warehouse must exist before the factory loop, since every waypoint starts at its
        // transform.
        Repository repo = Warehouse(world, hud);
        var pm = Node("Factories", world).AddComponent<Planet_Manager>();
        pm.InfoPopup = popup;
        pm.FactoryPlaces = new Transform[3];
        var ways = Node("Ways", world).AddComponent<Waypoints>();
        ways._waypoints = new Waypoints.way[3];
        // Three factory places at x 46, 52 and 58; pos and slot are per-iteration copies, so a tap
        // on Factory2's Slot3 reaches OnProductClicked(1, 2).
        for (int p = 0; p < 3; p++)
        {
            int pos = p;
            GameObject place = Btn("Factory" + (p + 1), world, () => pm.OnFactoryClicked(pos)).gameObject;
            place.transform.position = new Vector3(46 + 6 * p, 0, 0);
            Btn("Info", place, () => pm.OnFactoryInfoClicked(pos));
            GameObject slots = Node("Products", place);
            for (int s = 0; s < 3; s++) { int slot = s; Btn("Slot" + (s + 1), slots, () => pm.OnProductClicked(pos, slot)); }
            pm.FactoryPlaces[p] = place.transform;
            // Waypoint p runs from the warehouse to factory place p; the builders get this
            // Waypoints object.
            ways._waypoints[p] = new Waypoints.way { StartPos = repo.transform, EndPos = place.transform };
        }
        var builders = Node("Builders", world).AddComponent<Builder_Manager>();
        builders.BuilderPrefab = PrefabsLevel.Load("Builder");
        builders.Ways = ways;
        builders.Alarm = noBuilder;

        var pool = Node("Pool", null).AddComponent<PoolManager>();
        pool.ObjectsParent = objects.transform;
        pool.PickedUpPrefab = PrefabsLevel.Load("PickUp");
        pool.PickedUpItemAnim = PrefabsLevel.Load("PickUpAnim");
        pool.PickedUpClickedPrefab = PrefabsLevel.Load("PickUpClick");
        pool.IncommingPrefab = PrefabsLevel.Load("Incoming");
        pool.OneProductPrefab = PrefabsLevel.Load("Row");
        // Recipe1 to Recipe3 fill Product_0 to Product_2, so a product with n inputs uses
        // Product_(n-1).
        pool.Product_0 = PrefabsLevel.Load("Recipe1"); pool.Product_1 = PrefabsLevel.Load("Recipe2"); pool.Product_2 = PrefabsLevel.Load("Recipe3");
        pool.SeedsPlanetCount = 4; pool.PickUpCount = 1; pool.OneProduct_Repo_count = 4; pool.ProductsCount = 2;
        // The poof (EffectManager) and the pop-ups over the cash and diamond counters.
        pool.PoolEffectPrefab = PrefabsLevel.Load("Poof"); pool.PoolEffectCount = 2;
        pool.MoneyUppingPrefab = PrefabsLevel.Load("MoneyUp"); pool.DiamondUppingPrefab = PrefabsLevel.Load("DiamondUp"); pool.MAndDUppingC = 2;
        // FindChild looks up the counters built above by the names passed to Common.Counter and
        // returns null if no direct child has that name; the coin counter gets no pop-up parent.
        pool.MoneyUppingPArent = h.MoneyHud.transform.FindChild("Cash");
        pool.DiamondUppingPArent = h.MoneyHud.transform.FindChild("Diamonds");
        Node("Effects", null, typeof(EffectManager));

        var weather = Node("Weather", null).AddComponent<Weather_Manager>();
        weather.SeasonBack = Node("Background", null).AddComponent<SpriteRenderer>();
        // The fence is hidden under the world and handed to the weather manager.
        weather.NardeRoot = Off(Node("Fence", world));
        var win = Node("Win", null).AddComponent<WinPageManager>();
        win.FireWorks = Off(Node("FireWorks", win.gameObject));
        // The fireworks, both shine objects and the glow all start hidden.
        win.ShinyHits = new[] { Off(Node("Shine1", win.gameObject)), Off(Node("Shine2", win.gameObject)) };
        win.Glow = Off(Node("Glow", win.gameObject));

        // A second leaderboard is built in this scene by SceneMap.Leaderboard, and its
        // ResultsScreen points at this results page.
        SceneMap.Leaderboard().ResultsScreen = end;
        var error = Node("Error", null).AddComponent<Error>();
        error.ErrorText = Txt("Text", error.gameObject);

        // The join: Levels gets the repository, goal, results page and factory card that its Start
        // links together.
        levels.Repository = repo; levels.Goal = goal; levels.EndPage = end; levels.FactoryPopup = popup;
        // Comes last because the tutorials find their parts by path, and every part exists only
        // from here on.
        Tutorials.Level();
    }

    /// <summary>
    /// Places a HUD rect by local y only, with x and z at 0, relative to its parent.
    /// </summary>
    static RectTransform Anchor(string name, GameObject parent, float y)
    {
        var rect = (RectTransform)Node(name, parent).transform;
        rect.localPosition = new Vector3(0, y, 0);
        return rect;
    }

    /// <summary>
    /// Unlike Anchor, sets the world position, so a child's x is absolute: Farm passes x again for
    /// children instead of an offset.
    /// </summary>
    static GameObject At(string name, GameObject parent, float x)
    {
        GameObject go = Node(name, parent);
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    /// <summary>
    /// A farm: its sign buys it (then the plots and the soil show). Under "Plots": the four boundaries the farmers
    /// pass ("Indexes"), the farmers' anchor and the four plots.
    /// </summary>
    static MonoBehaviour Farm(GameObject world, int id, Type manager)
    {
        // Farms stand 10 apart: farm 1 at x 0, farm 3 at x 20.
        float x = (id - 1) * 10;
        GameObject farm = At("Farm" + id, world, x);
        farm.AddComponent<AudioSource>();
        farm.AddComponent<ImplanetAnimationManager>();
        var m = (MonoBehaviour)farm.AddComponent(manager);
        Transform home = At("Home", farm, x).transform;
        // The plots start hidden together with everything under them, until the farm is bought.
        GameObject plots = Off(At("Plots", farm, x));
        GameObject indexes = Node("Indexes", plots);
        // Boundaries i1 to i4 sit at x+1 to x+4 and the plots at x+1.5 to x+4.5, so the first
        // three plots fall halfway between boundaries and the fourth past the last; for farm 2 the
        // boundaries are at 11 to 14 and the plots at 11.5 to 14.5.
        for (int i = 1; i <= 4; i++) At("i" + i, indexes, x + i);
        Transform farmers = At("Farmers", plots, x).transform;
        var segments = new Segment[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject plot = At("Plot_" + (i + 1), plots, x + 1.5f + i);
            plot.AddComponent<Image>().sprite = Spr("plot");
            Segment s = segments[i] = plot.AddComponent<Segment>();
            // Id counts 1 to 4 within the farm and FarmId names the farm, so a plot is identified
            // by the pair.
            s.Id = i + 1;
            s.FarmId = id;
            s.ToDoImage = Node("ToDo", plot).AddComponent<SpriteRenderer>();
            // The to-do marker exists but starts disabled.
            s.ToDoImage.enabled = false;
            plot.AddComponent<Button>().onClick.AddListener(s.OnClicked);
        }
        GameObject soil = Off(Img("Soil", farm, Spr("soil")).gameObject);
        // Both branches set the same five fields, once through ImplantManager and once through
        // ImplantManager2; the sign's button calls that manager's OnBuyFarmClicked.
        if (m is ImplantManager f1)
        {
            f1.FarmerRefrence = farmers; f1.FarmerINIPos = home; f1.segments = segments; f1.Soil = soil;
            f1.Tabloe = Btn("Sign", farm, f1.OnBuyFarmClicked).gameObject;
        }
        else
        {
            var f = (ImplantManager2)m;
            f.FarmerRefrence = farmers; f.FarmerINIPos = home; f.segments = segments; f.Soil = soil;
            f.Tabloe = Btn("Sign", farm, f.OnBuyFarmClicked).gameObject;
        }
        return m;
    }

    /// <summary>The seed bar: every seed the game has; the level shows its own.</summary>
    static void Seeds(GameObject world)
    {
        var bar = Node("Seeds", world).AddComponent<SeedManager>();
        // Eleven seed slots; seed id goes to index id-1 because SeedNames starts with a null.
        bar.Seeds = new Seed[PrefabsLevel.SeedNames.Length - 1];
        for (int id = 1; id < PrefabsLevel.SeedNames.Length; id++)
        {
            string name = PrefabsLevel.SeedNames[id];
            int seedId = id;
            // seedId is a per-iteration copy, so the Corn button calls OnSeedClicked(2).
            GameObject button = Btn(name, bar.gameObject, () => bar.OnSeedClicked(seedId)).gameObject;
            button.GetComponent<Image>().sprite = Spr("seed_" + name);
            Seed seed = bar.Seeds[id - 1] = button.AddComponent<Seed>();
            seed.Id = id;
            // Load prepends Path, giving "Host/Level/Plant/<id>", the same key PrefabsLevel
            // registers.
            seed.PlanetPrefab = PrefabsLevel.Load("Plant/" + id);
            // Apple is red, Orange (1, 0.5, 0), Grape (0.5, 0, 0.5), every other seed white.
            seed.SeedColor = name == "Apple" ? Color.red : name == "Orange" ? new Color(1, 0.5f, 0) : name == "Grape" ? new Color(0.5f, 0, 0.5f) : Color.white;
        }
    }

    /// <summary>The warehouse (a tap opens its panel) and its upgrade card in the HUD.</summary>
    static Repository Warehouse(GameObject world, GameObject hud)
    {
        // Made with no handler because the Repository it must call is added afterwards; the
        // listener is attached once repo exists.
        GameObject house = Btn("Warehouse", world, null).gameObject;
        house.transform.position = new Vector3(42, 0, 0);
        house.AddComponent<AudioSource>();
        var repo = house.AddComponent<Repository>();
        house.GetComponent<Button>().onClick.AddListener(repo.OnREpositoryClicked);
        repo.FullSign = Off(Txt("Full", house, "Full").gameObject);
        repo.UpgardeButton = Btn("Upgrade", house, repo.UpgradeRepository);
        // The upgrade card hangs on the HUD, not on the warehouse, and starts hidden.
        GameObject card = repo.RepositoryUpgradeInfo = Off(Node("WarehouseUpgrade", hud));
        repo.ReposCurrentLevel = Txt("Current", card);
        repo.ReposNextLevel = Txt("Next", card);
        // The money button passes false and the diamond button true to the same handler.
        repo.ButtonMoney = Btn("Money", card, () => repo.OnBuyRepositoryUpgradeClickd(false)).gameObject;
        repo.MoneyUpgradeCost = Txt("Cost", repo.ButtonMoney);
        Btn("Diamond", card, () => repo.OnBuyRepositoryUpgradeClickd(true));
        repo.ReposFullUpgradeError = Txt("FullError", card, "The warehouse is at its largest").gameObject;
        repo.ReposHalfUpgradeError = Txt("HalfError", card, "Upgrade the warehouse in the workshop first").gameObject;
        // Close only hides the card; the lambda captures card.
        Btn("Close", card, () => card.SetActive(false));
        return repo;
    }

    /// <summary>The factory card (FactoryInfo): name, level, its products' recipes, upgrade for money or a diamond.</summary>
    static FactoryInfo FactoryCard(GameObject hud)
    {
        // The card starts hidden; its FactoryInfo goes to both Planet_Manager and Levels.
        GameObject card = Off(Node("FactoryInfo", hud));
        var info = card.AddComponent<FactoryInfo>();
        Txt("Text", Node("Title", Node("Frame", card)));
        Txt("Text", Node("Value", Txt("Sath", card).gameObject));
        Txt("Text", Node("Level", Txt("Description", card).gameObject));
        // Each upgrade button gets a CanvasGroup and a Cost text child; the names keep their
        // spelling, as in "DiamondButtton".
        Txt("Cost", Btn("DiamondButtton", card, info.On_DiamondClicked).gameObject.AddComponent<CanvasGroup>().gameObject);
        Txt("Cost", Btn("MoneyButtton", card, info.On_MoneyClicked).gameObject.AddComponent<CanvasGroup>().gameObject);
        Node("Products", card);
        Txt("half fully Upgraded", card, "Upgrade it further in the technology screen");
        Txt("Fully Upgraded", card, "Fully upgraded");
        Btn("Close", card, info.On_CloseButtonClicked);
        return info;
    }

    /// <summary>
    /// The results page (End_G_P_M, hidden by its INI): title, the time's four digits (child 0 the seconds' units),
    /// the coins won ("Coin") and the coin total ("Coin2"), the medal, OK (to the map), restart, the rank.
    /// </summary>
    static End_G_P_M ResultsPage(GameObject hud, GameObject anchors, GameObject world, GameObject objects)
    {
        GameObject page = Node("ENDGoalPreview", hud, typeof(AudioSource));
        var end = page.AddComponent<End_G_P_M>();
        end.EndTitile = Txt("Text", Node("Title", Node("Frame2", page)));
        GameObject digits = Node("TimeFrame", page);
        // Created S, S10, M, M10, so child 0 is the seconds' units and child 3 the tens of
        // minutes.
        foreach (string d in new[] { "S", "S10", "M", "M10" }) Txt(d, digits);
        GameObject prize = Node("Prize", page);
        // Both prize rows name their text CValue; they differ only by node name and sprite, coin
        // or coins.
        Txt("CValue", Img("Image", Node("Coin", prize), Spr("coin")).gameObject);
        Txt("CValue", Img("Image", Node("Coin2", prize), Spr("coins")).gameObject);
        Img("MEdal", prize, Spr("medal_gold"));
        end.CupSoineRoot = Node("Cup", page, typeof(SkeletonAnimation));
        end.NewBestSpineRoot = Node("NewBest", page, typeof(SkeletonAnimation));
        end.NewHighScore = Node("NewHighScore", page);
        end.GoTOmapButton = Btn("Ok", page, end.OnOkClicked);
        end.REstartButton = Btn("Restart", page, end.OnRestartClicked);
        end.RankingButton = Btn("Ranking", page, end.OnShowBstPlayerRanking);
        // The ranking button and ShowBesetPlayerButton are one object, and Rank is a text inside
        // it.
        end.ShowBesetPlayerButton = end.RankingButton.gameObject;
        end.Rank = Txt("Rank", end.ShowBesetPlayerButton);
        end.RegisterText = Txt("Register", page, "Register to get a rank").gameObject;
        // The same 480, 0 and 0.3 as the warehouse panel.
        end.UpDown_Anim_S_Y = Anchor("ResultsUp", anchors, 480);
        end.UpDown_Anim_E_Y = Anchor("ResultsDown", anchors, 0);
        end.UpDown_Anim_Time = 0.3f;
        end.PlantesRoot = world;
        end.PoolBuilder = objects;
        end.WinSound = new AudioClip { name = "win", length = 3 };
        return end;
    }
}
