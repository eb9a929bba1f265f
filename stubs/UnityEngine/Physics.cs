// Stand-in for UnityEngine physics: Rigidbody, colliders, trigger/collision messages, raycasts (Unity is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; } = new Vector3(0f, 0f, 0f);
        public Vector3 angularVelocity { get; set; } = new Vector3(0f, 0f, 0f);
        public float drag { get; set; }
        /// <summary>
        /// Fixed at 0.05 with no setter here; Unity's default is the same, but scripts can change
        /// it.
        /// </summary>
        public float angularDrag { get; } = 0.05f;
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (!(rb is null)) return rb;
                }
                return null;
            }
        }

        internal float Radius(Vector3 s) { return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        internal virtual Vector3 WorldCenter { get { return transform.position; } }
        internal virtual Vector3 WorldHalfExtents { get { return new Vector3(0f, 0f, 0f); } }
        internal virtual bool IsSphere { get { return false; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = new Vector3(0f, 0f, 0f);
        public float radius { get; set; } = 0.5f;

        internal override bool IsSphere { get { return true; } }
        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius { get { return radius * Radius(transform.lossyScale); } }
        internal override Vector3 WorldHalfExtents { get { float r = WorldRadius; return new Vector3(r, r, r); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = new Vector3(0f, 0f, 0f);
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

        internal override Vector3 WorldHalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f, Math.Abs(size.z * s.z) * 0.5f);
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }

        internal Collision(Collider other)
        {
            collider = other;
        }
    }

    public struct RaycastHit
    {
        internal Collider _collider;
        internal float _distance;

        /// <summary>
        /// Only the collider is exposed here; Unity's RaycastHit also gives point, normal and
        /// distance.
        /// </summary>
        public Collider collider { get { return _collider; } }
    }

    public static class Physics
    {
        private sealed class Contact { public Collider a, b; public bool trigger; }
        private static Dictionary<(int, int), Contact> _contacts = new Dictionary<(int, int), Contact>();

        internal static void ResetState() { _contacts = new Dictionary<(int, int), Contact>(); }

        private static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in EngineHost.AllObjectsArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go._components)
                    if (c is Collider col && !col._destroyed) list.Add(col);
            }
            return list;
        }

        private static bool Valid(Collider c)
        {
            return Object.IsAlive(c) && c.gameObject.activeInHierarchy;
        }

        // One fixed step: integrate rigidbodies, then send trigger/collision messages.
        internal static void Simulate(float dt)
        {
            // Velocity only moves the transform: no gravity is added and overlapping colliders are
            // never pushed apart, unlike Unity, where a Rigidbody falls by default and solid
            // colliders block each other.
            foreach (GameObject go in EngineHost.AllObjectsArray())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb is null) continue;
                Vector3 v = rb.velocity;
                if (v.x != 0f || v.y != 0f || v.z != 0f) go.transform.position = go.transform.position + v * dt;
                rb.velocity = v * Math.Max(0f, 1f - rb.drag * dt);
                Vector3 w = rb.angularVelocity;
                if (w.x != 0f || w.y != 0f || w.z != 0f)
                {
                    float k = dt * 57.29578f;
                    go.transform.rotation = Quaternion.Euler(w.x * k, w.y * k, w.z * k) * go.transform.rotation;
                    rb.angularVelocity = w * Math.Max(0f, 1f - rb.angularDrag * dt);
                }
            }

            List<Collider> cols = LiveColliders();
            Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
            List<Contact> order = new List<Contact>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    Rigidbody ra = a.attachedRigidbody;
                    if (!(ra is null) && ReferenceEquals(ra, b.attachedRigidbody)) continue;
                    // Any overlapping pair raises messages here, even when neither side has a
                    // Rigidbody; Unity sends trigger and collision messages only when at least one
                    // of the two has one.
                    if (!Overlap(a, b)) continue;
                    Contact c = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                    now[Key(a, b)] = c;
                    order.Add(c);
                }
            }
            Dictionary<(int, int), Contact> before = _contacts;
            _contacts = now;

            foreach (KeyValuePair<(int, int), Contact> kv in before)
            {
                if (now.TryGetValue(kv.Key, out Contact still) && still.trigger == kv.Value.trigger) continue;
                Send(kv.Value, kv.Value.trigger ? 2 : 5);
            }
            foreach (Contact c in order)
            {
                bool stay = before.TryGetValue(Key(c.a, c.b), out Contact old) && old.trigger == c.trigger;
                if (!Valid(c.a) || !Valid(c.b)) continue;
                Send(c, (c.trigger ? 0 : 3) + (stay ? 1 : 0));
            }
        }

        private static (int, int) Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        // kind: 0 TriggerEnter, 1 TriggerStay, 2 TriggerExit, 3 CollisionEnter, 4 CollisionStay, 5 CollisionExit
        private static readonly string[] Messages = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit" };

        private static void Send(Contact c, int kind)
        {
            bool trigger = kind < 3;
            GameObject ga = c.a.gameObject, gb = c.b.gameObject;
            Type argType = trigger ? typeof(Collider) : typeof(Collision);
            EngineHost.SendPhysicsMessage(ga, Messages[kind], argType, trigger ? (object)c.b : new Collision(c.b));
            EngineHost.SendPhysicsMessage(gb, Messages[kind], argType, trigger ? (object)c.a : new Collision(c.a));
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
            if (a.IsSphere && b.IsSphere)
            {
                float r = ((SphereCollider)a).WorldRadius + ((SphereCollider)b).WorldRadius;
                return Sq(ca - cb) <= r * r;
            }
            if (a.IsSphere || b.IsSphere)
            {
                SphereCollider s = (SphereCollider)(a.IsSphere ? a : b);
                Collider box = a.IsSphere ? b : a;
                Vector3 sc = s.WorldCenter, bc = box.WorldCenter, h = box.WorldHalfExtents;
                float dx = Math.Max(0f, Math.Abs(sc.x - bc.x) - h.x);
                float dy = Math.Max(0f, Math.Abs(sc.y - bc.y) - h.y);
                float dz = Math.Max(0f, Math.Abs(sc.z - bc.z) - h.z);
                float r = s.WorldRadius;
                return dx * dx + dy * dy + dz * dz <= r * r;
            }
            Vector3 ha = a.WorldHalfExtents, hb = b.WorldHalfExtents;
            return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y && Math.Abs(ca.z - cb.z) <= ha.z + hb.z;
        }

        private static float Sq(Vector3 v) { return v.x * v.x + v.y * v.y + v.z * v.z; }
        private static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        // ---- raycasts ----
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Cast(origin, direction, maxDistance, layerMask).ToArray(); }

        // Nearest first; a collider that contains the origin is not hit (as in Unity); triggers are hit.
        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            float len = (float)Math.Sqrt(Sq(direction));
            if (len < 1e-9f) return hits;
            Vector3 d = direction * (1f / len);
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << (c.gameObject.layer & 31))) == 0) continue;
                if (!Intersect(c, origin, d, out float t) || t > maxDistance) continue;
                hits.Add(new RaycastHit { _collider = c, _distance = t });
            }
            hits.Sort((x, y) => x._distance.CompareTo(y._distance));
            return hits;
        }

        private static bool Intersect(Collider c, Vector3 o, Vector3 d, out float t)
        {
            t = 0f;
            Vector3 center = c.WorldCenter;
            if (c.IsSphere)
            {
                float r = ((SphereCollider)c).WorldRadius;
                Vector3 oc = o - center;
                float b = Dot(oc, d), cc = Sq(oc) - r * r;
                if (cc <= 0f) return false;
                float disc = b * b - cc;
                if (disc < 0f) return false;
                t = -b - (float)Math.Sqrt(disc);
                if (t < 0f) return false;
                return true;
            }
            Vector3 h = c.WorldHalfExtents;
            float[] oa = { o.x - center.x, o.y - center.y, o.z - center.z };
            float[] da = { d.x, d.y, d.z };
            float[] ha = { h.x, h.y, h.z };
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(da[i]) < 1e-12f)
                {
                    if (oa[i] < -ha[i] || oa[i] > ha[i]) return false;
                    continue;
                }
                float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f) return false;
            t = tmin;
            return true;
        }
    }
}
