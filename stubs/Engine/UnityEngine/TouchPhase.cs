// Stand-in for UnityEngine.TouchPhase (Unity 4.6).
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }
}
