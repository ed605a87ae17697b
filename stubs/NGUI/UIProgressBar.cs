// Part of the NGUI replacement: stands in for NGUI's UIProgressBar, UISlider and UIScrollBar (a
// 0..1 value, optionally in steps, shown by the foreground widget; onChange runs with
// UIProgressBar.current set).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	/// <summary>The bar whose onChange is running.</summary>
	public static UIProgressBar current;

	public Transform thumb;
	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	/// <summary>Values snap to this many evenly spaced steps when above 1.</summary>
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected bool mStarted = false;

	public Transform cachedTransform { get { return transform; } }

	public UIWidget foregroundWidget { get { return mFG; } set { if (mFG != value) { mFG = value; ForceUpdate(); } } }
	public UIWidget backgroundWidget { get { return mBG; } set { mBG = value; } }

	public FillDirection fillDirection
	{
		get { return mFill; }
		set { if (mFill != value) { mFill = value; ForceUpdate(); } }
	}

	/// <summary>The value, snapped to the steps.</summary>
	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			float before = this.value;
			mValue = val;
			if (before == this.value) return;
			ForceUpdate();
			if (current == null && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	public float alpha
	{
		get { return mFG != null ? mFG.alpha : (mBG != null ? mBG.alpha : 1f); }
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
			if (thumb != null) { UIWidget w = thumb.GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
		}
	}

	/// <summary>Reports the starting value through onChange, as NGUI does.</summary>
	protected virtual void Start()
	{
		mStarted = true;
		ForceUpdate();
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	/// <summary>Shows the value: a filled foreground sprite gets it as fill amount.</summary>
	public virtual void ForceUpdate()
	{
		UIBasicSprite sprite = mFG as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
		{
			float v = value;
			bool inverted = mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom;
			sprite.invert = inverted;
			sprite.fillAmount = v;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set { float v = Mathf.Clamp01(value); if (mSize != v) { mSize = v; ForceUpdate(); } }
	}
}
