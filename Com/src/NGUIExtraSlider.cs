/*
 * Wraps a UISlider with tweened value changes, including a wrap-around fill, plus an optional
 * preview slider whose alpha pulses. tween and tween2 hold the running value animations; each new
 * request completes and destroys them first, so the slider jumps to the old target before the new
 * tween starts. initialize takes the UISlider from the same GameObject and starts the endless
 * preview pulse. terminate finishes and destroys all three tweens.
 */
using UnityEngine;

public class NGUIExtraSlider : NGUIExtraControl {
	#region public widget
	public UISlider slider;
	public UISlider previewSld;
	#endregion

	#region public logic
	/// <summary>
	/// Reads and writes go straight to the slider with no animation and no null check.
	/// </summary>
	public float value {
		get {
			return slider.value;
		}
		set {
			slider.value = value;
		}
	}
	public float previewValue {
		get {
			return previewSld.value;
		}
		set {
			previewSld.value = value;
		}
	}
	public GoTween tween = null;
	public GoTween tween2 = null;
	public GoTweenChain previewSldTween = null;

	#endregion

	#region public method
	public void StopAnimValue() {
		if (tween != null) {
			tween.complete();
			tween.destroy();
			tween = null;
		}
		if (tween2 != null) {
			tween2.complete();
			tween2.destroy();
			tween2 = null;
		}
	}

	// Set anim target value.
	public void setAnimTargetValue(float targetValue, float duration = 0.5f, GoEaseType easeType = GoEaseType.ElasticInOut, bool hasBreak = false) {
		if (slider == null) {
			return;
		}

		if (tween != null) {
			tween.complete();
			tween.destroy();
			tween = null;
		}
		if (tween2 != null) {
			tween2.complete();
			tween2.destroy();
			tween2 = null;
		}


		// A wrap request with an equal value still runs, as a full cycle back to the same value.
		if(!hasBreak && slider.value == targetValue) {
			return;
		}

		// Start anim.
		GoTweenConfig tweenConfig = new GoTweenConfig();
		tweenConfig.easeType = easeType;

		// With hasBreak and a target at or below the current value, the slider fills toward the
		// end and restarts from zero: 0.8 to 0.3 goes 0.8 to 0.99, resets both sliders to 0, then
		// tweens 0 to 0.3, each leg taking the full duration.
		if (slider.value < targetValue || !hasBreak) {
			tweenConfig.floatProp("value", targetValue);
			tween = Go.to(slider, duration, tweenConfig);
		} else {
			tweenConfig.floatProp("value", 0.99f);			
			tweenConfig.onComplete(delegate(AbstractGoTween t) {
				slider.value = 0;
				if (previewSld != null) {
					previewSld.value = 0;
				}
				// The second leg is kept in tween2 so that StopAnimValue and terminate can stop
				// it.
				tween2 = Go.to(slider, duration, new GoTweenConfig().floatProp("value", targetValue).setEaseType(tweenConfig.easeType));
			});
			tween = Go.to(slider, duration, tweenConfig);
		}
	}
	
	/// <summary>
	/// Replaces the running tween with a linear fill to 1 that starts after the delay and lasts the
	/// old tween's remaining time: total 0.5 with 0.2 elapsed gives 0.3.
	/// </summary>
	public void addAnimDelay(float time) {
		if (tween != null) {
			float oldDuration = tween.totalDuration - tween.totalElapsedTime;
			float newDuration = oldDuration;
			GoTweenConfig tweenConfig = new GoTweenConfig();
			tweenConfig.easeType = GoEaseType.Linear;
			// Make tween can update even set timeScale to zero.
			tweenConfig.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate);
			// The old tween is destroyed without complete, so the slider stays at its current
			// value instead of jumping.
			tween.destroy();
			tweenConfig.floatProp("value", 1);
			tweenConfig.setDelay(time);
			tween = Go.to(slider, newDuration, tweenConfig);
		}
	}
	#endregion

	#region inherit NGUIExtraControl
	protected override void initialize() {
		base.initialize();			

		// This overwrites any slider assigned in the inspector with the UISlider on this
		// GameObject.
		slider = (UISlider)this.GetComponent<UISlider>();

		if (previewSld != null) {
			// Iterations -1 makes the 0.9 and 0.6 alpha pulse repeat until terminate destroys it.
			previewSldTween = new GoTweenChain(new GoTweenCollectionConfig().setIterations(-1));
			previewSldTween.append(Go.to(previewSld, 0.5f, new GoTweenConfig().floatProp("alpha", 0.9f).setEaseType(GoEaseType.SineInOut).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)));
			previewSldTween.append(Go.to(previewSld, 0.5f, new GoTweenConfig().floatProp("alpha", 0.6f).setEaseType(GoEaseType.SineInOut).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)));
			previewSldTween.play();
		}
	}

	protected override void terminate() {
		if (tween != null) {
			tween.complete();
			tween.destroy();
			tween = null;
		}
		if (tween2 != null) {
			tween2.complete();
			tween2.destroy();
			tween2 = null;
		}
		if (previewSldTween != null) {
			previewSldTween.complete();
			previewSldTween.destroy();
			previewSldTween = null;
		}
		base.terminate();
	}
	#endregion
}
