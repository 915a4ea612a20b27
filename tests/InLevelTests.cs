using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 11: in the level, the factory card and its builders, the power-ups, pause and back, the weather and the effects.</summary>
public class InLevelTests : SceneTest
{
    const string Card = "HUD/FactoryInfo/", Power = "HUD/Bottom/PowerUps/", Dialog = "HUD/PowerUp/";
    static readonly string[] Seasons = { "Spring", "Summer", "Fall", "Winter" };

    /// <summary>A player past the tutorials (as LevelTests).</summary>
    public InLevelTests()
    {
        PastTheTutorials();
    }

    static string Cash { get { return TextOf("HUD/Money/Cash/Value"); } }
    static string Diamonds { get { return TextOf("HUD/Money/Diamonds/Value"); } }
    static bool Tappable(string path) { return Find(path).GetComponent<Button>().interactable; }
    static float Alpha(string path) { return Find(path).GetComponent<CanvasGroup>().alpha; }
    static int Clock { get { var c = Find("HUD/Top/Clock").GetComponent<GameTimeManager>(); return c.GetCurrentMin() * 60 + c.GetCurrentSec(); } }
    static string Music { get { return Find("AudioManager").GetComponent<AudioSource>().clip?.name; } }

    /// <summary>A save with the first n levels finished with gold.</summary>
    static void Finished(int n)
    {
        Finished(Enumerable.Repeat((4, 60), n).ToArray());
    }

    /// <summary>
    /// From the main menu through the season's first panel and level k's card into the level; the factory ids given have
    /// all three levels unlocked (the technology screen's "T" flags, three a factory, written at the first start).
    /// </summary>
    void StartLevel(int k, int season = 0, params int[] unlocked)
    {
        StartGame();
        string[] flags = DataBase.GetSecureString("FactoryLevel", MainMenu.FinalAppleId).Split(',');
        foreach (int id in unlocked) for (int l = 0; l < 3; l++) flags[(id - 1) * 3 + l] = "T";
        DataBase.SetSecureString("FactoryLevel", string.Join(",", flags), MainMenu.FinalAppleId);
        string name = Seasons[season];
        Play("click Menu/Start", "wait 3", "click Map/SeasonDots/Dots/Dot_" + (season + 1), "wait 1", "click Map/Seasons/" + name + "/Button", "wait 1",
            "click Map/Seasons/" + name + "/LevelScroll/Panel/Levels_1/Level(Clone)#" + k, "wait 1", "click Card/Start", "wait 3");
        Assert.Equal("1", Player.LoadedScene);
    }

    /// <summary>Runs frames until the condition holds, at most that many seconds.</summary>
    void Until(Func<bool> condition, float seconds, string what)
    {
        for (float t = 0; !condition(); t += Player.FrameDelta)
        {
            Assert.True(t < seconds, "not within " + seconds + " s: " + what);
            Player.Frame();
        }
    }

    /// <summary>Plants wheat on these plots of farm 1 (bought first), and harvests them when ripe.</summary>
    void Grow(bool buy, params int[] plots)
    {
        string[] taps = plots.Select(p => "click Level/Farm1/Plots/Plot_" + p).ToArray();
        if (buy) Play("click Level/Farm1/Sign");
        Play("click Level/Seeds/Wheat");
        Play(taps);
        Play("wait 21");
        Play(taps);
    }

