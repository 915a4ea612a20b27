// Stand-in for UnityEngine.UI.Button (Unity 4.6 uGUI): onClick holds the listeners the host adds; the host invokes it on a tap.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // Serializable: Instantiate gives each clone its own copy, with listeners aimed at the clone (as in Unity).
        [Serializable]
        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }

            // A copy, so a listener may add or remove listeners.
            public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
        }
    }
}
