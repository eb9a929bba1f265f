// Stand-in for Unity's Debug console (Unity is not available here): every line goes through LogHandler.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static Action<string> LogHandler = Console.WriteLine;

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { LogHandler?.Invoke(Text(message)); }
    }
}
