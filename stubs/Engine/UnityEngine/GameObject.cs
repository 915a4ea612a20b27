// Stand-in for UnityEngine.GameObject (Unity 4.6): a named node of the hierarchy holding its components (the first
// is its Transform, or a RectTransform), active state, GetComponent/AddComponent and GameObject.Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;     // DontDestroyOnLoad
        internal bool isAsset;  // built by a prefab builder: not in the scene, gets no messages

        // new GameObject(name, typeof(RectTransform)) gives the object a RectTransform.
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components) AddComponent(type);
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            isAsset = Player.makingAsset;
            if (withTransform) components.Add(new Transform { go = this });
            if (!isAsset) Player.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy); } }

        // OnEnable/OnDisable (and a first Awake) fire down the hierarchy where activeInHierarchy changes.
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Player.RefreshTree(this);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Creates the component with the constructor that has the fewest parameters (given default values), since
        // some scripts have no parameterless one. A Transform type (RectTransform) replaces the object's Transform.
        // On an active scene object, outside a scene builder, Awake and OnEnable run at once.
        public Component AddComponent(Type type)
        {
            ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(k => k.GetParameters().Length).First();
            var c = (Component)ctor.Invoke(ctor.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
            c.go = this;
            if (c is Transform t)
            {
                t.Replace(transform);
                components[0] = t;
            }
            else components.Add(c);
            c.Refresh();
            return c;
        }

        // Active objects only. A name without '/' matches any object; a path "A/B/C" starts at a root named A.
        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject g in Player.objects)
            {
                if (g.name != path[0] || !g.activeInHierarchy || path.Length > 1 && g.transform.parentTransform is not null) continue;
                Transform found = Transform.FindPath(g.transform, path, 1, true);
                if (found is not null) return found.gameObject;
            }
            return null;
        }
    }
}
