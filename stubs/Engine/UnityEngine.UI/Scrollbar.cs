// Stand-in for UnityEngine.UI.Scrollbar (Unity 4.6 uGUI): a scroll bar (no members used).
namespace UnityEngine.UI
{
    public class Scrollbar : Behaviour { }
}
