// Stand-in for the Unity build settings: the scenes in build order and the prefabs the scenes and scripts load.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Scene names here are the ones scripts pass when loading, such as "Loading" and "Map", which
    /// the workshop's back button uses; each name is paired with its scene's Build method and each
    /// prefab path with the method that makes it.
    /// </summary>
    public static void RegisterAll()
    {
        Player.RegisterScene("Start", SceneStart.Build);
        Player.RegisterScene("Loading", SceneLoading.Build);
        Player.RegisterScene("MainMenu", SceneMenu.Build);
        Player.RegisterScene("Map", SceneMap.Build);
        Player.RegisterScene("Credits", SceneCredits.Build);
        Player.RegisterScene("Workshop", SceneWorkshop.Build);
        Player.RegisterScene("Technology", SceneTechnology.Build);
        Player.RegisterScene("1", SceneLevel.Build);
        Player.RegisterPrefab(SceneMap.LevelPrefabPath, SceneMap.LevelPrefab);
        Player.RegisterPrefab(Common.ProductPrefabPath, Common.ProductPrefab);
        PrefabsLevel.Register();
        Player.RegisterPrefab(SceneTechnology.FactoryPrefabPath, SceneTechnology.FactoryPrefab);
        // Row prefabs are registered under the path with the row number appended, such as
        // RowPrefabPath + 1, and each lambda passes its own fixed number, 1 to 3, to RowPrefab.
        Player.RegisterPrefab(SceneTechnology.RowPrefabPath + 1, () => SceneTechnology.RowPrefab(1));
        Player.RegisterPrefab(SceneTechnology.RowPrefabPath + 2, () => SceneTechnology.RowPrefab(2));
        Player.RegisterPrefab(SceneTechnology.RowPrefabPath + 3, () => SceneTechnology.RowPrefab(3));
    }
}
