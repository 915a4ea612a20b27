using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 7: a level played from its card on the map to the results, and the rules the level rests on.</summary>
public class LevelTests : SceneTest
{
    const string Spring = "Map/Seasons/Spring/LevelScroll/Panel/Levels_1/Level(Clone)#";
    const string Results = "HUD/ENDGoalPreview/";

    /// <summary>A player past the tutorials.</summary>
    public LevelTests()
    {
        PastTheTutorials();
    }

    static string Sprite(string path) { return Find(path).GetComponent<Image>().sprite.name; }

    /// <summary>From the main menu through the map and level k's card into the level.</summary>
    void StartLevel(int k)
    {
        StartGame();
        Play("click Menu/Start", "wait 3", "click Map/Seasons/Spring/Button", "wait 1", "click " + Spring + k, "wait 1", "click Card/Start", "wait 3");
        Assert.Equal("1", Player.LoadedScene);
    }

    /// <summary>Taps on farm 1's plots (with the selected seed: planting; on a ripe plot: harvesting).</summary>
    void Tap(params int[] plots) { Play(plots.Select(p => "click Level/Farm1/Plots/Plot_" + p).ToArray()); }

    static bool Waiting(int plot) { return Find("Level/Farm1/Plots/Plot_" + plot + "/ToDo").GetComponent<SpriteRenderer>().enabled; }

    /// <summary>Level 1's six wheat: farm 1 bought, four plots planted and harvested, two more, their harvest after a delay.</summary>
    void GrowSixWheat(float delay)
    {
        Play("click Level/Farm1/Sign", "click Level/Seeds/Wheat");
        Tap(1, 2, 3, 4);
        Play("wait 21");
        Tap(1, 2, 3, 4);
        Play("wait 9");
        Tap(1, 2);
        Play("wait " + (21 + delay));
        Tap(1, 2);
        Play("wait 12");
    }

    [Fact]
    public void LevelOneIsPlayedFromItsCardToTheResultsWhichAreSavedAndShownOnTheMap()
    {
        UnityAnalytics.Calls.Clear();
        StartGame();
        PlayFile("level1.txt");
        NoErrors();
        string screen = Screen.ToString();
        // The goal panel counted the harvests; the truck took two wheat (20 cash) on its way.
        Assert.Contains("Current \"4\"", screen);
        Assert.Contains("  Value\n    Text \"20\"", screen.Replace("\r", ""));
        // The results: gold (the page's own medal), its 80 coins, the coin total, the time within the gold band.
        Assert.Contains("MEdal [medal_gold]", screen);
        // Once: the truck's pay after the goal does not finish the level again.
        Assert.Single(Log, l => l == "InGoldenTime");
        Assert.Contains("CValue \"80\"", screen);
        Assert.Contains("CValue \"280\"", screen);
        int time = int.Parse(Saved(DataBase.Keys.LevelTimeStatue).Split(',')[0]);
        Assert.InRange(time, 40, 89);
        Assert.Contains(string.Format("S \"{0}\"\n    S10 \"{1}\"\n    M \"{2}\"", time % 10, time % 60 / 10, time / 60), screen.Replace("\r", ""));
        // Saved: the coins and the gold's 2 diamonds, the medal, the level reached.
        Assert.Equal(new[] { "280", "12", "4", "1" }, new[] { Saved(DataBase.Keys.Coins), Saved(DataBase.Keys.Diamonds),
            Saved(DataBase.Keys.LevelsStatus).Split(',')[0], Saved(DataBase.Keys.CurrentLevel) });
        // Analytics: started on the menu, then told of the level reached and of the currency saved.
        Assert.Equal("StartSDK YOUR_UNITY_ANALYTICS_PROJECT_ID", UnityAnalytics.Calls[0]);
        Assert.Contains("CustomEvent LastLevel LastLevel=Level1", UnityAnalytics.Calls);
        Assert.Equal("CustomEvent Currency Coin=280 Diamond=12", UnityAnalytics.Calls.Last(c => c.StartsWith("CustomEvent Currency")));
        // OK went back to the map: level 1 with its gold medal, level 2 open.
        Assert.Equal("Map", Player.LoadedScene);
        Assert.Equal("medal_gold", Sprite(Spring + "1/Ok/Medal"));
        Assert.Equal("2", TextOf(Spring + "2/Lock/Image/Dis"));
    }

