// Part of the NGUI replacement: stands in for NGUI's EventDelegate (lists of callbacks that
// buttons, toggles, inputs, sliders and tweens run).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>Removed from its list after it has run once.</summary>
	public bool oneShot;

	/// <summary>An argument wired in the inspector: the object itself, or one of its fields.</summary>
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;

		/// <summary>The value handed to a method parameter of the given type.</summary>
		public object valueFor(Type type)
		{
			object value = obj;
			if (!string.IsNullOrEmpty(field) && obj != null)
			{
				// The inspector lists a GameObject's components' fields: the first component that has it.
				object owner = obj;
				if (obj is GameObject)
					foreach (Component c in ((GameObject)obj).GetComponents<Component>())
						if (c.GetType().GetField(field) != null || c.GetType().GetProperty(field) != null) { owner = c; break; }
				Type t = owner.GetType();
				FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				value = fi != null ? fi.GetValue(owner) : t.GetProperty(field).GetValue(owner, null);
			}
			if (value == null || type.IsInstanceOfType(value)) return value;
			GameObject go = value is Component ? ((Component)value).gameObject : value as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			if (go != null && type == typeof(GameObject)) return go;
			return value;
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	Callback mCachedCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	/// <summary>Target of the target/methodName form (as a prefab wires it by name).</summary>
	public MonoBehaviour target
	{
		get { return mTarget != null ? mTarget : (mCachedCallback != null ? mCachedCallback.Target as MonoBehaviour : null); }
		set { mTarget = value; mCachedCallback = null; }
	}

	public string methodName
	{
		get { return mMethodName ?? (mCachedCallback != null ? mCachedCallback.Method.Name : null); }
		set { mMethodName = value; mCachedCallback = null; }
	}

	public bool isValid
	{
		get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	/// <summary>False while the target behaviour is disabled.</summary>
	public bool isEnabled
	{
		get
		{
			MonoBehaviour mb = target;
			return mb == null || mb.enabled;
		}
	}

	public void Set(Callback call)
	{
		mCachedCallback = call;
		mTarget = null;
		mMethodName = null;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mCachedCallback = null;
		mTarget = target;
		mMethodName = methodName;
	}

	public void Clear()
	{
		mCachedCallback = null;
		mTarget = null;
		mMethodName = null;
	}

	/// <summary>Runs the callback; false when there is nothing to call.</summary>
	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			// A callback on a destroyed behaviour is skipped, as Unity's null check would.
			UnityEngine.Object uo = mCachedCallback.Target as UnityEngine.Object;
			if (!ReferenceEquals(uo, null) && uo == null) return false;
			mCachedCallback();
			return true;
		}
		if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			int count = mParameters == null ? 0 : mParameters.Length;
			for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] pis = mi.GetParameters();
					if (mi.Name != mMethodName || pis.Length != count) continue;
					object[] args = new object[count];
					for (int i = 0; i < count; ++i) args[i] = mParameters[i] == null ? null : mParameters[i].valueFor(pis[i].ParameterType);
					mi.Invoke(mTarget, args);
					return true;
				}
			}
			Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + " taking " + count + " argument(s)");
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback)
		{
			Callback cb = (Callback)obj;
			if (cb.Equals(mCachedCallback)) return true;
			return mTarget != null && ReferenceEquals(cb.Target, mTarget) && cb.Method.Name == mMethodName;
		}
		EventDelegate del = obj as EventDelegate;
		if (del == null) return false;
		if (mCachedCallback != null) return del.Equals(mCachedCallback);
		if (del.mCachedCallback != null) return Equals(del.mCachedCallback);
		return ReferenceEquals(mTarget, del.mTarget) && mMethodName == del.mMethodName;
	}

	public override int GetHashCode()
	{
		return mCachedCallback != null ? mCachedCallback.GetHashCode() : ((mMethodName ?? "").GetHashCode());
	}

	public override string ToString()
	{
		MonoBehaviour mb = target;
		return (mb != null ? mb.GetType().Name + "/" : "") + (methodName ?? "[delegate]");
	}

	// ---- list helpers ----

	/// <summary>Runs every delegate of the list in order; one-shot ones are then removed.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			// The callback may have changed the list; only advance past what is still there.
			if (i >= list.Count) break;
			if (!ReferenceEquals(list[i], del)) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
		return false;
	}

	/// <summary>Replaces the whole list with this one callback.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(ev)) return;
		ev.oneShot = oneShot;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
		}
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
		}
		return false;
	}
}
