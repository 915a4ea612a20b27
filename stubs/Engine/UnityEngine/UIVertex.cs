// Stand-in for UnityEngine.UIVertex (Unity 4.6): one vertex of a UI mesh.
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector2 uv0;
    }
}
