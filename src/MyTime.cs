using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delayed calls on game time (IInvoke: stops while Time.timeScale is 0) or on real time
/// (IInvoke_Not_Global: runs while the game is paused), and the real time of the last frame.
/// A hidden runner object, made on first use in each scene, counts the time in its Update; calls
/// still pending when the scene is left go with it, like the scene objects they act on.
/// </summary>
public static class MyTime
{
    static Runner runner;
    static float deltaTime;

    /// <summary>
    /// Real seconds of the last frame, also while Time.timeScale is 0.
    /// </summary>
    public static float DeltaTime
    {
        get { GetRunner(); return deltaTime; }
    }

    public static void IInvoke(Action action, float seconds)
    {
        GetRunner().Add(action, seconds, true);
    }

    public static void IInvoke_Not_Global(Action action, float seconds)
    {
        GetRunner().Add(action, seconds, false);
    }

    static Runner GetRunner()
    {
        // A runner destroyed with its scene compares equal to null, so the next scene makes its own.
        if (runner == null)
            runner = new GameObject("MyTime").AddComponent<Runner>();
        return runner;
    }

    class Timer
    {
        public Action Action;
        public bool GameTime;
        public float Due;
    }

    class Runner : MonoBehaviour
    {
        readonly List<Timer> timers = new List<Timer>();
        float lastRealTime;

        void Awake()
        {
            lastRealTime = Time.realtimeSinceStartup;
        }

        public void Add(Action action, float seconds, bool gameTime)
        {
            timers.Add(new Timer { Action = action, GameTime = gameTime, Due = (gameTime ? Time.time : Time.realtimeSinceStartup) + seconds });
        }

        void Update()
        {
            deltaTime = Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
            // Due calls fire in the order they were scheduled; calls scheduled by them wait for the next frame.
            foreach (Timer timer in timers.ToArray())
            {
                if ((timer.GameTime ? Time.time : Time.realtimeSinceStartup) < timer.Due)
                    continue;
                timers.Remove(timer);
                timer.Action();
            }
        }
    }
}
