// Stand-in for UnityEngine.Component (Unity 4.6): a part of a GameObject; transform, gameObject, GetComponent, name,
// and the Unity 4 shortcuts audio, guiText and renderer (GetComponent of AudioSource, GUIText and Renderer).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live, started;  // MonoBehaviour lifecycle: Awake done, OnEnable delivered, Start done

        internal override bool Alive { get { return !destroyed && go is not null; } }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        // Brings the component's lifecycle in line with its object's state (MonoBehaviour sends the messages).
        internal virtual void Refresh() { }
    }
}
