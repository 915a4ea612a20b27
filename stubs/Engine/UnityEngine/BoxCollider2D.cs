// Stand-in for UnityEngine.BoxCollider2D (Unity 4.6): a box-shaped 2D collider (no physics).
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D { }
}
