// Stand-in for the Unity scene file "MainMenu": start (to the map), credits, shop, currency counters, the first-run
// save defaults (DataBaseInitialize), the main menu tutorial overlay and the debug objects (FPS, OnGUI demo, UI mesh).
using UnityEngine;
using static Build;

public static class SceneMenu
{
    public static void Build()
    {
        GameObject waiting = Common.Services();
        GameObject menu = Node("Menu", null, typeof(DataBaseInitialize));
        var main = menu.AddComponent<MainMenu>();
        main.Moneyroot = Common.Shop(waiting);
        main.BuyConfirmation = Common.BuyConfirmation(main.On_BuyConfirmationClicked, main.On_Buyconfirmation_Cancel_clicked);
        Btn("Start", menu, main.OnStartClicked);
        Btn("Credits", menu, main.OnCreditsClicked);
        Btn("Shop", menu, () => main.Moneyroot.MoneyScreen(2));
        Common.Counter("Coins", menu, CurrencyPreivew.Type.coin, () => main.Moneyroot.MoneyScreen(0));
        Common.Counter("Diamonds", menu, CurrencyPreivew.Type.diamond, () => main.Moneyroot.MoneyScreen(2));
        // The tutorial's main menu step: an overlay pointing at Start, shown until Start is tapped once.
        GameObject tutorial = Node("Tutorial", null, typeof(Tutorial));
        Txt("Text", Off(Node("MainMenu", tutorial)), "Tap Start");
        // Debug objects: the FPS overlay with the memory figures, the OnGUI demo text and a UI mesh (one plain quad).
        GameObject debug = Node("Debug", null);
        var fps = Node("FPS", debug, typeof(GUIText)).AddComponent<HUDFPS>();
        fps.TotalAlocated = Txt("Allocated", fps.gameObject);
        fps.TotalReserved = Txt("Reserved", fps.gameObject);
        fps.TotalUnused = Txt("Unused", fps.gameObject);
        Node("Demo", debug).AddComponent<DemoScript>().guiSkin = new GUISkin();
        GameObject mesh = Node("Mesh", debug, typeof(CanvasRenderer));
        mesh.AddComponent<MeshFilter>().sharedMesh = new Mesh {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0) },
            triangles = new[] { 0, 1, 2, 2, 3, 0 },
            normals = new[] { new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1) },
            uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) } };
        mesh.AddComponent<UIMeshRenderer>().material = new Material();
    }
}
