// Stand-in for Unity's script-message lookup (Unity is not available here): finds Awake, Update, ... by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Callbacks
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate;
        public MethodInfo TriggerEnter, TriggerStay, TriggerExit, CollisionEnter, CollisionStay, CollisionExit;

        public static Callbacks For(Type t)
        {
            return new Callbacks
            {
                Awake = Find(t, "Awake", null),
                Start = Find(t, "Start", null),
                Update = Find(t, "Update", null),
                LateUpdate = Find(t, "LateUpdate", null),
                FixedUpdate = Find(t, "FixedUpdate", null),
                TriggerEnter = Find(t, "OnTriggerEnter", typeof(Collider)),
                TriggerStay = Find(t, "OnTriggerStay", typeof(Collider)),
                TriggerExit = Find(t, "OnTriggerExit", typeof(Collider)),
                CollisionEnter = Find(t, "OnCollisionEnter", typeof(Collision)),
                CollisionStay = Find(t, "OnCollisionStay", typeof(Collision)),
                CollisionExit = Find(t, "OnCollisionExit", typeof(Collision)),
            };
        }

        private static bool IsEngineBase(Type k)
        {
            return k == typeof(MonoBehaviour) || k == typeof(Behaviour) || k == typeof(Component) || k == typeof(Object) || k == typeof(object);
        }

        // Most derived declaration first; private methods of base classes count too.
        private static MethodInfo Find(Type t, string name, Type argType)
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
