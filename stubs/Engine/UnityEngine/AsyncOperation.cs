// Stand-in for UnityEngine.AsyncOperation (Unity 4.6): returned by Application.LoadLevelAsync; done once the scene is loaded.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
