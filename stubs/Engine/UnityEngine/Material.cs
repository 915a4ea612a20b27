// Stand-in for UnityEngine.Material (Unity 4.6): an asset with a main colour; no shader.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }
}
