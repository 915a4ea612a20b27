using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Client's server calls against the server stand-in, started here on a free local port.</summary>
public class ServerTests : GameTest
{
    readonly Client client;

    public ServerTests()
    {
        StartServer();
        client = Add<Client>("Client");
        client.Pie = "test-key";
        client.PieNumber = 3;
    }

    /// <summary>Frames until the callback has set its result (WWW runs on the thread pool, so real time is the limit).</summary>
    static T Await<T>(Func<T> result) where T : class
    {
        Until(() => result() != null);
        return result();
    }

    string[] Register(string name, string email)
    {
        string[] answer = null;
        client.SetRegisterUser(name, email, "secret", (code, id) => answer = new[] { code, id });
        return Await(() => answer);
    }

    string[] Finish(string id, string level, string time)
    {
        string[] answer = null;
        client.SetLevelFinished(id, level, time, (best, bestName, rank) => answer = new[] { best, bestName, rank });
        return Await(() => answer);
    }

    string[] Ranks(string id, string level)
    {
        string[] answer = null;
        client.GetPlayerOveralRank(id, level, (levelRank, globalRank) => answer = new[] { levelRank, globalRank });
        return Await(() => answer);
    }

    [Fact]
    public void RegisterGivesAnIdAndEachRefusalItsOwnCode()
    {
        Assert.Equal(new[] { "Ok", "1" }, Register("alice1", "alice@mail.com"));
        Assert.Equal(new[] { "Duplicate", "-1" }, Register("alice1", "other@mail.com"));
        Assert.Equal(new[] { "Email", "-1" }, Register("bobby1", "bob-at-mail"));
        Assert.Equal(new[] { "Username", "-1" }, Register("bob", "bob@mail.com"));
        NoErrors();
    }

    [Fact]
    public void FinishedLevelRanksTheFasterPlayerFirstInTheLevelAndOverall()
    {
        string alice = Register("alice1", "alice@mail.com")[1];
        string bob = Register("bobby1", "bob@mail.com")[1];
        Assert.Equal(new[] { "90", "alice1", "1" }, Finish(alice, "3", "90"));
        Assert.Equal(new[] { "70", "bobby1", "1" }, Finish(bob, "3", "70"));
        Assert.Equal(new[] { "2", "2" }, Ranks(alice, "3"));
        Assert.Equal(new[] { "1", "1" }, Ranks(bob, "3"));
        NoErrors();
    }

    [Fact]
    public void BestPlayerOfALevelIsTheFastest()
    {
        Finish(Register("alice1", "alice@mail.com")[1], "5", "45");
        Finish(Register("bobby1", "bob@mail.com")[1], "5", "120");
        object best = null;
        client.GetBestPlayerInLevel("5", player => best = player);
        var top = (Client.RankPlayer)Await(() => best);
        Assert.Equal("alice1", top.Name);
        Assert.Equal("45", top.Time);
        NoErrors();
    }

    [Fact]
    public void LevelStatusUploadKeepsOnlyTheBetterTimes()
    {
        // MapManager's callback needs the whole map scene, so the upload goes through Client's own calls.
        string id = Register("alice1", "alice@mail.com")[1];
        Finish(id, "1", "95");
        Finish(id, "2", "60");
        client.SetPlayerLevelStatus(new[] { id }, new[] { "1", "2", "3" }, new[] { "80", "70", "50" });
        string[][] status = null;
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < 5000 && (status == null || status[0].Length < 3))
        {
            string[][] answer = null;
            client.GetPlayerLevelStatus(id, (levels, scores) => answer = new[] { levels, scores });
            status = Await(() => answer);
        }
        Assert.Equal(new[] { "1", "2", "3" }, status[0]);
        Assert.Equal(new[] { "80", "60", "50" }, status[1]);
        NoErrors();
    }

    [Fact]
    public void PriceListParsesToSevenPacks()
    {
        Add<Purchase>("Purchase");
        string store = null;
        client.GetStoreDetail(detail => store = detail);
        string[] lines = Await(() => store).Split('\n');
        Assert.Equal(7, lines.Length);
        Purchase.SetLastPAckageDate(lines);
        Assert.Equal(10, Purchase.RialToDiamond[4].Discount);
        Assert.Equal(new[] { 8000, 50 }, new[] { Purchase.RialToDiamond[4].Source, Purchase.RialToDiamond[4].Dis });
        Assert.Equal(400, Purchase.RialToDiamond[7].Dis);
        NoErrors();
    }

    [Fact]
    public void ValidationIsRefusedAtOnceByTheServerAndAfterThreeTriesWhenUnreachable()
    {
        RegisterManager.username = "-1";
        var answers = new List<bool>();
        client.ValidateTransacction("-1", "pack_1", "token", valid => answers.Add(valid));
        Await(() => answers.Count > 0 ? answers : null);
        Player.Run(0.5f);
        Assert.Equal(new[] { false }, answers);
        Assert.DoesNotContain(Log, l => l.StartsWith("Validate Step"));

        answers.Clear();
        Client.Port = ":" + GameServer.Server.FreePort() + "/";   // nothing listens there
        client.ValidateTransacction("-1", "pack_1", "token", valid => answers.Add(valid));
        Await(() => answers.Count > 0 ? answers : null);
        Player.Run(0.5f);
        Assert.Equal(new[] { false }, answers);
        Assert.Equal(new[] { "Validate Step 1 Failed", "Validate Step 2 Failed", "Validate Step 3 Failed" },
            Log.FindAll(l => l.StartsWith("Validate Step")));
        NoErrors();
    }
}
