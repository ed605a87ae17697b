// Stand-in for GoKit (prime31's tween library, in the copy the game used): the static Go entry
// point, its enums and the hidden runner that advances tweens with the simulated Time.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType
{
	Linear, SineIn, SineOut, SineInOut, QuadIn, QuadOut, QuadInOut, CubicIn, CubicOut, CubicInOut,
	QuartIn, QuartOut, QuartInOut, QuintIn, QuintOut, QuintInOut, ExpoIn, ExpoOut, ExpoInOut,
	CircIn, CircOut, CircInOut, ElasticIn, ElasticOut, ElasticInOut, BackIn, BackOut, BackInOut,
	BounceIn, BounceOut, BounceInOut, Punch,
	// Added in the game's copy: linear progress clamped to 0..1, and another name for CubicOut.
	ClampedLinear, OutCubic
}

public enum GoLoopType { RestartFromBeginning, PingPong }

public enum GoShakeType { Position }

/// <summary>Update follows Time.deltaTime (and so Time.timeScale); the other ignores timeScale.</summary>
public enum GoUpdateType { Update, TimeScaleIndependentUpdate }

public enum GoTweenState { Running, Paused, Complete, Destroyed }

public static class Go
{
	static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
	static GoKitRunner runner;

	// EngineLoop.Reset destroys every object, the runner too: the tweens go with them.
	static Go()
	{
		EngineLoop.Resetting += () =>
		{
			foreach (var t in tweens) t.inRunner = false;
			tweens.Clear();
		};
	}

	/// <summary>Creates a tween of target and starts it at once.</summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		var tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween(AbstractGoTween tween)
	{
		if (!tween.inRunner)
		{
			tween.inRunner = true;
			tweens.Add(tween);
		}
		if (runner == null)
		{
			var go = new GameObject("GoKit runner");
			go.hideFlags = HideFlags.HideInHierarchy;
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<GoKitRunner>();
		}
	}

	public static bool removeTween(AbstractGoTween tween)
	{
		if (!tween.inRunner) return false;
		tween.inRunner = false;
		return tweens.Remove(tween);
	}

	public static void killAllTweensWithTarget(object target)
	{
		foreach (var t in tweens.ToArray())
		{
			var g = t as GoTween;
			if (g != null && Equals(g.target, target)) g.destroy();
		}
	}

	internal static void update(float scaledDelta, float unscaledDelta)
	{
		foreach (var t in tweens.ToArray())
		{
			if (!t.inRunner) continue;
			try
			{
				if (t.tick(t.updateType == GoUpdateType.TimeScaleIndependentUpdate ? unscaledDelta : scaledDelta))
					removeTween(t);
			}
			catch (Exception e)
			{
				// As in Unity, an exception in one tween's update is logged and the others go on.
				Debug.LogException(e);
				removeTween(t);
			}
		}
	}
}

/// <summary>Lives on a hidden DontDestroyOnLoad GameObject made on first use.</summary>
public sealed class GoKitRunner : MonoBehaviour
{
	float lastRealtime;

	void Awake() { lastRealtime = Time.realtimeSinceStartup; }

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float unscaled = Math.Max(0f, now - lastRealtime);
		lastRealtime = now;
		Go.update(Time.deltaTime, unscaled);
	}
}
