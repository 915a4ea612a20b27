/*
 * Starts the game at build index 0, plays to-map.txt through the menu and Loading to the map, and
 * then checks the level buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 6: the start, from build index 0 through the main menu and Loading to the map.</summary>
public class StartTests : SceneTest
{
    const string Panel = "Map/Seasons/Spring/LevelScroll/Panel/Levels_1/";

    [Fact]
    public void TheMenuLeadsToTheMapWithLevelOneOpenAndLevelTwoLocked()
    {
        StartGame();
        PlayFile("to-map.txt");
        Assert.Equal("Map", Player.LoadedScene);
        // All 120 OneLevel components under Map are counted, however deep they sit.
        Assert.Equal(120, Count<OneLevel>(Find("Map").transform));
        Assert.Equal("1", TextOf(Panel + "Level(Clone)#1/Lock/Image/Dis"));
        Assert.NotNull(Find(Panel + "Level(Clone)#2/Lock/Padlock"));
        NoErrors();
    }

    static int Count<T>(Transform t) where T : Component
    {
        // The node itself counts first, then every child is searched recursively, so components at
        // any depth are counted.
        int n = t.GetComponent<T>() != null ? 1 : 0;
        for (int i = 0; i < t.childCount; i++) n += Count<T>(t.GetChild(i));
        return n;
    }
}
