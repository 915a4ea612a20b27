/*
 * Drives the level-information panel: CreateLevel resets its fields, shows the level title and the
 * player's stored time, checks whether the current repository, car and helicopter upgrades allow
 * the level, and starts a stopwatch. Rank and best-player results arrive later through
 * SetPlayerRank and SetBestPlayerGlobal, which mark the panel online. If neither has done so when
 * Update sees more than 6000 ms pass, the global section is hidden and, for registered users, a
 * connection error is shown. Closing scales the panel down before deactivating it, and starting
 * records the level id and loads the "Loading" scene.
 */
using static Client;
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class LevelsInformation : MonoBehaviour
{
    public Text Title;
    /// <summary>
    /// Level id from the last CreateLevel, used when starting the level and when opening the
    /// leaderboard.
    /// </summary>
    private int DisLevel;
    /// <summary>
    /// Static handle assigned in Awake to the most recently awoken panel.
    /// </summary>
    public static LevelsInformation Instance;
    /// <summary>
    /// Filled as seconds ones, seconds tens, minutes ones, minutes tens; GlobalTimeDigits uses the
    /// same order.
    /// </summary>
    public Text[] LocalTimeDigits;
    public Text[] GlobalTimeDigits;
    public Text BestPlayerName;
    public Text LevelRank, GlobalRank;
    private RankPlayer BestPlayer;
    public GameObject GlobalRoot, RegisterRoot, ConnectionError;
    public GameObject GetRankButton;
    private Stopwatch watch;
    /// <summary>
    /// Cleared by CreateLevel and set by either server callback; read by CheakISOnline once the
    /// timeout passes.
    /// </summary>
    private bool IsONLINE;
    public GameObject ErrorRepository;
    public Text ErrorRepositoryText;
    public GameObject StartLevelButton, LevelError;
    /// <summary>
    /// Parsed from the server strings in SetPlayerRank, so -1 here means no rank.
    /// </summary>
    public int RankInLevel;
    public int RankInGlobal;

    void Awake()
    {
        Instance = this;
        // Hidden right after registering, so the panel stays invisible until CreateLevel activates
        // it.
        gameObject.SetActive(false);
    }

    void Start()
    {
        BestPlayer = new RankPlayer();
    }

    void Update()
    {
        // The check runs once: Stop plus Reset brings the elapsed time to zero and halts the watch
        // until the next CreateLevel starts it.
        if (watch.ElapsedMilliseconds > 6000)
        {
            CheakISOnline();
            this.watch.Stop();
            this.watch.Reset();
        }
    }

    void OnDisable()
    {
        // The watch is null if the panel is disabled before any CreateLevel.
        if (this.watch != null)
        {
            this.watch.Stop();
            this.watch.Reset();
        }
        // Clears a timeout message so a reopened panel does not start with it.
        ConnectionError.SetActive(false);
    }

    public void CreateLevel(int id, int Min, int Sec)
    {
        // The watch is created here, so Update cannot run before CreateLevel has been called at
        // least once. Each opening waits for its own answer.
        watch = new Stopwatch();
        IsONLINE = false;
        // GlobalTime(-1, -1) also sets the best-player and rank labels to "-", which the next
        // three lines set again through LogicalToVisual.
        GlobalTime(-1, -1);
        BestPlayerName.text = NBidi.NBidi.LogicalToVisual("-");
        LevelRank.text = NBidi.NBidi.LogicalToVisual("-");
        GlobalRank.text = NBidi.NBidi.LogicalToVisual("-");

        // A username of "-1" counts as unregistered: the registration prompt replaces the global
        // section.
        if (RegisterManager.username == "-1")
        {
            RegisterRoot.SetActive(true);
            GlobalRoot.SetActive(false);

        }
        else
        {
            RegisterRoot.SetActive(false);
            GlobalRoot.SetActive(true);
        }
        DisLevel = id;

        // Shows the level's position within its block of 30: id 31 gives (30 % 30) + 1 = 1, id 60
        // gives 30, id 61 gives 1.
        Title.text = (((id - 1) % 30) + 1).ToString() + NBidi.NBidi.LogicalToVisual("مرحله");
        gameObject.SetActive(true);

        StartCoroutine(ScaleUp(this.transform, Vector3.zero, Vector3.one, 0.15f));
        // A stored 59:59 counts as no recorded time and is shown as dashes.
        if (Min == 59 && Sec == 59)
        {
            LocalTime(-1, -1);
        }
        else
        {
            LocalTime(Min, Sec);
        }
        // The watch starts after the panel is shown, so the server callbacks have 6000 ms from
        // here.
        watch.Start();
        // Requirements are checked in order repository, car, helicopter; only the first unmet one
        // is reported, and the start button is hidden. LevelReqRep is indexed by level id.
        if (UpgradeManager.RepositoryCurrentLevel < MapManager.LevelReqRep[id])
        {
            StartLevelButton.SetActive(false);
            ErrorRepository.SetActive(true);
            ErrorRepositoryText.text = NBidi.NBidi.LogicalToVisual(" لازم است.") +
                NBidi.NBidi.LogicalToVisual(MapManager.LevelReqRep[id].ToString()) + NBidi.NBidi.LogicalToVisual(" انبار سطح ");
        }
        else if (this.GetReqCar(id) > UpgradeManager.activeCar)
        {
            StartLevelButton.SetActive(false);
            ErrorRepository.SetActive(true);
            string text = string.Empty;

            // The cases cover the three nonzero values GetReqCar returns; any other value leaves
            // the name empty.
            switch (GetReqCar(id))
            {
                case 3:
                    text = "پیکان";
                    break;
                case 5:
                    text = "کامیون";
                    break;
                case 6:
                    text = "تریلی";
                    break;

            }

            ErrorRepositoryText.text = NBidi.NBidi.LogicalToVisual(" لازم است.") +
                NBidi.NBidi.LogicalToVisual(text) + NBidi.NBidi.LogicalToVisual("ماشین ");
        }
        else if (this.GetReqHeli(id) > UpgradeManager.ActiveHeli)
        {
            StartLevelButton.SetActive(false);
            ErrorRepository.SetActive(true);
            string text = string.Empty;
            switch (GetReqHeli(id))
            {
                case 2:
                    text = "رعد";
                    break;
                case 3:
                    text = "طوفان";
                    break;
                case 4:
                    text = "ققنوس";
                    break;
            }
            ErrorRepositoryText.text = NBidi.NBidi.LogicalToVisual(" لازم است.") +
              NBidi.NBidi.LogicalToVisual(text) + NBidi.NBidi.LogicalToVisual("بالگرد ");
        }
        else
        {
            StartLevelButton.SetActive(true);
            ErrorRepository.SetActive(false);
        }
    }

    /// <summary>
    /// Required car tier by level band: up to 30 gives 0, 31–60 gives 3, 61–90 gives 5, 91 and
    /// above gives 6; level 75 needs 5.
    /// </summary>
    private int GetReqCar(int level)
    {
        if (level >= 31 && level <= 60)
            return 3;
        else if (level >= 61 && level <= 90)
            return 5;
        else if (level >= 91)
            return 6;

        return 0;
    }

    /// <summary>
    /// Same bands as GetReqCar, giving 0, 2, 3 or 4.
    /// </summary>
    private int GetReqHeli(int level)
    {
        if (level >= 31 && level <= 60)
            return 2;
        else if (level >= 61 && level <= 90)
            return 3;
        else if (level >= 91)
            return 4;

        return 0;
    }

    /// <summary>
    /// Without a server answer the global section is hidden; the error shows only when the
    /// registration prompt is not showing, so unregistered users see just the prompt.
    /// </summary>
    private void CheakISOnline()
    {
        if (!IsONLINE)
        {
            if (!RegisterRoot.activeSelf)
            {
                ConnectionError.SetActive(true);
            }
            GlobalRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Reapplies the registration layout and clears the connection error, leaving IsONLINE and the
    /// watch unchanged.
    /// </summary>
    public void CheaKRegister()
    {
        if (RegisterManager.username == "-1")
        {
            RegisterRoot.SetActive(true);
            GlobalRoot.SetActive(false);
            ConnectionError.SetActive(false);
        }
        else
        {
            RegisterRoot.SetActive(false);
            GlobalRoot.SetActive(true);
            ConnectionError.SetActive(false);
        }
    }
    /// <summary>
    /// Ranks arrive as strings with "-1" for none; the parsed values go to the leaderboard screen
    /// and the labels show "-" for -1. Setting IsONLINE stops the timeout from reporting an error.
    /// </summary>
    public void SetPlayerRank(string levelrank, string globalrank)
    {

        RankInGlobal = int.Parse(globalrank);
        RankInLevel = int.Parse(levelrank);
        LeaderBoradsScreen.Instance.SetLevelRank(RankInLevel);
        LeaderBoradsScreen.Instance.SetGlobalRank(RankInGlobal);

        if (levelrank != "-1")
        {
            LevelRank.text = levelrank;
        }
        else
        {
            LevelRank.text = "-";
        }

        if (globalrank != "-1")
        {
            GlobalRank.text = globalrank;
        }
        else
        {
            GlobalRank.text = "-";
        }
        IsONLINE = true;
    }

    public void SetBestPlayerGlobal(RankPlayer bestPlayer)
    {
        // Restores the layout for the registration state, undoing a timeout that hid the global
        // section or showed the error.
        if (RegisterManager.username == "-1")
        {
            RegisterRoot.SetActive(true);
            GlobalRoot.SetActive(false);
            ConnectionError.SetActive(false);
        }
        else
        {
            RegisterRoot.SetActive(false);
            GlobalRoot.SetActive(true);
            ConnectionError.SetActive(false);
        }
        IsONLINE = true;
        BestPlayer = bestPlayer;

        // An empty name or time means no record. Time is total seconds: "135" gives min 2, sec 15,
        // shown as digits 5, 1, 2, 0.
        if (bestPlayer.Name != string.Empty && bestPlayer.Time != string.Empty)
        {
            int totalSec = int.Parse(bestPlayer.Time);
            BestPlayerName.text = bestPlayer.Name;

            int min = totalSec / 60;
            int sec = totalSec % 60;
            GlobalTime(min, sec);

        }
        else
        {
            // The no-record branch also resets the name and rank labels through GlobalTime.
            GlobalTime(-1, -1);
        }

    }

    /// <summary>
    /// The pair (-1, -1) means no data; any other pair is split into two digits of seconds and two
    /// of minutes.
    /// </summary>
    private void GlobalTime(int min, int Sec)
    {
        if (min == -1 && Sec == -1)
        {
            GlobalTimeDigits[0].text = ("-");
            GlobalTimeDigits[1].text = ("-");
            GlobalTimeDigits[2].text = ("-");
            GlobalTimeDigits[3].text = ("-");
            BestPlayerName.text = "-";
            LevelRank.text = "-";
            GlobalRank.text = "-";
        }
        else
        {
            GlobalTimeDigits[0].text = ((Sec % 10).ToString());
            GlobalTimeDigits[1].text = (Sec / 10).ToString();
            GlobalTimeDigits[2].text = (min % 10).ToString();
            GlobalTimeDigits[3].text = (min / 10).ToString();
        }
    }

    /// <summary>
    /// Same digit layout as GlobalTime, without touching the name or rank labels.
    /// </summary>
    private void LocalTime(int min, int Sec)
    {
        if (min == -1 && Sec == -1)
        {
            LocalTimeDigits[0].text = ("-");
            LocalTimeDigits[1].text = ("-");
            LocalTimeDigits[2].text = ("-");
            LocalTimeDigits[3].text = ("-");
        }
        else
        {
            LocalTimeDigits[0].text = ((Sec % 10).ToString());
            LocalTimeDigits[1].text = (Sec / 10).ToString();
            LocalTimeDigits[2].text = (min % 10).ToString();
            LocalTimeDigits[3].text = (min / 10).ToString();

        }
    }



    #region EventHandler

    public void OnCloseClicked()
    {
        MapManager.Instance.OnLevelInfoCloseClicked();
        // Deactivation waits for the callback after the scale reaches zero, so OnDisable stops the
        // watch only once the animation ends.
        StartCoroutine(ScaleUp(this.transform, Vector3.one, Vector3.zero, 0.15f, () => gameObject.SetActive(false)));
        LeaderBoradsScreen.Instance.Tab1DownloadComplete = false;
        LeaderBoradsScreen.Instance.Tab2DownloadComplete = false;
    }


    /// <summary>
    /// Levels.SceneName carries the chosen level id, and LoadingLEvel.LevelName is set to "1"
    /// before the "Loading" scene is loaded.
    /// </summary>
    public void On_Start_Level_Clicked()
    {
        AudioManager.Instance.ButtonDown();
        LoadingLEvel.LevelName = "1";
        Levels.SceneName = DisLevel.ToString();
        Application.LoadLevel("Loading");
        if (Tutorial.Instance)
        {
            Tutorial.Instance.Map_OnLevelInfoClicked();
        }
    }

    public void OnShowBestPlayerLciked()
    {
        AudioManager.Instance.ButtonDown();
        LeaderBoradsScreen.Instance.INI(DisLevel);
    }

    /// <summary>
    /// With time 0.15 the rate is about 6.67, so i reaches 1 after about 0.15 s of
    /// MyTime.DeltaTime. Vector3.Lerp clamps i, so an overshoot on the last frame still ends
    /// exactly at `to`. The callback runs after that frame.
    /// </summary>
    private IEnumerator ScaleUp(Transform trans, Vector3 from, Vector3 to, float time, Action callback = null)
    {
        float i = 0;
        float rate = 1 / time;
        while (i < 1)
        {
            i += MyTime.DeltaTime * rate;
            var vec = Vector3.Lerp(from, to, i);
            trans.localScale = new Vector3(vec.x, vec.y, vec.z);
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }
    #endregion
}
