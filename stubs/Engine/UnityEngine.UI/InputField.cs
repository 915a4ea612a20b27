// Stand-in for UnityEngine.UI.InputField (Unity 4.6 uGUI): the typed text (set by the host).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
