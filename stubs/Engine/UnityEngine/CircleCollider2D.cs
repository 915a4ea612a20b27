// Stand-in for UnityEngine.CircleCollider2D (Unity 4.6): a circle-shaped 2D collider (no physics).
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D { }
}