    [Fact]
    public void TheFactoryCardPausesAndItsUpgradeSendsABuilderFromTheWarehouseWhoRaisesTheLevel()
    {
        Finished(2);
        StartLevel(3, 0, 2);
        // The chocolate factory is at the top level the technology screen allows: the half banner, no buttons.
        Play("click Level/Factory2/Info");
        Assert.True(Shown(Card + "half fully Upgraded") && !Shown(Card + "Fully Upgraded") && !Shown(Card + "Description"));
        Assert.Equal(0f, Alpha(Card + "MoneyButtton"));
        Play("click " + Card + "Close", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);

        // The mill: its name, level 1, flour from wheat, level 2 for 60 cash or a diamond; the game waits meanwhile.
        Play("click Level/Factory1/Info");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains(NBidi.NBidi.LogicalToVisual("آسیاب"), TextOf(Card + "Frame/Title/Text"));
        Assert.Equal(new[] { "1", "2", "60", "1" }, new[] { "Sath/Value/Text", "Description/Level/Text", "MoneyButtton/Cost", "DiamondButtton/Cost" }.Select(p => TextOf(Card + p)));
        Assert.Equal(new[] { "گندم", "آرد" }, new[] { "Input", "Output" }.Select(p => Find(Card + "Products/Recipe(Clone)/" + p).GetComponent<Image>().sprite.name));
        Play("click " + Card + "MoneyButtton", "wait 0.5");
        Assert.Equal(new[] { "140", "-60" }, new[] { Cash, TextOf("HUD/Money/Cash/MoneyUp(Clone)/Value") });
        Assert.True(!Shown("HUD/FactoryInfo") && Time.timeScale == 1f);
        // A builder leaves the warehouse (its door opens) at the builder level's speed (0.9 a second, 4 to the mill).
        Transform builder = Find("Objects/Builder(Clone)").transform;
        Assert.Equal("open", Find("Level/AnBar").GetComponent<SkeletonAnimation>().AnimationName);
        Assert.InRange(builder.position.x, 42.2f, 43f);
        Until(() => Shown("Objects/Poof(Clone)"), 4.5f, "the builder at the mill, with a poof");
        Assert.Equal(46f, builder.position.x, 1);
        Until(() => !Shown("Objects/Builder(Clone)"), 5f, "the builder home again");

        // Level 2, on to 3 for a diamond: the full banner.
        Play("click Level/Factory1/Info");
        Assert.Equal(new[] { "2", "90" }, new[] { TextOf(Card + "Sath/Value/Text"), TextOf(Card + "MoneyButtton/Cost") });
        Play("click " + Card + "DiamondButtton", "wait 0.5");
        Assert.Equal(new[] { "140", "9", "-1" }, new[] { Cash, Diamonds, TextOf("HUD/Money/Diamonds/DiamondUp(Clone)/Value") });
        Play("wait 5", "click Level/Factory1/Info");
        Assert.Equal("3", TextOf(Card + "Sath/Value/Text"));
        Assert.True(Shown(Card + "Fully Upgraded") && !Shown(Card + "half fully Upgraded") && !Tappable(Card + "DiamondButtton"));
        NoErrors();
    }

    [Fact]
    public void PowerUpsCostTwoDiamondsEachOnceAndTheirDialogPausesTheGame()
    {
        Save(DataBase.Keys.Diamonds, "5");
        StartLevel(1);
        Play("click " + Power + "Freeze/Button");
        Assert.True(Shown(Power + "Freeze/Button/Glow") && Time.timeScale == 0f);
        Assert.Equal(new[] { "2", NBidi.NBidi.LogicalToVisual("ماشین زمان") }, new[] { TextOf(Dialog + "Buy/Cost"), TextOf(Dialog + "Title") });
        Play("click " + Dialog + "Cancel");
        Assert.True(!Shown(Dialog) && !Shown(Power + "Freeze/Button/Glow") && Time.timeScale == 1f);

        // The endless warehouse: two diamonds, the capacity shows ∞ and its button goes, the board of one shows.
        Play("click " + Power + "Warehouse/Button", "click " + Dialog + "Buy");
        Assert.Equal(new[] { "3", "\u221E" }, new[] { Diamonds, TextOf("HUD/Top/Capacity") });
        Assert.True(Shown("HUD/Top/Infinity") && !Shown(Power + "Warehouse") && !Shown(Power + "Board") && Shown(Power + "BoardOne"));
        // The time freeze: its icon counts down and the clock stands still for 20 seconds; while it runs a tap on it
        // opens nothing; then it goes with the board and the clock runs again.
        int clock = Clock;
        Play("click " + Power + "Freeze/Button", "click " + Dialog + "Buy");
        Assert.Equal("1", Diamonds);
        Assert.True(Shown("HUD/Top/Clock/Frozen") && Shown("HUD/Frost") && Time.timeScale == 1f);
        Play("click " + Power + "Freeze/Button");
        Assert.False(Shown(Dialog));
        Play("wait 18");
        Assert.InRange(Clock, clock, clock + 1);
        Play("wait 5");
        Assert.InRange(Clock, clock + 2, clock + 5);
        Assert.True(!Shown("HUD/Top/Clock/Frozen") && !Shown(Power + "Freeze") && !Shown(Power + "BoardOne"));
        NoErrors();
    }

