using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of every test: a fresh engine (no objects, time 0) with its own save folder, and the engine's output kept in
/// Log. The engine is static, so tests run one at a time (xunit.runner.json).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "farmtest-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Player.Reset();
        Player.PersistentDataPath = SaveDir;
        Player.Output = line => { lock (Log) Log.Add(line); };
    }

    public virtual void Dispose()
    {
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
