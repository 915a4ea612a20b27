// Stand-in for UnityEngine.GUI (Unity 4.6): immediate-mode controls; nothing is drawn and nobody types.
namespace UnityEngine
{
    public static class GUI
    {
        public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
    }
}