    [Fact]
    public void PauseStopsTheGameAndTheTrucksSoundRestartReplaysAndMapGoesBackUnlessATutorialTurnedBackOff()
    {
        StartLevel(1);
        Grow(true, 1, 2);
        Play("wait 9", "click Level/Warehouse", "wait 1", "click HUD/Repository/Items/1", "click HUD/Repository/Items/1", "click HUD/Repository/Sell");
        AudioSource truck = Find("Export").GetComponent<AudioSource>();
        Assert.True(truck.isPlaying);
        int clock = Clock;
        Play("click HUD/Top/Settings", "wait 5");
        Assert.True(Time.timeScale == 0f && !truck.isPlaying && Clock == clock);
        Play("click HUD/Setting/Resume", "wait 1");
        Assert.True(Time.timeScale == 1f && truck.isPlaying && !Shown("HUD/Setting"));
        Assert.InRange(Clock, clock + 1, clock + 2);

        // Restart plays the level again from its start.
        Play("click HUD/Top/Settings", "click HUD/Setting/Restart", "wait 3");
        Assert.Equal(new[] { "1", "120", "0/8" }, new[] { Player.LoadedScene, Cash, TextOf("HUD/Top/Capacity") });
        // While a tutorial has turned back off, neither the settings' map nor the back key leaves.
        Levels.BackBattonEnabled = false;
        Play("click HUD/Top/Settings", "click HUD/Setting/Map", "key escape", "wait 3");
        Assert.Equal("1", Player.LoadedScene);
        Levels.BackBattonEnabled = true;
        Play("click HUD/Setting/Map", "wait 3");
        Assert.Equal("Map", Player.LoadedScene);
        NoErrors();
    }

    [Fact]
    public void TheSpringWeathersEpisodesSwitchItsChildrenAndTheMusic()
    {
        StartLevel(1);
        Assert.Equal("0", Find("Background").GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Shown("Level/Fence"));
        const string Rain = "Weather/Weather_Spring(Clone)/RAIN/";
        Until(() => Shown(Rain + "Rain"), 100, "rain");
        Assert.Equal("rain", Music);
        Play("wait 2.1");
        Assert.True(Shown(Rain + "Splash") && Shown(Rain + "Rain/Box1") && Shown(Rain + "Rain/Box3"));
        Until(() => !Shown(Rain + "Rain"), 40, "the rain's end");
        Assert.Equal("spring", Music);
        NoErrors();
    }

    [Fact]
    public void TheResultsShowFireworksThenShineThenTheMedalsGlow()
    {
        StartLevel(1);
        Grow(true, 1, 2, 3, 4);
        Play("wait 9");
        Grow(false, 1, 2);
        Until(() => Shown("Win/FireWorks"), 12, "fireworks");
        Until(() => Shown("Win/Shine1") && Shown("Win/Shine2"), 3, "the shine on the coin and the diamond");
        Until(() => Shown("Win/Glow"), 3, "the medal's glow");
        Until(() => !Shown("Win/Glow"), 3, "the glow's end");
        NoErrors();
    }

