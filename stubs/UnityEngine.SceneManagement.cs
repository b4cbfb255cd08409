// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): loads go through EngineHost at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineHost.RequestLoad(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(sceneBuildIndex); }

        public static Scene GetActiveScene() => EngineHost.activeScene;
    }
}
