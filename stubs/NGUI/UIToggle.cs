// Part of the NGUI replacement: stands in for NGUI's UIToggle (a checkbox or, with a group, one
// of a set of radio buttons; onChange runs with UIToggle.current set).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>Enabled toggles (the members a group looks at).</summary>
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();

	/// <summary>The toggle whose onChange is running.</summary>
	public static UIToggle current;

	/// <summary>Toggles with the same non-zero group are exclusive.</summary>
	public int group = 0;
	/// <summary>Shown (alpha 1) while checked, hidden (alpha 0) otherwise.</summary>
	public UIWidget activeSprite;
	public bool startsActive = false;
	public bool instantTween = false;
	/// <summary>Lets the checked member of a group be unchecked by a tap.</summary>
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	/// <summary>Checked state. Before Start it only sets startsActive. Unchecking the checked member of
	/// a group is refused unless optionCanBeNone (use Set(false) to force it).</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	public bool isColliderEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
	}

	/// <summary>The checked toggle of a group, if any.</summary>
	public static UIToggle GetActiveToggle(int group)
	{
		for (int i = 0; i < list.size; ++i)
		{
			UIToggle t = list[i];
			if (t != null && t.group == group && t.mIsActive) return t;
		}
		return null;
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	/// <summary>Applies the starting state and reports it through onChange, as NGUI does.</summary>
	protected virtual void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive);
		instantTween = instant;
	}

	/// <summary>A tap flips the state.</summary>
	protected virtual void OnClick()
	{
		if (enabled && isColliderEnabled) value = !value;
	}

	/// <summary>Sets the state: checking clears the others of the group; onChange runs on change.</summary>
	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			for (int i = 0; i < list.size; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb != null && cb.group == group) cb.Set(false);
				// Set may have changed the list.
				if (list.size != 0 && i < list.size && list[i] != cb) continue;
				++i;
			}
		}
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}