    [Fact]
    public void WithNoFreeBuilderTheUpgradeShowsTheAlarmAndSpendsNothing()
    {
        Finished(2);
        StartLevel(3, 0, 1, 2);
        Play("click Level/Factory1/Info", "click " + Card + "MoneyButtton", "wait 0.5");
        Play("click Level/Factory2/Info", "click " + Card + "MoneyButtton", "wait 0.5");
        Assert.True(Shown("HUD/NoBuilder") && !Shown("HUD/FactoryInfo"));
        Assert.Equal(new[] { "140", "10" }, new[] { Cash, Diamonds });
        Play("wait 9", "click Level/Factory2/Info");
        Assert.Equal("1", TextOf(Card + "Sath/Value/Text"));
        Assert.False(Shown("HUD/NoBuilder"));
        Play("click " + Card + "MoneyButtton", "wait 0.5");
        Assert.Equal("60", Cash);
        NoErrors();
    }

    [Fact]
    public void ABusyFactorysCardIsGreyedUntilItsProductIsDone()
    {
        Finished(2);
        StartLevel(3);
        Grow(true, 1, 2);
        Play("wait 9", "click Level/Factory1", "click Level/Factory1/Products/Slot1", "click Level/Factory1/Info");
        Assert.True(!Tappable(Card + "MoneyButtton") && !Tappable(Card + "DiamondButtton"));
        Assert.Equal(0.5f, Alpha(Card + "MoneyButtton"));
        Play("click " + Card + "MoneyButtton", "click " + Card + "Close", "wait 21", "click Level/Factory1/Info");
        Assert.True(Tappable(Card + "MoneyButtton") && Alpha(Card + "MoneyButtton") == 1f);
        NoErrors();
    }

    [Fact]
    public void TheEndlessWarehouseTakesProductsPastItsCapacity()
    {
        Finished(1);
        StartLevel(2);
        // Both farms' eight plots fill the warehouse (8); with the endless warehouse two more go in.
        string[] plots = Enumerable.Range(0, 8).Select(i => "click Level/Farm" + (i / 4 + 1) + "/Plots/Plot_" + (i % 4 + 1)).ToArray();
        Play("click Level/Farm1/Sign", "click Level/Farm2/Sign", "click Level/Seeds/Wheat");
        Play(plots);
        Play("wait 21");
        Play(plots);
        Play("wait 15");
        Assert.Equal("8/8", TextOf("HUD/Top/Capacity"));
        Play("click " + Power + "Warehouse/Button", "click " + Dialog + "Buy");
        Grow(false, 1, 2);
        Play("wait 9", "click Level/Warehouse", "wait 1");
        Assert.Equal("10", TextOf("HUD/Repository/Items/1/Count"));
        NoErrors();
    }

    [Fact]
    public void AWarehouseAtItsLargestShowsItsUpgradeCardFull()
    {
        Save(DataBase.Keys.ActiveRepositoryLevel, "10");
        StartLevel(1);
        Play("click Level/Warehouse/Upgrade");
        Assert.Equal("11", TextOf("HUD/WarehouseUpgrade/Next"));
        Assert.True(Shown("HUD/WarehouseUpgrade/FullError") && !Shown("HUD/WarehouseUpgrade/Money"));
        NoErrors();
    }

    [Fact]
    public void AFingersDragPansTheLevelsCameraTheOtherWay()
    {
        StartLevel(1);
        Transform camera = Find("Main Camera").transform;
        Play("drag -20 0");
        Assert.True(camera.position.x > 0 && camera.position.y == 0);
        Play("drag 0 30");
        Assert.True(camera.position.y < 0);
        NoErrors();
    }

    [Fact]
    public void EachSeasonHasItsWeatherPrefabBackgroundAndFence()
    {
        Finished(90);
        Save(DataBase.Keys.ActiveRepositoryLevel, "4"); Save(DataBase.Keys.ActiveCar, "6"); Save(DataBase.Keys.ActiveHeli, "4");
        for (int season = 1; season < 4; season++)
        {
            StartLevel(1, season);
            Assert.True(Shown("Weather/Weather_" + Seasons[season] + "(Clone)"));
            Assert.Equal(season.ToString(), Find("Background").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(season > 1, Shown("Level/Fence"));
        }
        NoErrors();
    }
}
