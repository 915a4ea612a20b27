// Stand-in for UnityEngine.GUIStyle (Unity 4.6): the look of a GUI control (no members used).
namespace UnityEngine
{
    public class GUIStyle { }
}
