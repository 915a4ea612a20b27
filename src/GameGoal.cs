/*
 * Tracks a level's completion goal: product counts to reach, a money amount, and which of three
 * timed phases (gold, silver, bronze) is running when both targets are met. InitializeGoal must
 * run first; it copies the targets and phase times from the level info, passes the times to the
 * GameTimeManager, publishes itself as Instance and subscribes to that manager's static phase-end
 * events. Outside code reports progress through CheakProductGoal and CheakMoneyGoal; whichever one
 * sees both targets met disables the timer and raises the static event for the current phase with
 * the timer's minutes and seconds. OnDestroy removes the phase subscriptions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameGoal : MonoBehaviour
{
    /// <summary>
    /// Product targets from the level info; each entry is an id and the count that must be reached,
    /// and an empty array means the level has no product goal.
    /// </summary>
    private Producsts[] _Prodcucts;

    /// <summary>
    /// Money target; zero means no money goal and leaves MoneyDone true from the start.
    /// </summary>
    private int Money;

    private int _GoldenTime;
    private int _SilverTime;
    private int _BronzeTime;

    public GameTimeManager _GameTime;

    /// <summary>
    /// Set in InitializeGoal rather than on Awake, so readers such as GoalItemPreview need that
    /// call to have run first.
    /// </summary>
    public static GameGoal Instance;

    /// <summary>
    /// ProductDone, once true, is never cleared, while MoneyDone can flip back; GoalDone keeps a
    /// completion event from being raised a second time.
    /// </summary>
    private bool ProductDone;
    private bool MoneyDone;
    private bool GoalDone;

    /// <summary>
    /// The phase callbacks hand over from gold to silver to bronze; after BronzeFinished all three
    /// are false and completion raises GoalHasFinished instead.
    /// </summary>
    private bool InGoldenTime;
    private bool InSilverTime;
    private bool InBornzeTime;


    /// <summary>
    /// Completion events, each passed the timer's current minutes and seconds; which one fires
    /// depends on the phase flag that is true when the goal completes.
    /// </summary>
    public static System.Action<int, int> GoalHasFinished;
    public static System.Action<int, int> InGoldFinished;
    public static System.Action<int, int> InSilverFinished;
    public static System.Action<int, int> InBronzeFinished;


    #region Grade
    // parameters
    // stage1:  pot #5 , coin (100)
    private Prize[] PrizeList;

    private int totalPotions = 5;
    private int totalCoins = 100;

    public struct Prize {
        public int Coin;
        public int Diamond;
    }
    #endregion

    // inner class

    [System.Serializable]
    public struct Producsts
    {
        public int Id;
        public int Count;
    }


    public Producsts[] GetGoalProducts()
    {
        return _Prodcucts;
    }

    public int GetMoneyGoal()
    {
        return Money;
    }

    void OnDestroy()
    {
        GameTimeManager.BronzeTimeFinsished -= BronzeFinished;
        GameTimeManager.SilverTimeFinished -= SilverFinished;
        GameTimeManager.GoldTimeFinished -= GoldFinished;
    }

    /// <summary>
    /// Levels 1 to 4 read PrizeList[0] to PrizeList[3], level 5 yields a zero coin, zero diamond
    /// prize, and any other level falls back to PrizeList[0]; for example level 3 returns
    /// PrizeList[2]. PrizeList comes from the level info, so it needs at least four entries for
    /// levels 1 to 4.
    /// </summary>
    public Prize GetPrizeinStage(int level) {
        switch (level) {
            case 1:
                return PrizeList[0];
            case 2:
                return PrizeList[1];
            case 3:
                return PrizeList[2];
            case 4:
                return PrizeList[3];
            case 5:
                Prize p;
                p = new Prize();
                p.Coin = 0;
                p.Diamond = 0;
                return p;
            default:
                return PrizeList[0];
        }
    }

    /// <summary>
    /// Must run before the check methods, the time getters and
    /// GoalItemPreview.InitializePreviewPanel. Calling it again adds a second subscription for each
    /// phase callback, while OnDestroy removes one of each.
    /// </summary>
    public void InitializeGoal(Levels.LevelsInformation info)
    {
        PrizeList = new Prize[4];

        // reg instanc
        Instance = this;

        _Prodcucts = info.GameGoals;

        Money = info.MoneyGoal;

        // Get time
        _GoldenTime = info.GoldenTime;

        _SilverTime = info.SilverTime;

        _BronzeTime = info.BronzeTime;

        // Each level starts in the gold phase with no goal reached.
        InGoldenTime = true;
        InSilverTime = false;
        InBornzeTime = false;
        GoalDone = false;

        // Set time counting
        _GameTime.SetGoldenTime(_GoldenTime);
        _GameTime.SetSilverTime(_SilverTime);
        _GameTime.SetBronzeTime(_BronzeTime);

        // Both targets start as met and are reopened only when the level sets them: a nonzero
        // Money or a non-empty product list. _Prodcucts must not be null here, since its Length is
        // read.
        MoneyDone = true;
        ProductDone = true;


        if (Money != 0)
        {
            MoneyDone = false;
        }

        // if in level, there is no Products goal, mark them as done
        if (_Prodcucts.Length != 0)
        {
            ProductDone = false;
        }

        // These events are static, so the subscriptions outlive this instance unless OnDestroy
        // removes them.
        GameTimeManager.BronzeTimeFinsished += BronzeFinished;
        GameTimeManager.SilverTimeFinished += SilverFinished;
        GameTimeManager.GoldTimeFinished += GoldFinished;

        // Replaces the array allocated at the top of this method; GetPrizeinStage reads this one.
        PrizeList = info.PrizeList;
        foreach (Prize p in PrizeList)
        {
        }

    }
    /// <summary>
    /// Never called. It repeats InitializeGoal's reset and subscription without
    /// setting Instance or the prize list.
    /// </summary>
    void Startt()
    {
        InGoldenTime = true;
        InSilverTime = false;
        InBornzeTime = false;
        GoalDone = false;

        // Set time counting
        _GameTime.SetGoldenTime(_GoldenTime);

        _GameTime.SetSilverTime(_SilverTime);

        _GameTime.SetBronzeTime(_BronzeTime);

        MoneyDone = true;
        ProductDone = true;


        if (Money != 0)
        {
            MoneyDone = false;
        }

        // if in level, there is no Products goal, mark them as done
        if (_Prodcucts.Length != 0)
        {
            ProductDone = false;
        }

        GameTimeManager.BronzeTimeFinsished += BronzeFinished;
        GameTimeManager.SilverTimeFinished += SilverFinished;
        GameTimeManager.GoldTimeFinished += GoldFinished;
    }

    /// <summary>
    /// Starting and stopping the count is left to callers; InitializeGoal only passes the phase
    /// lengths.
    /// </summary>
    public void StartTime()
    {
        _GameTime.SetStartTimeCounting(true);
    }

    public void DisableTime()
    {
        _GameTime.SetStartTimeCounting(false);
    }

    void Update()
    {
    }

    /// <summary>
    /// Each time getter forwards to the timer's matching getter through the out parameters.
    /// </summary>
    public void GetGoldenTimes(out int min, out int sec)
    {
        _GameTime.GetGoldenTimes(out min, out sec);
    }


    public void GetSelverTimes(out int min, out int sec)
    {
        _GameTime.GetSilverTimes(out min, out sec);
    }

    public void GetBronzeTimes(out int min, out int sec)
    {
        _GameTime.GetBronzTimes(out min, out sec);
    }


    // check if truck has finished his goals
    public void CheakProductGoal(SortedList<int, int> _Repo)
    {
        // Runs only until the product target is met, and every target must be reached: one id
        // below its count stops the scan. _Repo needs an entry for each goal id, because the
        // SortedList indexer throws KeyNotFoundException for a missing key. Example: targets {3:
        // 5, 8: 2} with repo {3: 5, 8: 1} leave ProductDone false; once id 8 reaches 2 it turns
        // true.
        if(!ProductDone)
        {
            bool notDone = false;

            for (int i = 0; i < _Prodcucts.Length; i++)
            {
                if(_Repo[_Prodcucts[i].Id] < _Prodcucts[i].Count)
                {
                    notDone = true;
                    break;
                }
            }


            if(!notDone)
            {
                ProductDone = true;

                // If money is not yet met, ProductDone stays true and a later CheakMoneyGoal call
                // raises the completion event.
                if (MoneyDone)
                {
                    GoalDone = true;
                    // Disabling the timer component stops Unity calling its Update; the time
                    // passed to the event is read right after.
                    _GameTime.enabled = false;

                    // The first true phase flag picks the event; when none is true because bronze
                    // has ended, GoalHasFinished fires.
                    if(InGoldenTime)
                    {

                        // talk to award / truck / maybe sanim  
                        if (InGoldFinished != null)
                        {
                            InGoldFinished( _GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                        }
                        print("InGoldenTime");

                    }
                    else if(InSilverTime)
                    {
                        // talk to award / truck / maybe sanim  
                        if (InSilverFinished != null)
                        {
                            InSilverFinished( _GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                        }
                        print("InSilverTime");
                    }
                    else if( InBornzeTime)
                    {
                        // talk to award / truck / maybe sanim  
                        if (InBronzeFinished != null)
                        {
                            InBronzeFinished( _GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                        }
                        print("InBornzeTime");
                    }
                    else
                    {
                        // talk to award / truck / maybe sanim                    
                        if (GoalHasFinished != null)
                        {
                            GoalHasFinished(_GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                        }
                        print("goalComplete");
                    }
                }
            }

        }
    }


    /// <summary>
    /// The money target is met when mon is at least Money. Unlike products, it can go back to unmet
    /// if mon drops later. The completion event fires once, on the first call with enough money
    /// while products are done.
    /// </summary>
    public void CheakMoneyGoal(int mon)
    {

        if(Money <= mon)
        {
            MoneyDone = true;

            // On levels without a product goal, ProductDone is true from the start, so a single
            // call with enough money completes the level.
            if (ProductDone && !GoalDone)
            {
                GoalDone = true;
                _GameTime.enabled = false;

                if (InGoldenTime)
                {

                    // talk to award / truck / maybe sanim  
                    if (InGoldFinished != null)
                    {
                        InGoldFinished( _GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                    }
                    print("InGoldenTime");

                }
                else if(InSilverTime)
                {
                    // talk to award / truck / maybe sanim  
                    if (InSilverFinished != null)
                    {
                        InSilverFinished( _GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                    }
                    print("InSilverTime");
                }
                else if( InBornzeTime)
                {
                    // talk to award / truck / maybe sanim  
                    if (InBronzeFinished != null)
                    {
                        InBronzeFinished( _GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                    }
                    print("InBornzeTime");
                }
                else
                {
                // talk to award / truck / maybe sanim                    
                if (GoalHasFinished != null)
                    {
                        GoalHasFinished(_GameTime.GetCurrentMin(), _GameTime.GetCurrentSec());
                    }
                    print("goalComplete");
                }
            }
           
        }
        else
        {

            MoneyDone = false;

        }

    }

    // time callbacks

    void BronzeFinished()
    {
        // Bronze ending leaves no phase active, so a later completion goes to GoalHasFinished.
        InBornzeTime = false;
    }


    void SilverFinished()
    {
        InSilverTime = false;
        InBornzeTime = true;

    }

    void GoldFinished()
    {
        // Gold hands over to silver; these callbacks run from the GameTimeManager static events
        // subscribed in InitializeGoal.
        InGoldenTime = false;
        InSilverTime = true;
    }
}
