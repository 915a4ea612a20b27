// Stand-in for UnityEngine.AnimatorStateInfo (Unity 4.6): an Animator's current state; the stand-in has none.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public bool IsName(string name) { return false; }
    }
}
