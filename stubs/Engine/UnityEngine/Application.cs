// Stand-in for UnityEngine.Application (Unity 4.6): scene loads through the Player (they take effect at the start of
// the next frame) and the two data paths.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name) { Player.LoadLevel(name); }
        public static void LoadLevel(int index) { Player.LoadLevel(index); }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Player.LoadLevel(levelName);
            return Player.pendingOperation = new AsyncOperation();
        }

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(Player.PersistentDataPath); return Player.PersistentDataPath; }
        }

        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
    }
}
