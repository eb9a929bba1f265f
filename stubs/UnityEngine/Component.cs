// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity is not available here).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject._transform; } }

        /// <summary>
        /// Read-only here, unlike Unity, where setting a component's tag sets its GameObject's tag.
        /// </summary>
        public string tag
        {
            get { return _gameObject.tag; }
        }

        internal override string GetNameCore() { return _gameObject.name; }
        internal override void SetNameCore(string value) { _gameObject.name = value; }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        // lifecycle state kept by EngineHost
        internal bool _awoken, _onEnableCalled, _started, _startQueued;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                EngineHost.EnabledChanged(this);
            }
        }

        internal void SetEnabledRaw(bool value) { _enabled = value; }
    }
}
