// Stand-in for UnityEngine.CanvasRenderer (Unity 4.6 API): keeps the material and vertices it was given; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        public Material material;
        public List<UIVertex> vertices = new List<UIVertex>();

        public void Clear() { material = null; vertices = new List<UIVertex>(); }

        public void SetMaterial(Material material, Texture texture) { this.material = material; }

        public void SetVertices(List<UIVertex> vertices) { this.vertices = new List<UIVertex>(vertices); }
    }
}
