// Stand-in for the Unity player itself (the host API; no Unity type): scenes and prefabs registered by name, the frame
// loop, and the engine's bookkeeping (scene objects, message calls, coroutines, invokes, deferred destroys).
// Frame order: pending scene load -> advance Time -> Start -> Update -> coroutines -> LateUpdate -> due invokes
// -> OnGUI -> end-of-frame Destroy. As in Unity, an exception thrown by a script is written to Output and the frame
// goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static float FrameDelta = 1f / 30f;  // real seconds per frame
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPlayer");
        public static Action<string> Output = Console.WriteLine;  // print, Debug.Log, toasts

        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> objects = new List<GameObject>();  // scene objects, in creation order
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building, makingAsset;  // a scene builder / a prefab builder is running
        internal static AsyncOperation pendingOperation;
        static string pendingScene;
        static int frame;
        static long invokeCount;

        sealed class Invocation
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public double due;
            public float repeatRate;  // < 0: once
            public int frame;         // the frame it was scheduled in
            public long order;
            public bool cancelled;
        }

        public static string LoadedScene { get; private set; }

        public static List<GameObject> Roots { get { return objects.FindAll(g => g.transform.parentTransform is null); } }

        // The build index of a scene is its registration order (first = 0).
        public static void RegisterScene(string name, Action build)
        {
            if (!sceneBuilders.ContainsKey(name)) sceneNames.Add(name);
            sceneBuilders[name] = build;
        }

        // Resources.Load of that path builds the prefab once: an asset, outside the scene (no messages, not found by
        // GameObject.Find) that Instantiate clones.
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabBuilders[path] = build;
            prefabs.Remove(path);
        }

        internal static GameObject Prefab(string path)
        {
            GameObject prefab;
            Func<GameObject> build;
            if (prefabs.TryGetValue(path, out prefab) || !prefabBuilders.TryGetValue(path, out build)) return prefab;
            bool was = makingAsset;
            makingAsset = true;
            try { prefab = build(); } finally { makingAsset = was; }
            return prefabs[path] = prefab;
        }

        // Takes effect at the start of the next Frame().
        public static void LoadLevel(string name)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
            pendingOperation = null;
        }

        public static void LoadLevel(int index) { LoadLevel(sceneNames[index]); }

        public static void KeyDown(KeyCode key) { Input.pending.Add(key); }

        // One finger on the screen during the next frame, in that phase, moved by delta since the last frame.
        public static void TouchScreen(TouchPhase phase, Vector2 delta)
        {
            Input.pendingTouch = new UnityEngine.Touch { phase = phase, deltaPosition = delta };
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameDelta - 1e-3); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Input.down.Clear();
            Input.down.UnionWith(Input.pending);
            Input.pending.Clear();
            Input.touch = Input.pendingTouch;
            Input.pendingTouch = null;
            if (pendingScene != null) ApplyLoad();
            Time.now += FrameDelta * Time.timeScale;
            Time.real += FrameDelta;
            foreach (Component c in Scripts())
                if (c.live && !c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            foreach (Component c in Scripts()) if (c.live && c.started) Send(c, "Update");
            foreach (Coroutine k in coroutines.ToArray()) if (!k.stopped && Ready(k)) Step(k);
            foreach (Component c in Scripts()) if (c.live && c.started) Send(c, "LateUpdate");
            RunInvokes();
            foreach (Component c in Scripts()) if (c.live) Send(c, "OnGUI");
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Input.down.Clear();
        }

        // For tests: destroys every object (DontDestroyOnLoad ones too, with OnDisable/OnDestroy) and clears what is
        // pending; registries stay, built prefabs and loaded assets are dropped.
        public static void Reset()
        {
            foreach (GameObject g in Roots) DestroyNow(g);
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            prefabs.Clear();
            Resources.loaded.Clear();
            Input.pending.Clear();
            Input.down.Clear();
            Input.touch = Input.pendingTouch = null;
            pendingScene = null;
            pendingOperation = null;
            building = makingAsset = false;
            LoadedScene = null;
            Time.now = Time.real = 0;
            Time.timeScale = 1f;
        }

        // Every object not kept by DontDestroyOnLoad is destroyed; the builder runs with Awake/OnEnable held back, so
        // it can set inspector fields; then Awake (+OnEnable) run for every active object in creation order.
        static void ApplyLoad()
        {
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            foreach (GameObject g in Roots) if (!g.keep) DestroyNow(g);
            building = true;
            try { sceneBuilders[name](); } finally { building = false; }
            LoadedScene = name;
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray()) c.Refresh();
            if (operation != null) operation.isDone = true;
        }

        static List<Component> Scripts()
        {
            var list = new List<Component>();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour) list.Add(c);
            return list;
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) c.Refresh();
            foreach (Transform child in g.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        static void Collect(GameObject g, List<GameObject> tree)
        {
            tree.Add(g);
            foreach (Transform child in g.transform.children) Collect(child.gameObject, tree);
        }

        // A GameObject goes with its children: OnDisable, then OnDestroy (for scripts that had their Awake); after
        // that the objects compare == null.
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var tree = new List<GameObject>();
            var parts = new List<Component>();
            if (o is GameObject g) Collect(g, tree);
            else parts.Add((Component)o);
            foreach (GameObject x in tree) parts.AddRange(x.components);
            foreach (Component c in parts)
                if (c.live)
                {
                    c.live = false;
                    Send(c, "OnDisable");
                }
            foreach (Component c in parts) if (c.awoken) Send(c, "OnDestroy");
            foreach (Component c in parts)
            {
                c.destroyed = true;
                StopCoroutines(c, null);
                foreach (Invocation i in invokes) if (ReferenceEquals(i.target, c)) i.cancelled = true;
                invokes.RemoveAll(i => i.cancelled);
                if (tree.Count == 0) c.go.components.Remove(c);
            }
            foreach (GameObject x in tree)
            {
                x.destroyed = true;
                objects.Remove(x);
            }
            Transform parent = tree.Count > 0 ? tree[0].transform.parentTransform : null;
            if (parent is not null) parent.children.Remove(tree[0].transform);
        }

        // Parameterless instance methods by name, public or not, declared by the script's class or its bases.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        internal static void Send(Component target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m != null) Call(m, target);
        }

        static void Call(MethodInfo m, object target)
        {
            Logged(() => m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        // Runs the script code; an exception it throws is written to Output and play goes on (as Unity logs it; the
        // host's taps go through here too).
        public static void Logged(Action call)
        {
            try { call(); }
            catch (Exception e) { Output(e.ToString()); }
        }

        // Invoke: the method runs once the scaled delay has passed (a delay <= 0: in the next frame); nothing fires
        // while timeScale is 0; calls due in the same frame run in order of due time, then of scheduling.
        internal static void Schedule(MonoBehaviour target, string name, float delay, float repeatRate)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { target = target, method = m, due = Time.now + delay, repeatRate = repeatRate, frame = frame, order = ++invokeCount });
        }

        internal static void CancelInvoke(MonoBehaviour target, string name)
        {
            foreach (Invocation i in invokes) if (ReferenceEquals(i.target, target) && i.method.Name == name) i.cancelled = true;
            invokes.RemoveAll(i => i.cancelled);
        }

        static void RunInvokes()
        {
            if (Time.timeScale == 0f) return;
            List<Invocation> due = invokes.FindAll(i => i.due <= Time.now && i.frame < frame);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Invocation i in due)
            {
                if (i.cancelled) continue;
                if (i.repeatRate < 0f)
                {
                    i.cancelled = true;
                    invokes.Remove(i);
                }
                else i.due += i.repeatRate;
                Call(i.method, i.target);
            }
        }

        // Runs the routine at once up to its first yield. On an inactive object it does not run (Unity logs an error).
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var k = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(k);
            Step(k);
            return k;
        }

        // methodName null: all of the owner's coroutines.
        internal static void StopCoroutines(Component owner, string methodName)
        {
            foreach (Coroutine k in coroutines)
                if (ReferenceEquals(k.owner, owner) && (methodName == null || k.methodName == methodName)) k.stopped = true;
            coroutines.RemoveAll(k => k.stopped);
        }

        // yield null (or anything else): the next frame; WWW, AsyncOperation: once done; Coroutine: once it finished.
        static bool Ready(Coroutine k)
        {
            if (frame <= k.frame) return false;
            if (k.wait is WWW www) return www.isDone;
            if (k.wait is AsyncOperation operation) return operation.isDone;
            if (k.wait is Coroutine other) return other.done;
            return true;
        }

        static void Step(Coroutine k)
        {
            bool more = false;
            Logged(() => more = k.routine.MoveNext());
            if (k.stopped) return;
            if (!more)
            {
                k.done = k.stopped = true;
                coroutines.Remove(k);
                return;
            }
            k.wait = k.routine.Current;
            k.frame = frame;
        }
    }
}
