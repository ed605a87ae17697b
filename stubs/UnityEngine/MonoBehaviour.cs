// Part of the UnityEngine stand-in: MonoBehaviour (coroutines, Invoke/InvokeRepeating/CancelInvoke).
// The lifecycle messages themselves are delivered by EngineLoop.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public MonoBehaviour() { }

        /// <summary>Runs the routine to its first yield now; it then resumes as its yields ask. It
        /// stops when this object is deactivated or destroyed (not when disabled).</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = null;
            foreach (MethodInfo m in Messages.Named(GetType(), methodName))
            {
                int n = m.GetParameters().Length;
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType) || n > 1) continue;
                if (method == null || (n == 1) == (value != null)) method = m;
            }
            if (method == null) { EngineLoop.Error("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            if (!Coroutine.CanStart(this)) return null;
            var routine = EngineLoop.Call(this, method, method.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return routine == null ? null : Coroutine.Start(this, routine, methodName);
        }

        /// <summary>Stops only the coroutines that were started by this method name.</summary>
        public void StopCoroutine(string methodName) { Coroutine.StopWhere(c => ReferenceEquals(c.owner, this) && c.method == methodName); }
        public void StopCoroutine(IEnumerator routine) { Coroutine.StopWhere(c => ReferenceEquals(c.owner, this) && c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Coroutine.StopWhere(c => ReferenceEquals(c, routine)); }
        public void StopAllCoroutines() { Coroutine.StopWhere(c => ReferenceEquals(c.owner, this)); }

        /// <summary>Calls the parameterless method after time seconds of game time (it still fires
        /// while the object is inactive; destroying the object cancels it).</summary>
        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, Math.Max(0f, repeatRate)); }
        public void CancelInvoke() { EngineLoop.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
    }
}
