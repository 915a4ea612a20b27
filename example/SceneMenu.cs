// Stand-in for the Unity scene file "MainMenu": start (to the map), credits, shop, currency counters, the first-run
// save defaults (DataBaseInitialize) and the main menu tutorial overlay.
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
    }
}
