// Stand-in for Unity's script-message lookup (Unity is not available here): finds Awake, Update, ... by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
    internal static class Callbacks
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static bool IsEngineBase(Type k)
        {
            return k == typeof(MonoBehaviour) || k == typeof(Behaviour) || k == typeof(Component) || k == typeof(Object) || k == typeof(object);
        }

        // Most derived declaration first; private methods of base classes count too.
        public static MethodInfo Find(Type t, string name, Type argType)
        {
            for (Type k = t; k != null && !IsEngineBase(k); k = k.BaseType)
            {
                foreach (MethodInfo m in k.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) return m;
                    if (argType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) return m;
                }
            }
            return null;
        }

        // SendMessage target: a method with 0 or 1 parameter; with an argument the 1-parameter form is preferred.
        public static MethodInfo FindMessageMethod(Type t, string name, bool hasArg)
        {
            MethodInfo zero = null, one = null;
            for (Type k = t; k != null && !IsEngineBase(k); k = k.BaseType)
            {
                foreach (MethodInfo m in k.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null) zero = m;
                    else if (n == 1 && one == null) one = m;
                }
            }
            return hasArg ? (one ?? zero) : (zero ?? one);
        }
    }

    internal static class EngineLog
    {
        public static void Write(string line)
        {
            Debug.LogHandler?.Invoke(line);
        }
    }
}
