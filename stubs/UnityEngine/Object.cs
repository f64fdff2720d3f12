// Stand-in for the Unity engine: UnityEngine.Object (naming, null semantics of destroyed objects, Destroy,
// Instantiate with the serialized-field copy and reference remapping, Find*).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int s_NextId = 1;
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal string m_Name;
        [NonSerialized] readonly int m_InstanceId = s_NextId++;
        [NonSerialized] public HideFlags hideFlags;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public int GetInstanceID() { return m_InstanceId; }
        public override int GetHashCode() { return m_InstanceId; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

        internal virtual bool IsAlive { get { return !m_Destroyed; } }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.IsAlive; }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored here and anything is destroyed at once, while Unity
        /// refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            EngineLoop.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            SceneManagement.SceneManager.MoveToDontDestroy(go.transform.root.gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
            return r;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) r.Add(go);
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
        public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // a plain asset (material, sprite, text asset...): copy its fields
                Object copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
                // Every instance field of the asset is copied here, private and [NonSerialized]
                // ones included; Unity's Instantiate copies only the asset's serialized data.
                Serialization.CopyAllFields(original, copy, new Dictionary<Object, Object>());
                copy.m_Destroyed = false;
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            EngineLoop.Suspend();
            GameObject clone;
            try
            {
                clone = CloneHierarchy(srcGo, map);
                foreach (KeyValuePair<Object, Object> kv in map)
                    if (kv.Key is Component)
                        Serialization.CopySerialized((Component)kv.Key, (Component)kv.Value, map);
                clone.name = srcGo.name + "(Clone)";
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, false);
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
                else if (parent != null && worldStays)
                {
                    t.position = srcGo.transform.position;
                    t.rotation = srcGo.transform.rotation;
                }
            }
            finally { EngineLoop.Resume(); }
            Object result = original is GameObject ? (Object)clone : map[original];
            return result;
        }

        static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            map[src] = go;
            map[src.transform] = go.transform;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed || c is Transform) continue;
                Component nc = go.AddComponentRaw(c.GetType());
                if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CloneHierarchy(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }
    }

    // Field copy used by Instantiate: what the inspector serializes (public and [SerializeField] fields, [Serializable]
    // class values deep, arrays and lists), references into the copied hierarchy pointing at the copies.
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static bool IsEngineType(Type t) { return t.Assembly == s_Engine; }

        static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] r)) return r;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                        bool engineOwned = IsEngineType(t) || !t.Assembly.GetName().Name.Equals("Game");
                        if (engineOwned || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                    }
                }
                r = list.ToArray();
                s_Fields[type] = r;
                return r;
            }
        }

        internal static void CopySerialized(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0));
        }

        internal static void CopyAllFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 1));
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Delegates are carried over, with any target inside the cloned hierarchy rebound to
            // its clone; Unity does not serialize plain delegates or events, so its clone would
            // not carry them over.
            if (v is Delegate d) return RemapDelegate(d, map);
            if (depth > 12) return v;
            // Arrays and lists are copied element by element even when nested, such as jagged
            // arrays or lists of lists; Unity does not serialize nested collections, so its clone
            // would not copy those.
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v;
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in l) nl.Add(CopyValue(e, t.GetGenericArguments()[0], map, depth + 1));
                return nl;
            }
            if (t.IsValueType)
            {
                if (!t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(t)) return v;
            }
            else if (!t.IsDefined(typeof(SerializableAttribute), false)) return v;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
            return copy;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate one in d.GetInvocationList())
            {
                Delegate n = one;
                if (one.Target is Object ot && map.TryGetValue(ot, out Object mapped))
                    n = Delegate.CreateDelegate(one.GetType(), mapped, one.Method);
                result = Delegate.Combine(result, n);
            }
            return result;
        }

        // Whether the engine serializes a list or array of et: a primitive, string, enum, engine object or struct, or a [Serializable] type.
        static bool SerializedElement(Type et)
        {
            return et.IsPrimitive || et == typeof(string) || et.IsEnum || typeof(Object).IsAssignableFrom(et)
                || (et.IsValueType && IsEngineType(et)) || (!et.IsArray && !et.IsGenericType && et.IsDefined(typeof(SerializableAttribute), false));
        }

        // Fills null [Serializable] class fields, and arrays and lists of serialized elements, with new instances, as the inspector would.
        internal static void FillInspectorDefaults(object target, int depth)
        {
            if (depth > 6) return;
            Type type = target.GetType();
            for (Type t = type; t != null && t != typeof(object) && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    try
                    {
                        if (ft.IsArray) { if (SerializedElement(ft.GetElementType())) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0)); }
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (SerializedElement(ft.GetGenericArguments()[0])) f.SetValue(target, Activator.CreateInstance(ft)); }
                        else if (ft.IsClass && !ft.IsAbstract && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft)
                                 && !typeof(Delegate).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false)
                                 && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        {
                            object v = Activator.CreateInstance(ft, true);
                            f.SetValue(target, v);
                            FillInspectorDefaults(v, depth + 1);
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