    [Fact]
    public void OrdersWaitForAFreeFarmerOfTheBoughtFarm()
    {
        StartLevel(1);
        Assert.False(Shown("Level/Farm1/Plots"));
        Play("click Level/Farm1/Sign");
        Assert.True(Shown("Level/Farm1/Plots") && !Shown("Level/Farm1/Sign"));
        Assert.Equal("100", TextOf("HUD/Money/Cash/Value"));

        // Two farmers: the first two plantings start, the other two wait with their to-do sign.
        Play("click Level/Seeds/Wheat");
        Tap(1, 2, 3, 4);
        Assert.Equal("80", TextOf("HUD/Money/Cash/Value"));
        Assert.Equal(new[] { false, false, true, true }, new[] { 1, 2, 3, 4 }.Select(Waiting));
        Play("wait 5");
        Assert.DoesNotContain(true, new[] { 1, 2, 3, 4 }.Select(Waiting));

        // A growing plot ignores taps; ripe ones are harvested two at a time, the rest in turn.
        Tap(1);
        Assert.False(Waiting(1));
        Play("wait 16");
        Tap(1, 2, 3, 4);
        Assert.Equal(new[] { false, false, true, true }, new[] { 1, 2, 3, 4 }.Select(Waiting));
        Play("wait 4");
        Assert.Equal("2/8", TextOf("HUD/Top/Capacity"));
        Play("wait 5");
        Assert.Equal("4/8", TextOf("HUD/Top/Capacity"));
        Assert.Equal("4", TextOf("HUD/PopUps/GoalPreview/Products/Item(Clone)/Current"));
        NoErrors();
    }

    [Fact]
    public void AFactoryShowsTheMissingInputsAndWhenBusyTakesNoOrder()
    {
        Finished((4, 60), (4, 100));
        StartLevel(3);
        // The mill lacks its wheat: the alarm shows it for two seconds, nothing is taken (the level's two cacao stay).
        Play("click Level/Factory1", "click Level/Factory1/Products/Slot1");
        Assert.Equal("گندم", Sprite("HUD/Alarm/Missing(Clone)/Icon"));
        Play("wait 2.5");
        Assert.False(Shown("HUD/Alarm/Missing(Clone)"));
        Assert.Equal("2/8", TextOf("HUD/Top/Capacity"));

        Play("click Level/Farm1/Sign", "click Level/Seeds/Wheat");
        Tap(1, 2);
        Play("wait 21");
        Tap(1, 2);
        Play("wait 9");
        Assert.Equal("4/8", TextOf("HUD/Top/Capacity"));
        // The mill takes one wheat; a second order while it works takes nothing; the flour comes after 20 s.
        Play("click Level/Factory1", "click Level/Factory1/Products/Slot1");
        Assert.Equal("3/8", TextOf("HUD/Top/Capacity"));
        Play("click Level/Factory1", "click Level/Factory1/Products/Slot1", "wait 19");
        Assert.Equal("3/8", TextOf("HUD/Top/Capacity"));
        Play("wait 2");
        Assert.Equal("4/8", TextOf("HUD/Top/Capacity"));
        Assert.Equal("1", TextOf("HUD/PopUps/GoalPreview/Products/Item(Clone)#2/Current"));
        NoErrors();
    }

    [Fact]
    public void TheTruckTakesWhatItsCapacityAndSlotsAllowGivesBackAndIsPaidOnItsReturn()
    {
        // The first car at capacity level 2: 3 products in 2 slots of 2.
        Finished((4, 60), (4, 100), (4, 100));
        Save(DataBase.Keys.Active_Car_Level_Capacity, "2");
        StartLevel(4);
        Play("click Level/Farm1/Sign", "click Level/Seeds/Wheat");
        Tap(1, 2);
        Play("click Level/Seeds/Corn");
        Tap(3, 4);
        Play("wait 21");
        Tap(1, 2, 3, 4);
        Play("wait 9", "click Level/Warehouse", "wait 1");
        const string Items = "HUD/Repository/Items/", Truck = "HUD/Repository/Truck/";
        Assert.Equal(new[] { "2", "2", "1" }, new[] { "1", "2", "15" }.Select(id => TextOf(Items + id + "/Count")));

        Play("click " + Items + "1/All", "click " + Items + "2");
        Assert.Equal(new[] { "2", "1", "2/2" }, new[] { TextOf(Truck + "Slot1/Count"), TextOf(Truck + "Slot2/Count"), TextOf("HUD/Repository/Slots") });
        Play("click " + Truck + "Slot1");
        Assert.Equal(new[] { "1", "1" }, new[] { TextOf(Truck + "Slot1/Count"), TextOf(Items + "1/Count") });
        // Flour needs a slot of its own: none is free, though the truck has room.
        Play("click " + Items + "15");
        Assert.Equal("1", TextOf(Items + "15/Count"));
        // Wheat joins its slot; then the truck is full, though the corn slot has room.
        Play("click " + Items + "1", "click " + Items + "2");
        Assert.False(Shown(Items + "1"));
        Assert.Equal(new[] { "2", "1", "1", "35" }, new[] { TextOf(Truck + "Slot1/Count"), TextOf(Truck + "Slot2/Count"),
            TextOf(Items + "2/Count"), TextOf("HUD/Repository/Value") });

        Assert.Equal("154", TextOf("HUD/Money/Cash/Value"));
        Play("click HUD/Repository/Sell", "wait 30");
        Assert.Equal("35", TextOf("HUD/Bottom/Truck/Value/Text"));
        Assert.Equal("154", TextOf("HUD/Money/Cash/Value"));
        Play("wait 6");
        Assert.Equal("189", TextOf("HUD/Money/Cash/Value"));
        Assert.Equal("2/8", TextOf("HUD/Top/Capacity"));
        NoErrors();
    }

