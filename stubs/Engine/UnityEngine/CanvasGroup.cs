// Stand-in for UnityEngine.CanvasGroup (Unity 4.6): alpha and raycast/interaction flags for a UI subtree (stored only).
namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }
}
