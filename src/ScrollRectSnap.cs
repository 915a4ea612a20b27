using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a ScrollRect to one of PointCount evenly spread points (point 1 is the left end, or the top
/// when vertical). The move runs in Update, so a snap asked for while the scroll is inactive finishes
/// once it is shown.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
    public static Action dragStart;
    // Called with the 0-based index of the point reached.
    public static Action<int> SnapComplete;

    public ScrollRect Scroll;
    public int PointCount = 2;
    public bool Horizontal = true;
    public float SnapTime = 0.25f;

    int TargetPoint;
    float From, To;
    float Progress = 1;

    // point is 1-based.
    public void GoToPoint(int point)
    {
        TargetPoint = point;
        From = Position();
        To = (float)(point - 1) / (PointCount - 1);
        if (!Horizontal)
            To = 1 - To;
        Progress = 0;
    }

    void Update()
    {
        if (Progress >= 1)
            return;
        Progress += Time.deltaTime / SnapTime;
        float pos = Mathf.Lerp(From, To, Progress);
        Vector2 current = Scroll.normalizedPosition;
        Scroll.normalizedPosition = Horizontal ? new Vector2(pos, current.y) : new Vector2(current.x, pos);
        if (Progress >= 1 && SnapComplete != null)
            SnapComplete(TargetPoint - 1);
    }

    // Drag start: a running snap stops and the listener is told.
    public void OnBeginDrag()
    {
        Progress = 1;
        if (dragStart != null)
            dragStart();
    }

    // Drag end: snaps to the nearest point.
    public void OnEndDrag()
    {
        float along = Horizontal ? Position() : 1 - Position();
        GoToPoint((int)(along * (PointCount - 1) + 0.5f) + 1);
    }

    float Position()
    {
        return Horizontal ? Scroll.normalizedPosition.x : Scroll.normalizedPosition.y;
    }
}
