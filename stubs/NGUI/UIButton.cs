// Part of the NGUI replacement: stands in for NGUI's UIButtonColor, UIButton, UIButtonScale and
// UIPlaySound (button state tint, state sprites, onClick delegates, press scaling, click sound).
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected Color mDefaultColor;
	protected bool mInitDone = false;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	/// <summary>Tint of the target in the normal state.</summary>
	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal && mWidget != null) mWidget.color = value;
		}
	}

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		// Only a UIWidget is tinted here, and the default colour is white without one; NGUI also
		// takes the colour from a renderer's material or a light on the target.
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null)
		{
			mDefaultColor = mWidget.color;
		}
		else mDefaultColor = Color.white;
	}

	protected virtual void Awake() { if (!mInitDone) OnInit(); }

	protected virtual void OnEnable()
	{
		if (!mInitDone) OnInit();
		if (isEnabled && mState == State.Disabled) SetState(State.Normal, true);
	}

	protected virtual void OnDisable()
	{
		if (mInitDone && tweenTarget != null && mState != State.Disabled) SetState(State.Normal, true);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		// Releasing always returns to Normal here; NGUI goes back to Hover while the object is
		// still highlighted.
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	/// <summary>Changes the state and tints the target right away (there is nothing to animate).</summary>
	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState == state) return;
		mState = state;
		if (mWidget == null) return;
		// The instant argument and the duration field are ignored here; NGUI fades to the new
		// colour over duration with a TweenColor unless instant is set.
		switch (state)
		{
			case State.Hover: mWidget.color = hover; break;
			case State.Pressed: mWidget.color = pressed; break;
			case State.Disabled: mWidget.color = disabledColor; break;
			default: mWidget.color = mDefaultColor; break;
		}
	}

}

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick is running.</summary>
	public static UIButton current;

	public bool dragHighlight = false;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] string mNormalSprite;
	UISprite mSprite;

	/// <summary>Enabled when the component is and its collider (if any) is.</summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			// A missing collider counts as enabled here and a Collider2D is not looked at; NGUI
			// reports a button with neither collider as disabled.
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>Sprite of the normal state; shown at once while the button is in that state.</summary>
	public string normalSprite
	{
		get { if (!mInitDone) OnInit(); return mNormalSprite; }
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnEnable()
	{
		if (!mInitDone) OnInit();
		if (isEnabled) { if (mState == State.Disabled) SetState(State.Normal, true); }
		else SetState(State.Disabled, true);
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}

	public override void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		base.SetState(state, instant);
		switch (mState)
		{
			case State.Normal: SetSprite(mNormalSprite); break;
			case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
			case State.Pressed: SetSprite(string.IsNullOrEmpty(pressedSprite) ? mNormalSprite : pressedSprite); break;
			case State.Disabled: SetSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite); break;
		}
	}

	protected void SetSprite(string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
	}
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	Vector3 mScale;
	bool mStarted = false;

	void Init()
	{
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mScale = tweenTarget.localScale;
	}

	protected virtual void Start() { if (!mStarted) Init(); }

	protected virtual void OnDisable()
	{
		if (mStarted && tweenTarget != null) tweenTarget.localScale = mScale;
	}

	/// <summary>Scales the target while pressed (set at once; a tap is instantaneous here).</summary>
	protected virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Init();
		tweenTarget.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
	}
}

public class UIPlaySound : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, Custom }

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

	/// <summary>
	/// Only this component's enabled flag is checked here; NGUI also stays silent while a UIButton
	/// on the same object is disabled.
	/// </summary>
	protected virtual void OnClick() { if (trigger == Trigger.OnClick && enabled) Play(); }

	protected virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Play();
	}

	/// <summary>Plays the clip through NGUITools (sound is art: nothing is heard).</summary>
	public void Play() { NGUITools.PlaySound(audioClip, volume, pitch); }
}
