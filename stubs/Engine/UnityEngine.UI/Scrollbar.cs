// Stand-in for UnityEngine.UI.Scrollbar (Unity 4.6 uGUI): the handle position, 0..1.
namespace UnityEngine.UI
{
    public class Scrollbar : Behaviour
    {
        public float value;
    }
}
