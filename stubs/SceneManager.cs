// Stand-in for Unity's SceneManager and AsyncOperation: the host swaps scenes at the end of a frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }

        // progress 0, then 0.9 from the next frame; swaps at the end of that frame if allowSceneActivation.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Host.RequestSceneAsync(sceneName);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        internal int frame;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
