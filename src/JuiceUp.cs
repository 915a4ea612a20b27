using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small over-time effects. The last argument says whether the effect runs on game time
/// (Time.deltaTime, stops while paused) or on real time (MyTime.DeltaTime, for pop-ups opened
/// while the game is paused).
/// </summary>
public class JuiceUp : MonoBehaviour
{
    public static JuiceUp Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Grows or shrinks from the current scale to factor times it, e.g. 0.5 with factor 2 ends at 1.
    /// </summary>
    public void Scale(Transform target, float factor, float time, bool gameTime)
    {
        Vector3 from = target.localScale;
        StartCoroutine(Tween(time, gameTime, t => target.localScale = Vector3.Lerp(from, from * factor, t)));
    }

    /// <summary>
    /// Fills the image over the time, or empties it when empty is set (a countdown).
    /// </summary>
    public void FillImage(Image image, float time, bool empty, bool gameTime)
    {
        StartCoroutine(Tween(time, gameTime, t => image.fillAmount = empty ? 1 - t : t));
    }

    public void ColorTo(SpriteRenderer sprite, Color from, Color to, float time, bool gameTime)
    {
        StartCoroutine(Tween(time, gameTime, t => sprite.color = new Color(Mathf.Lerp(from.r, to.r, t),
            Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t))));
    }

    /// <summary>
    /// Calls step with the progress from 0 to 1 once a frame, ending with exactly 1.
    /// </summary>
    IEnumerator Tween(float time, bool gameTime, Action<float> step)
    {
        for (float t = 0; t < 1; t += (gameTime ? Time.deltaTime : MyTime.DeltaTime) / time)
        {
            step(t);
            yield return null;
        }
        step(1);
    }
}
