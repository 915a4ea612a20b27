// Stand-in for UnityEngine.GUISkin (Unity 4.6): a set of GUI styles (only textArea is used).
namespace UnityEngine
{
    public class GUISkin : Object
    {
        public GUIStyle textArea = new GUIStyle();
    }
}
