// Stand-in for GoKit's tween properties: a named field or property of any target reached by
// reflection (float, int, Color, Vector2/3/4), a position shake and a position path.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each property copied into a tween reads its start state on first run and is then set every frame
/// from the progress. Named values are found by reflection, interpolated, and may be relative to
/// the start; a shake jolts the position by random offsets that fade out, and a path follows a
/// spline.
/// </summary>
abstract class GoTweenProperty
{
	internal GoTweenProperty copy() { return (GoTweenProperty)MemberwiseClone(); }
	/// <summary>Reads the start values when the tween first runs.</summary>
	internal abstract void prepare(object target);
	internal abstract void apply(object target, float eased, float linear);
}

sealed class GoValueProperty : GoTweenProperty
{
	readonly string name;
	readonly object value;
	readonly bool isRelative;
	Func<object, object> getter;
	Action<object, object> setter;
	object start, end;

	internal GoValueProperty(string name, object value, bool isRelative, Func<object, object> getter = null, Action<object, object> setter = null)
	{
		this.name = name;
		this.value = value;
		this.isRelative = isRelative;
		this.getter = getter;
		this.setter = setter;
	}

	internal override void prepare(object target)
	{
		if (getter == null && !bind(target.GetType()))
		{
			Debug.LogError("GoKit: " + target.GetType().Name + " has no field or property \"" + name + "\" to tween.");
			return;
		}
		start = getter(target);
		object v = value;
		if (start != null && v.GetType() != start.GetType() && v is IConvertible && start is IConvertible)
			v = Convert.ChangeType(v, start.GetType());
		end = isRelative ? add(start, v) : v;
	}

	bool bind(Type type)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (var t = type; t != null; t = t.BaseType)
		{
			var p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
			if (p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
			{
				getter = o => p.GetValue(o, null);
				setter = (o, v) => p.SetValue(o, v, null);
				return true;
			}
			var f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				getter = o => f.GetValue(o);
				setter = (o, v) => f.SetValue(o, v);
				return true;
			}
		}
		return false;
	}

	internal override void apply(object target, float eased, float linear)
	{
		if (start == null) return;
		setter(target, lerp(start, end, eased));
	}

	internal static object lerp(object a, object b, float t)
	{
		if (a is float) { float x = (float)a; return x + ((float)b - x) * t; }
		if (a is int) { int x = (int)a; return (int)Math.Round(x + ((int)b - x) * (double)t); }
		if (a is double) { double x = (double)a; return x + ((double)b - x) * t; }
		if (a is Vector3) { Vector3 x = (Vector3)a, y = (Vector3)b; return new Vector3(x.x + (y.x - x.x) * t, x.y + (y.y - x.y) * t, x.z + (y.z - x.z) * t); }
		if (a is Vector2) { Vector2 x = (Vector2)a, y = (Vector2)b; return new Vector2(x.x + (y.x - x.x) * t, x.y + (y.y - x.y) * t); }
		if (a is Vector4) { Vector4 x = (Vector4)a, y = (Vector4)b; return new Vector4(x.x + (y.x - x.x) * t, x.y + (y.y - x.y) * t, x.z + (y.z - x.z) * t, x.w + (y.w - x.w) * t); }
		if (a is Color) { Color x = (Color)a, y = (Color)b; return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
		throw new NotSupportedException("GoKit cannot tween a " + a.GetType().Name);
	}

	static object add(object a, object b)
	{
		if (a is float) return (float)a + (float)b;
		if (a is int) return (int)a + (int)b;
		if (a is double) return (double)a + (double)b;
		if (a is Vector3) { Vector3 x = (Vector3)a, y = (Vector3)b; return new Vector3(x.x + y.x, x.y + y.y, x.z + y.z); }
		if (a is Vector2) { Vector2 x = (Vector2)a, y = (Vector2)b; return new Vector2(x.x + y.x, x.y + y.y); }
		if (a is Vector4) { Vector4 x = (Vector4)a, y = (Vector4)b; return new Vector4(x.x + y.x, x.y + y.y, x.z + y.z, x.w + y.w); }
		if (a is Color) { Color x = (Color)a, y = (Color)b; return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		throw new NotSupportedException("GoKit cannot tween a " + a.GetType().Name);
	}

	internal static float distance(Vector3 a, Vector3 b)
	{
		float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
		return (float)Math.Sqrt(x * x + y * y + z * z);
	}

	internal static object getWorldScale(object target) { return ((Transform)target).lossyScale; }

	internal static void setWorldScale(object target, object value)
	{
		var tr = (Transform)target;
		Vector3 v = (Vector3)value;
		Vector3 p = tr.parent != null ? tr.parent.lossyScale : new Vector3(1, 1, 1);
		tr.localScale = new Vector3(p.x != 0 ? v.x / p.x : v.x, p.y != 0 ? v.y / p.y : v.y, p.z != 0 ? v.z / p.z : v.z);
	}
}

/// <summary>Jolts the position about where it was, fading out, and puts it back at the end.</summary>
sealed class GoShakeProperty : GoTweenProperty
{
	static readonly System.Random random = new System.Random();
	readonly Vector3 magnitude;
	readonly int frameMod;
	readonly bool useLocal;
	Vector3 origin;
	int frame;

	internal GoShakeProperty(Vector3 magnitude, int frameMod, bool useLocal)
	{
		this.magnitude = magnitude;
		this.frameMod = Math.Max(1, frameMod);
		this.useLocal = useLocal;
	}

	internal override void prepare(object target)
	{
		var tr = (Transform)target;
		origin = useLocal ? tr.localPosition : tr.position;
	}

	internal override void apply(object target, float eased, float linear)
	{
		var tr = (Transform)target;
		Vector3 p = origin;
		if (linear < 1f && frame++ % frameMod == 0)
		{
			float k = 1f - linear;
			p = new Vector3(origin.x + rnd() * magnitude.x * k, origin.y + rnd() * magnitude.y * k, origin.z + rnd() * magnitude.z * k);
		}
		else if (linear < 1f) return;
		if (useLocal) tr.localPosition = p; else tr.position = p;
	}

	static float rnd() { return (float)(random.NextDouble() * 2 - 1); }
}

/// <summary>Moves the world position along a GoSpline.</summary>
sealed class GoPathProperty : GoTweenProperty
{
	readonly GoSpline path;
	readonly bool isRelative;
	Vector3 offset;

	internal GoPathProperty(GoSpline path, bool isRelative)
	{
		this.path = path;
		this.isRelative = isRelative;
	}

	internal override void prepare(object target)
	{
		offset = isRelative ? ((Transform)target).position : new Vector3(0, 0, 0);
	}

	internal override void apply(object target, float eased, float linear)
	{
		Vector3 p = path.getPointOnPath(eased);
		((Transform)target).position = new Vector3(p.x + offset.x, p.y + offset.y, p.z + offset.z);
	}
}
