// Stand-in for UnityEngine.Touch (Unity 4.6): the two members CameraMove reads.
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }
}
