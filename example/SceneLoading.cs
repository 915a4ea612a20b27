// Stand-in for the Unity scene file "Loading": the loading screen that loads LoadingLEvel.LevelName.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class SceneLoading
{
    public static void Build()
    {
        GameObject root = Node("Loading", null, typeof(LoadingLEvel));
        Node("Spinner", root, typeof(Image), typeof(LoaderRotator));
    }
}
