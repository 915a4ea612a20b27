// Stand-in for the Unity scene file "Workshop": the permanent upgrades (WorkShopScreenManager), one line per
// UpgradeManager entry with its current level, its next cost and a buy button; the coin counters, the shop with
// its buy confirmation, and back to the map.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class SceneWorkshop
{
    public static void Build()
    {
        GameObject waiting = Common.Services();
        GameObject root = Node("Workshop", null);
        var ws = root.AddComponent<WorkShopScreenManager>();
        ws.Moneyroot = Common.Shop(waiting);
        ws.BuyConfirmation = Common.BuyConfirmation(ws.On_BuyConfirmationClicked, ws.On_Buyconfirmation_Cancel_clicked);

        GameObject car = Node("Car", root), heli = Node("Helicopter", root);
        Line(car, "Capacity", ws.OnCarCapacityClicked, out ws.CarCapacityLevel, out ws.CarCapacityCost);
        Line(car, "Speed", ws.OnCarSpeedClicked, out ws.CarSpeedLevel, out ws.CarSpeedCost);
        Line(car, "Next", ws.OnNextCarClicked, out ws.ActiveCarName, out ws.NextCarCost);
        Line(heli, "Capacity", ws.OnHeliCapacityClicked, out ws.HeliCapacityLevel, out ws.HeliCapacityCost);
        Line(heli, "Speed", ws.OnHeliSpeedClicked, out ws.HeliSpeedLevel, out ws.HeliSpeedCost);
        Line(heli, "Next", ws.OnNextHeliClicked, out ws.ActiveHeliName, out ws.NextHeliCost);
        Line(root, "Warehouse", ws.OnRepositoryClicked, out ws.RepositoryLevel, out ws.RepositoryCost);
        Line(root, "Builders", ws.OnBuilderClicked, out ws.BuilderLevel, out ws.BuilderCost);
        Line(root, "Plants", ws.OnPlantsClicked, out ws.PlantsLevel, out ws.PlantsCost);
        Line(root, "Production", ws.OnProductionClicked, out ws.ProductionLevel, out ws.ProductionCost);

        Btn("Back", root, ws.OnBackClicked);
        Btn("Shop", root, () => ws.Moneyroot.MoneyScreen(2));
        Common.Counter("Coins", root, CurrencyPreivew.Type.coin, () => ws.Moneyroot.MoneyScreen(0));
        Common.Counter("Diamonds", root, CurrencyPreivew.Type.diamond, () => ws.Moneyroot.MoneyScreen(2));
    }

    /// <summary>One upgrade: "Level" (the current level, or the active vehicle's name), "Cost" (the next step) and "Buy".</summary>
    static void Line(GameObject parent, string name, Action buy, out Text level, out Text cost)
    {
        GameObject line = Node(name, parent);
        level = Txt("Level", line);
        cost = Txt("Cost", line);
        Btn("Buy", line, buy);
    }
}
