// Stand-in for UnityEngine.Collider2D (Unity 4.6): a 2D collider; there is no physics, so no trigger messages are sent.
namespace UnityEngine
{
    public class Collider2D : Behaviour { }
}
