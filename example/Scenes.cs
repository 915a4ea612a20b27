// Stand-in for the Unity build settings: the scenes in build order and the prefabs the scenes and scripts load.
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        Player.RegisterScene("Start", SceneStart.Build);
        Player.RegisterScene("Loading", SceneLoading.Build);
        Player.RegisterScene("MainMenu", SceneMenu.Build);
        Player.RegisterScene("Map", SceneMap.Build);
        Player.RegisterScene("Credits", SceneCredits.Build);
        Player.RegisterPrefab(SceneMap.LevelPrefabPath, SceneMap.LevelPrefab);
        Player.RegisterPrefab(Common.ProductPrefabPath, Common.ProductPrefab);
    }
}
