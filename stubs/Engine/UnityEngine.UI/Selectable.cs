// Stand-in for UnityEngine.UI.Selectable (Unity 4.6 uGUI): the base of Button and InputField, with the interactable flag.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
}
