using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;
using Keys = DataBase.Keys;

/// <summary>
/// Issue 10: the workshop, the technology screen, the characters, the credits and the map's prompts, played from the
/// main menu. Every test passes the map, whose shop asks the server for its price list, so the server stand-in runs
/// for each on a free local port.
/// </summary>
public class MetaTests : SceneTest
{
    const string Tech = "Technology/FactoryTech/FirstCulumnScrollVew/Panel/";

    public MetaTests()
    {
        StartServer();
    }

    static string Visual(string text) { return NBidi.NBidi.LogicalToVisual(text); }

    void ToMap()
    {
        StartGame();
        Play("click Menu/Start", "wait 3");
        Assert.Equal("Map", Player.LoadedScene);
    }

    /// <summary>The card of level 31, the first of summer: the requirement shown, or "" when Start shows.</summary>
    string Card31()
    {
        if (!Shown("Map/Seasons/Summer/LevelScroll")) Play("click Map/Seasons/Summer/Button", "wait 1");
        Play("click Map/Seasons/Summer/LevelScroll/Panel/Levels_1/Level(Clone)#1", "wait 1");
        string shown = Shown("Card/Start") ? "" : TextOf("Card/Requirement/Text");
        Play("click Card/Close", "wait 1");
        return shown;
    }

    [Fact]
    public void WorkshopUpgradesSpendCoinsAreSavedAndTheLevelCardFollows()
    {
        Save(Keys.CurrentLevel, "30");
        DataBase.SetInt(Keys.LastTempLevel, 30);   // the map opens on summer
        Save(Keys.Coins, "3000");
        ToMap();
        Assert.Contains(Visual("انبار سطح "), Card31());   // level 31 needs warehouse level 2 ...
        Play("click Map/Workshop", "wait 2");
        Assert.Equal("Workshop", Player.LoadedScene);
        Assert.Equal(Visual("سه_چرخه").Replace('_', '\u009D'), TextOf("Workshop/Car/Next/Level"));
        Assert.Equal(new[] { "1", "150", "1", "100", "500" }, new[] { "Capacity/Level", "Capacity/Cost", "Speed/Level", "Speed/Cost", "Next/Cost" }.Select(p => TextOf("Workshop/Car/" + p)));
        Assert.Equal(new[] { "1", "100" }, new[] { TextOf("Workshop/Warehouse/Level"), TextOf("Workshop/Warehouse/Cost") });

        Play("click Workshop/Warehouse/Buy", "click Workshop/Back", "wait 2");
        Assert.Contains(Visual("پیکان"), Card31());   // ... then the third car ...
        Play("click Map/Workshop", "wait 2", "click Workshop/Car/Next/Buy", "click Workshop/Car/Next/Buy");
        Play("click Workshop/Helicopter/Next/Buy", "click Workshop/Plants/Buy");   // ... and the second helicopter
        Assert.Equal(Visual("پیکان"), TextOf("Workshop/Car/Next/Level"));
        Assert.Equal("2000", TextOf("Workshop/Car/Next/Cost"));   // the fourth car next
        Assert.Equal(new[] { "1", "450" }, new[] { TextOf("Workshop/Car/Capacity/Level"), TextOf("Workshop/Car/Capacity/Cost") });
        Assert.Equal(new[] { "2", "175" }, new[] { TextOf("Workshop/Plants/Level"), TextOf("Workshop/Plants/Cost") });
        Assert.Equal("280", TextOf("Workshop/Coins/Value"));   // 3000 - 100 - 500 - 1000 - 1000 - 120
        // What the next level reads: the warehouse, the truck from the active car, the planting time from the plants level.
        Assert.Equal(new[] { "2", "3", "1", "1", "2", "2", "280" }, new[] { Keys.ActiveRepositoryLevel, Keys.ActiveCar,
            Keys.Active_Car_Level_Capacity, Keys.Active_CaR_Level_Speed, Keys.ActiveHeli, Keys.ActivePlantsLevel, Keys.Coins }.Select(Saved));

        Play("click Workshop/Back", "wait 2");
        Assert.Equal("Map", Player.LoadedScene);
        Assert.Equal("", Card31());   // all met: Start shows
        NoErrors();
    }

