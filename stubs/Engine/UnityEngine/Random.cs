// Stand-in for UnityEngine.Random (Unity 4.6): Range over one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // The upper bound is excluded; Range(n, n) returns n.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }
}
