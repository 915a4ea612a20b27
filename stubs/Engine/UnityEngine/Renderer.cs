// Stand-in for UnityEngine.Renderer (Unity 4.6): a Component with an enabled flag; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
