// Stand-in for UnityEngine.GameObject (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _dontDestroyOnLoad;
        internal bool _destroying;

        /// <summary>
        /// Any string is accepted here; Unity throws when a tag is set that is not defined in its
        /// tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            Attach(_transform);
            EngineHost.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf) return false;
                Transform p = _transform.parent;
                return p is null || p._gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed) return;
            List<GameObject> subtree = EngineHost.Subtree(this);
            _activeSelf = value;
            EngineHost.RefreshActivity(subtree);
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        // Replaces the plain Transform by a RectTransform; both share the same node, so an old
        // reference keeps working.
        public RectTransform EnsureRectTransform()
        {
            if (_transform is RectTransform rt0) return rt0;
            RectTransform rt = new RectTransform();
            Transform old = _transform;
            rt._n = old._n;
            rt._n.owner = rt;
            rt._gameObject = this;
            _components[_components.IndexOf(old)] = rt;
            _transform = rt;
            return rt;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (_destroyed) return null;
            if (componentType == typeof(RectTransform)) return EnsureRectTransform();
            if (componentType == typeof(Transform)) return _transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Cloner.FillNullSerialized(c);
            if (c is Behaviour b && activeInHierarchy) EngineHost.AwakeAndEnable(b);
            return c;
        }

        // ---- GetComponent family ----
        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (IsAlive(c) && c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components)
                if (IsAlive(c) && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            // The object called on is always searched; its children only while active.
            T found = GetComponent<T>();
            if (found != null) return found;
            if (!includeInactive && !activeInHierarchy) return default(T);
            for (int i = 0; i < _transform.childCount; i++)
            {
                GameObject child = _transform.GetChild(i)._gameObject;
                if (!includeInactive && !child.activeSelf) continue;
                T r = child.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; !(t is null); t = t.parent)
            {
                if (!t._gameObject.activeInHierarchy) continue;
                T found = t._gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in _components)
                if (IsAlive(c) && c is T t) list.Add(t);
            for (int i = 0; i < _transform.childCount; i++)
                _transform.GetChild(i)._gameObject.CollectInChildren(list, includeInactive);
        }

        // ---- Find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            GameObject[] all = EngineHost.AllObjectsArray();
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in all)
                    if (go.name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool rootOnly = name[0] == '/';
            string path = name.Trim('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (GameObject go in all)
                {
                    if (go.name != first || !go.activeInHierarchy) continue;
                    if (pass == 0 && !(go._transform.parent is null)) continue;
                    Transform t = rest == null ? go._transform : go._transform.Find(rest);
                    if (!(t is null) && t._gameObject.activeInHierarchy) return t._gameObject;
                }
                if (rootOnly) break;
            }
            return null;
        }

        // ---- SendMessage ----
        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in _components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !IsAlive(mb)) continue;
                    MethodInfo m = Callbacks.FindMessageMethod(mb.GetType(), methodName, value != null);
                    if (m == null) continue;
                    received = true;
                    EngineHost.Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
                }
            }
            if (!received)
                EngineLog.Write("[SendMessage] no receiver for " + methodName + " on " + name + (activeInHierarchy ? "" : " (inactive)"));
        }
    }
}
