// Stand-in for UnityEngine.Input (Unity 4.6): keys pressed through Player.KeyDown are down for the next frame only;
// one finger's touch fed through Player.TouchScreen lasts for the next frame only; there is no mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static Touch? pendingTouch, touch;

        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index) { return touch.Value; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }
}
