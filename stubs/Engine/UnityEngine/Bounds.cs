// Stand-in for UnityEngine.Bounds (Unity 4.6): an axis-aligned box given by its center and size.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }
}
