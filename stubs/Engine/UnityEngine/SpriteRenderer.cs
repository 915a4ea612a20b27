// Stand-in for UnityEngine.SpriteRenderer (Unity 4.6): sprite, tint colour and sorting order (stored only).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }
}
