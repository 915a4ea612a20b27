using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Base of every test: a fresh engine (no objects, time 0) with its own save folder, and the engine's output kept in
/// Log. Client points at a free port of this machine, where nothing listens until a test starts the server stand-in,
/// so no test calls the address the code names. The engine is static, so tests run one at a time (xunit.runner.json).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "farmtest-" + Guid.NewGuid().ToString("N"));
    protected GameServer.Server Server;
    static readonly string ip = Client.Ip, port = Client.Port, store = Client.StoreServer, username = RegisterManager.username;
    static readonly float frameDelta = Player.FrameDelta;

    protected GameTest()
    {
        Player.Reset();
        Player.PersistentDataPath = SaveDir;
        Player.Output = line => { lock (Log) Log.Add(line); };
        PointClientAt(GameServer.Server.FreePort());
    }

    /// <summary>Starts the server stand-in on a free port of this machine and points Client at it.</summary>
    protected void StartServer()
    {
        Server = new GameServer.Server(GameServer.Server.FreePort());
        Server.Start();
        PointClientAt(Server.Port);
    }

    protected static void PointClientAt(int port)
    {
        Client.Ip = "http://127.0.0.1";
        Client.Port = ":" + port + "/";
        Client.StoreServer = "http://127.0.0.1:" + port + "/";
    }

    /// <summary>
    /// Frames at the player's pace until done holds: the server's answers come on the thread pool in real time, and the
    /// game's own time-outs count game time.
    /// </summary>
    protected static void Until(Func<bool> done, string what = "the answer", int ms = 10000, Action meanwhile = null)
    {
        for (var clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < ms; Thread.Sleep((int)(Player.FrameDelta * 1000)))
        {
            meanwhile?.Invoke();
            Player.Frame();
        }
        Xunit.Assert.True(done(), "not reached: " + what);
    }

    public virtual void Dispose()
    {
        Server?.Stop();
        Client.Ip = ip;
        Client.Port = port;
        Client.StoreServer = store;
        RegisterManager.username = username;
        Player.FrameDelta = frameDelta;
        Player.Reset();
        Player.Output = Console.WriteLine;
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }

    protected static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static RectTransform Rect(string name)
    {
        return (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
    }

    /// <summary>Fails on any exception a script threw inside the frame loop (the engine logs and goes on, as Unity does).</summary>
    protected void NoErrors()
    {
        string error = Log.Find(l => l.Contains("Exception"));
        Xunit.Assert.True(error == null, error);
    }
}
