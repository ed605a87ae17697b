// Stand-in for GoKit's tweens: AbstractGoTween (timing, iterations, callbacks), GoTween (one
// target's properties) and GoTweenConfig (the fluent description a GoTween copies).
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGoTween
{
	public GoTweenState state { get; protected set; }
	/// <summary>When false the tween stays with the runner after it completes.</summary>
	public bool autoRemoveOnComplete = true;
	internal float delay { get; set; }
	/// <summary>Length of one iteration.</summary>
	internal float duration { get; set; }
	/// <summary>-1 repeats forever.</summary>
	internal int iterations { get; set; } = 1;
	internal GoLoopType loopType { get; set; }
	internal GoUpdateType updateType { get; set; }
	public float totalDuration { get { return iterations < 0 ? float.PositiveInfinity : duration * iterations; } }
	/// <summary>Time run so far, not counting the delay.</summary>
	public float totalElapsedTime { get; private set; }

	protected Action<AbstractGoTween> onCompleteHandler;
	protected Action<AbstractGoTween> onStartHandler;
	internal bool inRunner;
	double clock;           // time since the start, delay included
	bool started, completed, pendingComplete;

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete) { onCompleteHandler = onComplete; }

	public void play()
	{
		if (state == GoTweenState.Destroyed || completed) return;
		state = GoTweenState.Running;
		Go.addTween(this);
	}

	public void playForward() { play(); }

	public void pause()
	{
		if (state == GoTweenState.Running) state = GoTweenState.Paused;
	}

	/// <summary>
	/// Jumps to the end values at once; the completion handler runs on the runner's next update
	/// unless the tween is destroyed first (as the game does right after). Endless tweens ignore it.
	/// </summary>
	public void complete()
	{
		if (state == GoTweenState.Destroyed || iterations < 0 || completed) return;
		advanceTo(Math.Max(0f, delay) + totalDuration, false);
		pendingComplete = true;
	}

	/// <summary>Stops for good without any callback.</summary>
	public virtual void destroy()
	{
		state = GoTweenState.Destroyed;
		Go.removeTween(this);
	}

	/// <summary>One runner step; true when the runner should let the tween go.</summary>
	internal bool tick(float deltaTime)
	{
		if (state == GoTweenState.Destroyed) return true;
		if (pendingComplete)
		{
			pendingComplete = false;
			state = GoTweenState.Complete;
			if (onCompleteHandler != null) onCompleteHandler(this);
			return state == GoTweenState.Destroyed || autoRemoveOnComplete;
		}
		if (state != GoTweenState.Running) return false;
		advanceTo(clock + deltaTime, true);
		if (state == GoTweenState.Destroyed) return true;
		if (!completed) return false;
		state = GoTweenState.Complete;
		return autoRemoveOnComplete;
	}

	/// <summary>Moves to the given time since the start (delay included), firing callbacks if asked.</summary>
	internal void advanceTo(double time, bool fire)
	{
		if (state == GoTweenState.Destroyed) return;
		clock = time;
		float t = (float)(time - Math.Max(0f, delay));
		// Frame times add up with rounding: within 10 µs of the end counts as the end.
		if (t >= totalDuration - 1e-5f) t = totalDuration;
		if (t < 0 || completed) return;
		if (!started)
		{
			started = true;
			onStartRun();
			if (fire && onStartHandler != null) onStartHandler(this);
			if (state == GoTweenState.Destroyed) return;
		}
		float total = totalDuration;
		// Passing iteration ends: each iteration ends on its final values before the next begins.
		for (int i = iterationAt(totalElapsedTime), last = iterationAt(t); i < last; i++)
		{
			applyLocal(loopType == GoLoopType.PingPong && i % 2 == 1 ? 0f : duration, fire);
			onIterationEnd();
		}
		totalElapsedTime = t;
		int iter = iterationAt(t);
		float local = Math.Min(duration, Math.Max(0f, t - iter * duration));
		if (loopType == GoLoopType.PingPong && iter % 2 == 1) local = duration - local;
		applyLocal(local, fire);
		if (t >= total && state != GoTweenState.Destroyed)
		{
			completed = true;
			if (fire && onCompleteHandler != null) onCompleteHandler(this);
		}
	}

	int iterationAt(float t)
	{
		if (duration <= 0) return 0;
		double i = Math.Floor(t / duration);
		if (iterations > 0 && i > iterations - 1) i = iterations - 1;
		return (int)Math.Min(i, int.MaxValue - 1);
	}

	/// <summary>Makes the tween ready to run again from its start, as a looping collection needs.</summary>
	internal virtual void resetRun()
	{
		clock = 0;
		totalElapsedTime = 0;
		completed = false;
	}

	protected virtual void onStartRun() { }
	protected virtual void onIterationEnd() { }
	/// <summary>Shows the tween at a time inside one iteration.</summary>
	protected abstract void applyLocal(float localTime, bool fire);
}

