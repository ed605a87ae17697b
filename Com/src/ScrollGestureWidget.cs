/*
 * Detects a horizontal swipe made with the left mouse button. A press inside the optional range
 * frame records the pointer's viewport x; on release, a drift of more than scrollLength raises
 * OnScrollTriggerCallback with Left or Right. gestureOriginValue doubles as state, with -1 meaning
 * no press recorded and -2 meaning this press has already fired.
 */
using UnityEngine;
using MoeOfLegends;
using System;

public sealed class ScrollGestureWidget : NGUIExtraSubWidget {
	public enum LeftOrRight
	{
		None,
		Left,
		Right
	}

	public event Action<LeftOrRight> OnScrollTriggerCallback;
	/// <summary>
	/// Measured in viewport units, where 1 is the full screen width.
	/// </summary>
	public float scrollLength;
	public Transform rangeFrameMin;
	public Transform rangeFrameMax;
	bool hasRangeFrame
	{
		get{ return rangeFrameMin != null && rangeFrameMax != null;}
	}
	float gestureOriginValue;

	// Use this for initialization
	protected override void initialize ()
	{
		base.initialize();
	}
	
	protected override void starting ()
	{
		base.starting();
	}


	protected override void terminate()
	{
		base.terminate();
	}

	void Update()
	{
		var mousePointVector = ((Component)MoeOfLegends.Util.nguiExtraMan.uiCamera).camera.ScreenToViewportPoint(Input.mousePosition);
		var isMouseDown = (Input.GetMouseButton(0));
		var isTriggerFlag = (gestureOriginValue != -2);
		var currentValue = mousePointVector.x;
		
		if(Input.GetMouseButtonDown(0) && isInnerRangeFrame())
		{
			gestureOriginValue = currentValue;
		}
		// Example with scrollLength 0.2: a press at x 0.8 and a release at 0.5 give 0.3, which
		// exceeds 0.2, so Left fires; a release at 0.7 gives 0.1 and nothing fires.
		if(Input.GetMouseButtonUp(0) && isTriggerFlag && gestureOriginValue != -1)
		{
			var valueCompare = gestureOriginValue - currentValue;
			
			if(valueCompare > scrollLength && valueCompare > 0)
			{
				if(OnScrollTriggerCallback != null)
					OnScrollTriggerCallback(LeftOrRight.Left);
				
				gestureOriginValue = -2;
			}
			else if(valueCompare < -scrollLength && valueCompare < 0)
			{
				if(OnScrollTriggerCallback != null)
					OnScrollTriggerCallback(LeftOrRight.Right);

				gestureOriginValue = -2;
			}
		}
		
		// Clears the origin whenever the button is up, including on the release frame itself, so
		// each gesture needs a fresh press inside the frame.
		if(!isMouseDown)
		{
			gestureOriginValue = -1;
		}
	}

	bool isInnerRangeFrame()
	{
		// With either marker unset, the whole screen counts.
		if(!hasRangeFrame)
			return true;
		
		var rect = new Rect();
		var minVec = ((Component)MoeOfLegends.Util.nguiExtraMan.uiCamera).camera.WorldToViewportPoint(rangeFrameMin.transform.position);
		var maxVec = ((Component)MoeOfLegends.Util.nguiExtraMan.uiCamera).camera.WorldToViewportPoint(rangeFrameMax.transform.position);
		var mousePointVector = ((Component)MoeOfLegends.Util.nguiExtraMan.uiCamera).camera.ScreenToViewportPoint(Input.mousePosition);
		// The rect spans min.x to max.x horizontally and max.y to min.y vertically, so it has
		// positive size only when the min marker is left of and above the max marker.
		rect = new Rect(minVec.x, maxVec.y, maxVec.x - minVec.x, minVec.y - maxVec.y);
		return rect.Contains(mousePointVector);
	}
}
