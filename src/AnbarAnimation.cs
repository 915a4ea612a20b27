/*
 * Drives a Spine skeleton's track 0 through named door clips, and Instance points at the most
 * recently awakened component. Each public sequence starts with SetAnimation, which replaces
 * whatever is playing, then uses AddAnimation to queue clips behind it. Every sequence except
 * OpenTheDoor ends on the looping Idle clip; OpenTheDoor stops after Open.
 */
using UnityEngine;
using Spine;

public class AnbarAnimation : MonoBehaviour
{
    private SkeletonAnimation _animation;
    public static AnbarAnimation Instance;

    public string Idle;
    public string Tap;
    public string Open;
    public string Close;


    void Awake()
    {
        Instance = this;
        _animation = GetComponent<SkeletonAnimation>();
    }

    public void OpenTheDoorAndclose()
    {
        SetAnimation(Open, false);
        AddAnimation(Close, false);
        AddAnimation(Idle, true);
    }
    public void CloseTheDoor()
    {
        SetAnimation(Close, false);
        AddAnimation(Idle, true);
    }
    public void OpenTheDoor()
    {
        SetAnimation(Open, false);
    }
    public void PlayIdle()
    {
        SetAnimation(Idle, true);
    }
    public void PlayTap()
    {
        SetAnimation(Tap, false);
        AddAnimation(Idle, true);
    }

    void SetAnimation(string anim, bool loop)
    {
        _animation.state.SetAnimation(0, anim, loop);
    }

    void SetAnimation(string anim, int speed, bool loop)
    {
        _animation.timeScale = speed;
        _animation.state.SetAnimation(0, anim, loop);
    }

    void AddAnimation(string anim, bool loop)
    {
        // Delay 0 queues the clip behind the current last entry on track 0.
        _animation.state.AddAnimation(0, anim, loop, 0);
    }
}
