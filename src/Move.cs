using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves and fades over time. useGlobalTime runs on game time (Time.deltaTime, stops while
/// paused); otherwise on real time (MyTime.DeltaTime), as for the panels shown while the game is
/// paused (the repository panel and its product-to-truck flights).
/// </summary>
public class Move : MonoBehaviour
{
    public static Move Instance;

    public enum Axis
    {
        X, Y
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Slides the local position along one axis, e.g. a panel from below the screen into view.
    /// </summary>
    public void TweenfloatRect(RectTransform rect, float from, float to, float time, Axis axis, bool useGlobalTime = false)
    {
        StartCoroutine(Tween(time, useGlobalTime, t =>
        {
            Vector3 p = rect.localPosition;
            float v = Mathf.Lerp(from, to, t);
            rect.localPosition = axis == Axis.X ? new Vector3(v, p.y, p.z) : new Vector3(p.x, v, p.z);
        }));
    }

    public void TweenfloatCAnvasGroupAlpha(CanvasGroup group, float from, float to, float time, bool useGlobalTime)
    {
        StartCoroutine(Tween(time, useGlobalTime, t => group.alpha = Mathf.Lerp(from, to, t)));
    }

    /// <summary>
    /// Moves the anchored position, then calls callback (if any).
    /// </summary>
    public void TweenVector2dRect(RectTransform rect, Vector2 from, Vector2 to, float time, Action callback)
    {
        StartCoroutine(Tween(time, false, t => rect.anchoredPosition = Vector2.Lerp(from, to, t), callback));
    }

    /// <summary>
    /// Calls step with the progress from 0 to 1 once a frame, ending with exactly 1, then done.
    /// </summary>
    IEnumerator Tween(float time, bool useGlobalTime, Action<float> step, Action done = null)
    {
        for (float t = 0; t < 1; t += (useGlobalTime ? Time.deltaTime : MyTime.DeltaTime) / time)
        {
            step(t);
            yield return null;
        }
        step(1);
        if (done != null)
            done();
    }
}
