// Part of the UnityEngine stand-in: YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// WaitForFixedUpdate and Coroutine, with the coroutine scheduler that EngineLoop drives.
// A yield of null (or anything unknown) waits a frame; WaitForSeconds waits scaled game time;
// a Coroutine or a nested IEnumerator waits until it ends; any other object with a public bool
// isDone property (WWW, AsyncOperation, AssetBundleRequest) waits until isDone is true.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal const int None = 0, Frame = 1, Seconds = 2, Poll = 3, Fixed = 4, EndOfFrame = 5, Other = 6;
        static readonly Dictionary<Type, PropertyInfo> isDoneProps = new Dictionary<Type, PropertyInfo>();

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal Coroutine parent, waitFor;
        internal bool done;
        int kind, since;
        double until;
        object poll;
        PropertyInfo pollProp;
        readonly List<Coroutine> waiters = new List<Coroutine>();

        Coroutine() { }

        internal static bool CanStart(MonoBehaviour owner)
        {
            if (owner.go != null && owner.go.IsLive && !owner.destroyed) return true;
            EngineLoop.Error("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return false;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            // A null routine is logged as an error and gives null here, where Unity's
            // StartCoroutine throws a NullReferenceException.
            if (routine == null) { EngineLoop.Error("StartCoroutine: the routine is null."); return null; }
            if (!CanStart(owner)) return null;
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            EngineLoop.coroutines.Add(c);
            c.Resume();
            return c;
        }

        internal void Resume()
        {
            while (!done)
            {
                kind = None;
                object y;
                try
                {
                    if (!routine.MoveNext()) { Finish(); return; }
                    y = routine.Current;
                }
                catch (Exception e) { EngineLoop.LogException(e); Finish(); return; }
                if (done || !WaitFor(y)) return;
            }
        }

        /// <summary>Sets up the wait for a yielded value; true when it is already over.</summary>
        bool WaitFor(object y)
        {
            since = Time.frames;
            if (y == null) { kind = Frame; return false; }
            if (y is WaitForSeconds) { kind = Seconds; until = Time.scaledTime + ((WaitForSeconds)y).seconds; return false; }
            if (y is WaitForEndOfFrame) { kind = EndOfFrame; return false; }
            if (y is WaitForFixedUpdate) { kind = Fixed; since = EngineLoop.fixedSteps; return false; }
            Coroutine other = y as Coroutine;
            if (y is IEnumerator)
            {
                other = new Coroutine { owner = owner, routine = (IEnumerator)y, parent = this };
                EngineLoop.coroutines.Add(other);
                other.Resume();
            }
            if (other != null)
            {
                if (other.done) return true;
                kind = Other;
                waitFor = other;
                other.waiters.Add(this);
                return false;
            }
            PropertyInfo p;
            lock (isDoneProps)
            {
                if (!isDoneProps.TryGetValue(y.GetType(), out p))
                {
                    // Unity waits only on its own asynchronous types. Here any object whose type
                    // has a public, readable bool isDone with no index parameters is polled. The
                    // lookup result, null included, is cached once per type.
                    foreach (PropertyInfo q in y.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                        if (q.Name == "isDone" && q.PropertyType == typeof(bool) && q.CanRead && q.GetIndexParameters().Length == 0) { p = q; break; }
                    isDoneProps[y.GetType()] = p;
                }
            }
            if (p != null) { kind = Poll; poll = y; pollProp = p; return false; }
            kind = Frame;
            return false;
        }

        internal bool ReadyFor(int phase)
        {
            switch (kind)
            {
                case Frame: return phase == Frame && Time.frames > since;
                case Seconds: return phase == Frame && Time.frames > since && Time.scaledTime >= until - 1e-6;
                case Poll: return phase == Frame && Time.frames > since && IsDone();
                case Fixed: return phase == Fixed && EngineLoop.fixedSteps > since;
                case EndOfFrame: return phase == EndOfFrame;
                default: return false;
            }
        }

        bool IsDone()
        {
            try { return (bool)pollProp.GetValue(poll); }
            catch (Exception e) { EngineLoop.LogException(e); return true; }
        }

        void Finish() { MarkDone(); WakeWaiters(); }

        void MarkDone()
        {
            done = true;
            poll = null;
            foreach (Coroutine c in EngineLoop.coroutines.ToArray())
                if (!c.done && c.parent == this) c.MarkDone();
        }

        void WakeWaiters()
        {
            foreach (Coroutine w in waiters.ToArray())
                if (!w.done && w.waitFor == this) { w.waitFor = null; w.Resume(); }
            waiters.Clear();
        }

        /// <summary>Stops every matching coroutine (and the nested ones it runs); coroutines that
        /// waited for one of them go on.</summary>
        internal static void StopWhere(Predicate<Coroutine> match)
        {
            List<Coroutine> hit = EngineLoop.coroutines.FindAll(c => !c.done && match(c));
            foreach (Coroutine c in hit) c.MarkDone();
            foreach (Coroutine c in hit) c.WakeWaiters();
        }
    }
}