    [Fact]
    public void TechnologyListsTheFactoriesInSortOrderWithInputsAndLevelImages()
    {
        ToMap();
        Play("click Map/Technology", "wait 2");
        Assert.Equal("Technology", Player.LoadedScene);
        Transform panel = Find(Tech.TrimEnd('/')).transform;
        Assert.Equal(23, panel.childCount);
        // The three level images are named after the factory id, so they give the order shown.
        Assert.Equal(TechnologyManager.Factorysort.Select(id => id + "_1"), Enumerable.Range(0, 23).Select(i => panel.GetChild(i).Find("Levels").GetChild(0).GetComponent<Image>().sprite.name));
        TechnologyManager.FactoryInfo first = XMLParsing.ReadXml_Factory().First(f => f.id == 2);
        Assert.Equal(Visual(first.Name).Replace('_', (char)157), TextOf(Tech + "Factory(Clone)#1/Title/Text"));
        Assert.Equal(new[] { "2_1", "2_2", "2_3" }, new[] { 0, 2, 4 }.Select(i => Find(Tech + "Factory(Clone)#1/Levels").transform.GetChild(i).GetComponent<Image>().sprite.name));
        // Factory 3 makes three juices, each from one fruit: three rows of input, arrow, product.
        Transform juices = Find(Tech + "Factory(Clone)#4/Products").transform;
        Assert.Equal(3, juices.childCount);
        ProductManager.Product[] products = XMLParsing.readXml_Products();
        foreach (Transform row in Enumerable.Range(0, 3).Select(juices.GetChild))
        {
            ProductManager.Product made = products.First(p => p.image == row.GetChild(2).GetComponent<Image>().sprite);
            Assert.Equal(products.First(p => p.Id == made.Requirement[0]).image, row.GetChild(0).GetComponent<Image>().sprite);
        }
        Play("key escape", "wait 2");
        Assert.Equal("Map", Player.LoadedScene);
        Play("click Map/Technology", "wait 2", "click Technology/Back", "wait 2");
        Assert.Equal("Map", Player.LoadedScene);
        NoErrors();
    }

    [Fact]
    public void ARegisteredPlayerBuysACharacterByTheFirstTapTheServerIsToldAndTheNextTapSelectsItForGood()
    {
        Save(Keys.Coins, "1000");
        ToMap();
        Play("click Map/Account", "wait 1", "type Account/Login/Username/InputField farmer1", "type Account/Login/Email/InputField farmer1@example.com",
            "type Account/Login/Password/InputField secret", "click Account/Login/Button");
        Until(() => Saved(Keys.Username) != "-1", "registered");
        Play("wait 2", "click Map/Characters", "wait 1");
        Assert.Equal("500", TextOf("CharacterStore/Farmer_2/Button/Text"));
        int before = Log.Count;
        Play("click CharacterStore/Farmer_2/Button");
        Assert.Equal(Visual("انتخاب"), TextOf("CharacterStore/Farmer_2/Button/Text"));
        Assert.Equal("500", TextOf("Map/Coins/Value"));
        Assert.Equal("500", Saved(Keys.Coins));
        // set_character_bought answers {"status":200} for a known account (Client prints the answer).
        Until(() => Log.Skip(before).Any(l => l.Contains("\"status\":200")), "the server told");
        Assert.Contains("CustomEvent Purchase Character=2", UnityAnalytics.Calls);
        Assert.False(Shown("CharacterStore/Farmer_2/Selected"));
        Play("click CharacterStore/Farmer_2/Button");
        Assert.Equal("500", TextOf("Map/Coins/Value"));
        Assert.True(Shown("CharacterStore/Farmer_2/Selected") && Shown("CharacterStore/Farmer_1/Main"));
        // SetCorrectFarmer's input when a level starts; the level's farmers themselves are checked with the level scene.
        Assert.Equal(2, CharecterStore.SelectedCharecter);

        Play("click CharacterStore/Close", "click Map/Workshop", "wait 2", "click Workshop/Back", "wait 2", "click Map/Characters", "wait 1");
        Assert.True(Shown("CharacterStore/Farmer_2/Selected") && Shown("CharacterStore/Farmer_1/Main"));
        Assert.Equal(Visual("انتخاب"), TextOf("CharacterStore/Farmer_2/Button/Text"));
        Assert.Equal("1000", TextOf("CharacterStore/Farmer_3/Button/Text"));
        NoErrors();
    }

    [Fact]
    public void CreditsReturnToTheMainMenuByBackAndByEscape()
    {
        StartGame();
        Play("click Menu/Credits", "wait 2");
        Assert.Equal("Credits", Player.LoadedScene);
        Play("click Credits/Back", "wait 2");
        Assert.Equal("MainMenu", Player.LoadedScene);
        Play("click Menu/Credits", "wait 2", "key escape", "wait 2");
        Assert.Equal("MainMenu", Player.LoadedScene);
        NoErrors();
    }

    /// <summary>Enters the map again and returns the prompt shown after its second, "" for none.</summary>
    string Reenter(bool waitForOffer)
    {
        Player.LoadLevel("Map");
        Player.Run(1.2f);
        // The offer waits for the server's answer; the other prompts show at once.
        for (var clock = Stopwatch.StartNew(); waitForOffer && !Shown("SpecialOffer") && clock.ElapsedMilliseconds < 150; Thread.Sleep(2))
            Player.Frame();
        return new[] { "SpecialOffer", "RateUs", "SharePrompt" }.FirstOrDefault(Shown) ?? "";
    }

