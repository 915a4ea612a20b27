// Stand-in for UnityEngine.UI.ScrollRect (Unity 4.6 uGUI): the scroll position, (0,0) bottom left to (1,1) top right; nothing moves by itself.
namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public Vector2 normalizedPosition;
    }
}
