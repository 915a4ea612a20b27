// Stand-in for UnityEngine.Object (Unity 4.6): name; "fake null" (a destroyed object, or a component made with `new`
// and never added to a GameObject, compares == null and is false as a bool); Destroy (at the end of the frame);
// DontDestroyOnLoad; Instantiate, which deep-clones a GameObject hierarchy with all its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        static bool IsNull(Object o) { return o is null || !o.Alive; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj)
        {
            if (obj) Player.destroyQueue.Add(obj);
        }

        // Keeps the object's hierarchy (its root) alive through scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.transform.root.gameObject.keep = true;
        }

        // The clone keeps the original's world position and rotation, with no parent.
        public static Object Instantiate(Object original)
        {
            Transform t = (original as GameObject ?? ((Component)original).gameObject).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        // Clones the original's whole GameObject hierarchy (a component stands for its GameObject) and returns the
        // counterpart of the original: the clone GameObject, or the clone's component of the same type. Each
        // component is copied field by field; arrays and lists get new copies, and every reference to an object of
        // the original hierarchy is pointed at the clone's counterpart. Awake/OnEnable of the active clone run here.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            GameObject clone = CloneTree(source, null, map, made);
            foreach (GameObject g in made)
                foreach (Component c in g.components) RemapFields(c, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRot = rotation;
            foreach (GameObject g in made)
                foreach (Component c in g.components.ToArray()) c.Refresh();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
        {
            var g = new GameObject(source.name, false) { active = source.active };
            map[source] = g;
            made.Add(g);
            foreach (Component c in source.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.go = g;
                copy.destroyed = copy.awoken = copy.live = copy.started = false;
                g.components.Add(copy);
                map[c] = copy;
            }
            Transform t = g.transform;
            t.children = new List<Transform>();
            t.parentTransform = parent;
            if (parent is not null) parent.children.Add(t);
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map, made);
            return g;
        }

        // The engine's own bookkeeping fields are set by CloneTree, not remapped.
        static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };
        static readonly Dictionary<Type, List<FieldInfo>> fieldsOf = new Dictionary<Type, List<FieldInfo>>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void RemapFields(object o, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                object value = f.GetValue(o), mapped = Remap(value, map);
                if (!ReferenceEquals(value, mapped)) f.SetValue(o, mapped);
            }
        }

        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fieldsOf.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null; t = t.BaseType)
                if (!engineTypes.Contains(t))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.FieldType.IsValueType) list.Add(f);
            return fieldsOf[type] = list;
        }

        // Objects outside the original hierarchy stay shared. Like Unity's serialized copy, instances of the game's and
        // the stand-ins' [Serializable] classes (e.g. a Button's onClick event) are copied too, and so are lambda
        // closures, so that listeners aimed at a component of the hierarchy call the clone's component.
        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is null || value is string) return value;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            Type type = value.GetType();
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                if (array.Rank == 1 && !type.GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Delegate d)
            {
                Delegate result = null;
                foreach (Delegate part in d.GetInvocationList())
                {
                    object target = Remap(part.Target, map);
                    result = Delegate.Combine(result, ReferenceEquals(target, part.Target) ? part : Delegate.CreateDelegate(part.GetType(), target, part.Method));
                }
                return map[value] = result;
            }
            if (type.IsClass && type.Assembly != typeof(object).Assembly && (type.IsDefined(typeof(SerializableAttribute), false) || type.IsDefined(typeof(CompilerGeneratedAttribute), false)))
            {
                object copy = memberwiseClone.Invoke(value, null);
                map[value] = copy;
                RemapFields(copy, map);
                return copy;
            }
            return value;
        }
    }
}
