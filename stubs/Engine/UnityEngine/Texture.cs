// Stand-in for UnityEngine.Texture (Unity 4.6): an image asset (no members used).
namespace UnityEngine
{
    public class Texture : Object { }
}
