// Stand-in for UnityEngine.MeshFilter (Unity 4.6): holds the mesh of its GameObject.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }
}
