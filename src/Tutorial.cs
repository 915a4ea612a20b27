/*
 * Runs a chain of tutorial overlays: each step is a child object of this one, found by name and
 * switched on by a Start method, and a public handler wired to a UI click hides that step and
 * opens the next. Awake publishes the single instance through the static Instance field so other
 * scripts can call the Start methods and handlers. Fields cache each step's root once it is found,
 * and many handlers test those fields or bool gates such as RightPlace, so a click before its step
 * has opened, or a repeated click, does nothing. Finished chains are marked by storing 1 under a
 * DataBase key (main menu, map 1, map 2 and level tutorials 1 to 3), and finishing level tutorial
 * 2 also destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;


public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened Tutorial; outside scripts reach the
    /// step methods through it.
    /// </summary>
    public static Tutorial Instance;
    /// <summary>
    /// Shared gate for steps 37 and 39 to 42: each of those steps' Start methods sets it true, and
    /// the matching handler acts only while it is true and clears it, so one click counts once per
    /// step.
    /// </summary>
    private bool RightPlace;

    #region MainMenuPart

    /// <summary>
    /// Null until StartMainMenuTutorial finds it; while null, the start-button handler does nothing
    /// and stores nothing.
    /// </summary>
    GameObject MainMenuRoot;

    #endregion

    #region Part 1 ,2 , 3

    /// <summary>
    /// Roots of the three map-1 steps; each stays null until its Start method runs, and Unity's
    /// bool test on a null object is false, so the click handlers do nothing before then.
    /// </summary>
    GameObject MapRoot;
    GameObject MapLevelRoot;
    GameObject MapLevelInfoRoot;

    #endregion

    #region Level 1

    GameObject LevelRoot_1;

    GameObject LevelRoot_2;
    GameObject LevelRoot_2_dialog_1;
    GameObject LevelRoot_2_dialog_2;

    GameObject LevelRoot_3;
    GameObject LevelRoot_3_dialog_1;
    GameObject LevelRoot_3_dialog_2;

    GameObject LevelRoot_4;
    GameObject LevelRoot_4_dialog_1;
    GameObject LevelRoot_4_dialog_2;

    /// <summary>
    /// HUD goal-preview parts found by scene path in StartLevel_1_Tutorial; the products and
    /// golden-time pieces are hidden there and shown again one group per step, products at step 2
    /// and the time frame with the golden slot at step 3.
    /// </summary>
    GameObject GameGoalRepository;
    GameObject GameGoalProducts;
    /// <summary>
    /// Two entries: [0] is the time frame and [1] the golden slot, switched together.
    /// </summary>
    GameObject[] GameGoalGoldenTime;
    GameObject ClickObject;

    GameObject LevelRoot_5;
    GameObject LevelRoot_6;
    GameObject LevelRoot_7;
    GameObject LevelRoot_8;
    GameObject LevelRoot_9;
    GameObject LevelRoot_10;
    GameObject LevelRoot_11;
    GameObject LevelRoot_12;
    GameObject LevelRoot_13;
    GameObject LevelRoot_14;
    GameObject LevelRoot_15;
    GameObject LevelRoot_15Dialog1;
    GameObject LevelRoot_15Dialog2;
    GameObject LevelRoot_15Blocker;
    GameObject LevelRoot_15_Click;
    GameObject LevelRoot_15_Dialog3;
    GameObject LevelRoot_16;
    GameObject LevelRoot_17;
    GameObject LevelRoot_18;

    /// <summary>
    /// Gates for the two seeds clicks: set when steps 9 and 12 open and cleared when their handlers
    /// advance, so a seeds click outside those steps is ignored.
    /// </summary>
    bool level_10Access;
    bool level_11Access;

    #endregion

    #region Last Level Game 1

    GameObject EndGame_19;
    GameObject EndGame_20;
    GameObject EndGame_21;
    GameObject EndGame_22;
    GameObject EndGame_23;
    GameObject EndGame_24;
    GameObject EndGame_25;
    GameObject EndGame_26;
    GameObject EndGame_27;
    GameObject EndGameDialog_19_1;
    GameObject EndGameDialog_19_2;
    GameObject EndGameDialog_26_1;
    GameObject EndGameDialog_26_2;

    /// <summary>
    /// setSortingLevel and BacksetSortingLevel are called around the end of the level-1 tutorial:
    /// set when step 18 closes and at step 19, back at step 22, set at step 23, back when step 27
    /// closes.
    /// </summary>
    public SortingLayerName MedalCup;
    /// <summary>
    /// Hidden when the end-game chain starts at step 19.
    /// </summary>
    public GameObject NewHighScore;

    #endregion

    #region  second Partgame 



    GameObject Level2_30;
    GameObject Level2_31;
    GameObject Level2_32;
    GameObject Level2_33;
    GameObject Level2_34;
    GameObject Level2_35;
    GameObject Level2_36;
    GameObject Level2_37;
    GameObject Level2_38;
    GameObject Level2_39;
    GameObject Level2_40;
    GameObject Level2_41;
    GameObject Level2_42;
    GameObject Level2_43;
    GameObject Level2_44;
    MoneyScreenManager money;

    GameObject level2Dialog_43_1;
    GameObject level2Dialog_43_2;
    /// <summary>
    /// Switched by RepositoryProtection: hidden when steps 31, 32 and 37 open, shown after step
    /// 34's factory click.
    /// </summary>
    public GameObject RepoBlocker;
    /// <summary>
    /// Set when step 36's product click is handled; StartLevel2_37_Tutorial shows step 37 only
    /// while it is set and then clears it, so repeated calls open step 37 once.
    /// </summary>
    bool firstrepository;
    /// <summary>
    /// Second gate of the step-39 sell handler next to RightPlace: set when step 39 opens and on
    /// every step-40 back-to-repository click, cleared when the sell handler acts.
    /// </summary>
    bool mamad;
    /// <summary>
    /// True from step 35's factory click until step 36's product click.
    /// </summary>
    public bool WaitingforSelction;
    /// <summary>
    /// Gate for the bank click of step 44, so the completion write and Destroy run once.
    /// </summary>
    bool banktrue;

    #endregion

    #region Map2


    GameObject Map2_50;
    GameObject Map2_51;
    GameObject Map2_52;
    GameObject Map2_53;


    #endregion

    #region Part3

    GameObject Level3_60;
    GameObject Level3_61;
    /// <summary>
    /// Each is set when step 61, 62 or 63 opens and cleared by its handler, so the helicopter,
    /// cacao or import click advances the chain once.
    /// </summary>
    bool _61Right;
    GameObject Level3_62;
    bool _62Right;
    GameObject Level3_63;
    bool _63Right;


    #endregion
    /// <summary>
    /// Awake runs before Start, so Instance is already set when other objects loaded with this one
    /// call in from their Start methods.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {



    }


    #region Tutorial

    /// <summary>
    /// FindChild looks up a child by name or path under this transform; if none matches it returns
    /// null and the .gameObject access throws, a rule that holds for every step lookup below.
    /// </summary>
    public void StartMainMenuTutorial()
    {

        MainMenuRoot = transform.FindChild("MainMenu").gameObject;
        MainMenuRoot.SetActive(true);

    }

    /// <summary>
    /// Hides the overlay and stores MainMenuTutorial = 1. If StartMainMenuTutorial never ran,
    /// MainMenuRoot is null, the test fails and no flag is stored.
    /// </summary>
    public void MainMenu_OnStartButtonClicked()
    {

        if (MainMenuRoot)
        {

            MainMenuRoot.SetActive(false);

            DataBase.SetInt(DataBase.Keys.MainMenuTutorial, 1);

        }

    }

    #endregion

    #region Map 1,2,3


    /// <summary>
    /// Opens the first map step and turns off map scrolling through MapManager while the tour is
    /// shown.
    /// </summary>
    public void StartMapTutorial()
    {

        MapRoot = transform.FindChild("Map_1").gameObject;
        MapRoot.SetActive(true);
        MapManager.Instance.DisableScroll();
    }

    /// <summary>
    /// Map chain: spring click, then level click, then level-info click; each handler hides its own
    /// step and opens the next, and the last stores MapTutorial_1.
    /// </summary>
    public void Map_OnSpringClicked()
    {

        if (MapRoot)
        {
            MapRoot.SetActive(false);
            StartMapLevelTutorial();

        }

    }



    public void StartMapLevelTutorial()
    {

        MapLevelRoot = transform.FindChild("Map_2").gameObject;
        MapLevelRoot.SetActive(true);

    }

    public void Map_OnLevelClicked()
    {

        if (MapLevelRoot)
        {

            MapLevelRoot.SetActive(false);
            StartMapLevelInfoTutorial();

        }

    }


    public void StartMapLevelInfoTutorial()
    {
        MapLevelInfoRoot = transform.FindChild("Map_3").gameObject;
        MapLevelInfoRoot.SetActive(true);
    }

    /// <summary>
    /// Last map-1 step; storing MapTutorial_1 = 1 marks the map tour as done.
    /// </summary>
    public void Map_OnLevelInfoClicked()
    {
        if (MapLevelInfoRoot)
        {
            MapLevelInfoRoot.SetActive(false);
            DataBase.SetInt(DataBase.Keys.MapTutorial_1, 1);
        }

    }
    #endregion

    #region TheGameTutorial Frist Part
    /// <summary>
    /// GameObject.Find only returns active objects, so the HUD goal preview must be showing when
    /// this is called or the later SetActive calls throw. Products and golden-time pieces are
    /// hidden so steps 2 and 3 can reveal them one group at a time, and the back button is switched
    /// off until step 18.
    /// </summary>
    public void StartLevel_1_Tutorial()
    {
        LevelRoot_1 = transform.FindChild("Level_1").gameObject;

        GameGoalRepository = GameObject.Find("HUD/PopUps/GoalPreview/RepoProducts");
        GameGoalProducts = GameObject.Find("HUD/PopUps/GoalPreview/Products");
        GameGoalGoldenTime = new GameObject[2];
        GameGoalGoldenTime[0] = GameObject.Find("HUD/PopUps/GoalPreview/TimeFrame");
        GameGoalGoldenTime[1] = GameObject.Find("HUD/PopUps/GoalPreview/GoldenSlot");

        GameGoalProducts.SetActive(false);
        GameGoalGoldenTime[0].SetActive(false);
        GameGoalGoldenTime[1].SetActive(false);
        LevelRoot_1.SetActive(true);
        Levels.BackBattonEnabled = false;

    }

    /// <summary>
    /// Uses LevelRoot_1 directly, so StartLevel_1_Tutorial must have run first.
    /// </summary>
    public void Level_OnPart_1_ButtonClicked()
    {

        LevelRoot_1.SetActive(false);
        StartLevel_2_Tutorial();
    }

    void StartLevel_2_Tutorial()
    {
        LevelRoot_2 = transform.FindChild("Level_2").gameObject;
        LevelRoot_2.SetActive(true);
        GameGoalProducts.SetActive(true);

    }

    /// <summary>
    /// Switches step 2 from Dialog1 to Dialog2; the Dialog2 reference cached here is what
    /// Level_OnPart_2_Dialog_2_Clicked hides, so that handler must come after this one.
    /// </summary>
    public void Level_OnPart_2_Dialog_1_Clicked()
    {

        LevelRoot_2_dialog_1 = LevelRoot_2.transform.FindChild("DialogBox/Dialog1").gameObject;
        LevelRoot_2_dialog_1.SetActive(false);

        LevelRoot_2_dialog_2 = LevelRoot_2.transform.FindChild("DialogBox/Dialog2").gameObject;
        LevelRoot_2_dialog_2.SetActive(true);

    }

    /// <summary>
    /// Opens step 3 and then hides the whole step-2 root, so no part of step 2 stays visible.
    /// </summary>
    public void Level_OnPart_2_Dialog_2_Clicked()
    {

        LevelRoot_2_dialog_2.SetActive(false);
        StartLevel_3_Tutorial();
        LevelRoot_2.SetActive(false);

    }

    void StartLevel_3_Tutorial()
    {

        LevelRoot_3 = transform.FindChild("Level_3").gameObject;
        LevelRoot_3.SetActive(true);
        GameGoalGoldenTime[0].SetActive(true);
        GameGoalGoldenTime[1].SetActive(true);

    }

    /// <summary>
    /// Same two-dialog pattern as step 2; the Dialog2 reference cached here is used by the next
    /// handler.
    /// </summary>
    public void Level_OnPart_3_Dialog_1_Clicked()
    {

        LevelRoot_3_dialog_1 = LevelRoot_3.transform.FindChild("DialogBox/Dialog1").gameObject;
        LevelRoot_3_dialog_1.SetActive(false);

        LevelRoot_3_dialog_2 = LevelRoot_3.transform.FindChild("DialogBox/Dialog2").gameObject;
        LevelRoot_3_dialog_2.SetActive(true);


    }

    public void Level_OnPart_3_Dialog_2_Clicked()
    {

        LevelRoot_3_dialog_2.SetActive(false);
        StartLevel_4_Tutorial();
        LevelRoot_3.SetActive(false);

    }

    /// <summary>
    /// Sets Time.timeScale to normal speed (1) and calls GameGoal.DisableTime while the goal step
    /// is shown.
    /// </summary>
    void StartLevel_4_Tutorial()
    {
        Time.timeScale = 1;
        GameGoal.Instance.DisableTime();
        LevelRoot_4 = transform.FindChild("Level_4").gameObject;
        LevelRoot_4.SetActive(true);

    }

    /// <summary>
    /// Step 5 opens after a delay of 1 passed to MyTime.IInvoke; DisableTime is called again once
    /// the goal dialog is closed.
    /// </summary>
    public void Level_OnOkGoalClicked()
    {


        LevelRoot_4.SetActive(false);
        MyTime.IInvoke(() => { StartLevel_5_Tutorial(); }, 1);

        GameGoal.Instance.DisableTime();
    }

    /// <summary>
    /// The back button is switched off again, as it was at step 1.
    /// </summary>
    void StartLevel_5_Tutorial()
    {
        LevelRoot_5 = transform.FindChild("Level_5").gameObject;
        LevelRoot_5.SetActive(true);
        Levels.BackBattonEnabled = false;
    }

    /// <summary>
    /// Steps 5 to 8 form a plain click-through: each dialog handler hides its own root and opens
    /// the next step found by name, Level_6, Level_7 and Level_8.
    /// </summary>
    public void Level_OnPart_5_Dialog_1_Clicked()
    {
        LevelRoot_5.SetActive(false);
        StartLevel_6_Tutorial();
    }

    void StartLevel_6_Tutorial()
    {
        LevelRoot_6 = transform.FindChild("Level_6").gameObject;
        LevelRoot_6.SetActive(true);

    }

    public void Level_OnPart_6_Dialog_1_Clicked()
    {

        LevelRoot_6.SetActive(false);
        StartLevel_7_Tutorial();
    }

    void StartLevel_7_Tutorial()
    {

        LevelRoot_7 = transform.FindChild("Level_7").gameObject;
        LevelRoot_7.SetActive(true);

    }



    public void Level_OnPart_7_Dialog_1_Clicked()
    {

        LevelRoot_7.SetActive(false);
        StartLevel_8_Tutorial();
    }
    void StartLevel_8_Tutorial()
    {

        LevelRoot_8 = transform.FindChild("Level_8").gameObject;
        LevelRoot_8.SetActive(true);

    }


    public void Level_OnPart_8_Dialog_1_Clicked()
    {
        LevelRoot_8.SetActive(false);
        StartLevel_9_Tutorial();
    }

    /// <summary>
    /// Opening step 9 arms level_10Access, which the seeds handler needs.
    /// </summary>
    void StartLevel_9_Tutorial()
    {
        LevelRoot_9 = transform.FindChild("Level_9").gameObject;
        LevelRoot_9.SetActive(true);
        level_10Access = true;

    }

    /// <summary>
    /// Needs both the step-9 root and level_10Access; clearing the flag after advancing means that
    /// for the call order step 9, seeds, seeds, step 10 opens only once.
    /// </summary>
    public void Level_OnSeedsClicked()
    {

        if (LevelRoot_9 && level_10Access)
        {

            LevelRoot_9.SetActive(false);
            StartLevel_10_Tutorial();
            level_10Access = false;

        }

    }

    void StartLevel_10_Tutorial()
    {

        LevelRoot_10 = transform.FindChild("Level_10").gameObject;
        LevelRoot_10.SetActive(true);
    }

    /// <summary>
    /// The test is on the field, not on whether step 10 is active, so any buy-farm click after step
    /// 10 was first shown hides it and opens step 11.
    /// </summary>
    public void Level_OnBuyFarmClicked()
    {

        if (LevelRoot_10)
        {
            LevelRoot_10.SetActive(false);
            StartLevel_11_Tutorial();
        }

    }

    void StartLevel_11_Tutorial()
    {


        LevelRoot_11 = transform.FindChild("Level_11").gameObject;
        LevelRoot_11.SetActive(true);

    }

    /// <summary>
    /// Step 12 opens after a delay of .25 passed to MyTime.IInvoke.
    /// </summary>
    public void Level_OnDragClicked()
    {

        if (LevelRoot_11)
        {

            LevelRoot_11.SetActive(false);
            MyTime.IInvoke(() => { StartLevel_12_Tutorial(); }, .25f);

        }

    }


    /// <summary>
    /// Calls DisableTime again and arms level_11Access for the second seeds click.
    /// </summary>
    void StartLevel_12_Tutorial()
    {
        GameGoal.Instance.DisableTime();
        LevelRoot_12 = transform.FindChild("Level_12").gameObject;
        LevelRoot_12.SetActive(true);

        level_11Access = true;
    }

    /// <summary>
    /// Mirrors the first seeds handler: needs the step-12 root and level_11Access, and clears the
    /// flag so step 13 opens once.
    /// </summary>
    public void Level_OnSeeds2Clicked()
    {

        if (LevelRoot_12 && level_11Access)
        {
            LevelRoot_12.SetActive(false);
            StartLevel_13_Tutorial();
            level_11Access = false;

        }


    }

    void StartLevel_13_Tutorial()
    {

        LevelRoot_13 = transform.FindChild("Level_13").gameObject;
        LevelRoot_13.SetActive(true);
    }

    /// <summary>
    /// Like the first buy-farm handler, this tests only that LevelRoot_13 has been set.
    /// </summary>
    public void Level_OnBuyFarm2Clicked()
    {

        if (LevelRoot_13)
        {

            LevelRoot_13.SetActive(false);
            StartLevel_14_Tutorial();
        }

    }


    void StartLevel_14_Tutorial()
    {

        LevelRoot_14 = transform.FindChild("Level_14").gameObject;
        LevelRoot_14.SetActive(true);

    }

    public void Level_OnDrag2Clicked()
    {

        if (LevelRoot_14)
        {
            LevelRoot_14.SetActive(false);
            StartLevel_15_Tutorial();
        }

    }


    /// <summary>
    /// Calls GameGoal.StartTime after the DisableTime calls of steps 4 and 12, and caches the
    /// blocker and the Dialog2 click hint before showing the step; the blocker is shown at once.
    /// </summary>
    void StartLevel_15_Tutorial()
    {
        GameGoal.Instance.StartTime();
        LevelRoot_15 = transform.FindChild("Level_15").gameObject;
        LevelRoot_15Blocker = LevelRoot_15.transform.FindChild("Focos/Transparent/blocker").gameObject;
        LevelRoot_15_Click = LevelRoot_15.transform.FindChild("DialogBox/Dialog2/click").gameObject;
        LevelRoot_15.SetActive(true);
        LevelRoot_15Blocker.SetActive(true);
    }

    public void Level_OnPart_15_dialog1_Clicked()
    {
        if (LevelRoot_15)
        {
            LevelRoot_15Dialog1 = LevelRoot_15.transform.FindChild("DialogBox/Dialog1").gameObject;
            LevelRoot_15Dialog1.SetActive(false);

            LevelRoot_15Dialog2 = LevelRoot_15.transform.FindChild("DialogBox/Dialog2").gameObject;
            LevelRoot_15Dialog2.SetActive(true);
        }
    }

    /// <summary>
    /// Two paths. If Dialog2 has been cached by the dialog1 handler, its Ok button is made
    /// interactable and the click hint is shown. Otherwise both dialogs are found and hidden here
    /// and Level_OnPart_15_dialog2_Clicked runs at once, so the step jumps to Dialog3. Both paths
    /// need StartLevel_15_Tutorial to have run.
    /// </summary>
    public void Level_OnPart_15_dialog2_ActivateButton()
    {
        print("yes");
        if (LevelRoot_15Dialog2)
        {
            LevelRoot_15Dialog2.transform.FindChild("Ok").GetComponent<Button>().interactable = true;

            LevelRoot_15_Click.SetActive(true);
        }
        else
        {
            LevelRoot_15Dialog1 = LevelRoot_15.transform.FindChild("DialogBox/Dialog1").gameObject;
            LevelRoot_15Dialog1.SetActive(false);

            LevelRoot_15Dialog2 = LevelRoot_15.transform.FindChild("DialogBox/Dialog2").gameObject;
            LevelRoot_15Dialog2.SetActive(false);
            Level_OnPart_15_dialog2_Clicked();
        }
    }

    /// <summary>
    /// Hides LevelRoot_15Dialog2 without a check, so one of the two methods above must have cached
    /// it first.
    /// </summary>
    public void Level_OnPart_15_dialog2_Clicked()
    {
        if (LevelRoot_15)
        {
            LevelRoot_15_Dialog3 = LevelRoot_15.transform.FindChild("DialogBox/Dialog3").gameObject;
            LevelRoot_15_Dialog3.SetActive(true);
            LevelRoot_15Dialog2.SetActive(false);
        }
    }


    /// <summary>
    /// Closes all of step 15, Dialog3 included, by hiding its root.
    /// </summary>
    public void Level_OnPart_15_dialog3_Clicked()
    {

        if (LevelRoot_15)
        {
            LevelRoot_15.SetActive(false);
            StartLevel_16_Tutorial();
        }

    }


    void StartLevel_16_Tutorial()
    {

        LevelRoot_16 = transform.FindChild("Level_16").gameObject;
        LevelRoot_16.SetActive(true);

    }


    public void Level_OnDrag3Clicked()
    {
        if (LevelRoot_16)
        {

            LevelRoot_16.SetActive(false);
            StartLevel_17_Tutorial();

        }

    }


    void StartLevel_17_Tutorial()
    {
        LevelRoot_17 = transform.FindChild("Level_17").gameObject;
        LevelRoot_17.SetActive(true);


    }

    public void Level_OnDrag4Clicked()
    {

        if (LevelRoot_17)
        {
            LevelRoot_17.SetActive(false);
            StartLevel_18_Tutorial();

        }

    }

    void StartLevel_18_Tutorial()
    {

        LevelRoot_18 = transform.FindChild("Level_18").gameObject;
        LevelRoot_18.SetActive(true);


    }


    /// <summary>
    /// Ends the in-level part: calls MedalCup.setSortingLevel, hides step 18 and turns the back
    /// button on again, after it was switched off at steps 1 and 5. No DataBase key is stored here;
    /// LevelTutorial1 is stored when step 27 closes.
    /// </summary>
    public void Level_On_Part_18_DialogClicked()
    {

        if (LevelRoot_18)
        {

            MedalCup.setSortingLevel();
            LevelRoot_18.SetActive(false);
            Levels.BackBattonEnabled = true;

        }
    }

    #endregion

    /// <summary>
    /// Public entry of the end-game chain, steps 19 to 27; step 18 does not open it.
    /// </summary>
    public void StartEndGame_19_Tutorial()
    {

        MedalCup.setSortingLevel();
        NewHighScore.SetActive(false);
        EndGame_19 = transform.FindChild("Level_19").gameObject;
        EndGame_19.SetActive(true);
    }

    /// <summary>
    /// Caches both step-19 dialogs; the Dialog2 reference is hidden by the next handler, so this
    /// one must run first.
    /// </summary>
    public void EndGame_OnPart_19_Dialog_1_Clicked()
    {
        EndGameDialog_19_1 = EndGame_19.transform.FindChild("DialogBox/Dialog1").gameObject;
        EndGameDialog_19_2 = EndGame_19.transform.FindChild("DialogBox/Dialog2").gameObject;
        EndGameDialog_19_1.SetActive(false);
        EndGameDialog_19_2.SetActive(true);
    }

    public void EndGame_OnPart_19_Dialog_2_Clicked()
    {

        EndGameDialog_19_2.SetActive(false);
        EndGame_19.SetActive(false);
        StartEndGame_20_Tutorial();
    }

    void StartEndGame_20_Tutorial()
    {

        EndGame_20 = transform.FindChild("Level_20").gameObject;
        EndGame_20.SetActive(true);

    }


    public void EndGame_OnPart_20_Dialog_1_Clicked()
    {

        EndGame_20.SetActive(false);
        StartEndGame_21_Tutorial();
    }

    void StartEndGame_21_Tutorial()
    {

        EndGame_21 = transform.FindChild("Level_21").gameObject;
        EndGame_21.SetActive(true);
    }

    public void EndGame_OnPart_21_Dialog_1_Clicked()
    {

        EndGame_21.SetActive(false);
        StartEndGame_22_Tutorial();


    }

    /// <summary>
    /// BacksetSortingLevel is called here, and setSortingLevel again when step 23 opens.
    /// </summary>
    void StartEndGame_22_Tutorial()
    {
        MedalCup.BacksetSortingLevel();

        EndGame_22 = transform.FindChild("Level_22").gameObject;
        EndGame_22.SetActive(true);

    }

    public void EndGame_OnPart_22_Dialog_1_Clicked()
    {


        EndGame_22.SetActive(false);
        StartEndGame_23_Tutorial();


    }


    void StartEndGame_23_Tutorial()
    {
        MedalCup.setSortingLevel();
        EndGame_23 = transform.FindChild("Level_23").gameObject;
        EndGame_23.SetActive(true);


    }

    public void EndGame_OnPart_23_Dialog_1_Clicked()
    {


        EndGame_23.SetActive(false);
        StartEndGame_24_Tutorial();


    }


    void StartEndGame_24_Tutorial()
    {

        EndGame_24 = transform.FindChild("Level_24").gameObject;
        EndGame_24.SetActive(true);

    }


    public void EndGame_OnPart_24_Dialog_1_Clicked()
    {

        EndGame_24.SetActive(false);
        StartEndGame_25_Tutorial();


    }


    void StartEndGame_25_Tutorial()
    {

        EndGame_25 = transform.FindChild("Level_25").gameObject;
        EndGame_25.SetActive(true);

    }


    public void EndGame_OnPart_25_Dialog_1_Clicked()
    {

        EndGame_25.SetActive(false);
        StartEndGame_26_Tutorial();


    }

    void StartEndGame_26_Tutorial()
    {

        EndGame_26 = transform.FindChild("Level_26").gameObject;
        EndGame_26.SetActive(true);

    }

    /// <summary>
    /// Same two-dialog pattern as step 19; Dialog2 is cached here for the next handler.
    /// </summary>
    public void EndGame_OnPart_26_Dialog_1_Clicked()
    {

        EndGameDialog_26_1 = EndGame_26.transform.FindChild("DialogBox/Dialog1").gameObject;
        EndGameDialog_26_2 = EndGame_26.transform.FindChild("DialogBox/Dialog2").gameObject;
        EndGameDialog_26_1.SetActive(false);
        EndGameDialog_26_2.SetActive(true);

    }


    public void EndGame_OnPart_26_Dialog_2_Clicked()
    {

        EndGameDialog_26_2.SetActive(false);
        EndGame_26.SetActive(false);
        StartEndGame_27_Tutorial();
    }


    void StartEndGame_27_Tutorial()
    {

        EndGame_27 = transform.FindChild("Level_27").gameObject;
        EndGame_27.SetActive(true);



    }


    /// <summary>
    /// Closes the level-1 tutorial: calls BacksetSortingLevel, stores LevelTutorial1 = 1, then
    /// calls the best-player button check on End_G_P_M, after the flag is stored.
    /// HUD/ENDGoalPreview must be active, since GameObject.Find skips inactive objects.
    /// </summary>
    public void EndGame_OnPart_27_Dialog_1_Clicked()
    {

        EndGame_27.SetActive(false);
        MedalCup.BacksetSortingLevel();
        DataBase.SetInt(DataBase.Keys.LevelTutorial1, 1);
        GameObject.Find("HUD/ENDGoalPreview").GetComponent<End_G_P_M>().CheakAgianFor_ShoeBestPlayerButton();


    }

    /// <summary>
    /// true shows RepoBlocker and false hides it; RepoBlocker is not looked up here, so it must be
    /// assigned before the level-2 chain calls this.
    /// </summary>
    public void RepositoryProtection(bool cond)
    {

        RepoBlocker.SetActive(cond);
    }

    /// <summary>
    /// Entry to level tutorial 2, steps 30 to 44.
    /// </summary>
    public void StartLevel2_30_Tutorial()
    {
        Level2_30 = transform.FindChild("Level_30").gameObject;
        Level2_30.SetActive(true);
    }

    public void Level2_OnPart_30_i_clicked()
    {
        // When step 30 is not showing, the same info click is passed on to the step 33 handler.
        // That handler does nothing unless Level_33 was started and is active, which lets one
        // button serve both steps.
        if (Level2_30.activeSelf)
        {
            Level2_30.SetActive(false);
            StartLevel2_31_Tutorial();
        }
        else
        {
           
            Level2_OnPart_33_i_clicked();
        }
    }
    /// <summary>
    /// Hides the repository blocker while the factory purchase steps run.
    /// </summary>
    void StartLevel2_31_Tutorial()
    {
        Level2_31 = transform.FindChild("Level_31").gameObject;
        Level2_31.SetActive(true);
        RepositoryProtection(false);
    }
    public void Level2_OnPart_31_BuyFactory_clicked()
    {
        Level2_31.SetActive(false);
        StartLevel2_32_Tutorial();
    }
    void StartLevel2_32_Tutorial()
    {
        Level2_32 = transform.FindChild("Level_32").gameObject;
        Level2_32.SetActive(true);
        RepositoryProtection(false);
    }
    public void Level2_OnPart_32_BuyWorker()
    {
        Level2_32.SetActive(false);
        StartLevel2_33_Tutorial();
    }
    void StartLevel2_33_Tutorial()
    {
        Level2_33 = transform.FindChild("Level_33").gameObject;
        Level2_33.SetActive(true);
    }
    public void Level2_OnPart_33_i_clicked()
    {
        if (Level2_33 && Level2_33.activeSelf)
        {


            Level2_33.SetActive(false);
            StartLevel2_34_Tutorial();
        }
    }
    void StartLevel2_34_Tutorial()
    {
        Level2_34 = transform.FindChild("Level_34").gameObject;
        Level2_34.SetActive(true);
    }
    /// <summary>
    /// Step 34 opens no next step here; it raises the repository blocker, and the chain goes on
    /// only when StartLevel2_35_Tutorial is called from outside.
    /// </summary>
    public void Level2_OnPart_34_BuyFactory_clicked()
    {
        Level2_34.SetActive(false);
        RepositoryProtection(true);
    }
    public void StartLevel2_35_Tutorial()
    {
        Level2_35 = transform.FindChild("Level_35").gameObject;
        Level2_35.SetActive(true);
    }
    /// <summary>
    /// Acts only while step 35 is showing; WaitingforSelction is set at once, while step 36 opens
    /// after a delay of .25 passed to MyTime.IInvoke.
    /// </summary>
    public void Level2_OnPart_35_clickOnFactory_clicked()
    {
        if (Level2_35.activeSelf)
        {
            Level2_35.SetActive(false);
            MyTime.IInvoke(() => { StartLevel2_36_Tutorial(); }, .25f);
            WaitingforSelction = true;



        }
    }
    void StartLevel2_36_Tutorial()
    {
        Level2_36 = transform.FindChild("Level_36").gameObject;
        Level2_36.SetActive(true);

    }
    /// <summary>
    /// Handles step 36's product click while that step is showing, and arms firstrepository for
    /// StartLevel2_37_Tutorial.
    /// </summary>
    public void Level2_OnPart_35_clickOnFactoryProduct_clicked()
    {
        if (Level2_36.activeSelf)
        {
            Level2_36.SetActive(false);

            WaitingforSelction = false;
            firstrepository = true;
        }
    }
    /// <summary>
    /// Shows step 37 with RightPlace armed and lowers the repository blocker, only while
    /// firstrepository is set.
    /// </summary>
    public void StartLevel2_37_Tutorial()
    {
        if (firstrepository)
        {
            Level2_37 = transform.FindChild("Level_37").gameObject;
            Level2_37.SetActive(true);
            RightPlace = true;
            firstrepository = false;
            RepositoryProtection(false);

        }
    }
    /// <summary>
    /// The repository click moves from step 37 to 38 only while RightPlace is armed.
    /// </summary>
    public void Level2_OnPart_37_clickOnrepository_clicked()
    {
        print(RightPlace);
        if (RightPlace)
        {
            Level2_37.SetActive(false);
            RightPlace = false;
            StartLevel2_38_Tutorial();
        }

    }

    public void StartLevel2_38_Tutorial()
    {
        Level2_38 = transform.FindChild("Level_38").gameObject;
        Level2_38.SetActive(true);

    }

    public void Level2_OnPart_38_dialog_clicked()
    {
        Level2_38.SetActive(false);
        StartLevel2_39_Tutorial();
    }
    /// <summary>
    /// Arms both RightPlace and mamad; the sell handler needs both.
    /// </summary>
    public void StartLevel2_39_Tutorial()
    {
        Level2_39 = transform.FindChild("Level_39").gameObject;
        Level2_39.SetActive(true);
        RightPlace = true;
        mamad = true;
       
    }

    /// <summary>
    /// Sell handler for both steps 39 and 41. With both gates set it clears them; if step 39 is
    /// still showing it closes and opens step 40. Otherwise RightPlace is set back to true and the
    /// click goes to the step-41 handler. Trace: 39 open, sell opens 40 (RightPlace true);
    /// back-to-repos sets mamad, clears RightPlace and opens 41 (RightPlace true); sell finds both
    /// gates set and 39 inactive, so it forwards, and 41 closes and 42 opens.
    /// </summary>
    public void Level2_OnPart_39_SellProducst_clicked()
    {
        if (RightPlace && mamad)
        {
            mamad = false;
            RightPlace = false;
           
            if (Level2_39.activeSelf)
            {

               
                    
                Level2_39.SetActive(false);
                StartLevel2_40_Tutorial();
            }
            else
            {
              
                RightPlace = true;
                Level2_OnPart_41_SellProdcut_clicked();
                    
              
            }
         


        }
    }
    public void StartLevel2_40_Tutorial()
    {
       
        print(40);
        Level2_40 = transform.FindChild("Level_40").gameObject;
        Level2_40.SetActive(true);
        RightPlace = true;

    }
    /// <summary>
    /// Sets mamad on every call, even when RightPlace is false and nothing else happens, which
    /// re-arms the sell handler's second gate.
    /// </summary>
    public void Level2_OnPart_40_backtorepos_clicked()
    {
        print("40_backtorepos");
        mamad = true;
        print(RightPlace);
        if (RightPlace)
        {
           
            Level2_40.SetActive(false);
            RightPlace = false;
            StartLevel2_41_Tutorial();
        }
    }
    void StartLevel2_41_Tutorial()
    {
        print(41);
        Level2_41 = transform.FindChild("Level_41").gameObject;
        Level2_41.SetActive(true);
        RightPlace = true;
    }
    /// <summary>
    /// Reached directly from the step-41 click or through the forward in
    /// Level2_OnPart_39_SellProducst_clicked.
    /// </summary>
    public void Level2_OnPart_41_SellProdcut_clicked()
    {
        print("_41_SellProdcut");
        print(RightPlace);
        if (RightPlace)
        {
            Level2_41.SetActive(false);
            RightPlace = false;
            StartLevel2_42_Tutorial();
        }
    }
    void StartLevel2_42_Tutorial()
    {
        Level2_42 = transform.FindChild("Level_42").gameObject;
        Level2_42.SetActive(true);
        RightPlace = true;
    }
    /// <summary>
    /// The go-to-town click closes step 42 and opens the two-dialog step 43.
    /// </summary>
    public void Level2_OnPart_42_Gototwon_clicked()
    {
        if (RightPlace)
        {
            Level2_42.SetActive(false);
            RightPlace = false;
            StartLevel2_43_Tutorial();
        }
    }
    void StartLevel2_43_Tutorial()
    {
        Level2_43 = transform.FindChild("Level_43").gameObject;
        Level2_43.SetActive(true);
    }
    /// <summary>
    /// Caches both step-43 dialogs; the next handler hides the Dialog2 reference cached here.
    /// </summary>
    public void Level2_OnPart_43_dialog1_clicked()
    {
        level2Dialog_43_1 = Level2_43.transform.FindChild("DialogBox/Dialog1").gameObject;
        level2Dialog_43_2 = Level2_43.transform.FindChild("DialogBox/Dialog2").gameObject;
        level2Dialog_43_1.SetActive(false);
        level2Dialog_43_2.SetActive(true);
    }
    public void Level2_OnPart_43_dialog2_clicked()
    {
        level2Dialog_43_2.SetActive(false);
        Level2_43.SetActive(false);
        StartLevel2_44_Tutorial();

    }
    void StartLevel2_44_Tutorial()
    {
        Level2_44 = transform.FindChild("Level_44").gameObject;
        Level2_44.SetActive(true);
        banktrue = true;
    }
    /// <summary>
    /// Stores LevelTutorial2 = 1 and destroys this GameObject together with every remaining step
    /// child. Unity's Destroy takes effect at the end of the frame, so the banktrue reset on the
    /// next line still runs.
    /// </summary>
    public void Level2_OnPart_44_Bank_clicked()
    {
        if (banktrue)
        {
            Level2_44.SetActive(false);
            DataBase.SetInt(DataBase.Keys.LevelTutorial2, 1);
            Destroy(this.gameObject);
            banktrue = false;

        }
    }

    #region MapTutorial2

    /// <summary>
    /// Map-2 tour: four click-through steps, 50 to 53. Each handler uses its cached root directly,
    /// so that step's Start method must run first.
    /// </summary>
    public void StartMapTutorial2()
    {
        Map2_50 = transform.FindChild("Map_50").gameObject;
        Map2_50.SetActive(true);

    }
    public void Map2_onPArt_50_Clicked()
    {
        Map2_50.SetActive(false);
        StartMapTutorial2_51();
    }
    public void StartMapTutorial2_51()
    {
        Map2_51 = transform.FindChild("Map_51").gameObject;
        Map2_51.SetActive(true);

    }
    public void Map2_onPArt_51_Clicked()
    {
        Map2_51.SetActive(false);
        StartMapTutorial2_52();
    }
    public void StartMapTutorial2_52()
    {
        Map2_52 = transform.FindChild("Map_52").gameObject;
        Map2_52.SetActive(true);
    }
    public void Map2_onPArt_52_Clicked()
    {
        Map2_52.SetActive(false);
        StartMapTutorial2_53();
    }
    public void StartMapTutorial2_53()
    {
        Map2_53 = transform.FindChild("Map_53").gameObject;
        Map2_53.SetActive(true);
    }
    /// <summary>
    /// Last map-2 step; storing MapTutorial_2 = 1 marks the tour as done.
    /// </summary>
    public void Map2_onPArt_53_Clicked()
    {
        Map2_53.SetActive(false);
        DataBase.SetInt(DataBase.Keys.MapTutorial_2, 1);
    }
    #endregion


    #region 3


    /// <summary>
    /// Entry to level tutorial 3, steps 60 to 63.
    /// </summary>
    public void  StartLevelTutorial3_60()
    {
        Level3_60 = transform.FindChild("Level_60").gameObject;
        Level3_60.SetActive(true);
    }
    /// <summary>
    /// Uses Level3_60 directly, so StartLevelTutorial3_60 must have run first.
    /// </summary>
    public void level3_onPArt_60_DialogClicked()
    {
        Level3_60.SetActive(false);
        StartLevelTutorial3_61();
    }
    public void StartLevelTutorial3_61()
    {
        Level3_61 = transform.FindChild("Level_61").gameObject;
        Level3_61.SetActive(true);
        _61Right = true;
    }
    /// <summary>
    /// The helicopter click advances only while _61Right is armed, then clears it.
    /// </summary>
    public void level3_onPArt_61_HeliccopterClicked()
    {
        if (_61Right)
        {
            Level3_61.SetActive(false);
            StartLevelTutorial3_62();
            _61Right = false;
        }
    }
    public void StartLevelTutorial3_62()
    {
        Level3_62 = transform.FindChild("Level_62").gameObject;
        Level3_62.SetActive(true);
        _62Right = true;
    }
    /// <summary>
    /// The cacao click works like the helicopter click, gated by _62Right.
    /// </summary>
    public void level3_onPArt_62_CacaoCllciekd()
    {
        if (_62Right)
        {
            Level3_62.SetActive(false);
            StartLevelTutorial3_63();
            _62Right = false;
        }
    }
    public void StartLevelTutorial3_63()
    {
        Level3_63 = transform.FindChild("Level_63").gameObject;
        Level3_63.SetActive(true);
        _63Right = true;
    }

    public void level3_onPArt_63_ImportClciked()
    {
        if (_63Right)
        {
            Level3_63.SetActive(false);
            // The back button comes back on when level tutorial 3 is done; later import clicks
            // do nothing here.
            DataBase.SetInt(DataBase.Keys.LevelTutorial3, 1);
            Levels.BackBattonEnabled = true;
            _63Right = false;
        }
    }
    #endregion


}
