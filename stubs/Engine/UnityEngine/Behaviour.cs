// Stand-in for UnityEngine.Behaviour (Unity 4.6): a component that can be enabled; a disabled MonoBehaviour gets
// OnDisable and no more Update/LateUpdate (its coroutines and invokes go on).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Refresh(); }
        }
    }
}
