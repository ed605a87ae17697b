// Stand-in for GoKit's tween collections: GoTweenFlow (tweens placed at given times) and
// GoTweenChain (tweens one after another), driven as one tween by the runner.
using System;
using System.Collections.Generic;

/// <summary>
/// Runs child tweens as one tween: a flow starts each at its given time and a chain at the current
/// end, and adding a tween takes it from the runner and stretches the duration to cover its delay
/// and length.
/// </summary>
public class GoTweenCollectionConfig
{
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenCollectionConfig setIterations(int count, GoLoopType type = GoLoopType.RestartFromBeginning) { iterations = count; loopType = type; return this; }
	public GoTweenCollectionConfig onComplete(Action<AbstractGoTween> handler) { onCompleteHandler = handler; return this; }
}

public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	readonly List<KeyValuePair<float, AbstractGoTween>> items = new List<KeyValuePair<float, AbstractGoTween>>();

	/// <summary>Made paused: play() hands it to the runner.</summary>
	protected AbstractGoTweenCollection(GoTweenCollectionConfig config)
	{
		config = config ?? new GoTweenCollectionConfig();
		iterations = config.iterations;
		loopType = config.loopType;
		onCompleteHandler = config.onCompleteHandler;
		state = GoTweenState.Paused;
	}

	/// <summary>The collection drives the tween from now on, so the runner lets it go.</summary>
	protected void add(float startTime, AbstractGoTween tween)
	{
		Go.removeTween(tween);
		items.Add(new KeyValuePair<float, AbstractGoTween>(startTime, tween));
		float span = Math.Max(0f, tween.delay) + tween.totalDuration;
		if (!float.IsInfinity(span)) duration = Math.Max(duration, startTime + span);
	}

	protected void extend(float seconds) { duration += seconds; }

	protected override void applyLocal(float localTime, bool fire)
	{
		foreach (var item in items.ToArray())
		{
			if (state == GoTweenState.Destroyed) return;
			if (localTime >= item.Key) item.Value.advanceTo(localTime - item.Key, fire);
		}
	}

	protected override void onIterationEnd()
	{
		foreach (var item in items) item.Value.resetRun();
	}

	internal override void resetRun()
	{
		base.resetRun();
		onIterationEnd();
	}

	public override void destroy()
	{
		base.destroy();
		foreach (var item in items) item.Value.destroy();
	}
}

public class GoTweenFlow : AbstractGoTweenCollection
{
	public GoTweenFlow(GoTweenCollectionConfig config = null) : base(config) { }

	public GoTweenFlow insert(float startTime, AbstractGoTween tween) { add(startTime, tween); return this; }
}

public class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain(GoTweenCollectionConfig config = null) : base(config) { }

	public GoTweenChain append(AbstractGoTween tween) { add(duration, tween); return this; }

	public GoTweenChain appendDelay(float delay) { extend(delay); return this; }
}
