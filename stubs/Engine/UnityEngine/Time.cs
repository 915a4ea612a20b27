// Stand-in for UnityEngine.Time (Unity 4.6): the frame loop (Player.Frame) steps a fixed real delta and scales it;
// at timeScale 0 deltaTime is 0 and time stands still.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;  // advanced by Player.Frame

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return Player.FrameDelta * timeScale; } }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get { return (float)real; } }
    }
}
