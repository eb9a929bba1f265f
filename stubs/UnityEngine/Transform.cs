// Stand-in for UnityEngine.Transform and UnityEngine.RectTransform (Unity is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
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

    public class Transform : Component
    {
        internal TransformNode _n;

        internal Transform() { _n = new TransformNode(); _n.owner = this; }

        // ---- hierarchy ----
        public Transform parent
        {
            get { return _n.parent == null ? null : _n.parent.owner; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!IsAlive(p)) p = null;
            TransformNode np = p is null ? null : p._n;
            if (np == _n.parent) return;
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
        /// <summary>
        /// A bad index throws the list's ArgumentOutOfRangeException here; Unity throws a
        /// UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return _n.children[index].owner; }

        public Transform root
        {
            get { TransformNode r = _n; while (r.parent != null) r = r.parent; return r.owner; }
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

        // ---- local values ----
        public Vector3 localPosition { get { return _n.localPosition; } set { _n.localPosition = value; } }
        public Quaternion localRotation { get { return _n.localRotation; } set { _n.localRotation = value; } }
        public Vector3 localScale { get { return _n.localScale; } set { _n.localScale = value; } }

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
        }
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

        public Vector3 TransformPoint(Vector3 p) { return PointToWorld(_n, p); }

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

        internal RectTransform() { }

        public Rect rect
        {
            // Width is always sizeDelta.x here; in Unity that holds only when the anchors
            // coincide, and otherwise the width also depends on the parent's size.
            get { return new Rect { width = sizeDelta.x }; }
        }
    }
}
