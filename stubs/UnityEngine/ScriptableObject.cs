// Part of the UnityEngine stand-in: ScriptableObject (CreateInstance with empty serialised
// arrays/lists/strings, Awake/OnEnable on creation, OnDisable/OnDestroy on Destroy, cloning).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject() { }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>
        /// Unity also has CreateInstance(string className), which this stub lacks; only the Type
        /// and generic forms exist here.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return Create(type, null); }

        static ScriptableObject Create(Type type, ScriptableObject source)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            if (source != null) Serialized.Copy(source, so, null);
            Serialized.InitEmpty(so);
            Messages m = Messages.Of(type);
            if (m.Awake != null) EngineLoop.Call(so, m.Awake);
            if (m.OnEnable != null) EngineLoop.Call(so, m.OnEnable);
            return so;
        }

        internal static ScriptableObject CloneOf(ScriptableObject source)
        {
            ScriptableObject so = Create(source.GetType(), source);
            so.name = source.name + "(Clone)";
            return so;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            Messages m = Messages.Of(GetType());
            if (m.OnDisable != null) EngineLoop.Call(this, m.OnDisable);
            if (m.OnDestroy != null) EngineLoop.Call(this, m.OnDestroy);
            destroyed = true;
        }
    }
}
