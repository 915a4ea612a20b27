/*
 * Plays the map scene through its UI: medals, locks and moving between seasons, the level card
 * with local time, server ranks and best player, registering from the card and the account window,
 * the leaderboard, the tier requirements, and uploading local times. Tests that need a server
 * start the in-memory one or a listener that accepts connections but never answers. They seed it
 * through Post with other players' accounts and times before the game starts. Registered writes a
 * server account into the save so the game acts as that player. Checks wait on the UI with Until
 * and then read texts, sprites and the request log.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 8: the map, the level card, the account and the leaderboards, played through the example's scenes.</summary>
public class MapTests : SceneTest
{
    /// <summary>
    /// Path prefix of spring's level buttons; the level number is appended after the #.
    /// </summary>
    const string Spring = "Map/Seasons/Spring/LevelScroll/Panel/Levels_1/Level(Clone)#";
    static readonly HttpClient Http = new HttpClient();
    /// <summary>
    /// Listener of the silent kind of server; Dispose stops it.
    /// </summary>
    TcpListener silent;
    string url;

    public override void Dispose()
    {
        silent?.Stop();
        base.Dispose();
    }

    /// <summary>Points Client at a free local port with the server stand-in, or with a server that never answers.</summary>
    void Serve(string kind = "server")
    {
        if (kind == "server") StartServer();
        // This listener accepts TCP connections on a free port but never reads or replies, so the
        // game's requests hang until its own timeouts.
        if (kind == "silent")
        {
            (silent = new TcpListener(System.Net.IPAddress.Loopback, 0)).Start();
            PointClientAt(((System.Net.IPEndPoint)silent.LocalEndpoint).Port);
        }
        // url follows whatever address Client now uses, so Post reaches the same server as the
        // game.
        url = Client.StoreServer;
    }

    /// <summary>An account on the server (another device's player) with its best times; returns its id.</summary>
    string Account(string name, params (int level, int time)[] times)
    {
        // On a fresh server the first account gets id 1, which the registration test's upload
        // relies on.
        string id = Post("register", new { username = name, email = name + "@example.com", password = "123456" }).GetProperty("id").ToString();
        // finish_level keeps only each level's best time.
        foreach (var t in times) Post("finish_level", new { id, level = t.level.ToString(), time = t.time.ToString() });
        return id;
    }

    JsonElement Post(string path, object body)
    {
        var answer = Http.PostAsync(url + path, new StringContent(JsonSerializer.Serialize(body))).Result;
        return JsonDocument.Parse(answer.Content.ReadAsStringAsync().Result).RootElement;
    }



    /// <summary>
    /// Makes the save look as if this device had registered: Username holds the server id,
    /// username2 the name.
    /// </summary>
    static void Registered(string id, string name)
    {
        Save(DataBase.Keys.Username, id);
        Save(DataBase.Keys.username2, name);
        Save(DataBase.Keys.Email, name + "@example.com");
    }

    void ToMap()
    {
        StartGame();
        Play("click Menu/Start", "wait 3");
        Assert.Equal("Map", Player.LoadedScene);
    }


    /// <summary>The board's filled rows as "name value|...".</summary>
    static string Board(string tab, string value)
    {
        // Rows 1 to 5; rows with an empty name are left out.
        return string.Join("|", Enumerable.Range(1, 5).Select(i => "Leaderboard/" + tab + "/Row_" + i + "/")
            .Where(row => TextOf(row + "Name") != "").Select(row => TextOf(row + "Name") + " " + TextOf(row + value)));
    }

    static SpriteRenderer Back(string season) { return Find("Map/Backgrounds/" + season).GetComponent<SpriteRenderer>(); }

    /// <summary>
    /// Minute tens, minutes, second tens and seconds concatenated: 125 seconds reads "0205".
    /// </summary>
    static string Digits(string path) { return string.Concat(new[] { "M10", "M", "S10", "S" }.Select(d => TextOf(path + "/" + d))); }

    [Fact]
    public void TheMapShowsMedalsTheNextLevelAndLocksAndItsButtonsMoveBetweenSeasonsAndBack()
    {
        // The first value of each pair picks the medal: level 1 gets 4 (gold), level 2 gets 2
        // (bronze), the rest 3 (silver). With 31 levels done, summer's first level (the 31st) is
        // the last played, its second is next and its third is locked.
        Finished(Enumerable.Range(1, 31).Select(i => (i == 1 ? 4 : i == 2 ? 2 : 3, 100)).ToArray());
        DataBase.SetInt(DataBase.Keys.LastTempLevel, 31);
        ToMap();
        // From the menu the map stays on the seasons, snapped to the last played level's season (summer), whose
        // background has faded in over spring's; back to spring, spring's fades in over it.
        Assert.True(Shown("Map/Seasons/Summer/Button") && !Shown("Map/Seasons/Summer/LevelScroll"));
        Assert.True(Back("Summer").sortingOrder > Back("Spring").sortingOrder && Back("Summer").color.a == 1);
        Play("click Map/SeasonDots/Dots/Dot_1", "wait 1");
        Assert.True(Back("Spring").sortingOrder > Back("Summer").sortingOrder && Back("Spring").color.a == 1);
        Play("click Map/Seasons/Spring/Button", "wait 1");
        Assert.Equal("medal_gold", Find(Spring + "1/Ok/Medal").GetComponent<Image>().sprite.name);
        Assert.Equal("medal_bronze", Find(Spring + "2/Ok/Medal").GetComponent<Image>().sprite.name);
        Play("key escape", "click Map/SeasonDots/Dots/Dot_2", "wait 1", "click Map/Seasons/Summer/Button", "wait 1");
        string summer = "Map/Seasons/Summer/LevelScroll/Panel/Levels_1/Level(Clone)#";
        Assert.Equal("1", TextOf(summer + "1/Ok/Image/Dis"));
        Assert.Equal("medal_silver", Find(summer + "1/Ok/Medal").GetComponent<Image>().sprite.name);
        Assert.Equal("2", TextOf(summer + "2/Lock/Image/Dis"));
        // The next level to play is kept growing by an iTween, so its scale is above 1.
        Assert.True(Find(summer + "2").GetComponent<iTween>() != null && Find(summer + "2").transform.localScale.x > 1);
        Assert.True(Shown(summer + "3/Lock/Padlock"));
        Play("click Map/PanelDots/Dots/Dot_2", "wait 1");
        // Dot_2 scrolls summer's panel to its end, a normalized x of 1.
        Assert.Equal(1f, Find("Map/Seasons/Summer/LevelScroll").GetComponent<ScrollRect>().normalizedPosition.x, 3);
        Play("click Map/PanelDots/Dots/Dot_1", "wait 1", "click " + summer + "2", "wait 1");
        Assert.StartsWith("2", TextOf("Card/Title"));
        Play("click Card/Close", "wait 1", "click Map/Back", "wait 1");
        Assert.True(Shown("Map/Seasons/Summer/Button"));
        Play("click Map/Back", "wait 3");
        Assert.Equal("MainMenu", Player.LoadedScene);
        // From the results screen (not the menu) the map opens the last played level's season by itself.
        LoadingLEvel.LevelName = "Map";
        Player.LoadLevel("Loading");
        Player.Run(3);
        Assert.True(Shown(summer + "2"));
        NoErrors();
    }

    [Fact]
    public void TheCardShowsTheLocalBestTheBestPlayerAndRanksAndStartsTheLevel()
    {
        Serve();
        // Level 1: rival01 has 100 s and farmer01 125 s, so farmer01 ranks 2 and the best time
        // reads "0140". The local time of 125 s reads "0205".
        Account("rival01", (1, 100));
        Registered(Account("farmer01", (1, 125)), "farmer01");
        Finished((2, 125));
        ToMap();
        Play("click Map/Seasons/Spring/Button", "wait 1", "click " + Spring + "1");
        Until(() => TextOf("Card/Global/GlobalRank") == "2" && TextOf("Card/Global/BestPlayer") != "-", "the ranks and the best player");
        Assert.Equal("0205", Digits("Card/LocalTime"));
        Assert.Equal("rival01", TextOf("Card/Global/BestPlayer"));
        Assert.Equal("0140", Digits("Card/Global/BestTime"));
        Assert.Equal("2", TextOf("Card/Global/LevelRank"));
        Assert.False(Shown("Card/Register") || Shown("Card/Requirement"));
        Play("click Card/Close", "wait 1");
        Assert.False(Shown("Card"));
        NoErrors();
        Play("click " + Spring + "2", "click Card/Start");
        // The card's Start for level 2 leaves LevelName "1" and SceneName "2".
        Assert.Equal("1", LoadingLEvel.LevelName);
        Assert.Equal("2", Levels.SceneName);
    }

    [Fact]
    public void TheCardShowsTheConnectionErrorAfterSixSecondsWithoutAnAnswer()
    {
        Serve();
        Registered(Account("farmer01", (1, 90)), "farmer01");
        Finished((4, 90));
        ToMap();
        Play("click Map/Seasons/Spring/Button", "wait 1", "click " + Spring + "1");
        Until(() => TextOf("Card/Global/LevelRank") == "1", "the ranks");
        Play("click Card/Close", "wait 1");
        // The server stops answering: the card opened again waits for its own answer.
        Serve("silent");
        Play("click " + Spring + "1");
        // Just after opening, the card still shows the Global panel and no error while it waits.
        Assert.True(Shown("Card/Global") && !Shown("Card/ConnectionError"));
        // The card counts real time (a stopwatch), so the frames run for six real seconds.
        for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 6200; Thread.Sleep(30)) Player.Frame();
        Assert.True(Shown("Card/ConnectionError") && !Shown("Card/Global"));
        NoErrors();
    }

    [Fact]
    public void RegisteringFromTheCardKeepsTheAccountLocksTheFieldsAndRefreshesTheCardAndTheMap()
    {
        Serve();
        Finished((3, 90));
        ToMap();
        Play("click Map/Seasons/Spring/Button", "wait 1", "click " + Spring + "1");
        // Without a saved account the card offers registration in place of ranks.
        Assert.True(Shown("Card/Register") && !Shown("Card/Global"));
        Play("click Card/Register/Button", "wait 1",
            "type Account/Login/Username/InputField farmer01", "type Account/Login/Email/InputField farmer01@example.com",
            "type Account/Login/Password/InputField secret01", "click Account/Login/Button");
        // The upload the map sends after registering: local level 1 with 90 s for id 1, the first
        // account on this fresh server.
        string upload = "{\"levels\":[\"1\"],\"times\":[\"90\"],\"id\":[\"1\"]}";
        Until(() => Shown("Card/Global/Ranks") && Log.Contains(upload), "the map's refresh: the card's ranks, the local times uploaded");
        Assert.Equal(NBidi.NBidi.LogicalToVisual("با موفقیت ثبت نام کردید"), TextOf("Account/Login/Error"));
        Assert.Equal(new[] { "1", "farmer01", "farmer01@example.com" },
            new[] { Saved(DataBase.Keys.Username), Saved(DataBase.Keys.username2), Saved(DataBase.Keys.Email) });
        Assert.False(Find("Account/Login/Button").GetComponent<Button>().interactable || Find("Account/Login/Username/InputField").GetComponent<InputField>().interactable);
        Assert.False(Shown("Card/Register"));
        // The account takes the typed password, not another.
        Assert.True(Post("login", new { id = "1", password = "secret01" }).TryGetProperty("status", out _));
        Assert.False(Post("login", new { id = "1", password = "123456" }).TryGetProperty("status", out _));
        // From the map the window shows the account, locked.
        Play("wait 2", "click Card/Close", "wait 1", "click Map/Account", "wait 1");
        Assert.Equal("farmer01", Find("Account/Login/Username/InputField").GetComponent<InputField>().text);
        Assert.False(Find("Account/Login/Button").GetComponent<Button>().interactable);
        NoErrors();
    }

    [Fact]
    public void TheLeaderboardShowsTheLevelAndOverallBoardsAroundThePlayerDownloadedOnceUntilTheCardCloses()
    {
        Serve();
        Account("rival01", (1, 100), (2, 100));
        Account("rival02", (1, 150));
        Registered(Account("farmer01", (1, 125)), "farmer01");
        Finished((2, 125));
        ToMap();
        Play("click Map/Seasons/Spring/Button", "wait 1", "click " + Spring + "1");
        Until(() => Shown("Card/Global/Ranks"), "the card's ranks");
        Play("click Card/Global/Ranks");
        Until(() => TextOf("Leaderboard/Level/Row_1/Name") != "", "the level's board");
        // Level 1 times as mm:ss: 100 s, 125 s, 150 s.
        Assert.Equal("rival01 01:40|farmer01 02:05|rival02 02:30", Board("Level", "Time"));
        Assert.Equal("2", TextOf("Leaderboard/LevelRank"));
        Play("click Leaderboard/OverallTab");
        Until(() => TextOf("Leaderboard/Overall/Row_1/Name") != "", "the overall board");
        // Score is 3599 minus each best time, summed: rival01 (3599−100)×2=6998, farmer01
        // 3599−125=3474, rival02 3599−150=3449. farmer01's local 125 s ties the server's, so it
        // isn't uploaded.
        Assert.Equal("rival01 6998|farmer01 3474|rival02 3449", Board("Overall", "Score"));
        Assert.Equal("2", TextOf("Leaderboard/GlobalRank"));
        Play("click Leaderboard/LevelTab", "wait 1", "click Leaderboard/Close");
        // Switching back to the level tab reuses the downloaded board, so it was requested only
        // once.
        Assert.Single(Log, l => l.EndsWith("V1/get_rank/level/1/offset/5"));
        Assert.True(Shown("Card/Global") && !Shown("Leaderboard"));
        Play("click Card/Close", "wait 1", "click " + Spring + "1");
        Until(() => Shown("Card/Global/Ranks"), "the card's ranks again");
        Play("click Card/Global/Ranks");
        // Closing the card drops the boards, and opening the leaderboard again downloads a second
        // time.
        Assert.Equal(2, Log.Count(l => l.EndsWith("V1/get_rank/level/1/offset/5")));
        NoErrors();
    }

    /// <summary>Opens the card of the first level of season 1..4 and reads its requirement, or "start".</summary>
    string Requirement(int season)
    {
        string name = new[] { "Spring", "Summer", "Fall", "Winter" }[season - 1];
        Play("click Map/SeasonDots/Dots/Dot_" + season, "wait 1", "click Map/Seasons/" + name + "/Button", "wait 1",
            "click Map/Seasons/" + name + "/LevelScroll/Panel/Levels_1/Level(Clone)#1", "wait 1");
        string shown = Shown("Card/Start") ? "start" : TextOf("Card/Requirement/Text");
        // Escape leaves the level scroll for the seasons, ready for the next call.
        Play("click Card/Close", "wait 1", "key escape", "wait 1");
        return shown;
    }

    [Fact]
    public void EachTierNeedsItsWarehouseThenItsCarThenItsHelicopter()
    {
        // All 120 levels done with silver medals, so only tier requirements can block a season.
        Finished(Enumerable.Repeat((3, 60), 120).ToArray());
        ToMap();
        // The expected texts are built from their parts in NBidi's visual order, as the card shows
        // them.
        Func<string, string> need = what => NBidi.NBidi.LogicalToVisual(" لازم است.") + NBidi.NBidi.LogicalToVisual(what);
        Assert.Equal("start", Requirement(1));
        // With the default warehouse, season 2 asks for warehouse level 2.
        Assert.Equal(need("2") + NBidi.NBidi.LogicalToVisual(" انبار سطح "), Requirement(2));
        UpgradeManager.RepositoryCurrentLevel = 4;   // as the workshop's upgrades leave it
        // Once the warehouse is 4, seasons 2 to 4 each ask for their own car.
        Assert.Equal(new[] { "پیکان", "کامیون", "تریلی" }.Select(c => need(c) + NBidi.NBidi.LogicalToVisual("ماشین ")), new[] { Requirement(2), Requirement(3), Requirement(4) });
        // Car 6 meets every car requirement, so the helicopters are asked for next.
        UpgradeManager.activeCar = 6;
        Assert.Equal(new[] { "رعد", "طوفان", "ققنوس" }.Select(h => need(h) + NBidi.NBidi.LogicalToVisual("بالگرد ")), new[] { Requirement(2), Requirement(3), Requirement(4) });
        // Helicopter 4 meets the last requirement, so season 4 can start.
        UpgradeManager.ActiveHeli = 4;
        Assert.Equal("start", Requirement(4));
        NoErrors();
    }

    [Fact]
    public void EachRegisterErrorShowsItsMessage()
    {
        Serve();
        Account("taken01");
        ToMap();
        Play("click Map/Account", "wait 1", "type Account/Login/Password/InputField secret01");
        // '_' in the expected texts marks where the character 0x9d goes, put back after NBidi
        // shaping.
        Func<string, string> message = text => NBidi.NBidi.LogicalToVisual(text).Replace('_', (char)0x9d);
        // taken01 was registered above, so the last case meets the server's duplicate answer.
        foreach (var (name, email, expected) in new[] {
            ("", "a@example.com", "همه_ی فیلد_ها اجباری می_باشند"),
            ("badass01", "a@example.com", "نام کاربری مناسب نیست."),
            ("abc", "a@example.com", "نام کاربری باید بین 5 تا 20 حرف باشد"),
            ("farmer01", "no-email", "ایمیل اشتباه است"),
            ("taken01", "b@example.com", "نام کاربری تکراری می_باشد") })
        {
            Play("type Account/Login/Username/InputField " + name, "type Account/Login/Email/InputField " + email, "click Account/Login/Button");
            Until(() => Shown("Account/Login/Error"), expected);
            Assert.Equal(message(expected), TextOf("Account/Login/Error"));
        }
        // With the server stopped, the connection fails at once and the connection-error message
        // is shown.
        Server.Stop();
        Server = null;
        Play("click Account/Login/Button");
        Until(() => Shown("Account/Login/Error"), "no server");
        Assert.Equal(message("خطا در برقراری ارتباط"), TextOf("Account/Login/Error"));
        // A server that never answers: the slow-connection message after six seconds of game time.
        Serve("silent");
        // Unlike the card, the account window counts six seconds of game time, so "wait 6.5" is
        // enough.
        Play("click Account/Login/Button", "wait 6.5");
        Assert.Equal(message("سرعت اینترنت بسیار پایین است"), TextOf("Account/Login/Error"));
        // No failed attempt saved an account.
        Assert.Equal("-1", Saved(DataBase.Keys.Username));
        NoErrors();
    }

    [Fact]
    public void TheMapUploadsOnlyLocalTimesTheServerLacksOrThatBeatItsOwn()
    {
        Serve();
        // Server: level 1 at 100 s, level 2 at 50 s. Local: 80, 70, 60. Level 1 beats the server's
        // time, level 3 is missing there, and level 2's 70 loses to 50, so only levels 1 and 3 are
        // sent.
        Registered(Account("farmer01", (1, 100), (2, 50)), "farmer01");
        Finished((3, 80), (3, 70), (3, 60));
        ToMap();
        Until(() => Log.Any(l => l.StartsWith("{\"levels\"")), "the upload");
        Assert.Contains("{\"levels\":[\"1\",\"3\"],\"times\":[\"80\",\"60\"],\"id\":[\"1\"]}", Log);
        NoErrors();
    }
}
