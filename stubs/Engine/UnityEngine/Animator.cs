// Stand-in for UnityEngine.Animator (Unity 4.6): keeps the speed; nothing animates, so no state is ever current.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        public void SetTrigger(string name) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }
}
