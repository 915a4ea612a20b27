// Stand-in for the Unity scene file at build index 0 ("Start"): the splash that opens the main menu after a second.
using UnityEngine;
using static Build;

public static class SceneStart
{
    public static void Build()
    {
        var loader = Node("Start", null).AddComponent<LevelLoader>();
        loader.LevelName = "MainMenu";
        loader.Timee = 1;
    }
}
