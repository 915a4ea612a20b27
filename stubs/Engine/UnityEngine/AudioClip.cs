// Stand-in for UnityEngine.AudioClip (Unity 4.6): a named clip with a length in seconds (set by the host); no sound data.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
