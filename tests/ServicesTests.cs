using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 13: the services and small parts, each in the scene that carries it: push notifications, the error pop-up,
/// the waiting spinner, the counters with their separator, the debug objects, the camera pan's bounds, and Client's
/// calls nothing in src/ makes. The server stand-in runs in-process.
/// </summary>
public class ServicesTests : SceneTest
{
    const string Level1 = "Map/Seasons/Spring/LevelScroll/Panel/Levels_1/Level(Clone)#1";
    TcpListener listener;

    public ServicesTests()
    {
        StartServer();
    }

    public override void Dispose()
    {
        listener?.Stop();
        base.Dispose();
    }

    static string GcmMessage { get { return (string)typeof(GCM).GetField("extraMessage", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }

    static void Notify(Dictionary<string, object> data) { OneSignal.DeliverNotification("Farm news", data, true); }

    /// <summary>A local port that takes each connection and never answers by itself.</summary>
    int Listener()
    {
        (listener = new TcpListener(IPAddress.Loopback, 0)).Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }


    /// <summary>Frames until the call has answered through the callback it was handed.</summary>
    static T Answer<T>(Action<Action<T>> call)
    {
        object got = null;
        call(answer => got = answer);
        Until(() => got != null);
        return (T)got;
    }

    /// <summary>A Client on its own (as in ServerTests) and the id of an account it registered.</summary>
    string Account(out Client client)
    {
        Client c = client = Add<Client>("Client");
        client.Pie = "test-key"; client.PieNumber = 3;
        return Answer<string>(done => c.SetRegisterUser("farmer01", "farmer01@example.com", "secret", (code, id) => done(id)));
    }

    [Fact]
    public void ANotificationDeliveredOnTheMenuKeepsItsDiscountAsGcmsMessage()
    {
        StartGame();
        Assert.True(OneSignal.InAppAlertNotification);
        Notify(new Dictionary<string, object> { { "actionSelected", "id2" } });
        Assert.Equal("Pressed ButtonId: id2", GcmMessage);
        Notify(new Dictionary<string, object> { { "discount", "30" }, { "actionSelected", "id1" } });
        Assert.Equal("30", GcmMessage);   // a discount comes first
        Notify(new Dictionary<string, object> { { "title", "news" } });
        Notify(null);
        Assert.Equal("30", GcmMessage);   // other payloads leave the message
        NoErrors();
    }

    [Fact]
    public void ALeaderboardWithoutAnswerShowsTheErrorPopUpWhichClosesItself()
    {
        // A registered player who finished level 1 with gold in 90 s, offline.
        Save(DataBase.Keys.Username, "1");
        Save(DataBase.Keys.username2, "farmer01");
        Save(DataBase.Keys.LevelsStatus, "4" + string.Concat(Enumerable.Repeat(",0", 119)) + ",");
        Save(DataBase.Keys.LevelTimeStatue, "90" + string.Concat(Enumerable.Repeat(",3599", 119)) + ",");
        Save(DataBase.Keys.CurrentLevel, "1");
        DataBase.SetInt(DataBase.Keys.MapTutorial_1, 1);
        Client.Port = ":" + GameServer.Server.FreePort() + "/";   // nothing listens there
        StartGame();
        Play("click Menu/Start", "wait 3", "click Map/Seasons/Spring/Button", "wait 1", "click " + Level1);
        Until(() => Actions.Find("Card/Global/Ranks") != null);   // shown once the rank request has failed
        Play("click Card/Global/Ranks", "wait 5.5");
        Assert.Null(Actions.Find("Error"));
        Play("wait 1");
        Assert.Equal(NBidi.NBidi.LogicalToVisual("خطا در برقراری ارتباط"), TextOf("Error/Text"));
        Play("wait 2.5");
        Assert.Null(Actions.Find("Error"));
        NoErrors();
    }

    [Fact]
    public void TheWaitingOverlayStartsHiddenAndItsSpinnerTurnsClockwiseWhileTheShopLoads()
    {
        StartGame();
        Until(() => Actions.Find("Waiting") == null);   // the shop's price list has come
        Client.Port = ":" + Listener() + "/";   // the shop's next download waits
        Play("click Menu/Shop");
        Transform spinner = Find("Waiting/Spinner").transform;
        float before = Angle(spinner);
        Player.Frame(); Player.Frame(); Player.Frame();
        Assert.Equal(-36f, (Angle(spinner) - before + 540) % 360 - 180, 1);   // a turn a second, 30 frames a second
        NoErrors();
    }

    static float Angle(Transform t) { Vector3 r = t.right; return (float)(Math.Atan2(r.y, r.x) * 180 / Math.PI); }

    [Fact]
    public void TheCountersShowTheSavedMoneyWithThousandsSeparators()
    {
        Save(DataBase.Keys.Coins, "12000");
        Save(DataBase.Keys.Diamonds, "1500");
        StartGame();
        Play("wait 1");
        Assert.Equal(new[] { "12 , 000", "1 , 500" }, new[] { TextOf("Menu/Coins/Value"), TextOf("Menu/Diamonds/Value") });
        NoErrors();
    }

    [Fact]
    public void TheMenusDebugObjectsShowTheFpsTheMemoryAndTheUiMesh()
    {
        StartGame();
        Play("wait 1");
        GameObject fps = Find("Debug/FPS");
        Assert.Equal("30.00 FPS", fps.GetComponent<GUIText>().text);
        foreach (string figure in new[] { "Allocated", "Reserved", "Unused" })
            Assert.EndsWith(" MB", TextOf("Debug/FPS/" + figure));
        // One quad: two triangles of three corners, each first corner twice.
        CanvasRenderer mesh = Find("Debug/Mesh").GetComponent<CanvasRenderer>();
        Assert.Equal(8, mesh.vertices.Count);
        Vector3 corner = mesh.vertices[0].position;
        Assert.Equal((-0.5f, -0.5f), (corner.x, corner.y));   // centred on the mesh's bounds
        Assert.NotNull(Find("Debug/Demo").GetComponent<DemoScript>());
        NoErrors();   // DemoScript's OnGUI ran every frame
        // The overlay's colour follows the frame rate's band.
        var bands = new List<string>();
        foreach (int rate in new[] { 5, 20, 60 })
        {
            Player.FrameDelta = 1f / rate;
            Player.Run(1.5f);
            Color c = fps.GetComponent<GUIText>().material.color;
            bands.Add(fps.GetComponent<GUIText>().text + (c.Equals(Color.red) ? " red" : c.Equals(Color.yellow) ? " yellow" : c.Equals(Color.green) ? " green" : " ?"));
        }
        Assert.Equal(new[] { "5.00 FPS red", "20.00 FPS yellow", "60.00 FPS green" }, bands);
    }

    [Fact]
    public void TheLevelsStartSetsTheCameraPanBoundsFromTheCameraSize()
    {
        CameraMove.camHalfHeight = CameraMove.camHalfWidth = 0;
        StartGame();
        Play("click Menu/Start", "wait 3", "click Map/Seasons/Spring/Button", "wait 1", "click " + Level1, "wait 1", "click Card/Start", "wait 4");
        Assert.Equal("1", Player.LoadedScene);
        Assert.NotNull(Camera.main.GetComponent<CameraMove>());
        Assert.Equal(Camera.main.orthographicSize, CameraMove.camHalfHeight);
        Assert.Equal(Camera.main.orthographicSize * Camera.main.aspect, CameraMove.camHalfWidth);
        NoErrors();
    }

    [Fact]
    public void LoginServerTimeAndGiftCodeAnswerFromTheServer()
    {
        string id = Account(out Client client);
        Assert.True(Answer<bool>(done => client.SetUserLogin(id, "secret", done)));
        Assert.False(Answer<bool>(done => client.SetUserLogin(id, "wrong", done)));
        DateTime time = Answer<DateTime>(done => client.GetServerTime((t, online) => { if (online) done(t); }));
        Assert.True(Math.Abs((time - DateTime.Now).TotalMinutes) < 1, time.ToString());
        // The stand-in issued no gift card.
        Assert.Equal("False 0", Answer<string>(done => client.GetGiftCode("FREE-COINS", (valid, count) => done(valid + " " + count))));
        NoErrors();
    }

    [Fact]
    public void TheCoinUploadAndATransactionReachTheServerAndAFailedTransactionIsTriedThreeTimes()
    {
        string id = Account(out Client client);
        client.SetUserDiamondCoin("1500", "20", id);
        client.SetTransaction(id, "Diamonds_A");
        Until(() => Server.Received.Length == 2);
        Assert.Equal(new[] { "set_gold_diamond 1 1500 20", "shopping 1 Diamonds_A" }, Server.Received.OrderBy(l => l));
        // A server that takes each request and hangs up: the first try and its two retries, then the error is saved.
        Client.Port = ":" + Listener() + "/";
        client.SetTransaction(id, "Diamonds_B");
        int tries = 0;
        Action hangUp = () => { while (listener.Pending()) { listener.AcceptTcpClient().Close(); tries++; } };
        string saved = Path.Combine(SaveDir, "Log.txt");
        Until(() => File.Exists(saved), meanwhile: hangUp);
        Player.Run(1f);
        hangUp();
        Assert.Equal(3, tries);
        Assert.Single(File.ReadAllLines(saved), l => l != "");
        NoErrors();
    }
}
