// Stand-in for Unity's Application (Unity is not available here): a fixed app id, logged URL and quit.
namespace UnityEngine
{
    public static class Application
    {
        public static string identifier { get { return "com.example.battlesim"; } }

        public static void OpenURL(string url)
        {
            Debug.LogHandler?.Invoke("[url] " + url);
        }

        public static void Quit()
        {
            Debug.LogHandler?.Invoke("[app] quit");
            EngineHost.RequestQuit();
        }
    }
}
