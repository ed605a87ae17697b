using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a queue of actions one at a time while showing the busy mark: each action runs only when
/// canDoNext says the previous one is finished (for example its request answered), at most one per
/// frame. Starting while a queue runs appends to it. The mark hides when the queue is empty.
/// </summary>
public class UIQueueDoing : NGUIExtraSubWidget
{
	private readonly Queue<Action> queue = new Queue<Action>();
	private Func<bool> canDoNext;

	public void start(List<Action> acts, Func<bool> canDoNext)
	{
		for (int i = 0; i < acts.Count; i++)
		{
			queue.Enqueue(acts[i]);
		}
		this.canDoNext = canDoNext;
		CachedGo.SetActive(queue.Count > 0);
	}

	private void Update()
	{
		if (queue.Count == 0)
		{
			CachedGo.SetActive(false);
			return;
		}
		if (canDoNext != null && !canDoNext())
		{
			return;
		}
		Action act = queue.Dequeue();
		if (act != null)
		{
			act();
		}
	}
}
