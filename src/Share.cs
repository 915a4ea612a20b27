using UnityEngine;

/// <summary>
/// Opens the store pages. There is no store app here, so it prints what it would open.
/// </summary>
public class Share : MonoBehaviour
{
    public static Share Instance;
    public string PackageName;

    void Awake()
    {
        Instance = this;
    }

    // The Cafe Bazaar rating page of this game.
    public void Send_Rate_Bazar()
    {
        print("Open store rating page: bazaar://details?id=" + PackageName);
    }
}
