// Part of the UnityEngine stand-in: EngineLoop, the player loop. It is not a Unity type; the start
// program, the player and the tests drive it. Single-threaded: call everything on one thread,
// except Post.
//
//   float EngineLoop.FrameLength       simulated (unscaled) seconds per frame, default 1/30
//   bool  EngineLoop.RealTime          when true, Step() sleeps so the simulated clock does not run
//                                      ahead of the wall clock (for an interactive player)
//   float EngineLoop.Speed             simulated seconds per wall second under RealTime, default 1
//   void  EngineLoop.Step()            one frame: posted actions; clock (Time.*) advanced; Start of
//                                      new components; FixedUpdate as many fixed steps as the time
//                                      needs, each followed by WaitForFixedUpdate coroutines; Start
//                                      again; Update; Invokes; coroutines (null, WaitForSeconds,
//                                      Coroutine/IEnumerator, isDone); LateUpdate; one OnGUI pass
//                                      (recorded by GUI); WaitForEndOfFrame coroutines; then the
//                                      pending Destroys
//   void  EngineLoop.Run(float s)      steps frames until s simulated unscaled seconds have passed
//                                      (or Quit was requested)
//   IList<GameObject> RootObjects      the scene's root GameObjects in order (inactive ones included,
//                                      prefab assets not)
//   void  EngineLoop.LoadBlankScene()  destroys every root not marked DontDestroyOnLoad (at the end
//                                      of the frame; at once when called between frames)
//   void  EngineLoop.Reset()           destroys everything (DontDestroyOnLoad objects and prefab
//                                      assets too), drops coroutines, invokes and posted actions,
//                                      resets the clock and timeScale, then raises Resetting
//   event Action Resetting             for caches that hold engine objects (Resources, bundles...)
//   void  EngineLoop.Post(Action a)    thread-safe; a runs at the start of the next frame
//   GameObject NewTemplate(string n)   a root GameObject kept out of the scene as a prefab asset is;
//                                      it and whatever is put under it get no messages, are not in
//                                      RootObjects and not found by Find; Instantiate makes live
//                                      scene clones of it
//   void Quit() / bool QuitRequested   Application.Quit's request, for the player
//   Action<string> ErrorLog            where engine errors and exceptions thrown by messages and
//                                      coroutines go (default: Console.Error)
//
// Lifecycle messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable,
// OnDestroy) are parameterless methods found by reflection, private ones and base-class ones
// included, on every component but Transform. SendMessage reaches MonoBehaviours only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static float FrameLength = 1f / 30f;
        public static bool RealTime;
        public static float Speed = 1f;
        public static Action<string> ErrorLog = s => Console.Error.WriteLine(s);
        public static event Action Resetting;
        public static bool QuitRequested { get; private set; }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Component> frameComps = new List<Component>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Queue<Action> posted = new Queue<Action>();
        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
        static readonly System.Diagnostics.Stopwatch wall = System.Diagnostics.Stopwatch.StartNew();
        internal static int fixedSteps;
        static bool inStep, dirty;
        static double paceTarget = -1;

        sealed class Invocation { internal MonoBehaviour mb; internal string name; internal double due, rate; internal bool dead; }

        // ---------------------------------------------------------------- host API
        public static void Step()
        {
            if (inStep) { Error("EngineLoop.Step called inside a frame; ignored."); return; }
            inStep = true;
            try
            {
                RunPosted();
                float dt = FrameLength;
                Time.frames++;
                Time.unscaledDelta = dt;
                Time.unscaledTimeD += dt;
                Time.scaledDelta = dt * Time.scale;
                Time.scaledTime += Time.scaledDelta;
                RunStarts();
                for (int n = 0; Time.fixedTimeD + Time.fixedDelta <= Time.scaledTime + 1e-7; n++)
                {
                    if (n == 50) { Time.fixedTimeD = Time.scaledTime; break; }
                    Time.fixedTimeD += Time.fixedDelta;
                    fixedSteps++;
                    Time.inFixedStep = true;
                    try { CallAll(m => m.FixedUpdate); Resume(Coroutine.Fixed); }
                    finally { Time.inFixedStep = false; }
                }
                RunStarts();
                CallAll(m => m.Update);
                RunInvokes();
                Resume(Coroutine.Frame);
                CallAll(m => m.LateUpdate);
                GUI.BeginPass();
                try { CallAll(m => m.OnGUI, GUI.Owner); }
                finally { GUI.EndPass(); }
                Resume(Coroutine.EndOfFrame);
                ProcessDestroys();
            }
            finally { inStep = false; }
            if (RealTime) Pace(FrameLength / Speed);
        }

        public static void Run(float seconds)
        {
            double end = Time.unscaledTimeD + seconds - 1e-6;
            while (Time.unscaledTimeD < end && !QuitRequested) Step();
        }

        public static IList<GameObject> RootObjects
        {
            get
            {
                var r = new List<GameObject>();
                foreach (Transform t in roots) if (!t.go.destroyed) r.Add(t.go);
                return r;
            }
        }

        public static void LoadBlankScene()
        {
            foreach (Transform t in roots.ToArray()) if (!t.go.dontDestroy) ScheduleDestroy(t.go, 0f);
            if (!inStep) ProcessDestroys();
        }

        public static void Reset()
        {
            destroyQueue.Clear();
            foreach (GameObject g in all.ToArray()) if (!g.destroyed && g.tr.m_Parent == null) DestroyGameObject(g);
            all.Clear(); roots.Clear(); frameComps.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            lock (posted) posted.Clear();
            fixedSteps = 0; dirty = false; paceTarget = -1; QuitRequested = false;
            Time.ResetClock();
            Action a = Resetting;
            if (a != null) a();
        }

        public static void Post(Action action) { lock (posted) posted.Enqueue(action); }

        public static GameObject NewTemplate(string name)
        {
            var g = new GameObject(name) { isAsset = true };
            roots.Remove(g.tr);
            return g;
        }

        public static void Quit() { QuitRequested = true; }

        // ---------------------------------------------------------------- frame phases
        static void RunPosted()
        {
            while (true)
            {
                Action a;
                lock (posted) { if (posted.Count == 0) return; a = posted.Dequeue(); }
                try { a(); } catch (Exception e) { LogException(e); }
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10 && startQueue.Count > 0; pass++)
            {
                Component[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (Component c in batch)
                {
                    c.startQueued = false;
                    if (c.destroyed || c.started || !c.enabledCalled) continue;
                    c.started = true;
                    MethodInfo m = Messages.Of(c.GetType()).Start;
                    if (m == null) continue;
                    IEnumerator routine = Call(c, m) as IEnumerator;
                    if (routine != null && c is MonoBehaviour) Coroutine.Start((MonoBehaviour)c, routine, "Start");
                }
            }
        }

        static void CallAll(Func<Messages, MethodInfo> pick, Action<Component> before = null)
        {
            if (dirty) { frameComps.RemoveAll(c => c.destroyed); all.RemoveAll(g => g.destroyed); dirty = false; }
            foreach (Component c in frameComps.ToArray())
            {
                if (c.destroyed || !c.started || !c.enabledCalled) continue;
                MethodInfo m = pick(Messages.Of(c.GetType()));
                if (m == null) continue;
                if (before != null) before(c);
                Call(c, m);
            }
        }

        static void Resume(int phase)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.ReadyFor(phase)) c.Resume();
            coroutines.RemoveAll(c => c.done);
        }

        static void Pace(float dt)
        {
            double now = wall.Elapsed.TotalSeconds;
            if (paceTarget < 0 || now - paceTarget > 0.5) paceTarget = now;
            paceTarget += dt;
            if (paceTarget > now) Thread.Sleep(TimeSpan.FromSeconds(paceTarget - now));
        }

        // ---------------------------------------------------------------- invokes
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            invokes.Add(new Invocation { mb = mb, name = name, due = Time.scaledTime + Math.Max(0f, time), rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (Invocation i in invokes) if (ReferenceEquals(i.mb, mb) && (name == null || i.name == name)) i.dead = true;
        }
        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            foreach (Invocation i in invokes) if (!i.dead && ReferenceEquals(i.mb, mb) && (name == null || i.name == name)) return true;
            return false;
        }
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.dead) continue;
                if (i.mb.destroyed) { i.dead = true; continue; }
                if (Time.scaledTime + 1e-6 < i.due) continue;
                if (i.rate < 0) i.dead = true;
                else i.due = Math.Max(i.due + i.rate, Time.scaledTime + 1e-5);
                MethodInfo m = null;
                foreach (MethodInfo c in Messages.Named(i.mb.GetType(), i.name)) if (c.GetParameters().Length == 0) { m = c; break; }
                if (m == null) Error("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
                else Call(i.mb, m);
            }
            invokes.RemoveAll(i => i.dead);
        }

        // ---------------------------------------------------------------- activation
        internal static void Register(GameObject g)
        {
            all.Add(g);
            if (!g.isAsset) roots.Add(g.tr);
        }

        /// <summary>g has just become live: Awake (first time) and OnEnable for its components and
        /// its active children.</summary>
        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (!g.IsLive) return;
                if (!c.destroyed) EnableComponent(c);
            }
            foreach (Transform ch in g.tr.children.ToArray())
            {
                if (!g.IsLive) return;
                if (ch.go.m_Active && !ch.go.destroyed) Activate(ch.go);
            }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                DisableComponent(c);
                if (c is MonoBehaviour) StopCoroutinesOf((MonoBehaviour)c);
            }
            foreach (Transform ch in g.tr.children.ToArray()) if (ch.go.m_Active) Deactivate(ch.go);
        }

        internal static void EnableComponent(Component c)
        {
            if (c is Transform) return;
            Messages m = Messages.Of(c.GetType());
            if (!c.awoken)
            {
                c.awoken = true;
                if (m.Awake != null) Call(c, m.Awake);
                if (c.destroyed || !c.go.IsLive) return;
            }
            if (!c.EnabledFlag || c.enabledCalled) return;
            c.enabledCalled = true;
            if (!c.registered && m.HasFrame) { c.registered = true; frameComps.Add(c); }
            if (!c.started && !c.startQueued) { c.startQueued = true; startQueue.Add(c); }
            if (m.OnEnable != null) Call(c, m.OnEnable);
        }

        internal static void DisableComponent(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            MethodInfo m = Messages.Of(c.GetType()).OnDisable;
            if (m != null) Call(c, m);
        }

        static void StopCoroutinesOf(MonoBehaviour mb) { Coroutine.StopWhere(c => ReferenceEquals(c.owner, mb)); }

        // ---------------------------------------------------------------- destruction
        internal static void ScheduleDestroy(Object o, float delay)
        {
            if (delay <= 0f) { if (o.destroyPending) return; o.destroyPending = true; }
            destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.scaledTime + Math.Max(0f, delay)));
        }

        static void ProcessDestroys()
        {
            while (true)
            {
                int i = destroyQueue.FindIndex(e => e.Value <= Time.scaledTime + 1e-6);
                if (i < 0) break;
                Object o = destroyQueue[i].Key;
                destroyQueue.RemoveAt(i);
                if (!o.destroyed) o.DestroyNow();
            }
            if (dirty) { frameComps.RemoveAll(c => c.destroyed); all.RemoveAll(g => g.destroyed); dirty = false; }
        }

        /// <summary>OnDisable (where enabled), then OnDestroy (where awoken) over the hierarchy; then
        /// it leaves the tree and every object in it compares equal to null.</summary>
        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed || go.destroying) return;
            var list = new List<GameObject>();
            Gather(go, list);
            foreach (GameObject g in list) g.destroying = true;
            foreach (GameObject g in list)
                foreach (Component c in g.comps.ToArray())
                {
                    DisableComponent(c);
                    if (c is MonoBehaviour) { StopCoroutinesOf((MonoBehaviour)c); CancelInvokes((MonoBehaviour)c, null); }
                }
            foreach (GameObject g in list)
                foreach (Component c in g.comps.ToArray())
                {
                    MethodInfo m = c.awoken && !(c is Transform) ? Messages.Of(c.GetType()).OnDestroy : null;
                    if (m != null) Call(c, m);
                }
            if (go.tr.m_Parent != null) go.tr.m_Parent.children.Remove(go.tr); else roots.Remove(go.tr);
            go.tr.m_Parent = null;
            foreach (GameObject g in list)
            {
                g.destroyed = true;
                foreach (Component c in g.comps) c.destroyed = true;
            }
            dirty = true;
        }
        static void Gather(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform ch in g.tr.children) Gather(ch.go, into);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed || (c.go != null && c.go.destroying)) return;
            if (c is Transform) { Error("Destroying the transform component is not allowed."); return; }
            DisableComponent(c);
            if (c is MonoBehaviour) { StopCoroutinesOf((MonoBehaviour)c); CancelInvokes((MonoBehaviour)c, null); }
            MethodInfo m = c.awoken ? Messages.Of(c.GetType()).OnDestroy : null;
            if (m != null) Call(c, m);
            if (c.go != null) c.go.comps.Remove(c);
            c.destroyed = true;
            dirty = true;
        }

        // ---------------------------------------------------------------- lookups
        internal static List<Object> FindObjects(Type type, bool firstOnly)
        {
            var r = new List<Object>();
            foreach (GameObject g in all.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy || g.IsAssetTree) continue;
                if (type.IsInstanceOfType(g)) r.Add(g);
                foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) r.Add(c);
                if (firstOnly && r.Count > 0) break;
            }
            return r;
        }

        internal static Type FindComponentType(string name)
        {
            lock (typesByName)
            {
                Type found;
                if (typesByName.TryGetValue(name, out found)) return found;
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                        if (t != null && (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                    if (found != null) break;
                }
                return typesByName[name] = found;
            }
        }

        // ---------------------------------------------------------------- messages
        /// <summary>SendMessage on one object: every MonoBehaviour with a method of that name (a
        /// one-parameter method gets the value). True if one was found.</summary>
        internal static bool Deliver(GameObject g, string name, object value)
        {
            bool got = false;
            foreach (Component c in g.comps.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo zero = null, one = null;
                foreach (MethodInfo m in Messages.Named(c.GetType(), name))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { if (zero == null) zero = m; }
                    else if (ps.Length == 1 && one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
                MethodInfo pick = value != null ? (one ?? zero) : (zero ?? one);
                if (pick == null) continue;
                got = true;
                Call(c, pick, pick.GetParameters().Length == 1 ? new[] { value } : null);
            }
            return got;
        }

        internal static object Call(object target, MethodInfo m, object[] args = null)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
            return null;
        }

        internal static void Error(string message) { ErrorLog("Error: " + message); }
        internal static void LogException(Exception e)
        {
            // The reflection frames of the engine's own call are left out.
            var lines = new List<string>(e.ToString().Split('\n'));
            lines.RemoveAll(l => l.Contains(" System.Reflection.") || l.Contains(" InvokeStub_"));
            ErrorLog("Exception: " + string.Join("\n", lines));
        }
    }

    /// <summary>The lifecycle methods of a type, found by reflection once.</summary>
    internal sealed class Messages
    {
        static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> byName = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy;
        internal bool HasFrame;

        internal static Messages Of(Type t)
        {
            lock (byType)
            {
                Messages m;
                if (byType.TryGetValue(t, out m)) return m;
                m = new Messages
                {
                    Awake = Find0(t, "Awake"), OnEnable = Find0(t, "OnEnable"), Start = Find0(t, "Start"),
                    Update = Find0(t, "Update"), FixedUpdate = Find0(t, "FixedUpdate"), LateUpdate = Find0(t, "LateUpdate"),
                    OnGUI = Find0(t, "OnGUI"),
                    OnDisable = Find0(t, "OnDisable"), OnDestroy = Find0(t, "OnDestroy"),
                };
                m.HasFrame = m.Update != null || m.FixedUpdate != null || m.LateUpdate != null || m.OnGUI != null;
                return byType[t] = m;
            }
        }

        static MethodInfo Find0(Type t, string name)
        {
            foreach (MethodInfo m in Named(t, name)) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        /// <summary>Instance methods of that name, public or not, most derived first, declared below
        /// the engine base classes.</summary>
        internal static MethodInfo[] Named(Type t, string name)
        {
            var key = new KeyValuePair<Type, string>(t, name);
            lock (byName)
            {
                MethodInfo[] r;
                if (byName.TryGetValue(key, out r)) return r;
                var list = new List<MethodInfo>();
                for (Type k = t; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component)
                     && k != typeof(Behaviour) && k != typeof(MonoBehaviour) && k != typeof(ScriptableObject); k = k.BaseType)
                    foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (m.Name == name && !m.IsGenericMethodDefinition && !list.Exists(x => SameSignature(x, m))) list.Add(m);
                return byName[key] = list.ToArray();
            }
        }

        static bool SameSignature(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            if (pa.Length != pb.Length) return false;
            for (int i = 0; i < pa.Length; i++) if (pa[i].ParameterType != pb[i].ParameterType) return false;
            return true;
        }
    }
}
