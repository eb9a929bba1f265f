// Stand-in for Unity's serializer as used by Instantiate (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 7;
        private static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        public static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Unity's Instantiate also clones a lone Component and returns the matching component
            // of the copy. This stub casts the original to GameObject, so any other kind of Object
            // throws InvalidCastException.
            GameObject src = (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject root;
            EngineHost._suppress++;
            try
            {
                root = CreateTree(src, map, pairs);
                for (int i = 0; i < pairs.Count; i += 2) CopyComponent(pairs[i], pairs[i + 1], map);
                root.name = src.name + "(Clone)";
                Transform t = root.transform, st = src.transform;
                if (!(parent is null)) t.SetParent(parent, false);
                if (pos.HasValue)
                {
                    t.position = pos.Value;
                    t.rotation = rot.Value;
                }
                else if (parent is null)
                {
                    t.position = st.position;
                    t.rotation = st.rotation;
                }
            }
            finally { EngineHost._suppress--; }
            if (root.activeInHierarchy)
                foreach (GameObject go in EngineHost.Subtree(root))
                    if (go.activeInHierarchy) EngineHost.ActivateObject(go);
            return root;
        }

        private static GameObject CreateTree(GameObject src, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go._activeSelf = src._activeSelf;
            map[src] = go;
            if (src.transform is RectTransform) go.EnsureRectTransform();
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[st] = t;
            if (st is RectTransform) { pairs.Add(st); pairs.Add(t); }
            foreach (Component c in src._components)
            {
                if (c is Transform || !Object.IsAlive(c)) continue;
                Component nc = (Component)NewInstance(c.GetType());
                go.Attach(nc);
                map[c] = nc;
                pairs.Add(c);
                pairs.Add(nc);
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CreateTree(st.GetChild(i).gameObject, map, pairs);
                child.transform.SetParentRaw(t);
            }
            return go;
        }

        private static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb && dst is Behaviour db) db.SetEnabledRaw(sb.enabled);
            Type stop = src is RectTransform ? typeof(Transform) : src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component);
            CopyFields(src, dst, src.GetType(), stop, map, 0);
        }

        // Copies fields declared between type (inclusive) and stop (exclusive). Engine stand-in types copy
        // every field (as Unity's native serializer would keep their state); game types copy serialized fields only.
        private static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<object, object> map, int depth)
        {
            for (Type k = type; k != null && k != stop && k != typeof(object); k = k.BaseType)
            {
                bool engine = k.Assembly == EngineAssembly;
                foreach (FieldInfo f in k.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    if (engine)
                    {
                        f.SetValue(dst, CopyEngineValue(f.GetValue(src), map));
                        continue;
                    }
                    if (!IsSerializedField(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
                }
            }
        }

        private static object CopyEngineValue(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            return v;
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        private static bool IsCollection(Type t) { return t.IsArray || IsList(t); }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                return t.GetArrayRank() == 1 && !IsCollection(e) && IsSerializableType(e);
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                return !IsCollection(e) && IsSerializableType(e);
            }
            if (t.Assembly == EngineAssembly && t.IsValueType) return true;
            return IsCustomSerializable(t);
        }

        private static bool IsCustomSerializable(Type t)
        {
            if (t.Assembly == typeof(object).Assembly || t.IsGenericType || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        private static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (v == null) return NewDefault(declared, depth);
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array a)
            {
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return na;
            }
            if (IsList(t))
            {
                Type et = t.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, et, map, depth + 1));
                return nl;
            }
            if (t.Assembly == EngineAssembly && t.IsValueType) return v;
            if (IsCustomSerializable(t))
            {
                if (depth >= MaxDepth) return t.IsValueType ? v : null;
                object copy = NewInstance(t);
                CopyFields(v, copy, t, typeof(object), map, depth + 1);
                return copy;
            }
            return v;
        }

        // What Unity's deserializer leaves in a serialized field that held null.
        private static object NewDefault(Type declared, int depth)
        {
            if (declared.IsArray && declared.GetArrayRank() == 1) return Array.CreateInstance(declared.GetElementType(), 0);
            if (IsList(declared)) return Activator.CreateInstance(declared);
            if (depth < MaxDepth && !declared.IsValueType && IsCustomSerializable(declared))
            {
                object inst = NewInstance(declared);
                FillNull(inst, declared, depth + 1);
                return inst;
            }
            return null;
        }

        private static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // After AddComponent: serialized List/array (and [Serializable] class) fields are never null.
        internal static void FillNullSerialized(Component c)
        {
            FillNull(c, c.GetType(), 0);
        }

        private static void FillNull(object obj, Type type, int depth)
        {
            for (Type k = type; k != null && k.Assembly != EngineAssembly && k != typeof(object); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(Flags))
                {
                    if (!IsSerializedField(f) || f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    if (f.GetValue(obj) == null)
                    {
                        object v = NewDefault(f.FieldType, depth);
                        if (v != null) f.SetValue(obj, v);
                    }
                }
            }
        }
    }
}
