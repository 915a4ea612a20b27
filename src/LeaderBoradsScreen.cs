using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Leaderboard window: tab 1 is the level's board around the player (best times), tab 2 the overall
/// board (scores).
/// Like LevelsInformation it hides itself in Awake, so it must start active. Each tab downloads
/// once until its DownloadComplete flag is cleared. Client calls back only on success, so a
/// download still missing after TimeOut seconds shows the connection error.
/// </summary>
public class LeaderBoradsScreen : MonoBehaviour
{
    public static LeaderBoradsScreen Instance;
    public GameObject Tab1Root, Tab2Root;
    // One row per entry; the array length is the number of players asked for.
    public Text[] Tab1Names, Tab1Times, Tab2Names, Tab2Times;
    public Text LevelRankText, GlobalRankText;
    // Set only where the results screen opens the board; it gets its animations back on close.
    public End_G_P_M ResultsScreen;
    public float TimeOut = 6f;
    public bool Tab1DownloadComplete, Tab2DownloadComplete;
    int LevelId;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void INI(int levelId)
    {
        LevelId = levelId;
        gameObject.SetActive(true);
        ShowTab(1);
    }

    public void SetGlobalRank(int rank)
    {
        GlobalRankText.text = rank == -1 ? "-" : rank.ToString();
    }

    public void SetLevelRank(int rank)
    {
        LevelRankText.text = rank == -1 ? "-" : rank.ToString();
    }

    public void OnTab1Clicked()
    {
        AudioManager.Instance.ButtonDown();
        ShowTab(1);
    }

    public void OnTab2Clicked()
    {
        AudioManager.Instance.ButtonDown();
        ShowTab(2);
    }

    public void OnCloseClicked()
    {
        AudioManager.Instance.ButtonDown();
        gameObject.SetActive(false);
        if (ResultsScreen)
            ResultsScreen.OnCloseLeaderBoard();
    }

    void ShowTab(int tab)
    {
        Tab1Root.SetActive(tab == 1);
        Tab2Root.SetActive(tab == 2);
        string user = DataBase.GetSecureString(DataBase.Keys.Username, MainMenu.FinalAppleId);
        if (tab == 1 && !Tab1DownloadComplete)
            Client.Instance.GetBestPlayersRelated(user, Tab1Names.Length.ToString(), LevelId.ToString(), OnTab1Downloaded);
        else if (tab == 2 && !Tab2DownloadComplete)
            Client.Instance.GetGlobalBestPlayersRelated(user, Tab2Names.Length.ToString(), OnTab2Downloaded);
        else
            return;
        MyTime.IInvoke_Not_Global(() =>
        {
            if (gameObject.activeSelf && !(tab == 1 ? Tab1DownloadComplete : Tab2DownloadComplete))
                Error.Insatnce.ConnectionError();
        }, TimeOut);
    }

    void OnTab1Downloaded(Client.RankPlayer[] players, string myRank, int index)
    {
        Tab1DownloadComplete = true;
        ShowRows(Tab1Names, Tab1Times, players, true);
        SetLevelRank(int.Parse(myRank));
    }

    void OnTab2Downloaded(Client.RankPlayer[] players, string myRank, int index)
    {
        Tab2DownloadComplete = true;
        ShowRows(Tab2Names, Tab2Times, players, false);
        SetGlobalRank(int.Parse(myRank));
    }

    // Times are whole seconds, shown as mm:ss (125 → 02:05); an overall score is shown as it is;
    // rows past the list are blank.
    void ShowRows(Text[] names, Text[] times, Client.RankPlayer[] players, bool asTime)
    {
        for (int i = 0; i < names.Length; i++)
        {
            if (i < players.Length)
            {
                int sec = (int)float.Parse(players[i].Time);
                names[i].text = players[i].Name;
                times[i].text = asTime ? string.Format("{0:00}:{1:00}", sec / 60, sec % 60) : sec.ToString();
            }
            else
            {
                names[i].text = "";
                times[i].text = "";
            }
        }
    }
}