    [Fact]
    public void TheGoalReachedAfterTheGoldTimeStopsTheClockInTheSilverBand()
    {
        StartLevel(1);
        GrowSixWheat(45);
        NoErrors();
        Assert.Equal("medal_silver", Sprite(Results + "Prize/MEdal"));
        Assert.Equal(new[] { "60", "260" }, new[] { TextOf(Results + "Prize/Coin/Image/CValue"), TextOf(Results + "Prize/Coin2/Image/CValue") });
        int time = int.Parse(Saved(DataBase.Keys.LevelTimeStatue).Split(',')[0]);
        Assert.InRange(time, 91, 134);
        Assert.Equal(new[] { "260", "11", "3" }, new[] { Saved(DataBase.Keys.Coins), Saved(DataBase.Keys.Diamonds),
            Saved(DataBase.Keys.LevelsStatus).Split(',')[0] });
        // Restart plays the level again from its start.
        Play("click " + Results + "Restart", "wait 3");
        Assert.Equal(new[] { "1", "120", "0" }, new[] { Player.LoadedScene, TextOf("HUD/Money/Cash/Value"),
            TextOf("HUD/PopUps/GoalPreview/Products/Item(Clone)/Current") });
    }

    [Fact]
    public void AReplayEarnsOnlyThePrizeNotEarnedBeforeAndTheNewBestTimeBonus()
    {
        // Silver before (60 coins, 1 diamond) in 100 s; gold now: 80 - 60 coins, 2 - 1 diamonds, and 20 for the best time.
        Finished((3, 100));
        StartLevel(1);
        GrowSixWheat(0);
        NoErrors();
        Assert.Equal("medal_gold", Sprite(Results + "Prize/MEdal"));
        Assert.Equal("40", TextOf(Results + "Prize/Coin/Image/CValue"));
        Assert.True(Shown(Results + "NewBest"));
        Assert.Equal(new[] { "240", "11", "4", "1" }, new[] { Saved(DataBase.Keys.Coins), Saved(DataBase.Keys.Diamonds),
            Saved(DataBase.Keys.LevelsStatus).Split(',')[0], Saved(DataBase.Keys.CurrentLevel) });
        Assert.InRange(int.Parse(Saved(DataBase.Keys.LevelTimeStatue).Split(',')[0]), 40, 89);
    }

    [Fact]
    public void ARegisteredPlayersResultsTellTheServerShowTheRankAndTheLeaderboardClosesBackToThem()
    {
        StartServer();
        StartGame();
        Play("click Menu/Start", "wait 3", "click Map/Account", "wait 1", "type Account/Login/Username/InputField farmer01",
            "type Account/Login/Email/InputField farmer01@example.com", "type Account/Login/Password/InputField secret01", "click Account/Login/Button");
        Until(() => Saved(DataBase.Keys.Username) != "-1", "registered");
        Play("wait 2", "click Map/Seasons/Spring/Button", "wait 1", "click " + Spring + "1", "wait 1", "click Card/Start", "wait 3");
        GrowSixWheat(0);
        Until(() => Shown(Results + "Ranking") && TextOf(Results + "Ranking/Rank") == "1", "the rank");
        Play("click " + Results + "Ranking");
        Assert.False(Shown(Results + "Cup"));
        Until(() => TextOf("Leaderboard/Level/Row_1/Name") != "", "the level's board");
        Assert.Equal("farmer01", TextOf("Leaderboard/Level/Row_1/Name"));
        Play("click Leaderboard/Close");
        Assert.False(Shown("Leaderboard"));
        Assert.True(Shown(Results + "Cup"));
        NoErrors();
    }
}
