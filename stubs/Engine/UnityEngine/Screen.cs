// Stand-in for UnityEngine.Screen (Unity 4.6): the screen size in pixels (the host may change it).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}
