// Stand-in for UnityEngine.Animator (Unity 4.6): keeps the speed, the last trigger and the current state name (the host may set it); nothing animates.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string currentState = "";
        public string lastTrigger;

        public void SetTrigger(string name) { lastTrigger = name; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentState); }
    }
}
