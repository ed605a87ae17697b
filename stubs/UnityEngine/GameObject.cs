// Part of the UnityEngine stand-in: GameObject (activation, layer, tag, component lookup and
// AddComponent, messages, Find) and the hierarchy cloning behind Object.Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool m_Active = true, isAsset, dontDestroy, destroying;
        internal string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            SetName(name ?? "");
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            EngineLoop.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored as the layer in this stub, unlike Unity, which accepts only layers 0
        /// to 31 and reports an error for any other value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored as the tag here, unlike Unity, which rejects a tag that is not
        /// defined in the project's tag list with an error.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tr; t != null; t = t.m_Parent) if (!t.go.m_Active) return false;
                return true;
            }
        }

        /// <summary>Prefab assets (under an EngineLoop.NewTemplate root) live outside the scene.</summary>
        internal bool IsAssetTree { get { Transform t = tr; while (t.m_Parent != null) t = t.m_Parent; return t.go.isAsset; } }
        /// <summary>Whether the object's components receive messages now.</summary>
        internal bool IsLive { get { return !destroying && activeInHierarchy && !IsAssetTree; } }

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here, while Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (m_Active == value || destroyed) return;
            bool was = IsLive;
            m_Active = value;
            bool now = IsLive;
            if (now && !was) EngineLoop.Activate(this);
            else if (was && !now) EngineLoop.Deactivate(this);
        }

        // ---- components ----
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { foreach (Component c in comps) if (c is T) return (T)(object)c; return default(T); }
        public Component GetComponent(string type)
        {
            foreach (Component c in comps) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public Component[] GetComponents(Type type) { return comps.FindAll(type.IsInstanceOfType).ToArray(); }
        public T[] GetComponents<T>() { return Cast<T>(comps.FindAll(c => c is T)); }

        static T[] Cast<T>(List<Component> list) { var r = new T[list.Count]; for (int i = 0; i < r.Length; i++) r[i] = (T)(object)list[i]; return r; }

        /// <summary>Depth-first, this object first; without includeInactive only objects active in
        /// the hierarchy are searched.</summary>
        internal List<Component> Down(Type type, bool includeInactive, bool firstOnly)
        {
            var into = new List<Component>();
            if (includeInactive || activeInHierarchy) CollectDown(this, type, includeInactive, firstOnly, into);
            return into;
        }
        static void CollectDown(GameObject g, Type type, bool includeInactive, bool firstOnly, List<Component> into)
        {
            foreach (Component c in g.comps)
                if (type.IsInstanceOfType(c)) { into.Add(c); if (firstOnly) return; }
            foreach (Transform ch in g.tr.children.ToArray())
            {
                if (!includeInactive && !ch.go.m_Active) continue;
                CollectDown(ch.go, type, includeInactive, firstOnly, into);
                if (firstOnly && into.Count > 0) return;
            }
        }
        internal List<Component> Up(Type type, bool includeInactive, bool firstOnly)
        {
            var into = new List<Component>();
            for (Transform t = tr; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.go.activeInHierarchy) continue;
                foreach (Component c in t.go.comps)
                    if (type.IsInstanceOfType(c)) { into.Add(c); if (firstOnly) return into; }
            }
            return into;
        }

        public Component GetComponentInChildren(Type type) { var r = Down(type, false, true); return r.Count > 0 ? r[0] : null; }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { var r = Down(typeof(T), includeInactive, true); return r.Count > 0 ? (T)(object)r[0] : default(T); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Down(type, includeInactive, false).ToArray(); }
        public T[] GetComponentsInChildren<T>() { return Cast<T>(Down(typeof(T), false, false)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(Down(typeof(T), includeInactive, false)); }
        public Component GetComponentInParent(Type type) { var r = Up(type, false, true); return r.Count > 0 ? r[0] : null; }
        public T GetComponentInParent<T>() { var r = Up(typeof(T), false, true); return r.Count > 0 ? (T)(object)r[0] : default(T); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return Cast<T>(Up(typeof(T), includeInactive, false)); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        /// <summary>The class is looked up by name in every loaded assembly.</summary>
        public Component AddComponent(string className)
        {
            Type t = EngineLoop.FindComponentType(className);
            if (t == null) { EngineLoop.Error("AddComponent asking for invalid class name '" + className + "'"); return null; }
            return AddComponent(t);
        }
        /// <summary>On an active object the new component's Awake and OnEnable run before this returns.</summary>
        public Component AddComponent(Type componentType)
        {
            // Adding to a destroyed object just returns null in this stub, unlike Unity, which
            // throws a MissingReferenceException.
            if (destroyed || componentType == null) return null;
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
            {
                EngineLoop.Error("AddComponent: '" + componentType + "' is not a component type that can be added.");
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            Component c = AttachNew(componentType);
            if (IsLive) EngineLoop.EnableComponent(c);
            return c;
        }
        internal Component AttachNew(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Serialized.InitEmpty(c);
            return c;
        }

        // ---- messages (MonoBehaviours only, private methods included, inactive ones too) ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Report(EngineLoop.Deliver(this, methodName, value), methodName, options);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            Report(Broadcast(this, methodName, value), methodName, options);
        }
        static bool Broadcast(GameObject g, string methodName, object value)
        {
            bool got = EngineLoop.Deliver(g, methodName, value);
            foreach (Transform ch in g.tr.children.ToArray())
                if (ch.go.m_Active && !ch.go.destroyed) got |= Broadcast(ch.go, methodName, value);
            return got;
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            for (Transform t = tr; t != null; t = t.m_Parent) got |= EngineLoop.Deliver(t.go, methodName, value);
            Report(got, methodName, options);
        }
        void Report(bool received, string methodName, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
                EngineLoop.Error("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        // ---- finding ----
        /// <summary>An active scene object by name, or by path ("a/b", "/root/child").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string[] parts = name.Trim('/').Split('/');
            var starts = new List<GameObject>();
            if (rooted) foreach (Transform t in EngineLoop.roots) starts.Add(t.go);
            else starts.AddRange(EngineLoop.all);
            foreach (GameObject g in starts)
            {
                if (g.destroyed || g.GetName() != parts[0] || !g.activeInHierarchy || g.IsAssetTree) continue;
                Transform r = Match(g.tr, parts, 1);
                if (r != null) return r.go;
            }
            return null;
        }
        static Transform Match(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            foreach (Transform c in t.children)
                if (c.go.m_Active && c.go.GetName() == parts[i]) { Transform r = Match(c, parts, i + 1); if (r != null) return r; }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException for it.
            return EngineLoop.all.FindAll(g => !g.destroyed && g.m_Tag == tag && g.activeInHierarchy && !g.IsAssetTree).ToArray();
        }

        internal override void DestroyNow() { EngineLoop.DestroyGameObject(this); }

        // ---- Instantiate ----
        internal static Object CloneHierarchy(GameObject src, Object original, bool place, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var sources = new List<Component>();
            GameObject root = CloneTree(src, null, map, sources);
            root.SetName(src.GetName() + "(Clone)");
            root.tr.m_LocalPosition = place ? position : src.tr.position;
            root.tr.m_LocalRotation = place ? rotation : src.tr.rotation;
            foreach (Component s in sources)
            {
                var d = (Component)map[s];
                Serialized.Copy(s, d, map);
                Serialized.InitEmpty(d);
                if (s is Behaviour) ((Behaviour)d).m_Enabled = ((Behaviour)s).m_Enabled;
            }
            if (root.IsLive) EngineLoop.Activate(root);
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            var g = new GameObject(src.GetName()) { layer = src.layer, m_Tag = src.m_Tag, m_Active = src.m_Active };
            map[src] = g;
            map[src.tr] = g.tr;
            if (parent != null) g.tr.SetParentRaw(parent);
            g.tr.m_LocalPosition = src.tr.m_LocalPosition;
            g.tr.m_LocalRotation = src.tr.m_LocalRotation;
            g.tr.m_LocalScale = src.tr.m_LocalScale;
            foreach (Component c in src.comps)
                if (c != src.tr && !c.destroyed) { map[c] = g.AttachNew(c.GetType()); sources.Add(c); }
            foreach (Transform ch in src.tr.children.ToArray()) CloneTree(ch.go, g.tr, map, sources);
            return g;
        }
    }
}
