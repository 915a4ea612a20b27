// Stand-in for UnityEngine.Mathf (Unity 4.6): the float helpers the scripts call.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Ceil(float f) { return (float)System.Math.Ceiling(f); }

        public static int Max(int a, int b) { return a > b ? a : b; }

        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

        // Unity clamps t to [0, 1].
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
    }
}
