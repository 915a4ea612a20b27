// Stand-in for UnityEngine.UI.ScrollRect (Unity 4.6 uGUI): the scroll position, (0,0) bottom left to (1,1) top right;
// nothing moves by itself. A change of the position raises onValueChanged with the new one (the listeners the host adds).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector2 position;

        public Vector2 normalizedPosition
        {
            get { return position; }
            set
            {
                if (value.x == position.x && value.y == position.y) return;
                position = value;
                onValueChanged.Invoke(value);
            }
        }

        // Serializable: Instantiate gives each clone its own copy, as Button.onClick.
        [Serializable]
        public class ScrollRectEvent
        {
            List<Action<Vector2>> listeners = new List<Action<Vector2>>();

            public void AddListener(Action<Vector2> call) { listeners.Add(call); }

            public void Invoke(Vector2 value) { foreach (var call in listeners.ToArray()) call(value); }
        }
    }
}
