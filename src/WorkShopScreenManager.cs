/*
 * Runs the workshop screen. Start hands Moneyroot to the base confirmation screen and calls
 * Refresh. Refresh reads levels from UpgradeManager and, through ShowLine, writes each level and
 * next-step cost into a pair of Text fields. Every cost helper returns the price of the next step,
 * or -1 when none is left, and that one value drives both the display and the purchase. A button
 * handler passes the helper's result to Pay; only when Pay succeeds does it raise the level in
 * UpgradeManager, save it and call Refresh again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Workshop scene: permanent upgrades bought with coins and saved through UpgradeManager. Each line
/// shows its current level and the cost of the next step, or that it is maxed. Car and helicopter
/// levels are 1 to 4; a vehicle left behind is held at 4 and the new one starts at 1, as
/// UpgradeManager's initializers rebuild them.
/// </summary>
public class WorkShopScreenManager : BuyConfirmationScreen
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened workshop screen.
    /// </summary>
    public static WorkShopScreenManager Instance;

    /// <summary>
    /// Each line uses a pair: the first Text gets the current level, or the vehicle's name for the
    /// name lines, and the second gets the next cost or the maxed word.
    /// </summary>
    public Text CarCapacityLevel, CarCapacityCost, CarSpeedLevel, CarSpeedCost, ActiveCarName, NextCarCost;
    public Text HeliCapacityLevel, HeliCapacityCost, HeliSpeedLevel, HeliSpeedCost, ActiveHeliName, NextHeliCost;
    public Text RepositoryLevel, RepositoryCost, BuilderLevel, BuilderCost, PlantsLevel, PlantsCost, ProductionLevel, ProductionCost;

    public MoneyScreenManager Moneyroot;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The base screen gets the money panel before the first Refresh fills in the texts.
        IniBuyConfirmation(Moneyroot);
        Refresh();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is also the key Unity reports for the Android back button.
            OnBackClicked();
        }
    }

    /// <summary>
    /// Rebuilds every line from UpgradeManager's current state rather than patching one line, so
    /// each purchase handler only has to call it after saving.
    /// </summary>
    public void Refresh()
    {
        UpgradeManager.CarDetail car = Vehicle(false, 0);
        UpgradeManager.CarDetail heli = Vehicle(true, 0);
        ShowLine(CarCapacityLevel, CarCapacityCost, car.level.ToString(), CapacityCost(false));
        ShowLine(CarSpeedLevel, CarSpeedCost, car.SpeedLevel.ToString(), SpeedCost(false));
        // The name line shows the active vehicle's name and, as its cost, the unlock price of the
        // vehicle after it.
        ShowLine(ActiveCarName, NextCarCost, Persian(car.Name), NextCost(false));
        ShowLine(HeliCapacityLevel, HeliCapacityCost, heli.level.ToString(), CapacityCost(true));
        ShowLine(HeliSpeedLevel, HeliSpeedCost, heli.SpeedLevel.ToString(), SpeedCost(true));
        ShowLine(ActiveHeliName, NextHeliCost, Persian(heli.Name), NextCost(true));
        ShowLine(RepositoryLevel, RepositoryCost, UpgradeManager.RepositoryCurrentLevel.ToString(), RepositoryUpgradeCost());
        ShowLine(BuilderLevel, BuilderCost, UpgradeManager.BuilderCurrentLevel.ToString(), BuilderUpgradeCost());
        ShowLine(PlantsLevel, PlantsCost, UpgradeManager.PlantsCurrentLevel.ToString(), PlantsUpgradeCost());
        ShowLine(ProductionLevel, ProductionCost, UpgradeManager.ProductionCurrentLevel.ToString(), ProductionUpgradeCost());
    }

    void ShowLine(Text level, Text cost, string current, int nextCost)
    {
        level.text = current;
        // A negative cost is the maxed marker, so the fixed Persian word, put in display order by
        // NBidi, is shown instead of a number.
        cost.text = nextCost < 0 ? NBidi.NBidi.LogicalToVisual("حداکثر") : nextCost.ToString();
    }

    static string Persian(string text)
    {
        // LogicalToVisual puts right-to-left text into display order; underscores are then
        // replaced by the character U+009D.
        return NBidi.NBidi.LogicalToVisual(text).Replace('_', '\u009D');
    }

    //---------------- Costs of the next step; -1 when the line is maxed

    // offset 0 is the active vehicle, 1 the next one.
    static UpgradeManager.CarDetail Vehicle(bool heli, int offset)
    {
        return heli ? UpgradeManager.Heli_GetHeli(UpgradeManager.ActiveHeli + offset)
                    : UpgradeManager.Car_GetCar(UpgradeManager.activeCar + offset);
    }

    int CapacityCost(bool heli)
    {
        UpgradeManager.CarDetail d = Vehicle(heli, 0);
        // The current level indexes the cost of the next one: with four entries in CapacityCosts,
        // level 3 costs CapacityCosts[3] and level 4 gives -1.
        return d.level < d.CapacityCosts.Length ? d.CapacityCosts[d.level] : -1;
    }

    int SpeedCost(bool heli)
    {
        UpgradeManager.CarDetail d = Vehicle(heli, 0);
        return d.SpeedLevel < d.SpeedCosts.Length ? d.SpeedCosts[d.SpeedLevel] : -1;
    }

    // An id past the last vehicle gives a CarDetail with null arrays.
    int NextCost(bool heli)
    {
        UpgradeManager.CarDetail d = Vehicle(heli, 1);
        // A null Capacity means no vehicle follows, so the line reads as maxed once the last one
        // is active.
        return d.Capacity != null ? d.UnlockCost : -1;
    }

    // Warehouse levels run 1 to 11 with 10 upgrade costs; RepositoryGetCount is the number of upgrades.
    int RepositoryUpgradeCost()
    {
        int l = UpgradeManager.RepositoryCurrentLevel;
        // Hence <= here: at level 10 with a count of 10 the cost is RepositoryGetUpgrade(10), and
        // only level 11 gives -1.
        return l <= UpgradeManager.RepositoryGetCount() ? UpgradeManager.RepositoryGetUpgrade(l) : -1;
    }

    // The other Get*Count calls return the number of levels, one more than the number of costs.
    int BuilderUpgradeCost()
    {
        int l = UpgradeManager.BuilderCurrentLevel;
        // With a count of 5 levels, levels 1 to 4 return BuilderGetUpgrade(level) and level 5
        // returns -1; Plants and Production follow the same rule.
        return l < UpgradeManager.BuilderGetCount() ? UpgradeManager.BuilderGetUpgrade(l) : -1;
    }

    int PlantsUpgradeCost()
    {
        int l = UpgradeManager.PlantsCurrentLevel;
        return l < UpgradeManager.PlantsGetCount() ? UpgradeManager.PlantsGetUpgrade(l) : -1;
    }

    int ProductionUpgradeCost()
    {
        int l = UpgradeManager.ProductionCurrentLevel;
        return l < UpgradeManager.ProductionGetCount() ? UpgradeManager.ProductionGetUpgrade(l) : -1;
    }

    // Coins are spent (and saved, by MoneyManager) only for a line that is not maxed.
    bool Pay(int cost)
    {
        AudioManager.Instance.ButtonDown();
        // The click sound plays whatever the outcome, and because && short-circuits, DecreaseCoins
        // is never asked for the -1 of a maxed line.
        return cost >= 0 && MoneyManager.Instance.DecreaseCoins(cost);
    }

    //---------------- Button handlers

    public void OnCarCapacityClicked() { BuyCapacity(false); }
    public void OnCarSpeedClicked() { BuySpeed(false); }
    public void OnNextCarClicked() { BuyNext(false); }
    public void OnHeliCapacityClicked() { BuyCapacity(true); }
    public void OnHeliSpeedClicked() { BuySpeed(true); }
    public void OnNextHeliClicked() { BuyNext(true); }

    void BuyCapacity(bool heli)
    {
        // The cost is read at click time from the same state the new level is computed from.
        if (!Pay(CapacityCost(heli)))
            return;
        int level = Vehicle(heli, 0).level + 1;
        // The new level is written both into the active vehicle's own record and into the
        // Level_Capacity field before saving.
        if (heli)
        {
            UpgradeManager.Heli_SetLevelCapacity(UpgradeManager.ActiveHeli, level);
            UpgradeManager.Heli_Level_Capacity = level;
            UpgradeManager.Heli_Save();
        }
        else
        {
            UpgradeManager.Car_SetLevelCapacity(UpgradeManager.activeCar, level);
            UpgradeManager.Car_Level_Capacity = level;
            UpgradeManager.Car_Save();
        }
        Refresh();
    }

    void BuySpeed(bool heli)
    {
        if (!Pay(SpeedCost(heli)))
            return;
        int level = Vehicle(heli, 0).SpeedLevel + 1;
        if (heli)
        {
            UpgradeManager.Heli_SetLevelSpeed(UpgradeManager.ActiveHeli, level);
            UpgradeManager.Heli_Level_Speed = level;
            UpgradeManager.Heli_Save();
        }
        else
        {
            UpgradeManager.Car_SetLevelSpeed(UpgradeManager.activeCar, level);
            UpgradeManager.Car_Level_Speed = level;
            UpgradeManager.Car_Save();
        }
        Refresh();
    }

    /// <summary>
    /// The old vehicle is pinned at level 4 before the active id moves on; after the increment the
    /// same setters reach the new vehicle, so swapping these steps would reset the wrong one.
    /// </summary>
    void BuyNext(bool heli)
    {
        if (!Pay(NextCost(heli)))
            return;
        if (heli)
        {
            UpgradeManager.Heli_SetLevelCapacity(UpgradeManager.ActiveHeli, 4);
            UpgradeManager.Heli_SetLevelSpeed(UpgradeManager.ActiveHeli, 4);
            UpgradeManager.ActiveHeli++;
            UpgradeManager.Heli_SetLevelCapacity(UpgradeManager.ActiveHeli, 1);
            UpgradeManager.Heli_SetLevelSpeed(UpgradeManager.ActiveHeli, 1);
            // The current-level fields drop to 1 along with the new vehicle's record.
            UpgradeManager.Heli_Level_Capacity = 1;
            UpgradeManager.Heli_Level_Speed = 1;
            UpgradeManager.Heli_Save();
        }
        else
        {
            UpgradeManager.Car_SetLevelCapacity(UpgradeManager.activeCar, 4);
            UpgradeManager.Car_SetLevelSpeed(UpgradeManager.activeCar, 4);
            UpgradeManager.activeCar++;
            UpgradeManager.Car_SetLevelCapacity(UpgradeManager.activeCar, 1);
            UpgradeManager.Car_SetLevelSpeed(UpgradeManager.activeCar, 1);
            UpgradeManager.Car_Level_Capacity = 1;
            UpgradeManager.Car_Level_Speed = 1;
            UpgradeManager.Car_Save();
        }
        Refresh();
    }

    public void OnRepositoryClicked()
    {
        if (!Pay(RepositoryUpgradeCost()))
            return;
        // The level rises only after Pay succeeds, and Refresh then shows the next cost or the
        // maxed word.
        UpgradeManager.RepositoryCurrentLevel++;
        UpgradeManager.RepositorySave();
        Refresh();
    }

    public void OnBuilderClicked()
    {
        if (!Pay(BuilderUpgradeCost()))
            return;
        UpgradeManager.BuilderCurrentLevel++;
        UpgradeManager.BuilderSave();
        Refresh();
    }

    public void OnPlantsClicked()
    {
        if (!Pay(PlantsUpgradeCost()))
            return;
        UpgradeManager.PlantsCurrentLevel++;
        UpgradeManager.PlantsSave();
        Refresh();
    }

    public void OnProductionClicked()
    {
        if (!Pay(ProductionUpgradeCost()))
            return;
        UpgradeManager.ProductionCurrentLevel++;
        UpgradeManager.ProductionSave();
        Refresh();
    }

    /// <summary>
    /// Calls SavePlaybackTime, then names Map as the destination in LoadingLEvel.LevelName before
    /// switching to the Loading scene.
    /// </summary>
    public void OnBackClicked()
    {
        AudioManager.Instance.ButtonDown();
        AudioManager.Instance.SavePlaybackTime();
        LoadingLEvel.LevelName = "Map";
        Application.LoadLevel("Loading");
    }
}
