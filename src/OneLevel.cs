using UnityEngine;

/// <summary>
/// One level button on the map; MapManager sets LevelIndex (1 to 120) when it creates the buttons.
/// </summary>
public class OneLevel : MonoBehaviour
{
    public int LevelIndex;

    public void OnClicked()
    {
        MapManager.Instance.OnLevelClicked(LevelIndex);
    }
}
