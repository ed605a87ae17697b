using System;
using UnityEngine;
using MoeOfLegends;

/// <summary>
/// Repeats an action while the player holds a button, showing the busy mark at a screen point:
/// start returns the repeater to configure. The first doingE comes firstTime seconds after start
/// (beginE fires just before it), the next ones every repeatTime. A tick is skipped while
/// checkCanDoCB says no, and the repeat stops by itself once checkNeedStopCB says yes; stop ends
/// it (on release). Times are real seconds.
/// </summary>
public class UIRepeatDoing : NGUIExtraSubWidget
{
	public float firstTime = 0.5f;
	public float repeatTime = 0.5f;

	public event Action beginE;
	public event Action doingE;

	public Func<bool> checkCanDoCB;
	public Func<bool> checkNeedStopCB;

	private bool isRunning;
	private bool isBegun;
	private float startTime;
	private float nextTime;

	/// <summary>
	/// Starts a new repeat (ending any previous one) with the busy mark at screenPos.
	/// </summary>
	public UIRepeatDoing start(Vector3 screenPos)
	{
		stop();

		UICamera uiCamera = Util.nguiExtraMan.uiCamera;
		if (uiCamera != null && uiCamera.cachedCamera != null)
		{
			Vector3 worldPos = uiCamera.cachedCamera.ScreenToWorldPoint(screenPos);
			worldPos.z = CachedTr.position.z;
			CachedTr.position = worldPos;
		}

		isRunning = true;
		isBegun = false;
		startTime = Time.realtimeSinceStartup;
		nextTime = -1f;
		CachedGo.SetActive(true);
		return this;
	}

	public void stop()
	{
		isRunning = false;
		beginE = null;
		doingE = null;
		checkCanDoCB = null;
		checkNeedStopCB = null;
		CachedGo.SetActive(false);
	}

	private void Update()
	{
		if (!isRunning)
		{
			return;
		}
		if (checkNeedStopCB != null && checkNeedStopCB())
		{
			stop();
			return;
		}

		float now = Time.realtimeSinceStartup;
		// The first tick's time is read here, after the caller has set firstTime.
		if (nextTime < 0f)
		{
			nextTime = startTime + firstTime;
		}
		if (now < nextTime)
		{
			return;
		}
		nextTime = now + repeatTime;
		if (checkCanDoCB != null && !checkCanDoCB())
		{
			return;
		}

		if (!isBegun)
		{
			isBegun = true;
			if (beginE != null)
			{
				beginE();
			}
		}
		if (doingE != null)
		{
			doingE();
		}
	}
}
