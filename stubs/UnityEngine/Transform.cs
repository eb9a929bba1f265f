// Stand-in for UnityEngine.Transform and UnityEngine.RectTransform (Unity is not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    // Shared state of a transform; a RectTransform that replaces a Transform takes over the node.
    internal sealed class TransformNode
    {
        public Transform owner;
        public TransformNode parent;
        public readonly List<TransformNode> children = new List<TransformNode>();
        public Vector3 localPosition = new Vector3(0f, 0f, 0f);
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class Transform : Component, IEnumerable
    {
        internal TransformNode _n;

        internal Transform() { _n = new TransformNode(); _n.owner = this; }

        // ---- hierarchy ----
        public Transform parent
        {
            get { return _n.parent == null ? null : _n.parent.owner; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!IsAlive(p)) p = null;
            TransformNode np = p is null ? null : p._n;
            if (np == _n.parent) return;
            for (TransformNode a = np; a != null; a = a.parent)
                if (a == _n) { EngineLog.Write("[error] SetParent: " + name + " can't be parented under its own child"); return; }
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            List<GameObject> subtree = EngineHost.Subtree(_gameObject);
            if (_n.parent != null) _n.parent.children.Remove(_n);
            _n.parent = np;
            if (np != null) np.children.Add(_n);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = np == null ? ws : Div(ws, p.lossyScale);
            }
            EngineHost.RefreshActivity(subtree);
        }

        // Attaches without touching local values or activity (used while cloning).
        internal void SetParentRaw(Transform p)
        {
            if (_n.parent != null) _n.parent.children.Remove(_n);
            _n.parent = p is null ? null : p._n;
            if (_n.parent != null) _n.parent.children.Add(_n);
        }

        internal void DetachRaw()
        {
            if (_n.parent != null) _n.parent.children.Remove(_n);
            _n.parent = null;
        }

        public int childCount { get { return _n.children.Count; } }
        public Transform GetChild(int index) { return _n.children[index].owner; }

        public Transform root
        {
            get { TransformNode r = _n; while (r.parent != null) r = r.parent; return r.owner; }
        }

        public int GetSiblingIndex() { return _n.parent == null ? 0 : _n.parent.children.IndexOf(_n); }

        public void SetSiblingIndex(int index)
        {
            if (_n.parent == null) return;
            List<TransformNode> list = _n.parent.children;
            list.Remove(_n);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, _n);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public bool IsChildOf(Transform p)
        {
            if (p is null) return false;
            for (TransformNode a = _n; a != null; a = a.parent) if (a == p._n) return true;
            return false;
        }

        public Transform Find(string n)
        {
            TransformNode cur = _n;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                TransformNode next = null;
                foreach (TransformNode c in cur.children)
                    if (c.owner.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur.owner;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (TransformNode c in _n.children.ToArray()) yield return c.owner;
        }

        // ---- local values ----
        public Vector3 localPosition { get { return _n.localPosition; } set { _n.localPosition = value; } }
        public Quaternion localRotation { get { return _n.localRotation; } set { _n.localRotation = value; } }
        public Vector3 localScale { get { return _n.localScale; } set { _n.localScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return _n.localRotation.eulerAngles; }
            set { _n.localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        // ---- world values ----
        public Vector3 position
        {
            get { return _n.parent == null ? _n.localPosition : PointToWorld(_n.parent, _n.localPosition); }
            set { _n.localPosition = _n.parent == null ? value : PointToLocal(_n.parent, value); }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion r = _n.localRotation;
                for (TransformNode a = _n.parent; a != null; a = a.parent) r = a.localRotation * r;
                return r;
            }
            set { _n.localRotation = _n.parent == null ? value : Quaternion.Inverse(_n.parent.owner.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = _n.localScale;
                for (TransformNode a = _n.parent; a != null; a = a.parent) s = Mul(a.localScale, s);
                return s;
            }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

        public Vector3 TransformPoint(Vector3 p) { return PointToWorld(_n, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return PointToLocal(_n, p); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        // ---- movement ----
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self) _n.localRotation = _n.localRotation * q;
            else rotation = q * rotation;
        }

        public void LookAt(Transform target) { if (!(target is null)) LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.x * d.x + d.y * d.y + d.z * d.z < 1e-12f) return;
            rotation = Quaternion.LookRotation(d);
        }

        // ---- math helpers ----
        internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        internal static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        private static Vector3 PointToWorld(TransformNode n, Vector3 p)
        {
            for (; n != null; n = n.parent) p = n.localPosition + n.localRotation * Mul(n.localScale, p);
            return p;
        }

        private static Vector3 PointToLocal(TransformNode n, Vector3 p)
        {
            List<TransformNode> chain = new List<TransformNode>();
            for (; n != null; n = n.parent) chain.Add(n);
            for (int i = chain.Count - 1; i >= 0; i--)
                p = Div(Quaternion.Inverse(chain[i].localRotation) * (p - chain[i].localPosition), chain[i].localScale);
            return p;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
