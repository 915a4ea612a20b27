// Stand-in for UnityEngine.UI.Text (Unity 4.6 uGUI): a label's string.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
