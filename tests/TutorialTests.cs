/*
 * Drives the game's tutorials end to end through the scene-test harness: each test starts the game
 * or a level, plays scripted taps and waits, then asserts which tutorial step is active. Expect is
 * the core check: it plays the lines, asserts that Screen's text holds no "click:" entry, and
 * compares the step that Step finds. Dialog and Plots only build tap lines for Expect or Play.
 * Tests also read saved DataBase flags to confirm a finished tutorial is recorded and stays hidden
 * after the scene is loaded again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 12: the tutorials, each played through the example's scenes on the taps it waits for.</summary>
public class TutorialTests : SceneTest
{
    /// <summary>
    /// Prefix for paths under the Tutorial root, joined to step names to reach a step's dialog
    /// buttons and children.
    /// </summary>
    const string T = "Tutorial/";


    /// <summary>The one step of the tutorial that shows (null when none does).</summary>
    static string Step()
    {
        // A missing Tutorial root reads as no step, the same as a root with no active child.
        GameObject root = Actions.Find("Tutorial");
        if (root == null) return null;
        // Scans children in hierarchy order, so if two steps were active the earlier sibling wins.
        // RepoBlocker is skipped because it can stay active while no step shows, as the level two
        // test asserts.
        for (int i = 0; i < root.transform.childCount; i++)
            if (root.transform.GetChild(i).gameObject.activeSelf && root.transform.GetChild(i).name != "RepoBlocker")
                return root.transform.GetChild(i).name;
        return null;
    }

    /// <summary>Taps a step's dialog k (its button) and checks the step that follows.</summary>
    void Dialog(string step, int k, string next)
    {
        // For example, Dialog("Level_2", 2, "Level_3") taps "Tutorial/Level_2/DialogBox/Dialog2"
        // and expects Level_3. Next can equal step when that step has more dialogs.
        Expect(next, "click " + T + step + "/DialogBox/Dialog" + k);
    }

    /// <summary>Plays the lines (every tap reaching its button), then checks the step that shows.</summary>
    void Expect(string next, params string[] lines)
    {
        // The taps are checked before the step, so a tap that missed its button fails here rather
        // than as a wrong step.
        Play(lines);
        Assert.DoesNotContain("click:", Screen.ToString());
        Assert.Equal(next, Step());
    }

    /// <summary>Past the first run (the save defaults written), straight into level k.</summary>
    void StartLevel(int k)
    {
        StartGame();
        // The level number goes into Levels.SceneName as text before scene "1" is loaded and run
        // for 1, so each test's first Step check sees level k's tutorial.
        Levels.SceneName = k.ToString();
        Player.LoadLevel("1");
        Player.Run(1);
    }

    /// <summary>
    /// For example, Plots(2, 1, 2) gives "click Level/Farm2/Plots/Plot_1" and "click
    /// Level/Farm2/Plots/Plot_2".
    /// </summary>
    string[] Plots(int farm, params int[] plots) { return plots.Select(p => "click Level/Farm" + farm + "/Plots/Plot_" + p).ToArray(); }

    [Fact]
    public void FarmTwosCropRipeningBeforeStepFifteenLeavesTheTutorialWhereItIs()
    {
        StartLevel(1);
        Play("click Level/Farm2/Sign", "click Level/Seeds/Wheat");
        Play(Plots(2, 1, 2));
        // Level_1's dialog is never tapped, so the tutorial stays on Level_1 even after farm 2's
        // crop has had time to ripen.
        Play("wait 30");
        Assert.Equal("Level_1", Step());
        NoErrors();
    }

    [Fact]
    public void TheMainMenuTutorialPointsAtStartUntilItIsTapped()
    {
        StartGame();
        Assert.Equal("MainMenu", Step());
        Play("click Menu/Start", "wait 3");
        // Tapping Start sets the main menu flag to 1, so reloading MainMenu shows no step.
        Assert.Equal(1, DataBase.GetInt(DataBase.Keys.MainMenuTutorial));
        Player.LoadLevel("MainMenu");
        Player.Run(1);
        Assert.Null(Step());
        NoErrors();
    }

    [Fact]
    public void TheFirstMapTutorialLeadsToLevelOnesCardAndItsStart()
    {
        // The map tutorial runs here with level one's tutorial flag already set.
        DataBase.SetInt(DataBase.Keys.LevelTutorial1, 1);
        StartGame();
        Expect("Map_1", "click Menu/Start", "wait 3");
        Expect("Map_2", "click Map/Seasons/Spring/Button", "wait 1");
        Expect("Map_3", "click Map/Seasons/Spring/LevelScroll/Panel/Levels_1/Level(Clone)#1", "wait 1");
        Play("click Card/Start", "wait 3");
        // Comparing the two values as arrays makes one assert report both the loaded scene and the
        // map flag.
        Assert.Equal(new object[] { "1", 1 }, new object[] { Player.LoadedScene, DataBase.GetInt(DataBase.Keys.MapTutorial_1) });
        // Back on the map: no tutorial (MapManager drops it), and leaving a season works again.
        Play("click HUD/Top/Settings", "click HUD/Setting/Map", "wait 3", "click Map/Seasons/Spring/Button", "wait 1");
        Assert.True(Shown("Map/Seasons/Spring/LevelScroll") && !Shown("Tutorial"));
        Play("click Map/Back", "wait 1");
        Assert.False(Shown("Map/Seasons/Spring/LevelScroll"));
        NoErrors();
    }

    [Fact]
    public void TheSecondMapTutorialShowsAfterLevelTwoUntilItsFourDialogsAreRead()
    {
        StartGame();
        DataBase.SetInt(DataBase.Keys.MapTutorial_1, 1);
        // With the first map tutorial done and level 2 stored as LastTempLevel, loading the map
        // opens Map_50.
        DataBase.SetInt(DataBase.Keys.LastTempLevel, 2);
        Player.LoadLevel("Map");
        Player.Run(1.2f);
        Assert.Equal("Map_50", Step());
        Dialog("Map_50", 1, "Map_51");
        Dialog("Map_51", 1, "Map_52");
        Dialog("Map_52", 1, "Map_53");
        Dialog("Map_53", 1, null);
        Assert.Equal(1, DataBase.GetInt(DataBase.Keys.MapTutorial_2));
        Player.LoadLevel("Map");
        Player.Run(1.2f);
        Assert.False(Shown("Tutorial"));
        NoErrors();
    }

    [Fact]
    public void LevelOnesTutorialIsPlayedFromItsFirstStepToTheResultsSteps()
    {
        StartLevel(1);
        Assert.Equal("Level_1", Step());
        // The back button stays disabled through the tutorial and is enabled again once the
        // results page shows.
        Assert.False(Levels.BackBattonEnabled);
        Assert.False(Shown("HUD/PopUps/GoalPreview/Products"));
        Dialog("Level_1", 1, "Level_2");
        Assert.True(Shown("HUD/PopUps/GoalPreview/Products"));
        Dialog("Level_2", 1, "Level_2");
        Dialog("Level_2", 2, "Level_3");
        Dialog("Level_3", 1, "Level_3");
        Dialog("Level_3", 2, "Level_4");
        Assert.True(Shown("HUD/PopUps/GoalPreview/GoldenSlot"));
        Dialog("Level_4", 1, null);
        // Level_4's dialog closes with no step showing; Level_5 appears only after the 1.2 wait.
        Expect("Level_5", "wait 1.2");
        // Taps Dialog1 on Level_5 through Level_8, reaching Level_9, whose step advances on the
        // seed tap below.
        for (int s = 5; s <= 8; s++) Dialog("Level_" + s, 1, "Level_" + (s + 1));

        // The farm steps: the seed, farm 1 bought and planted, the seed again, farm 2 bought and planted.
        Expect("Level_10", "click Level/Seeds/Wheat");
        Expect("Level_11", "click Level/Farm1/Sign");
        // The 0.5 wait after the fourth plot is needed before Level_12 is checked.
        Expect("Level_12", Plots(1, 1, 2, 3, 4).Append("wait 0.5").ToArray());
        Expect("Level_13", "click Level/Seeds/Wheat");
        Expect("Level_14", "click Level/Farm2/Sign");
        Expect("Level_15", Plots(2, 1, 2, 3, 4));
        Assert.True(Shown(T + "Level_15/Focos/Transparent/blocker"));
        Dialog("Level_15", 1, "Level_15");
        // Dialog 2's Ok opens only when farm 2's wheat is ripe.
        Button ok = Find(T + "Level_15/DialogBox/Dialog2/Ok").GetComponent<Button>();
        // Before farm 2's wheat ripens, the Ok button is not interactable and its click hint is
        // hidden; the 25 wait turns both on.
        Assert.False(ok.interactable || Shown(T + "Level_15/DialogBox/Dialog2/click"));
        Play("wait 25");
        Assert.True(ok.interactable && Shown(T + "Level_15/DialogBox/Dialog2/click"));
        Expect("Level_15", "click " + T + "Level_15/DialogBox/Dialog2/Ok");
        Assert.True(Shown(T + "Level_15/DialogBox/Dialog3"));
        Dialog("Level_15", 3, "Level_16");
        // The harvests: farm 1's four plots (ImplantManager counts them), then farm 2.
        Expect("Level_17", Plots(1, 1, 2, 3, 4));
        Expect("Level_18", Plots(2, 1, 2, 3, 4));

        // The results close step 18; the results steps follow once the page has counted.
        Play("wait 12");
        // After the 12 wait no step shows, although the results page is up and the back button
        // works.
        Assert.True(Shown("HUD/ENDGoalPreview"));
        Assert.True(Levels.BackBattonEnabled);
        Assert.Null(Step());
        Play("wait 7");
        // The Cup is moved to the Tutorial sorting layer while the results steps show, and returns
        // to Default once Level_27 closes.
        Assert.Equal(new object[] { "Level_19", "Tutorial", false }, new object[] { Step(),
            Find("HUD/ENDGoalPreview/Cup").GetComponent<SortingLayerName>().sortingLayerName, Shown("HUD/ENDGoalPreview/NewHighScore") });
        Dialog("Level_19", 1, "Level_19");
        Dialog("Level_19", 2, "Level_20");
        for (int s = 20; s <= 25; s++) Dialog("Level_" + s, 1, "Level_" + (s + 1));
        Dialog("Level_26", 1, "Level_26");
        Dialog("Level_26", 2, "Level_27");
        Dialog("Level_27", 1, null);
        Assert.Equal(1, DataBase.GetInt(DataBase.Keys.LevelTutorial1));
        Assert.Equal("Default", Find("HUD/ENDGoalPreview/Cup").GetComponent<SortingLayerName>().sortingLayerName);

        // Played again, the level has no tutorial.
        Play("click HUD/ENDGoalPreview/Restart", "wait 3");
        Assert.False(Shown("Tutorial"));
        NoErrors();
    }

    [Fact]
    public void LevelTwosTutorialBuildsTheMillMakesFlourAndSellsIt()
    {
        StartLevel(2);
        Assert.Equal("Level_30", Step());
        // Wheat for the mill, planted first.
        Play(new[] { "click Level/Farm1/Sign", "click Level/Seeds/Wheat" }.Concat(Plots(1, 1, 2)).ToArray());
        Expect("Level_31", "click Level/Factory1/Info");
        // No builder: the card's money button shows the alarm, and the step asks to hire one.
        Expect("Level_32", "click HUD/FactoryInfo/MoneyButtton", "wait 0.5");
        Assert.True(Shown("HUD/NoBuilder"));
        Expect("Level_33", "click HUD/Bottom/Hire");
        Expect("Level_34", "click Level/Factory1/Info");
        // Step reads null here because the only active child is RepoBlocker, which Step skips.
        Expect(null, "click HUD/FactoryInfo/MoneyButtton");
        Assert.True(Shown(T + "RepoBlocker"));
        // The builder reaches the mill: it is built.
        Expect("Level_35", "wait 25");
        Play(Plots(1, 1, 2).Append("wait 9").ToArray());
        Expect("Level_36", "click Level/Factory1", "wait 0.5");
        // After the factory tap the tutorial waits for a product slot, and tapping Slot1 clears
        // that wait.
        Assert.True(Tutorial.Instance.WaitingforSelction);
        Expect(null, "click Level/Factory1/Products/Slot1");
        Assert.False(Tutorial.Instance.WaitingforSelction);
        // The flour reaches the warehouse.
        Expect("Level_37", "wait 21");
        // RepoBlocker is gone once the flour has reached the warehouse.
        Assert.False(Shown(T + "RepoBlocker"));
        Expect("Level_38", "click Level/Warehouse", "wait 1");
        Dialog("Level_38", 1, "Level_39");
        Expect("Level_40", "click HUD/Repository/Items/15");
        Expect("Level_41", "click HUD/Repository/Truck/Slot1");
        Expect("Level_42", "click HUD/Repository/Items/15");
        Expect("Level_43", "click HUD/Repository/Sell");
        Dialog("Level_43", 1, "Level_43");
        Dialog("Level_43", 2, "Level_44");
        // Completing the tutorial takes a tap on the cash Add button, after which LevelTutorial2
        // is 1.
        Play("click HUD/Money/Cash/Add");
        Assert.Equal(1, DataBase.GetInt(DataBase.Keys.LevelTutorial2));
        Assert.False(Shown("Tutorial"));

        Player.LoadLevel("1");
        Player.Run(1);
        Assert.False(Shown("Tutorial"));
        NoErrors();
    }

    [Fact]
    public void LevelThreesTutorialShowsTheHelicoptersImport()
    {
        StartLevel(3);
        Assert.Equal("Level_60", Step());
        Dialog("Level_60", 1, "Level_61");
        Expect("Level_62", "click HUD/Bottom/Helicopter");
        Expect("Level_63", "click HUD/Import/Cacao");
        // The Import tap ends the tutorial: no step shows, the flag is saved, and the back button
        // is enabled.
        Expect(null, "click HUD/Import/Import");
        Assert.Equal(1, DataBase.GetInt(DataBase.Keys.LevelTutorial3));
        Assert.True(Levels.BackBattonEnabled);

        Player.LoadLevel("1");
        Player.Run(1);
        Assert.False(Shown("Tutorial"));
        NoErrors();
    }
}
