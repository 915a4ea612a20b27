// Stand-in for the Unity scene file "Credits": the credits screen the main menu opens, with its back button.
using UnityEngine;
using static Build;

public static class SceneCredits
{
    public static void Build()
    {
        Common.Audio();
        GameObject credits = Node("Credits", null);
        var manager = credits.AddComponent<CreditManager>();
        manager.CreditClip = new AudioClip { name = "credits", length = 60 };
        Txt("Text", credits, "Credits");
        Btn("Back", credits, manager.OnBackClicked);
    }
}
