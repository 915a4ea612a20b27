// Stand-in for UnityEngine.Debug (Unity 4.6): log lines go to Player.Output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Player.Output(Text(message)); }
        /// <summary>
        /// Logged exactly like Log here, while Unity marks warnings and errors apart.
        /// </summary>
        public static void LogWarning(object message) { Player.Output(Text(message)); }
        public static void LogError(object message) { Player.Output(Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
