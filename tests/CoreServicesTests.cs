/*
 * Checks the game's own services against their saved state: the secure DataBase strings and the
 * defaults a first start writes, MoneyManager's spending rules and events, MyTime's delayed calls
 * under game and real time, ProductManager's catalogue, UpgradeManager's levels read from the
 * save, and the level and product data files. Most tests run StartGame so DataBaseInitialize fills
 * the save, then read or change values through DataBase with the one Secret. Restart then shows
 * that what was written survives a new engine on the same folder. Handlers added to MoneyManager's
 * static events are removed in finally blocks, so they can't reach other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

/// <summary>The game's own services: the save (DataBase and its first-run setup), money, MyTime and the data files.</summary>
public class CoreServicesTests : GameTest
{
    /// <summary>
    /// Every secure read and write in these tests passes this same secret, so a value written by
    /// one step reads back in another.
    /// </summary>
    static readonly string Secret = MainMenu.FinalAppleId;

    static string Read(DataBase.Keys key) { return DataBase.GetSecureString(key, Secret); }

    /// <summary>What the main menu does: DataBaseInitialize's Start on the first frame.</summary>
    void StartGame()
    {
        RegisterManager.username = "-1";
        Add<DataBaseInitialize>("DataBase");
        // One frame is enough for DataBaseInitialize's Start to run and write the save.
        Player.Frame();
        NoErrors();
    }

    /// <summary>A new engine on the same save folder, with PlayerPrefs read again from disk.</summary>
    void Restart()
    {
        Player.Reset();
        // The detour through another folder makes the next PlayerPrefs access load from elsewhere,
        // so after the path is set back, values must come from SaveDir's files again and not from
        // what the old engine held.
        Player.PersistentDataPath = SaveDir + "-elsewhere";
        PlayerPrefs.HasKey("any");
        Player.PersistentDataPath = SaveDir;
    }

    [Fact]
    public void FirstRunWritesTheSaveDefaultsAndALaterStartKeepsWhatWasSaved()
    {
        StartGame();
        // 120 levels, each followed by a comma, so Split gives 120 values plus one trailing empty
        // string.
        Assert.Equal(Enumerable.Repeat("0", 120).Append(""), Read(DataBase.Keys.LevelsStatus).Split(','));
        // 3599 is an unplayed level's time, the same "no time" the server's score counts down
        // from.
        Assert.Equal(Enumerable.Repeat("3599", 120).Append(""), Read(DataBase.Keys.LevelTimeStatue).Split(','));
        string[] flags = DataBase.GetSecureString("FactoryLevel", Secret).Split(',');
        // Three flags per factory plus the empty item after the trailing comma: for example, 10
        // factories give 31 items.
        Assert.Equal(XMLParsing.ReadXml_Factory().Length * 3 + 1, flags.Length);
        Assert.Equal(new[] { "T", "F", "F", "T", "T", "F", "T", "F", "F" }, flags.Take(9));
        Assert.Equal("0", Read(DataBase.Keys.CurrentLevel));
        Assert.Equal("-1", Read(DataBase.Keys.Username));
        // These starting amounts (200 coins, 10 diamonds) are what the spending test below counts
        // down from.
        Assert.Equal("200", Read(DataBase.Keys.Coins));
        Assert.Equal("10", Read(DataBase.Keys.Diamonds));

        // The values are changed and saved, so the second start must keep them and not write the
        // defaults again.
        DataBase.SetSecureString(DataBase.Keys.CurrentLevel, "5", Secret);
        DataBase.SetSecureString(DataBase.Keys.LevelsStatus, "4,0,", Secret);
        DataBase.SaveDataBase();
        Restart();
        StartGame();
        Assert.Equal("5", Read(DataBase.Keys.CurrentLevel));
        Assert.Equal("4,0,", Read(DataBase.Keys.LevelsStatus));
    }

    [Fact]
    public void SecureStringsComeBackOnlyWithTheirSecretAndAreNotStoredAsPlainText()
    {
        DataBase.SetSecureString(DataBase.Keys.Email, "farmer@example.com", Secret);
        Assert.Equal("farmer@example.com", Read(DataBase.Keys.Email));
        // PlayerPrefs under the key's name holds only the encrypted form, so the plain address
        // must not show in it.
        Assert.DoesNotContain("farmer", PlayerPrefs.GetString("Email"));

        // A wrong secret throws (bad padding) or gives other bytes; either way never the value.
        string other = null;
        try { other = DataBase.GetSecureString(DataBase.Keys.Email, "another secret"); }
        catch (CryptographicException) { }
        Assert.NotEqual("farmer@example.com", other);

        // A key that was never written reads as the empty string and does not throw.
        Assert.Equal("", Read(DataBase.Keys.XMLHash));
    }

    [Fact]
    public void CashIsSpentOnlyWhenThereIsEnough()
    {
        var spent = new List<int>();
        Action<int> onSpent = spent.Add;
        MoneyManager.MoneyDecreased += onSpent;
        try
        {
            MoneyManager money = Add<MoneyManager>("Money");
            // Cash starts at 0 here, so even 1 can't be spent.
            Assert.False(money.Decrease(1));
            money.Increase(50);
            // A failed Decrease changes nothing and raises no event, which is why spent ends up
            // holding only 20 and 30.
            Assert.False(money.Decrease(51));
            Assert.Equal(50, money.GetCourrentMoney());
            Assert.True(money.Decrease(20));
            // Spending exactly the whole balance is allowed and leaves 0.
            Assert.True(money.Decrease(30));
            Assert.Equal(0, money.GetCourrentMoney());
            Assert.Equal(new[] { 20, 30 }, spent);
        }
        finally { MoneyManager.MoneyDecreased -= onSpent; }
    }

    [Fact]
    public void CoinsAndDiamondsAreSpentOnlyWhenThereAreEnoughAndStaySaved()
    {
        var coins = new List<int>();
        var diamonds = new List<int>();
        Action<int> onCoins = coins.Add, onDiamonds = diamonds.Add;
        MoneyManager.CoinDecreased += onCoins;
        MoneyManager.DiamondDecreased += onDiamonds;
        try
        {
            MoneyManager money = Add<MoneyManager>("Money");
            // Trace from 200 coins and 10 diamonds: coins 200−150=50; diamonds 10−3=7, 8 refused,
            // 7−2=5, 6 refused, 5−5=0, then +1 gives 1. TrySpend takes diamonds and reports on the
            // diamond event.
            Assert.False(money.DecreaseCoins(201));
            Assert.True(money.DecreaseCoins(150));
            Assert.False(money.DecreaseDiamond(11));
            Assert.True(money.DecreaseDiamond(3));
            Assert.False(money.DecreaseDiamonds(8));
            Assert.True(money.DecreaseDiamonds(2));
            Assert.False(money.TrySpend(6));
            Assert.True(money.TrySpend(5));
            Assert.Equal(new[] { 150 }, coins);
            Assert.Equal(new[] { 3, 2, 5 }, diamonds);
            money.IncreaseDiamonds(1);

            // No explicit save is called, so the 50 coins and 1 diamond read after Restart prove
            // each change reaches disk by itself.
            Restart();
            MoneyManager again = Add<MoneyManager>("Money");
            Assert.Equal(50, again.GetCurrentCoins());
            Assert.Equal(1, again.GetCurrentDiamonds());
        }
        finally
        {
            MoneyManager.CoinDecreased -= onCoins;
            MoneyManager.DiamondDecreased -= onDiamonds;
        }
    }

    [Fact]
    public void MyTimeCallsWaitForGameTimeOrRealTime()
    {
        var fired = new List<string>();
        MyTime.IInvoke(() => fired.Add("game 1s"), 1f);
        // 0.9 s is short of the 1 s delay, and another 0.2 s passes it.
        Player.Run(0.9f);
        Assert.Empty(fired);
        Player.Run(0.2f);
        Assert.Equal(new[] { "game 1s" }, fired);

        // With timeScale 0, game-time delays stall while the real-time call still fires within the
        // 2 s run.
        Time.timeScale = 0;
        MyTime.IInvoke(() => fired.Add("game paused"), 0.5f);
        MyTime.IInvoke_Not_Global(() => fired.Add("real paused"), 0.5f);
        Player.Run(2f);
        Assert.Equal(new[] { "game 1s", "real paused" }, fired);
        // While paused, MyTime.DeltaTime still holds the frame's real duration, to three decimals.
        Assert.Equal(Player.FrameDelta, MyTime.DeltaTime, 3);
        Time.timeScale = 1;
        // Game time resumes, and the paused call needs its 0.5 s; 0.6 s covers it.
        Player.Run(0.6f);
        Assert.Equal(new[] { "game 1s", "real paused", "game paused" }, fired);
        NoErrors();
    }

    [Fact]
    public void CatalogueHoldsTheListedProductsAndTheirInputsOneLevelDeep()
    {
        ProductManager catalogue = Add<ProductManager>("Products");
        catalogue.InitializeArray(new[] { 16 });                   // bread needs flour, flour needs wheat
        Assert.Equal(new[] { 16, 15 }, catalogue.GetProducts().Select(p => p.Id));
        Assert.Equal(new[] { 15 }, catalogue.GetProductRequirement(16));
        Assert.NotNull(catalogue.GetProductImage(15));

        // Listing flour as well brings in wheat (1), which the first call left out: inputs are
        // added one level down from each listed id only.
        catalogue.InitializeArray(new[] { 16, 15 });
        Assert.Equal(new[] { 16, 15, 1 }, catalogue.GetProducts().Select(p => p.Id));
        Assert.True(catalogue.GetProductSellValue(1) > 0);
    }

    [Fact]
    public void UpgradesFollowTheSavedVehicleAndRepositoryLevels()
    {
        StartGame();
        UpgradeManager.CarDetail tricycle = UpgradeManager.Car_GetCar(1);
        // Defaults after a first start: tricycle capacity 3 and speed 33 at its levels, car 2 not
        // owned (level 0), warehouse capacity 8.
        Assert.Equal(3, tricycle.Capacity[tricycle.level]);
        Assert.Equal(33, tricycle.Speeds[tricycle.SpeedLevel]);
        Assert.Equal(0, UpgradeManager.Car_GetCar(2).level);
        Assert.Equal(8, UpgradeManager.RepositoryGetCapacity(UpgradeManager.RepositoryCurrentLevel));

        // Car 3 active at capacity level 2 makes cars 1 and 2 read as fully upgraded (4), car 3 as
        // 2 and later cars as 0; warehouse level 5 gives capacity 12.
        DataBase.SetSecureString(DataBase.Keys.ActiveCar, "3", Secret);
        DataBase.SetSecureString(DataBase.Keys.Active_Car_Level_Capacity, "2", Secret);
        DataBase.SetSecureString(DataBase.Keys.ActiveRepositoryLevel, "5", Secret);
        StartGame();
        Assert.Equal(new[] { 4, 4, 2, 0, 0, 0 }, UpgradeManager.Car_GetCars().Select(c => c.level));
        Assert.Equal(10, UpgradeManager.Car_GetCar(3).Capacity[UpgradeManager.Car_GetCar(3).level]);
        Assert.Equal(12, UpgradeManager.RepositoryGetCapacity(UpgradeManager.RepositoryCurrentLevel));
    }

    [Fact]
    public void LevelFileGivesMedalTimesInOrderPrizesAndSeason()
    {
        Levels.LevelsInformation info = XMLParsing.ReadXml_Levels(120);
        // The gold time is the shortest and bronze the longest.
        Assert.True(info.GoldenTime > 0 && info.GoldenTime < info.SilverTime && info.SilverTime < info.BronzeTime);
        Assert.True(info.PrizeList.Length >= 4);
        // Level 120, the last one, belongs to winter.
        Assert.Equal(Levels.Season.winter, info.Season);
    }

    /// <summary>Issue 16: there is no import, so what a goal needs comes from seeds, factories or the starting stock (which fits the first warehouse).</summary>
    [Fact]
    public void EveryLevelsGoalsCanBeMadeFromItsSeedsFactoriesAndStartingStock()
    {
        StartGame();
        ProductManager.Product[] products = XMLParsing.readXml_Products();
        foreach (int level in XMLParsing.ReadXml_Level_JustRepoReq().Keys)
        {
            Levels.LevelsInformation info = XMLParsing.ReadXml_Levels(level);
            SortedList<int, int> stock = new SortedList<int, int>(info.IniProducts);
            Func<int, int, bool> get = null;
            // Seeds are unlimited; otherwise the level's shared stock is used first, and what is
            // still missing must come from a factory on that level making the product from each
            // input in the missing count. For example, 5 bread with 2 in stock needs 3 of each
            // input. && binds tighter than ||, so the factory branch is tried only when the stock
            // falls short.
            get = (id, count) => {
                if (info.IniSeeds.Contains(id))
                    return true;
                int taken = stock.ContainsKey(id) ? Math.Min(stock[id], count) : 0;
                if (taken > 0)
                    stock[id] -= taken;
                return taken == count || info.Factories.Any(f => f.Products.Contains(id))
                    && products.First(p => p.Id == id).Requirement.All(r => get(r, count - taken));
            };
            Assert.True(info.GameGoals.All(g => get(g.Id, g.Count)), "level " + level);
            // The starting stock must fit a level-1 warehouse.
            Assert.True(info.IniProducts.Values.Sum() <= UpgradeManager.RepositoryGetCapacity(1), "level " + level);
        }
    }
}
