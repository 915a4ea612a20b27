using System;
using UnityEngine;

/// <summary>
/// The player's coins and diamonds (saved) and the running level's cash. Every change raises the
/// matching event with its size, so the currency counters can follow it; coins and diamonds are
/// saved at once, and each change of cash is reported to the level's goal and its goal panel.
/// </summary>
public class MoneyManager : MonoBehaviour
{
    public static MoneyManager Instance;

    public static event Action<int> CoinDecreased;
    public static event Action<int> CoinIncreased;
    public static event Action<int> DiamondDecreased;
    public static event Action<int> DiamondIncreased;
    public static event Action<int> MoneyDecreased;
    public static event Action<int> MoneyIncreased;

    private int Coins;
    private int Diamonds;
    private int Money;

    void Awake()
    {
        Instance = this;
        Coins = int.Parse(DataBase.GetSecureString(DataBase.Keys.Coins, MainMenu.FinalAppleId));
        Diamonds = int.Parse(DataBase.GetSecureString(DataBase.Keys.Diamonds, MainMenu.FinalAppleId));
    }

    public int GetCurrentCoins() { return Coins; }

    public int GetCurrentDiamonds() { return Diamonds; }

    public int GetCourrentMoney() { return Money; }

    /// <summary>
    /// Adds cash; the level start adds its starting cash (LevelsInformation.DeafoultMoney) this way.
    /// </summary>
    public void Increase(int value)
    {
        Money += value;
        Raise(MoneyIncreased, value);
        ReportMoney();
    }

    /// <summary>
    /// Spends cash only when there is enough; true when paid.
    /// </summary>
    public bool Decrease(int value)
    {
        if (value > Money)
            return false;
        Money -= value;
        Raise(MoneyDecreased, value);
        ReportMoney();
        return true;
    }

    public void IncreaseCoins(int value)
    {
        Coins += value;
        Raise(CoinIncreased, value);
        SaveCurrencyToDB();
    }

    public bool DecreaseCoins(int value)
    {
        if (value > Coins)
            return false;
        Coins -= value;
        Raise(CoinDecreased, value);
        SaveCurrencyToDB();
        return true;
    }

    public void IncreaseDiamonds(int value)
    {
        Diamonds += value;
        Raise(DiamondIncreased, value);
        SaveCurrencyToDB();
    }

    public bool DecreaseDiamond(int value)
    {
        if (value > Diamonds)
            return false;
        Diamonds -= value;
        Raise(DiamondDecreased, value);
        SaveCurrencyToDB();
        return true;
    }

    public bool DecreaseDiamonds(int value)
    {
        return DecreaseDiamond(value);
    }

    /// <summary>
    /// Power-ups are paid in diamonds.
    /// </summary>
    public bool TrySpend(int diamonds)
    {
        return DecreaseDiamond(diamonds);
    }

    public void SaveCurrencyToDB()
    {
        DataBase.SetSecureString(DataBase.Keys.Coins, Coins.ToString(), MainMenu.FinalAppleId);
        DataBase.SetSecureString(DataBase.Keys.Diamonds, Diamonds.ToString(), MainMenu.FinalAppleId);
        UnityAnalyticsIntegration.SetUserCurrency(Diamonds, Coins);
    }

    /// <summary>
    /// Only while a level's goal is running (GameGoal.InitializeGoal has set its Instance).
    /// </summary>
    void ReportMoney()
    {
        if (GameGoal.Instance != null)
        {
            GameGoal.Instance.CheakMoneyGoal(Money);
            Hud_Manager.Instance.UpdateGoalItemPreviewPanel(-1, Money, false);
        }
    }

    static void Raise(Action<int> changed, int value)
    {
        if (changed != null)
            changed(value);
    }
}
