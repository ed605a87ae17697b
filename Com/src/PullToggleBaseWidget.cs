/*
 * A fold/unfold toggle driven by a button. Each request flips a ping-pong state whose handlers
 * start a timer and fire one event at the start of the animation and another when the timer ends.
 * A switch is refused while the timer is still running, or when canUnFold or canFold rejects it.
 * Update ticks the timer every frame. Subclasses override the four On* hooks to add visuals.
 */
using UnityEngine;
using Fenbemex.ExMethod;
using MoeOfLegends;
using Fenbemex;
using System;

public class PullToggleBaseWidget : NGUIExtraSubWidget {
	
	public event Action onFoldCallback;
	public event Action onFoldOverCallback;
	public event Action onUnFoldCallback;
	public event Action onUnFoldOverCallback;
	public NGUIExtraButton toggleBtn;

	const float DEFAULT_ANI_TIME = 0.5f;
	public Action onResetDefaultState;

	/// <summary>
	/// If several handlers are attached with +=, only the last one's return value is used.
	/// </summary>
	public Func<PullToggleBaseWidget, bool> canUnFold;
	public Func<PullToggleBaseWidget, bool> canFold;

	CondPingPong toggleAni;
	Timer aniTimer;
	float aniTime = DEFAULT_ANI_TIME;

	/// <summary>
	/// The ping state is the folded one, since onPing performs the unfold.
	/// </summary>
	public bool isUnfoldState
	{
		get{ return !toggleAni.IsPingState;}
	}

	public bool isAniPlaying
	{
		get{	return aniTimer.isRun;}
	}

	protected override void initialize ()
	{
		base.initialize ();
		
		if(toggleBtn == null)
			toggleBtn = getChildControl<NGUIExtraButton>("btn_toggle");
		toggleBtn.clickCallbacks.Add(onToggleButtonClicked);
		// Measures elapsed time with Time.time, which follows Time.timeScale.
		aniTimer = new Timer
		(
			DEFAULT_ANI_TIME, 
			() => Time.time
		);
		
		toggleAni = new CondPingPong();
		toggleAni.onPing = () => {
			if(aniTimer.isRun)
				return false;

			if(canUnFold!= null && !canUnFold(this))
				return false;

			OnUnFold();
			// OnUnFoldOver fires when the timer ends, after aniTime.
			aniTimer.resetAndStart(aniTime, OnUnFoldOver);
			return true;
		};
		
		toggleAni.onPong = () => {
			if(aniTimer.isRun)
				return false;

			if(canFold!= null && !canFold(this))
				return false;

			OnFold();
			aniTimer.resetAndStart(aniTime, OnFoldOver);
			return true;
		};
	}


	protected override void starting ()
	{
		base.starting();
	}

	protected override void terminate()
	{
		base.terminate();
	}

	/// <summary>
	/// Does nothing when the widget is already in the requested state; otherwise it requests a
	/// switch, which onPing or onPong can still refuse. So unfold(false) on an unfolded widget
	/// folds it.
	/// </summary>
	public void unfold(bool toggle)
	{
		if(!toggleAni.IsPingState == toggle)
			return;
		toggleAni.call(true);
	}

	/// <summary>
	/// onResetDefaultState runs before the ping-pong state is reset.
	/// </summary>
	public void reset()
	{
		if(onResetDefaultState != null)
			onResetDefaultState();
		
		toggleAni.reset();
	}

	public void setup(float toggleTime)
	{
		// Changes the timer length used when onPing and onPong restart it.
		aniTime = toggleTime;
		aniTimer.reset(toggleTime, null);
	}

	protected virtual void OnFold(){
		if(onFoldCallback != null)
			onFoldCallback();
	}

	protected virtual void OnFoldOver(){
		if(onFoldOverCallback != null)
			onFoldOverCallback();
	}

	protected virtual void OnUnFold(){
		if(onUnFoldCallback != null)
			onUnFoldCallback();
	}

	protected virtual void OnUnFoldOver(){
		if(onUnFoldOverCallback != null)
			onUnFoldOverCallback();
	}
	void Update()
	{
		aniTimer.update();
	}
	void onToggleButtonClicked(NGUIExtraControl sender)
	{
		toggleAni.call(true);
	}
}
