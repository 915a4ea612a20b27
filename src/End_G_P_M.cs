/*
 * Drives the end-of-level results window. INI wires it to four GameGoal finish events, and
 * whichever event fires first records the finish time, the reward and a status code from "1" to
 * "4", then schedules ActivateWindow. ActivateWindow compares the time with the stored best, sends
 * it to the server for registered players and slides the panel in. It then runs a fixed timeline
 * of delayed callbacks that count up the time digits and coins, play the cup animation, and
 * finally pay out and save progress. The leaderboard handlers hide and restore the spine
 * animations using flags set along that timeline.
 */
using NBidi;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class End_G_P_M : MonoBehaviour
{

    private Text Title;
    /// <summary>
    /// Finish time split into single digits as strings: [0] seconds ones, [1] seconds tens, [2]
    /// minutes ones, [3] minutes tens. The finish handlers fill it and ActivateWindow parses it.
    /// </summary>
    private string[] BTime_Value;
    /// <summary>
    /// Labels for those four digits, taken in child order 0 to 3 under TimeFrame, so the child
    /// order must match the digit order above.
    /// </summary>
    private Text[] Time_Value;

    private Text Coin_Value;
    private Text Diamond_Value;
    private Image Medal;

    private string filePath;

    public enum PlaneAnimationState
    {
        Updown = 0,
        DownUp = 1
    }


  

    Transform _transform;


    
    public Text EndTitile;

    RectTransform RootTransform;


    /// <summary>
    /// Markers whose local Y values give the start and end of the panel slide in PlayPlane.
    /// UpDown_Anim_Time is both the slide duration and the base offset for every delayed step in
    /// ActivateWindow.
    /// </summary>
    public RectTransform UpDown_Anim_S_Y;
    public RectTransform UpDown_Anim_E_Y;
    public float UpDown_Anim_Time;

    public GameObject PlantesRoot;

    public RectTransform CanvasRef;
    public GameObject PoolBuilder;




    RectTransform DiamondRect;
    RectTransform CoinRect;
    RectTransform MedalREct;

    public AudioClip WinSound;
    AudioSource AudioSrc;


    /// <summary>
    /// Coins and diamonds to award. The finish handler sets them, ActivateWindow may raise the
    /// coins, and they are paid out only in the final delayed step.
    /// </summary>
    int EndCoin;
    int EndDiamond;


    /// <summary>
    /// Status code for this run: "4" gold, "3" silver, "2" bronze, "1" finished without a medal. It
    /// is compared numerically with the stored level status, so only an improvement is saved.
    /// </summary>
    private string LevelStatusholder;
    /// <summary>
    /// Finish time in seconds, Min * 60 + Sec, compared with the stored best and saved in its place
    /// when it is lower.
    /// </summary>
    private int Finished_TotalSec;
    /// <summary>
    /// One-based level number parsed from the scene name; arrays from Levels are indexed with index
    /// - 1.
    /// </summary>
    private int index;


    public GameObject CupSoineRoot;
    SkeletonAnimation CupAnim;




    public GameObject NewBestSpineRoot;
    SkeletonAnimation bestAnim;




    /// <summary>
    /// Set by the first finish handler that runs; every later finish event is ignored, so the
    /// window opens once.
    /// </summary>
    bool IsActive;

    /// <summary>
    /// Prize of the stage already earned on this level, subtracted so that only the difference is
    /// paid.
    /// </summary>
    private GameGoal.Prize LastPrize;

    public GameObject NewHighScore;

    public Text Rank;

    public Button GoTOmapButton;
    public Button REstartButton;
    public Button RankingButton;

    /// <summary>
    /// Must run before any GameGoal finish event fires, since it caches the child labels,
    /// subscribes the handlers and reads LastPrize. It also hides the window until ActivateWindow
    /// shows it. Child lookups use fixed paths, so renaming those children breaks the cached
    /// references.
    /// </summary>
    public void INI()
    {
       filePath = "/sdcard/testfolder/Error.txt";
        CupAnim = CupSoineRoot.GetComponent<SkeletonAnimation>();
        bestAnim = NewBestSpineRoot.GetComponent<SkeletonAnimation>();

        AudioSrc = GetComponent<AudioSource>();
        _transform = transform;
        RootTransform = GetComponent<RectTransform>();
        Time_Value = new Text[4];
        Title = _transform.FindChild("Frame2").FindChild("Title").GetChild(0).GetComponent<Text>();
        Time_Value[0] = _transform.FindChild("TimeFrame").GetChild(0).GetComponent<Text>();
        Time_Value[1] = _transform.FindChild("TimeFrame").GetChild(1).GetComponent<Text>();
        Time_Value[2] = _transform.FindChild("TimeFrame").GetChild(2).GetComponent<Text>();
        Time_Value[3] = _transform.FindChild("TimeFrame").GetChild(3).GetComponent<Text>();
        BTime_Value = new string[4];

        Coin_Value = _transform.Find("Prize/Coin/Image/CValue").GetComponent<Text>();
        Diamond_Value = _transform.Find("Prize/Coin2/Image/CValue").GetComponent<Text>();
        Medal = _transform.FindChild("Prize/MEdal").GetComponent<Image>();
        GameGoal.InGoldFinished += IniForGold;
        GameGoal.InSilverFinished += IniForSilver;
        GameGoal.InBronzeFinished += IniForBronze;
        GameGoal.GoalHasFinished += IniJustforfun;
        gameObject.SetActive(false);


        CoinRect = Coin_Value.transform.parent.parent.GetComponent<RectTransform>();

        DiamondRect = Diamond_Value.transform.parent.parent.GetComponent<RectTransform>();
        MedalREct = Medal.transform.GetComponent<RectTransform>();

        index = int.Parse(Levels.Instance.GetSceneName());

        var levelStatus = Levels.LevelStauses[index - 1];

       
        // Stored status "4" maps to stage 1, "3" to stage 2, "2" to 3 and "1" to 4, the same stage
        // numbers the finish handlers request, so LastPrize is the prize of the status already
        // held.
        LastPrize = GameGoal.Instance.GetPrizeinStage(5 - int.Parse(levelStatus));

       // The title is the scene name followed by a fixed right-to-left phrase, which NBidi
       // reorders into visual order for the Text component.
       EndTitile.text = Levels.Instance.GetSceneName () + NBidi.NBidi.LogicalToVisual ("پایان مرحله");


    }

    /// <summary>
    /// Removes the handlers from the static GameGoal events so a destroyed window is not called on
    /// a later finish.
    /// </summary>
    void OnDestroy()
    {

        GameGoal.InGoldFinished -= IniForGold;
        GameGoal.InSilverFinished -= IniForSilver;
        GameGoal.InBronzeFinished -= IniForBronze;

        GameGoal.GoalHasFinished -= IniJustforfun;
    }

    public void OnRestartClicked()
    {
        Hud_Manager.Instance.OnSettingReStartClicked();
    }

    public void OnOkClicked()
    {
        CloseWindow();
    }

    private void CloseWindow()
    {
        // The destination is stored in LoadingLEvel.LevelName before the Loading scene is
        // requested.
        LoadingLEvel.LevelName = "Map";
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Server reply to SetLevelFinished. Its values are not used; it only chains the rank request,
    /// whose answer arrives in CallBack_GetPlayerRank.
    /// </summary>
    void CallBack_SetLevelFinishedFromServer(string besttime, string bestusername, string rank)
    {
		Client.Instance.GetPlayerOveralRank (RegisterManager.username, Levels.Instance.GetSceneName(), CallBack_GetPlayerRank);
    }

    public void CheakAgianFor_ShoeBestPlayerButton()
    {
        // "-1" is the username for which ActivateWindow skips server calls. In that case the
        // ranking button is hidden and the register prompt is shown.
        if (RegisterManager.username == "-1")
        {
            ShowBesetPlayerButton.SetActive(false);
            RegisterText.SetActive(true);
        }
        else
        {
            ShowBesetPlayerButton.SetActive(true);
            RegisterText.SetActive(false);
        }
    }

    void CallBack_GetPlayerRank(string levelrank, string globalrank)
    {
        ShowBesetPlayerButton.SetActive(true);

        if (Tutorial.Instance)
        {
            ShowBesetPlayerButton.SetActive(true);
            RegisterText.SetActive(false);
        }

        // Ranks arrive as strings and go through int.Parse, so a non-numeric reply throws here.
        // The level rank is also shown as received in the Rank label.
        LeaderBoradsScreen.Instance.SetGlobalRank(int.Parse(globalrank));
        LeaderBoradsScreen.Instance.SetLevelRank(int.Parse(levelrank));


        Rank.text = levelrank;
    }




    /// <summary>
    /// Runs 0.5 s after a finish handler, with the digits, reward and status already set. The
    /// synchronous part runs inside one try block. The delayed lambdas run later, outside it, so
    /// those that need protection carry their own try/catch that prints and saves the exception.
    /// </summary>
    void ActivateWindow()
    {

        try
        {


            if (RegisterManager.username == "-1")
            {
                ShowBesetPlayerButton.SetActive(false);
                RegisterText.SetActive(true);
            }
            else
            {
                // For a registered player the ranking button stays hidden here and is shown by
                // CallBack_GetPlayerRank once the server answers.
                ShowBesetPlayerButton.SetActive(false);
                RegisterText.SetActive(false);
            }

            // In the tutorial the ranking button is shown even for an unregistered player,
            // overriding the choice above.
            if (Tutorial.Instance)
            {
                ShowBesetPlayerButton.SetActive(true);
                RegisterText.SetActive(false);
            }









            if (Levels.Instance.GetSceneName() == "1" && Tutorial.Instance)
            {
                Tutorial.Instance.Level_On_Part_18_DialogClicked();
            }

            Time.timeScale = 1;

            // The buttons stay disabled until the final delayed step has paid out and saved
            // progress.
            GoTOmapButton.interactable = false;
            REstartButton.interactable = false;
            RankingButton.interactable = false;


            CupSoineRoot.SetActive(false);
            NewBestSpineRoot.SetActive(false);


            var bestTimes = Levels.DatabaseTotalSecArry;



            // Stored best time in seconds for this level.
            int TotalSecholder = int.Parse(bestTimes[index - 1]);


            var highScoreRect = NewHighScore.GetComponent<RectTransform>();


            var Center9 = highScoreRect.rect.center;
            var Global = highScoreRect.transform.TransformPoint(Center9);



            NewBestSpineRoot.transform.position = new Vector3(-2.93f,2.03f,0);

            // A faster time replaces the best in bestTimes and earns 20 extra coins unless the
            // stored value was 3599. Otherwise a run with no prize difference still gets 5 coins.
            // Example: EndCoin 0 and a stored best of 200; finishing in 150 gives 20, finishing in
            // 250 gives 5.
            if (Finished_TotalSec < TotalSecholder)
            {
                bestTimes[index - 1] = Finished_TotalSec.ToString();
                if (TotalSecholder != 3599)
                    EndCoin += 20;
                NewBestSpineRoot.SetActive(true);
                bestAnim.state.SetAnimation(0, "new_high_score", false);

                NewHighScoreEnable = true;
            }
            else if (EndCoin == 0)
                EndCoin += 5;



            // index is parsed again from the scene name before it is sent to the server and used
            // in the saves below.
            index = int.Parse(Levels.Instance.GetSceneName());

            if (RegisterManager.username != "-1")
                Client.Instance.SetLevelFinished(RegisterManager.username, index.ToString(), Finished_TotalSec.ToString(), CallBack_SetLevelFinishedFromServer);


            gameObject.SetActive(true);

            PlantesRoot.SetActive(false);
            PoolBuilder.SetActive(false);

            PlayPlane();

            Hud_Manager.Instance.DisableUpAndDownHuds();
            Hud_Manager.Instance.DisablePopUpAndMoney();

            var hudCanvas = Hud_Manager.Instance.transform.GetComponent<Canvas>();
            hudCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            hudCanvas.sortingLayerName = "WinPage";

            WinPageManager.Instance.Activate_FireWorks();

            Weather_Manager.instance.gameObject.SetActive(false);
            Weather_Manager.instance.enabled = false;

            AudioManager.Instance.PlayEffect(WinSound, AudioSrc, 1, true);

            AudioManager.Instance.StopMusicAndTheme();
            MyTime.IInvoke_Not_Global(() =>
            {
                AudioManager.Instance.TemporaryDisableSound();
            }, 0.6f);







            // Timeline measured from T = UpDown_Anim_Time. Digits start at T+0.24, T+0.5, T+0.76
            // and T+1.02, each counting up from 0 over 0.25 s. The balance label starts at T+1.25,
            // coins at T+1.26, the cup at T+2.25, and the payout and saves at T+5.75. With T = 1,
            // the buttons unlock 6.75 s after the window opens.
            MyTime.IInvoke_Not_Global(() =>
            {
                Time.timeScale = 1;
                StartCoroutine(textIncrementor(Time_Value[0], 0, int.Parse(BTime_Value[0]), 0.25f));
            }, UpDown_Anim_Time + 0.24f);

            MyTime.IInvoke_Not_Global(() =>
            {
                StartCoroutine(textIncrementor(Time_Value[1], 0, int.Parse(BTime_Value[1]), 0.25f));
            }, UpDown_Anim_Time + 0.25f + 0.25f);

            MyTime.IInvoke_Not_Global(() =>
            {

                StartCoroutine(textIncrementor(Time_Value[2], 0, int.Parse(BTime_Value[2]), 0.25f));



            }, UpDown_Anim_Time + 0.26f + 0.5f);


            MyTime.IInvoke_Not_Global(() =>
            {
                StartCoroutine(textIncrementor(Time_Value[3], 0, int.Parse(BTime_Value[3]), 0.25f));
            }, UpDown_Anim_Time + 0.27f + 0.75f);



            //Coin 
            MyTime.IInvoke_Not_Global(() =>
            {
                Time.timeScale = 1;

                try
                {


                    // The shiny hits are placed at the world-space centres of the coin and diamond
                    // panels, converted from their local rect centres.
                    var Center2 = CoinRect.rect.center;
                    var Global2 = CoinRect.transform.TransformPoint(Center2);

                    var Center3 = DiamondRect.rect.center;
                    var Global3 = DiamondRect.transform.TransformPoint(Center3);


                    Vector3[] HitHolder = new Vector3[2];

                    HitHolder[0] = Global2;
                    HitHolder[1] = Global3;


                    WinPageManager.Instance.Activate_ShinyHit(HitHolder);


                    // Counts the coin label from 0 up to the reward over one second.
                    StartCoroutine(textIncrementor(Coin_Value, 0, EndCoin, 1));

                }
                catch (Exception e)
                {
                    print("An error occurred Arrivel: '{0}'" + e);
                    SaveToFile.Save(e.ToString());
                }
            }, UpDown_Anim_Time + 0.26f + 1f);


            //Dimaond
            MyTime.IInvoke_Not_Global(() =>
            {
                // Counts the Diamond_Value label up to the coin balance plus EndCoin. The balance
                // is read before the final step adds EndCoin, so the label ends on the balance
                // that step will produce.
                var currentCoin = MoneyManager.Instance.GetCurrentCoins();
                    StartCoroutine(textIncrementor(Diamond_Value, 0, (currentCoin + EndCoin), 1f));
            }, UpDown_Anim_Time + 0.25f + 1f);


            //Medal
            MyTime.IInvoke_Not_Global(() =>
            {
                Time.timeScale = 1;

                try
                {
                    var Center = MedalREct.rect.center;
                    var Global = MedalREct.transform.TransformPoint(Center);
				
                    CupSoineRoot.SetActive(true);
                    MedalEnabled = true;
                    // The cup animation follows the status code. Status "1", or any other value,
                    // hides the cup and clears MedalEnabled so that closing the leaderboard does
                    // not show it again.
                    switch (LevelStatusholder)
                    {
                        case "4":
                            CupAnim.state.SetAnimation(0, "cup_gold", false);
                            WinPageManager.Instance.Activate_Glow(Global);


                            break;
                        case "3":
                            CupAnim.state.SetAnimation(0, "cup_silver", false);
                            WinPageManager.Instance.Activate_Glow(Global);
                            break;

                        case "2":
					
                            CupAnim.state.SetAnimation(0, "cup_boronz", false);
                        WinPageManager.Instance.Activate_Glow(Global);
                            break;

                        default:
                            CupSoineRoot.SetActive(false);
                            MedalEnabled = false;
                            break;
                    }

                    // The cup is moved onto the world-space centre of the medal image.
                    CupSoineRoot.transform.position = Global;
                }
                catch (Exception e)
                {
                    print("An error occurred In ENDGM: '{0}'" + e);
                    SaveToFile.Save(e.ToString());
                }
            }, UpDown_Anim_Time + 0.25f + 1f + 1f);



            MyTime.IInvoke_Not_Global(() =>
            {
                Time.timeScale = 1;
                try
                {
                    // The payout happens here, after the counters finish, and the new totals are
                    // read back from MoneyManager for saving right after.
                    MoneyManager.Instance.IncreaseCoins(EndCoin);
                    MoneyManager.Instance.IncreaseDiamonds(EndDiamond);


                    // bestTimes already holds the new best if one was set, so joining it saves the
                    // updated list.
                    DataBase.SetSecureString(DataBase.Keys.LevelTimeStatue, String.Join(",", bestTimes), MainMenu.FinalAppleId);


                        DataBase.SetSecureString(DataBase.Keys.Coins, (MoneyManager.Instance.GetCurrentCoins()).ToString(), MainMenu.FinalAppleId);

                    DataBase.SetSecureString(DataBase.Keys.Diamonds, (MoneyManager.Instance.GetCurrentDiamonds()).ToString(), MainMenu.FinalAppleId);


                    var levelStatuses = Levels.LevelStauses;

                    var CheakLevelStateHolder = int.Parse(LevelStatusholder);
                    var CureenrLevelSstate = int.Parse(levelStatuses[index - 1]);

                    // The stored status is only raised, never lowered. A bronze run ("2") on a
                    // level stored as "4" leaves the stored gold.
                    if (CheakLevelStateHolder > CureenrLevelSstate)
                    {
                        levelStatuses[index - 1] = LevelStatusholder;
                        DataBase.SetSecureString(DataBase.Keys.LevelsStatus, String.Join(",", levelStatuses), MainMenu.FinalAppleId);
                    }



                    var lastlevel = Levels.currentlevelInDatabase;

                    // CurrentLevel only moves forward, and analytics is told about a level only
                    // the first time it becomes the furthest one.
                    if (index > lastlevel)
                    {
                        DataBase.SetSecureString(DataBase.Keys.CurrentLevel, index.ToString(), MainMenu.FinalAppleId);
                        UnityAnalyticsIntegration.SetLastLevel(index.ToString());
                    }

                    DataBase.SetInt(DataBase.Keys.LastTempLevel, index);


                    GoTOmapButton.interactable = true;
                    REstartButton.interactable = true;
                    RankingButton.interactable = true;


                    // On level 1 the tutorial continues only after the payout, following the
                    // tutorial step triggered when the window opened.
                    if (Levels.Instance && Levels.Instance.GetSceneName() == "1" && Tutorial.Instance)
                    {
                        Tutorial.Instance.StartEndGame_19_Tutorial();
                    }
                }
                catch (Exception e)
                {
                    print("An error occurred Arrivel: '{0}'" + e);
                    SaveToFile.Save(e.ToString());
                }
            }, UpDown_Anim_Time + 0.25f + 1f + 1f + 3.5f);
        }
        catch (Exception e)
        {
            print("An error occurred Arrivel: '{0}'" + e);
            SaveToFile.Save(e.ToString());
        }
    }

    /// <summary>
    /// Slides the root rect along Y from the start marker's local Y to the end marker's over
    /// UpDown_Anim_Time; the delays in ActivateWindow are measured from this same duration.
    /// </summary>
    public void PlayPlane()
    {

            Move.Instance.TweenfloatRect(RootTransform, UpDown_Anim_S_Y.localPosition.y, UpDown_Anim_E_Y.localPosition.y, UpDown_Anim_Time,
                Move.Axis.Y, false);

    }

    /// <summary>
    /// Interpolates localScale from from to to over time seconds, one step per frame, using
    /// Time.deltaTime or MyTime.DeltaTime according to useGlobalTime. Vector3.Lerp clamps past 1,
    /// so the last frame lands exactly on to.
    /// </summary>
    IEnumerator ScaleUp(Transform trans, Vector3 @from, Vector3 to, float time,bool useGlobalTime= true)
    {
        float i = 0f;
        float rate = 1f / time;
        while (i < 1f)
        {
            if (useGlobalTime)
                i += Time.deltaTime * rate;
            else
                i += MyTime.DeltaTime * rate;

            Vector3 Delta = Vector3.Lerp(@from, to, i);

            trans.localScale = new Vector3(Delta.x, Delta.y, Delta.z);
            yield return null;
        }
    }

    /// <summary>
    /// Counts a label from from to to over time seconds of MyTime.DeltaTime. Progress i runs from 0
    /// to 1, and each whole unit of the count is worth 1/(to - from) of it.
    /// </summary>
    IEnumerator textIncrementor(Text tex, int from, int to, float time)
    {
        float i = 0f;
        float rate = 1f / time;

        var Disance = to - from;

        if (Disance <= 0)
        {
            yield return null;
        }

        var eachIncreatorIn1 = 1f/ Disance;


        float lastI = 0f;
        int Value = from;

        float reminders = 0f;
        int q = 0;

        while (i < 1)
        {
            i += MyTime.DeltaTime * rate;



            // Progress is gathered until it exceeds one unit, then turned into whole steps, with
            // the leftover carried in reminders. Example: 0 to 40 gives units of 0.025; a frame
            // adding 0.06 yields q = 2, Value 2 and a remainder of 0.01.
            var temp = (i - lastI);
            if (temp > eachIncreatorIn1)
            {


                reminders += temp;
                q = (int)(reminders / eachIncreatorIn1);
                reminders = reminders % eachIncreatorIn1;


                Value += q;
                tex.text = Value.ToString();
                lastI = i;
            }

            yield return null;
        }

        // The final text is set exactly to to, covering any steps lost to rounding or a last frame
        // that overshot.
        tex.text = (to).ToString();
    }




    /// <summary>
    /// Handles a gold finish. Example: Min 3 and Sec 47 give digits 7, 4, 3, 0 and
    /// Finished_TotalSec 227. The reward is the stage 1 prize minus LastPrize, clamped to the range
    /// 0 to the prize. If the held prize is worth 60 coins and the stage 1 prize is 100, EndCoin is
    /// 40.
    /// </summary>
    private void IniForGold(int Min, int Sec)
    {

        if (IsActive) return;

        IsActive = true;

        BTime_Value[0] = (Sec % 10).ToString(); //sec % 10
        BTime_Value[1] = (Sec / 10).ToString(); //sec / 10
        BTime_Value[2] = (Min % 10).ToString(); //Min % 10
        BTime_Value[3] = (Min / 10).ToString(); //MIn / 10

        var prize = GameGoal.Instance.GetPrizeinStage(1);
        EndCoin = Mathf.Clamp(prize.Coin - LastPrize.Coin, 0, prize.Coin);
        EndDiamond = Mathf.Clamp(prize.Diamond - LastPrize.Diamond, 0, prize.Diamond);

        LevelStatusholder = "4";


        Finished_TotalSec = Min * 60 + Sec;


        MyTime.IInvoke(() =>
        {
            ActivateWindow();
        }, 0.5f);
    }

    /// <summary>
    /// Same flow as IniForGold, using stage 2, the silver sprite and status "3". If the held prize
    /// already matches or exceeds the stage 2 prize, the clamp gives 0.
    /// </summary>
    private void IniForSilver(int Min, int Sec)
    {
        if (IsActive) return;

        IsActive = true;
        BTime_Value[0] = (Sec % 10).ToString(); //sec % 10
        BTime_Value[1] = (Sec / 10).ToString(); //sec / 10
        BTime_Value[2] = (Min % 10).ToString(); //Min % 10
        BTime_Value[3] = (Min / 10).ToString(); //MIn / 10

        Medal.sprite = Hud_Manager.Instance.SelverMedal;

        var prize = GameGoal.Instance.GetPrizeinStage(2);
        EndCoin = Mathf.Clamp(prize.Coin - LastPrize.Coin, 0, prize.Coin);
        EndDiamond = Mathf.Clamp(prize.Diamond - LastPrize.Diamond, 0, prize.Diamond);
        LevelStatusholder = "3";

        Finished_TotalSec = Min * 60 + Sec;

        MyTime.IInvoke(() =>
        {
            ActivateWindow();
        }, 0.5f);
    }




    /// <summary>
    /// Same flow with stage 3, the bronze sprite and status "2".
    /// </summary>
    private void IniForBronze(int Min, int Sec)
    {
        if (IsActive) return;

        IsActive = true;
        BTime_Value[0] = (Sec % 10).ToString(); //sec % 10
        BTime_Value[1] = (Sec / 10).ToString(); //sec / 10
        BTime_Value[2] = (Min % 10).ToString(); //Min % 10
        BTime_Value[3] = (Min / 10).ToString(); //MIn / 10



        Medal.sprite = Hud_Manager.Instance.BronzeMedal;

        var prize = GameGoal.Instance.GetPrizeinStage(3);
        EndCoin = Mathf.Clamp(prize.Coin - LastPrize.Coin, 0, prize.Coin);
        EndDiamond = Mathf.Clamp(prize.Diamond - LastPrize.Diamond, 0, prize.Diamond);
        LevelStatusholder = "2";

        Finished_TotalSec = Min * 60 + Sec;

        MyTime.IInvoke(() =>
        {
            ActivateWindow();
        }, 0.5f);
    }

    /// <summary>
    /// Same flow with stage 4 and status "1", for which ActivateWindow shows no cup.
    /// </summary>
    private void IniJustforfun(int Min, int Sec)
    {
        if (IsActive) return;

        IsActive = true;
        BTime_Value[0] = (Sec % 10).ToString(); //sec % 10
        BTime_Value[1] = (Sec / 10).ToString(); //sec / 10
        BTime_Value[2] = (Min % 10).ToString(); //Min % 10
        BTime_Value[3] = (Min / 10).ToString(); //MIn / 10

        Medal.sprite = Hud_Manager.Instance.MetalMedal;

        var prize = GameGoal.Instance.GetPrizeinStage(4);
        EndCoin = Mathf.Clamp(prize.Coin - LastPrize.Coin, 0, prize.Coin);
        EndDiamond = Mathf.Clamp(prize.Diamond - LastPrize.Diamond, 0, prize.Diamond);
        LevelStatusholder = "1";
        Finished_TotalSec = Min * 60 + Sec;

        MyTime.IInvoke(() =>
        {
            ActivateWindow();
        }, 0.5f);
    }

  
    /// <summary>
    /// The ranking button and the register prompt, toggled by registration state and by whether a
    /// tutorial is running.
    /// </summary>
    public GameObject ShowBesetPlayerButton;
    public GameObject RegisterText;


    /// <summary>
    /// Hides both spine animations before opening the leaderboard for the level parsed from
    /// Levels.SceneName.
    /// </summary>
    public void OnShowBstPlayerRanking()
    {
        CupSoineRoot.SetActive(false);
        NewBestSpineRoot.SetActive(false);
        LeaderBoradsScreen.Instance.INI(int.Parse(Levels.SceneName));
    }

    /// <summary>
    /// Restores only the animations that ActivateWindow actually showed, tracked by MedalEnabled
    /// and NewHighScoreEnable.
    /// </summary>
    public void OnCloseLeaderBoard()
    {
        if (MedalEnabled)
        CupSoineRoot.SetActive(true);

        if(NewHighScoreEnable)
        NewBestSpineRoot.SetActive(true);

    }


    bool NewHighScoreEnable;
    bool MedalEnabled;
}
