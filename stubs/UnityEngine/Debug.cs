// Stand-in for Unity's Debug console (Unity is not available here): every line goes through LogHandler.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static Action<string> LogHandler = Console.WriteLine;

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { LogHandler?.Invoke(Text(message)); }
        public static void LogWarning(object message) { LogHandler?.Invoke("[warning] " + Text(message)); }
        public static void LogError(object message) { LogHandler?.Invoke("[error] " + Text(message)); }

        public static void LogException(Exception exception)
        {
            LogHandler?.Invoke("[exception] " + exception.GetType().Name + ": " + exception.Message);
        }
    }
}
