// Part of the UnityEngine stand-in: Object (name, instance id, Unity's "fake null", Instantiate,
// Destroy, DontDestroyOnLoad, FindObject(s)OfType) and HideFlags, plus the serialised-field rules
// that Instantiate and new components/ScriptableObjects use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int lastId;
        int instanceId = Interlocked.Increment(ref lastId);
        string m_Name = "";
        internal bool destroyed, destroyPending;

        public HideFlags hideFlags { get; set; }

        public string name { get { return GetName(); } set { SetName(value ?? ""); } }
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public int GetInstanceID() { return instanceId; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        /// <summary>Clones a GameObject or Component with its whole hierarchy (references inside it
        /// point into the clone), a ScriptableObject with its serialised fields, or any other asset
        /// member by member. The clone's name gets "(Clone)".</summary>
        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go == null && original is Component) go = ((Component)original).gameObject;
            if (go != null) return GameObject.CloneHierarchy(go, original, place, position, rotation);
            if (original is ScriptableObject) return ScriptableObject.CloneOf((ScriptableObject)original);
            var copy = (Object)original.MemberwiseClone();
            copy.instanceId = Interlocked.Increment(ref lastId);
            copy.destroyPending = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Takes effect at the end of the current frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>Marks the root of the object's hierarchy to survive Application.LoadLevel.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (!IsNull(go)) go.transform.root.gameObject.dontDestroy = true;
        }

        /// <summary>Active scene objects only (no prefab assets, nothing inactive).</summary>
        public static Object FindObjectOfType(Type type) { var r = EngineLoop.FindObjects(type, true); return r.Count > 0 ? r[0] : null; }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return EngineLoop.FindObjects(type, false).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineLoop.FindObjects(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }
    }

    /// <summary>Unity's serialisation rules, used to copy fields on Instantiate and to give new
    /// components and ScriptableObjects empty arrays, lists and strings: a field is serialised when
    /// it is public or [SerializeField], not static, readonly or [NonSerialized], and its type is a
    /// primitive, enum, string, UnityEngine struct or [Serializable] struct, an Object reference, a
    /// [Serializable] class (copied by value), or a one-dimensional array or List of those. Fields of
    /// the engine base classes are not part of it.</summary>
    internal static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            lock (fieldCache)
            {
                FieldInfo[] r;
                if (fieldCache.TryGetValue(type, out r)) return r;
                var list = new List<FieldInfo>();
                for (Type k = type; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component)
                     && k != typeof(Behaviour) && k != typeof(MonoBehaviour) && k != typeof(ScriptableObject); k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                            list.Add(f);
                return fieldCache[type] = list.ToArray();
            }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            return IsList(t) ? IsElement(t.GetGenericArguments()[0]) : IsElement(t);
        }

        static bool IsElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || IsList(t) || t.IsPointer || (t.Namespace ?? "").StartsWith("System")) return false;
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            return !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>Copies the serialised fields of src into dst; Object references found in map are
        /// replaced by their counterpart.</summary>
        internal static void Copy(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if ((object)o != null) { Object m; return map != null && map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return n;
            }
            if (IsList(t))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
                return n;
            }
            if (depth >= 7) return null;
            object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            Copy(v, c, map, depth + 1);
            return c;
        }

        /// <summary>As after Unity's loading: null serialised strings become "", arrays empty arrays
        /// and Lists new lists.</summary>
        internal static void InitEmpty(object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(target, Activator.CreateInstance(t));
            }
        }
    }
}