public class GoTween : AbstractGoTween
{
	public object target { get; private set; }
	readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
	readonly Func<float, float, float, float, float> ease;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		delay = config.delay;
		iterations = config.iterations;
		loopType = config.loopType;
		updateType = config.updateType;
		ease = GoEasing.get(config.easeType);
		onStartHandler = config.onStartHandler;
		onCompleteHandler = onComplete ?? config.onCompleteHandler;
		// Each tween gets its own copies, so one config may serve several tweens.
		foreach (var p in config.properties) properties.Add(p.copy());
	}

	bool targetGone { get { var o = target as UnityEngine.Object; return target == null || (o is object && o == null); } }

	protected override void onStartRun()
	{
		if (targetGone) return;
		foreach (var p in properties) p.prepare(target);
	}

	protected override void applyLocal(float localTime, bool fire)
	{
		// A destroyed target ends the tween quietly instead of writing to a dead object.
		if (targetGone) { destroy(); return; }
		float linear = duration > 0 ? localTime / duration : 1f;
		float eased = duration > 0 ? ease(localTime, 0f, 1f, duration) : 1f;
		foreach (var p in properties) p.apply(target, eased, linear);
	}
}

public class GoTweenConfig
{
	internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
	internal Action<AbstractGoTween> onCompleteHandler, onStartHandler;
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal GoUpdateType updateType;
	public GoEaseType easeType = GoEaseType.Linear;

	GoTweenConfig add(GoTweenProperty p) { properties.Add(p); return this; }

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) { return add(new GoValueProperty("position", endValue, isRelative)); }
	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) { return add(new GoValueProperty("localPosition", endValue, isRelative)); }
	public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative = false) { return add(new GoValueProperty("eulerAngles", endValue, isRelative)); }
	public GoTweenConfig localEulerAngles(Vector3 endValue, bool isRelative = false) { return add(new GoValueProperty("localEulerAngles", endValue, isRelative)); }
	/// <summary>Rotation given as Euler angles, turned through the angles in between.</summary>
	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false) { return eulerAngles(endValue, isRelative); }
	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false) { return localEulerAngles(endValue, isRelative); }

	/// <summary>isLocal false tweens the world (lossy) scale, by setting the local scale it needs.</summary>
	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false, bool isLocal = true)
	{
		if (isLocal) return add(new GoValueProperty("localScale", endValue, isRelative));
		return add(new GoValueProperty("lossyScale", endValue, isRelative, GoValueProperty.getWorldScale, GoValueProperty.setWorldScale));
	}

	public GoTweenConfig scale(float endValue, bool isRelative = false, bool isLocal = true)
	{
		return scale(new Vector3(endValue, endValue, endValue), isRelative, isLocal);
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		return add(new GoShakeProperty(shakeMagnitude, frameMod, useLocalProperties));
	}

	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false) { return add(new GoPathProperty(path, isRelative)); }

	// Any field or property of the target, found by name.
	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false) { return add(new GoValueProperty(propertyName, endValue, isRelative)); }
	public GoTweenConfig intProp(string propertyName, int endValue, bool isRelative = false) { return add(new GoValueProperty(propertyName, endValue, isRelative)); }
	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false) { return add(new GoValueProperty(propertyName, endValue, isRelative)); }
	public GoTweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false) { return add(new GoValueProperty(propertyName, endValue, isRelative)); }
	public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false) { return add(new GoValueProperty(propertyName, endValue, isRelative)); }
	public GoTweenConfig vector4Prop(string propertyName, Vector4 endValue, bool isRelative = false) { return add(new GoValueProperty(propertyName, endValue, isRelative)); }

	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig setEaseType(GoEaseType type) { easeType = type; return this; }
	public GoTweenConfig setIterations(int count, GoLoopType type = GoLoopType.RestartFromBeginning) { iterations = count; loopType = type; return this; }
	public GoTweenConfig setUpdateType(GoUpdateType type) { updateType = type; return this; }
	public GoTweenConfig onStart(Action<AbstractGoTween> handler) { onStartHandler = handler; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> handler) { onCompleteHandler = handler; return this; }
}

/// <summary>A path through points, walked at even speed along straight segments.</summary>
public class GoSpline
{
	readonly List<Vector3> nodes;
	readonly float[] lengths;   // length from the first node to each node

	public GoSpline(List<Vector3> nodes, bool useStraightLines = false)
	{
		this.nodes = new List<Vector3>(nodes);
		lengths = new float[this.nodes.Count];
		for (int i = 1; i < lengths.Length; i++)
			lengths[i] = lengths[i - 1] + GoValueProperty.distance(this.nodes[i - 1], this.nodes[i]);
	}

	public Vector3 getPointOnPath(float t)
	{
		if (nodes.Count == 0) return new Vector3(0, 0, 0);
		float total = lengths[lengths.Length - 1];
		if (nodes.Count == 1 || total <= 0) return nodes[0];
		float at = Math.Min(1f, Math.Max(0f, t)) * total;
		int i = 1;
		while (i < lengths.Length - 1 && lengths[i] < at) i++;
		float seg = lengths[i] - lengths[i - 1];
		float f = seg > 0 ? (at - lengths[i - 1]) / seg : 1f;
		return (Vector3)GoValueProperty.lerp(nodes[i - 1], nodes[i], f);
	}
}
