// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): logs every call with its arguments instead of reaching Java (Unity is not available here).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Log("new " + className + "(" + FormatArgs(args) + ")");
        }

        // A stand-in made without a log line: a class (AndroidJavaClass) or a returned object.
        internal AndroidJavaObject(string className, bool quiet)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Log(m_ClassName + "." + methodName + "(" + FormatArgs(args) + ")");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Log(m_ClassName + "." + methodName + "(" + FormatArgs(args) + ")");
            return StandIn<ReturnType>(m_ClassName + "." + methodName, methodName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Log("static " + m_ClassName + "." + methodName + "(" + FormatArgs(args) + ")");
            return StandIn<ReturnType>(m_ClassName + "." + methodName, methodName);
        }

        public void Set<FieldType>(string fieldName, FieldType val)
        {
            Log(m_ClassName + "." + fieldName + " = " + FormatArg(val));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Log("static " + m_ClassName + "." + fieldName);
            return StandIn<FieldType>(m_ClassName + "." + fieldName, fieldName);
        }

        public override string ToString() { return m_ClassName; }

        // An object asked for is a new quiet stand-in named after where it came from; text is the
        // member's name; anything else is the type's default.
        private static T StandIn<T>(string objectName, string memberName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(objectName, true);
            if (typeof(T) == typeof(string)) return (T)(object)memberName;
            return default(T);
        }

        internal static void Log(string text) { Debug.LogHandler?.Invoke("[android] " + text); }

        private static string FormatArgs(object[] args)
        {
            return args == null ? "" : string.Join(", ", args.Select(FormatArg));
        }

        private static string FormatArg(object a)
        {
            if (a == null) return "null";
            if (a is string s) return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
            if (a is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return a.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
            Log("class " + className);
        }
    }
}