    [Fact]
    public void MapPromptsShowOnEntryOnlyUnderMapManagersConditions()
    {
        DataBase.SetInt(Keys.MapTutorial_1, 1);
        DataBase.SetInt(Keys.MapTutorial_2, 1);
        DataBase.SetInt(Keys.LastTempLevel, 1);   // the last level played is not a multiple of 3: no prompt
        Save(Keys.CurrentLevel, "1");
        ToMap();
        for (int i = 0; i < 40; i++) Assert.Equal("", Reenter(false));

        // After a level that is a multiple of 3, one entry in 14 shows each prompt.
        DataBase.SetInt(Keys.LastTempLevel, 3);
        var seen = new HashSet<string>();
        for (int i = 0; i < 400 && seen.Count < 4; i++)
        {
            string shown = Reenter(true);
            seen.Add(shown);
            if (shown == "SpecialOffer")
            {
                // The server's offer: 20000 coins, 10000 for 5000 (50% off); buying goes to the billing, which does not charge here.
                Assert.Equal(new[] { "20000", "10000", "5000", "50" }, new[] { "Coins", "RealCost", "FinalValue", "Discount" }.Select(t => TextOf("SpecialOffer/" + t)));
                Play("click SpecialOffer/Buy", "click SpecialOffer/Close");
                Assert.Equal("200", Saved(Keys.Coins));
                Assert.Equal("0", Saved(Keys.BuySpecialOffer));
            }
            if (shown == "RateUs")
            {
                Play("click RateUs/Rate", "click RateUs/Never");
                Assert.Contains(Log, l => l.Contains("bazaar://details?id=com.example.farmfactory"));
                Assert.Equal("2", Saved(Keys.GiveRate));
            }
            if (shown == "SharePrompt")
            {
                Play("click SharePrompt/Share");
                Assert.Equal("1", Saved(Keys.Share));
            }
        }
        Assert.Equal(4, seen.Count);   // the three prompts and entries without one

        // "Never" is kept (it asks again only at a highest level that is a multiple of 10) and a share is kept.
        for (int i = 0; i < 40; i++) Assert.DoesNotContain(Reenter(false), new[] { "RateUs", "SharePrompt" });
        NoErrors();
    }

    [Fact]
    public void AnUpgradeCostingMoreThanTheCoinsIsNotBought()
    {
        Save(Keys.Coins, "50");
        ToMap();
        Play("click Map/Workshop", "wait 2", "click Workshop/Builders/Buy");
        Assert.Equal(new[] { "1", "75", "50" }, new[] { "Builders/Level", "Builders/Cost", "Coins/Value" }.Select(p => TextOf("Workshop/" + p)));
        Assert.Equal(new[] { "1", "50" }, new[] { Saved(Keys.ActiveBuilderLevel), Saved(Keys.Coins) });
        NoErrors();
    }

    [Fact]
    public void TheTopLevelCannotBeBought()
    {
        Save(Keys.ActiveRepositoryLevel, "11");
        Save(Keys.ActiveCar, "6");
        ToMap();
        Play("click Map/Workshop", "wait 2", "click Workshop/Warehouse/Buy", "click Workshop/Car/Next/Buy");
        string max = Visual("حداکثر");
        Assert.Equal(new[] { "11", max, max, "200" }, new[] { "Warehouse/Level", "Warehouse/Cost", "Car/Next/Cost", "Coins/Value" }.Select(p => TextOf("Workshop/" + p)));
        Assert.Equal(new[] { "11", "6", "200" }, new[] { Keys.ActiveRepositoryLevel, Keys.ActiveCar, Keys.Coins }.Select(Saved));
        NoErrors();
    }

    [Fact]
    public void ALockedFactoryLevelIsShownGrey()
    {
        Save(Keys.CurrentLevel, "2");   // factories whose sort start is at most 3 are open
        ToMap();
        Play("click Map/Technology", "wait 2");
        // Card 1 is factory 2 (levels 1 and 2 flagged open), card 2 factory 1 (starts at 3), card 3 factory 17 (starts at 5).
        Assert.Equal(new[] { false, false, true }, new[] { 0, 2, 4 }.Select(i => Grey("Factory(Clone)#1", i)));
        Assert.Equal(new[] { false, true, true }, new[] { 0, 2, 4 }.Select(i => Grey("Factory(Clone)#2", i)));
        Assert.True(Grey("Factory(Clone)#3", 0));
        NoErrors();
    }

    /// <summary>Grey material and the lock drawn over the level image.</summary>
    bool Grey(string card, int child)
    {
        Image level = Find(Tech + card + "/Levels").transform.GetChild(child).GetComponent<Image>();
        bool locked = level.transform.GetChild(0).GetComponent<Image>().enabled;
        Assert.Equal(locked, level.material != null && level.material.name == "grey");
        return locked;
    }
}
