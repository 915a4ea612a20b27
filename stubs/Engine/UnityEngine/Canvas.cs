// Stand-in for UnityEngine.Canvas (Unity 4.6): keeps its render mode and sorting layer name; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public string sortingLayerName = "Default";
    }
}
