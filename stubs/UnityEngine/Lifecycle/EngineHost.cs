// Stand-in for Unity's player loop (Unity is not available here): scenes, frame loop, lifecycle, coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private sealed class SceneEntry { public string name; public Action build; }

        private static readonly List<SceneEntry> _scenes = new List<SceneEntry>();
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Behaviour> _startQueue = new List<Behaviour>();
        private static int _activeScene = -1;
        private static int _pendingScene = -1;
        private static AsyncOperation _pendingAsync;
        private static bool _deferring;
        internal static int _suppress;

        public static bool QuitRequested { get; private set; }
        public static void RequestQuit() { QuitRequested = true; }

        // ---------------- host API ----------------
        public static void RegisterScene(string name, Action build)
        {
            _scenes.Add(new SceneEntry { name = name, build = build });
        }

        public static void LoadScene(int index)
        {
            if (index < 0 || index >= _scenes.Count) throw new ArgumentOutOfRangeException(nameof(index), "no scene registered at index " + index);
            _pendingScene = -1;
            _pendingAsync = null;
            LoadSceneNow(index);
        }

        public static void Step()
        {
            UnityEngine.Time._frameCount++;
            RunStarts();
            // Each Step runs exactly one FixedUpdate pass and then advances time by a fixed 0.02
            // further down. Unity instead runs zero or several fixed steps per frame, depending on
            // how much time has passed.
            RunPass("FixedUpdate");
            Physics.Simulate(UnityEngine.Time.FrameStep);
            RunStarts();
            RunPass("Update");
            RunCoroutines();
            RunPass("LateUpdate");
            ProcessDestroys();
            ProcessScenes();
            UnityEngine.Time._time += 0.02;
            Input.EndFrame();
            CnControls.CnInputManager.EndFrame();
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / 0.02 - 1e-6);
            for (int i = 0; i < n && !QuitRequested; i++) Step();
        }

        public static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                foreach (Component c in go._components) c._destroyed = true;
                go._destroyed = true;
            }
            _objects.Clear();
            _destroyQueue.Clear();
            _coroutines.Clear();
            _startQueue.Clear();
            _scenes.Clear();
            _activeScene = -1;
            _pendingScene = -1;
            _pendingAsync = null;
            _deferring = false;
            _suppress = 0;
            QuitRequested = false;
            UnityEngine.Time.Reset();
            Physics.ResetState();
            Object.ResetIds();
            ResetOtherStubs();
        }

        public static IEnumerable<GameObject> AllObjects() { return AllObjectsArray(); }

        // ---------------- registry ----------------
        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static GameObject[] AllObjectsArray()
        {
            List<GameObject> list = new List<GameObject>(_objects.Count);
            foreach (GameObject go in _objects) if (!go._destroyed) list.Add(go);
            return list.ToArray();
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            if (!(root is null)) AddSubtree(root._transform._n, list);
            return list;
        }

        private static void AddSubtree(TransformNode n, List<GameObject> list)
        {
            list.Add(n.owner._gameObject);
            foreach (TransformNode c in n.children) AddSubtree(c, list);
        }

        // ---------------- lifecycle ----------------
        internal static void RefreshActivity(List<GameObject> subtree)
        {
            foreach (GameObject go in subtree)
            {
                if (go._destroyed) continue;
                if (go.activeInHierarchy) ActivateObject(go);
                else DeactivateObject(go);
            }
        }

        internal static void ActivateObject(GameObject go)
        {
            if (_deferring || _suppress > 0) return;
            foreach (Component c in go._components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is Behaviour b) AwakeAndEnable(b);
            }
        }

        private static void DeactivateObject(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                // Here the flag is only cleared and no OnDisable is invoked. Unity calls OnDisable
                // on each enabled behaviour of an object that becomes inactive, and on a behaviour
                // that is switched off.
                if (c is Behaviour b) b._onEnableCalled = false;
                if (c is MonoBehaviour mb) StopAllCoroutines(mb);
            }
        }

        internal static void AwakeAndEnable(Behaviour b)
        {
            if (_deferring || _suppress > 0) return;
            GameObject go = b._gameObject;
            if (!Object.IsAlive(b) || !go.activeInHierarchy) return;
            if (!b._awoken)
            {
                b._awoken = true;
                Invoke(b, Callbacks.Find(b.GetType(), "Awake", null), null);
                if (!Object.IsAlive(b) || !go.activeInHierarchy) return;
            }
            if (b.enabled && !b._onEnableCalled)
            {
                // This path only sets the flag and queues Start; it does not call OnEnable. Unity
                // calls OnEnable each time a behaviour on an active object becomes enabled.
                b._onEnableCalled = true;
                if (!b._started && !b._startQueued)
                {
                    b._startQueued = true;
                    _startQueue.Add(b);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (_deferring || _suppress > 0 || !b._awoken || b._destroyed) return;
            if (!b._gameObject.activeInHierarchy) return;
            if (b.enabled) AwakeAndEnable(b);
            else b._onEnableCalled = false;
        }

        private static void RunStarts()
        {
            while (_startQueue.Count > 0)
            {
                Behaviour[] list = _startQueue.ToArray();
                _startQueue.Clear();
                foreach (Behaviour b in list)
                {
                    b._startQueued = false;
                    if (!Object.IsAlive(b) || b._started) continue;
                    if (!b.enabled || !b._onEnableCalled || !b._gameObject.activeInHierarchy) continue;
                    b._started = true;
                    Invoke(b, Callbacks.Find(b.GetType(), "Start", null), null);
                }
            }
        }

        // name: Update, LateUpdate or FixedUpdate
        private static void RunPass(string name)
        {
            foreach (GameObject go in AllObjectsArray())
            {
                if (!go.activeInHierarchy) continue;
                List<Component> comps = go._components;
                int n = comps.Count;
                for (int i = 0; i < n && i < comps.Count; i++)
                {
                    if (!(comps[i] is Behaviour b) || !b._started || !b._onEnableCalled || !b.enabled || b._destroyed) continue;
                    MethodInfo m = Callbacks.Find(b.GetType(), name, null);
                    if (m == null) continue;
                    if (!go.activeInHierarchy) break;
                    Invoke(b, m, null);
                }
            }
        }

        // Physics messages go to every behaviour of an active object, enabled or not (as in Unity).
        internal static void SendPhysicsMessage(GameObject go, string name, Type argType, object arg)
        {
            if (!Object.IsAlive(go) || !go.activeInHierarchy) return;
            foreach (Component c in go._components.ToArray())
            {
                if (!(c is Behaviour b) || b._destroyed || !go.activeInHierarchy) continue;
                MethodInfo m = Callbacks.Find(b.GetType(), name, argType);
                if (m != null) Invoke(b, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
        }

        internal static void Invoke(Component target, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception ex)
            {
                LogException(ex, target.GetType().Name + "." + m.Name);
            }
        }

        internal static void LogException(Exception ex, string where)
        {
            EngineLog.Write("[exception] " + ex.GetType().Name + ": " + ex.Message + " (in " + where
                + (ex.TargetSite == null ? "" : ", thrown at " + ex.TargetSite.DeclaringType?.Name + "." + ex.TargetSite.Name) + ")");
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { EngineLog.Write("[error] StartCoroutine: routine is null"); return null; }
            if (!Object.IsAlive(owner) || !owner._gameObject.activeInHierarchy)
            {
                EngineLog.Write("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            bool more;
            try { more = co._routine.MoveNext(); }
            catch (Exception ex)
            {
                LogException(ex, co._owner.GetType().Name + "." + RoutineName(co._routine));
                co._done = true;
                return;
            }
            if (!more || co._done) { co._done = true; return; }
            object y = co._routine.Current;
            co._yieldFrame = UnityEngine.Time._frameCount;
            co._wait = y;
            // Only WaitForSeconds delays resumption here, and any other yielded value resumes on
            // the next frame's coroutine pass. That includes a Coroutine, WaitForEndOfFrame and
            // WaitForFixedUpdate. Unity waits for a yielded Coroutine to finish and resumes those
            // instructions at their own points in the frame.
            if (y is WaitForSeconds w) co._resumeTime = UnityEngine.Time._time + w._seconds;
        }

        private static bool Ready(Coroutine co)
        {
            if (co._yieldFrame >= UnityEngine.Time._frameCount) return false;
            if (co._wait is WaitForSeconds) return UnityEngine.Time._time >= co._resumeTime - 1e-6;
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co._done) continue;
                if (!Object.IsAlive(co._owner) || !co._owner._gameObject.activeInHierarchy) { co._done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            _coroutines.RemoveAll(c => c._done);
        }

        private static string RoutineName(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in _coroutines)
                if (ReferenceEquals(c._owner, owner)) c._done = true;
        }

        // ---------------- destroy ----------------
        internal static void QueueDestroy(Object obj, float t)
        {
            _destroyQueue.Add(new KeyValuePair<Object, double>(obj, UnityEngine.Time._time + Math.Max(0f, t)));
        }

        private static void ProcessDestroys()
        {
            while (_destroyQueue.Count > 0)
            {
                List<Object> due = new List<Object>();
                for (int i = 0; i < _destroyQueue.Count; i++)
                {
                    if (_destroyQueue[i].Value <= UnityEngine.Time._time + 1e-6)
                    {
                        due.Add(_destroyQueue[i].Key);
                        _destroyQueue.RemoveAt(i--);
                    }
                }
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) EngineLog.Write("[error] Destroying the Transform of '" + t.name + "' is not permitted; destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj._destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go._destroying) return;
            List<GameObject> list = Subtree(go);
            foreach (GameObject g in list) g._destroying = true;
            foreach (GameObject g in list) DeactivateObject(g);
            foreach (GameObject g in list)
            {
                // Components are only flagged as destroyed and OnDestroy is not invoked. Unity
                // calls OnDestroy on each destroyed behaviour whose Awake has run.
                foreach (Component c in g._components)
                {
                    c._destroyed = true;
                    if (c is MonoBehaviour mb) StopAllCoroutines(mb);
                }
                g._destroyed = true;
            }
            go._transform.DetachRaw();
            _objects.RemoveAll(x => x._destroyed);
        }

        private static void DestroyComponent(Component c)
        {
            // As with whole objects, a destroyed component gets no OnDestroy call here, unlike in
            // Unity.
            if (c is MonoBehaviour mb) StopAllCoroutines(mb);
            c._destroyed = true;
            c._gameObject?._components.Remove(c);
        }

        // ---------------- scenes ----------------
        internal static int SceneCount { get { return _scenes.Count; } }
        internal static int ActiveSceneIndex { get { return _activeScene; } }
        internal static string SceneName(int index) { return index >= 0 && index < _scenes.Count ? _scenes[index].name : ""; }

        internal static int SceneIndex(string name)
        {
            for (int i = 0; i < _scenes.Count; i++) if (_scenes[i].name == name) return i;
            return -1;
        }

        internal static void RequestScene(int index)
        {
            _pendingScene = index;
            _pendingAsync = null;
        }

        internal static AsyncOperation RequestSceneAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { _sceneIndex = index };
            _pendingAsync = op;
            return op;
        }

        private static void ProcessScenes()
        {
            if (_pendingScene >= 0)
            {
                int i = _pendingScene;
                _pendingScene = -1;
                _pendingAsync = null;
                LoadSceneNow(i);
                return;
            }
            AsyncOperation op = _pendingAsync;
            if (op == null) return;
            op._frames++;
            if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op._frames * 0.1f);
            else
            {
                op.progress = 1f;
                _pendingAsync = null;
                LoadSceneNow(op._sceneIndex);
            }
        }

        private static void LoadSceneNow(int index)
        {
            foreach (GameObject go in AllObjectsArray())
                if (!go._destroyed && go._transform.parent is null && !go._dontDestroyOnLoad) DestroyNow(go);
            _activeScene = index;
            _deferring = true;
            try { _scenes[index].build?.Invoke(); }
            finally { _deferring = false; }
            EngineLog.Write("[scene] loaded " + _scenes[index].name);
            foreach (GameObject go in AllObjectsArray())
                if (!go._destroyed && go.activeInHierarchy) ActivateObject(go);
        }

        // ---------------- other stand-ins ----------------
        private static void ResetOtherStubs()
        {
            Input.Reset();
            CnControls.CnInputManager.Reset();
            PlayerPrefs.ResetCache();
            // The generator is reseeded with a fixed 0, so every run repeats the same sequence.
            // Unity seeds Random differently at each start.
            Random.InitState(0);
        }
    }
}
