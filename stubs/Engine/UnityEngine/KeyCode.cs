// Stand-in for UnityEngine.KeyCode (Unity 4.6): the keys the scripts and the host use (Escape is Android's Back).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
