// Stand-in for UnityEngine.GUIText (Unity 4.6): a legacy screen text with its own material; nothing is drawn.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text = "";
        Material mat;

        public Material material
        {
            get { return mat ?? (mat = new Material()); }
            set { mat = value; }
        }
    }
}
