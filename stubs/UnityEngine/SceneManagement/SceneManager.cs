// Stand-in for UnityEngine.SceneManagement (Unity is not available here): scenes are the host's registered build actions.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only the name is carried here; Unity's Scene also has buildIndex, path and isLoaded, which
    /// this stub lacks.
    /// </summary>
    public struct Scene
    {
        internal string _name;

        public string name { get { return _name ?? ""; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            int i = EngineHost.ActiveSceneIndex;
            return new Scene { _name = EngineHost.SceneName(i) };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (Check(sceneBuildIndex, sceneBuildIndex.ToString())) EngineHost.RequestScene(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            int i = EngineHost.SceneIndex(sceneName);
            if (Check(i, sceneName)) EngineHost.RequestScene(i);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int i = EngineHost.SceneIndex(sceneName);
            return Check(i, sceneName) ? EngineHost.RequestSceneAsync(i) : null;
        }

        private static bool Check(int index, string what)
        {
            if (index >= 0 && index < EngineHost.SceneCount) return true;
            EngineLog.Write("[scene] error: scene '" + what + "' couldn't be loaded because it has not been registered");
            return false;
        }
    }
}
