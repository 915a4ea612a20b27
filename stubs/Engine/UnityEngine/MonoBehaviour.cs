// Stand-in for UnityEngine.MonoBehaviour (Unity 4.6): the base of the scripts. The Player calls their message methods
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnGUI) by name, public or not; this class adds
// print, Invoke by method name on scaled time, and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Player.Output(message == null ? "Null" : message.ToString()); }

        public void Invoke(string methodName, float time) { Player.Schedule(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.Schedule(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Player.StartCoroutine(this, (IEnumerator)Player.FindMethod(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Player.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Player.StopCoroutines(this, null); }

        // Awake on first activation; OnEnable/OnDisable when "active and enabled" changes; coroutines stop when the
        // object is inactive. Nothing happens for prefab assets or while a scene builder runs.
        internal override void Refresh()
        {
            if (go is null || destroyed || go.isAsset || Player.building) return;
            if (!awoken && go.activeInHierarchy)
            {
                awoken = true;
                Player.Send(this, "Awake");
            }
            bool wanted = enabled && go.activeInHierarchy && !destroyed;
            if (wanted && !live)
            {
                live = true;
                Player.Send(this, "OnEnable");
            }
            else if (!wanted && live)
            {
                live = false;
                Player.Send(this, "OnDisable");
            }
            if (!go.activeInHierarchy) Player.StopCoroutines(this, null);
        }
    }
}
