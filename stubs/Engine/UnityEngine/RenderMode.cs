// Stand-in for UnityEngine.RenderMode (Unity 4.6): how a Canvas is placed.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }
}
