using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a horizontal ScrollRect to one of PointCount evenly spread points (point 1 is the left
/// end). The move runs in Update, so a snap asked for while the scroll is inactive finishes once it
/// is shown.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
    public static Action dragStart;
    // Called with the 0-based index of the point reached.
    public static Action<int> SnapComplete;

    public ScrollRect Scroll;
    public int PointCount = 2;
    public float SnapTime = 0.25f;

    int TargetPoint;
    float From, To;
    float Progress = 1;

    // point is 1-based.
    public void GoToPoint(int point)
    {
        TargetPoint = point;
        From = Scroll.normalizedPosition.x;
        To = (float)(point - 1) / (PointCount - 1);
        Progress = 0;
    }

    void Update()
    {
        if (Progress >= 1)
            return;
        Progress += Time.deltaTime / SnapTime;
        Scroll.normalizedPosition = new Vector2(Mathf.Lerp(From, To, Progress), Scroll.normalizedPosition.y);
        if (Progress >= 1 && SnapComplete != null)
            SnapComplete(TargetPoint - 1);
    }
}
