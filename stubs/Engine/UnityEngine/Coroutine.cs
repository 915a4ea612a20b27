// Stand-in for UnityEngine.Coroutine (Unity 4.6): a running iterator started by MonoBehaviour.StartCoroutine;
// Player.Frame resumes it when what it last yielded is ready. Yielding a Coroutine waits until that one finishes.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;  // set by StartCoroutine(string), for StopCoroutine(string)
        internal object wait;        // the value last yielded
        internal int frame;          // the frame it last yielded in
        internal bool done, stopped;

        internal Coroutine() { }
    }
}
