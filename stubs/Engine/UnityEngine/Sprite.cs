// Stand-in for UnityEngine.Sprite (Unity 4.6): only its name; nothing is drawn. Resources.Load makes them from .png files.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
