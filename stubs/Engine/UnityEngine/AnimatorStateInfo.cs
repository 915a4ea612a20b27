// Stand-in for UnityEngine.AnimatorStateInfo (Unity 4.6): the name of an Animator's current state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string stateName;

        public AnimatorStateInfo(string stateName) { this.stateName = stateName; }

        public bool IsName(string name) { return name == stateName; }
    }
}
