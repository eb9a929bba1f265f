// Stand-in for UnityEngine.Object (Unity is not available here).
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _id;
        private string _name = "";
        internal bool _destroyed;

        public Object()
        {
            _id = ++_nextId;
        }

        internal static void ResetIds() { _nextId = 0; }

        public string name
        {
            get { return GetNameCore(); }
            set { SetNameCore(value); }
        }

        internal virtual string GetNameCore() { return _name; }
        internal virtual void SetNameCore(string value) { _name = value ?? ""; }

        public int GetInstanceID() { return _id; }

        public override bool Equals(object other)
        {
            if (other is null) return !IsAlive(this);
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return _id; }

        internal static bool IsAlive(Object o) { return !(o is null) && !o._destroyed; }

        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        public static bool operator ==(Object x, Object y)
        {
            bool xa = IsAlive(x), ya = IsAlive(y);
            if (!xa && !ya) return true;
            if (xa != ya) return false;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, position, rotation); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            EngineHost.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset and reports an
        /// error unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj)) return;
            EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component c) go = c.gameObject;
            if (!IsAlive(go)) return;
            // A child object marks its root here; Unity instead warns that this only works for
            // root GameObjects or components on them.
            go.transform.root.gameObject._dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (type.IsInstanceOfType(go) && go.activeInHierarchy) return go;
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go._components)
                    if (IsAlive(c) && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }
}
