// Stand-in for UnityEngine.TextAsset (Unity 4.6): a text file loaded by Resources.Load.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; private set; }

        internal TextAsset(string text) { this.text = text; }
    }
}
