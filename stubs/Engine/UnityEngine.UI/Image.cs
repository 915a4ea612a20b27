// Stand-in for UnityEngine.UI.Image (Unity 4.6 uGUI): a sprite with a fill amount (1 = full).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
