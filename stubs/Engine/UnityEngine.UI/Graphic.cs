// Stand-in for UnityEngine.UI.Graphic (Unity 4.6 uGUI): the base of Text and Image, with a tint colour and a material; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }
}
