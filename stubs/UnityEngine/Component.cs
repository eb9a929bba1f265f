// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity is not available here).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject is null ? null : _gameObject._transform; } }

        public string tag
        {
            get { return _gameObject is null ? "Untagged" : _gameObject.tag; }
            set { if (!(_gameObject is null)) _gameObject.tag = value; }
        }

        internal override string GetNameCore() { return _gameObject is null ? base.GetNameCore() : _gameObject.name; }
        internal override void SetNameCore(string value) { if (_gameObject is null) base.SetNameCore(value); else _gameObject.name = value; }

        public bool CompareTag(string t) { return tag == t; }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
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

        public bool isActiveAndEnabled
        {
            get { return _enabled && _onEnableCalled && !(_gameObject is null) && _gameObject.activeInHierarchy; }
        }
    }
}
