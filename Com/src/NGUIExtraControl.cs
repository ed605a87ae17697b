/*
 * Turns NGUI input messages and widget change events on this GameObject into calls on per-event
 * lists of typed callbacks. initialize hooks the change events of any UIToggle, UISlider,
 * UIScrollView or UICenterOnChild found on the same object, and terminate removes those hooks
 * again. Most dispatchers first ask the nearest parent NGUIExtraWidget whether UI events may be
 * handled. They then walk their callback list in order, and for each callback report its
 * NGUIExtraCallbackAttribute and an event tag to NGUIExtraMan before invoking it with this control
 * as sender. Enable switches the collider so input can be turned off.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AddComponentMenu("NGUIExtra/Control")]
public partial class NGUIExtraControl : NGUIExtraComponent
{
	/// <summary>
	/// Every callback signature starts with the control that raised the event; the second
	/// parameter, where present, carries the event's data, such as hover or press state, drag
	/// delta, dropped object or new value.
	/// </summary>
	public delegate void HoverCallback(NGUIExtraControl sender, bool isOver);

	public delegate void PressCallback(NGUIExtraControl sender, bool isDown);

	public delegate void SelectCallback(NGUIExtraControl sender, bool selected);

	public delegate void ClickCallback(NGUIExtraControl sender);

	public delegate void DoubleClickCallback(NGUIExtraControl sender);

	public delegate void DragCallback(NGUIExtraControl sender, Vector2 delta);

	public delegate void DropCallback(NGUIExtraControl sender, GameObject gameObject);

	public delegate void InputCallback(NGUIExtraControl sender, string text);

	public delegate void TooltipCallback(NGUIExtraControl sender, bool show);

	public delegate void ScrollCallback(NGUIExtraControl sender, float delta);

	public delegate void KeyCallback(NGUIExtraControl sender, KeyCode key);

	public delegate void InputChangeCallback(NGUIExtraControl sender, string input);

	public delegate void StateChangeCallback(NGUIExtraControl sender, bool state);

	public delegate void ValueChangeCallback(NGUIExtraControl sender, float value);

	public delegate void DragFinishedCallback(NGUIExtraControl sender);

	public delegate void SpringFinishedCallback(NGUIExtraControl sender);

	/// <summary>
	/// Nearest NGUIExtraWidget up the hierarchy, found once in initialize; when it is null, events
	/// are never gated.
	/// </summary>
	protected NGUIExtraWidget parentWidget;

	/// <summary>
	/// Callbacks are registered by adding to these public lists; readonly fixes the list instances,
	/// not their contents. A callback added to a list while that list is being dispatched runs in
	/// the same pass, because each loop rereads Count.
	/// </summary>
	public readonly List<HoverCallback> hoverCallbacks = new List<HoverCallback>();

	public readonly List<PressCallback> pressCallbacks = new List<PressCallback>();

	public readonly List<SelectCallback> selectCallbacks = new List<SelectCallback>();

	public readonly List<ClickCallback> clickCallbacks = new List<ClickCallback>();

	public readonly List<DoubleClickCallback> doubleClickCallbacks = new List<DoubleClickCallback>();

	public readonly List<DragCallback> dragCallbacks = new List<DragCallback>();

	public readonly List<DropCallback> dropCallbacks = new List<DropCallback>();

	public readonly List<InputCallback> inputCallbacks = new List<InputCallback>();

	public readonly List<TooltipCallback> tooltipCallbacks = new List<TooltipCallback>();

	public readonly List<ScrollCallback> scrollCallbacks = new List<ScrollCallback>();

	public readonly List<KeyCallback> keyCallbacks = new List<KeyCallback>();

	public readonly List<InputChangeCallback> inputChangeCallbacks = new List<InputChangeCallback>();

	public readonly List<StateChangeCallback> stateChangeCallbacks = new List<StateChangeCallback>();

	public readonly List<ValueChangeCallback> valueChangeCallbacks = new List<ValueChangeCallback>();

	public readonly List<DragFinishedCallback> dragFinishedCallbacks = new List<DragFinishedCallback>();

	public readonly List<SpringFinishedCallback> springFinishedCallbacks = new List<SpringFinishedCallback>();

	/// <summary>
	/// Backing value for Enable; starts true, and writing it directly skips the collider update the
	/// setter performs.
	/// </summary>
	protected bool enable = true;

	/// <summary>
	/// Free slot for caller data carried with the control; nothing in this class reads it.
	/// </summary>
	public object UserData
	{
		get;
		set;
	}

	public bool Enable
	{
		get
		{
			return this.enable;
		}
		// onEnable runs before the field is stored, so an override can still read the old value
		// from the field.
		set
		{
			this.onEnable(value);
			this.enable = value;
		}
	}

	protected override void initialize()
	{
		// Base initialization runs first, and the parent lookup then starts from base.CachedGo.
		base.initialize();
		this.parentWidget = NGUITools.FindInParents<NGUIExtraWidget>(base.CachedGo);
		// Each change source is looked up on this GameObject only; when a component is missing, no
		// hook is added for it.
		UIToggle uIToggle = base.GetComponent<UIToggle>();
		if (uIToggle != null)
		{
			EventDelegate.Add(uIToggle.onChange, new EventDelegate.Callback(this.OnStateChanged));
		}
		UISlider uISlider = base.GetComponent<UISlider>();
		if (uISlider != null)
		{
			EventDelegate.Add(uISlider.onChange, new EventDelegate.Callback(this.OnValueChanged));
		}
		UIScrollView uIScrollView = base.GetComponent<UIScrollView>();
		if (uIScrollView != null)
		{
			// These are plain multicast delegate fields, so they are chained with Delegate.Combine
			// and handlers added by other code stay in place.
			uIScrollView.onDragFinished = (UIScrollView.OnDragNotification)Delegate.Combine(uIScrollView.onDragFinished, new UIScrollView.OnDragNotification(this.OnDragFinished));
		}
		UICenterOnChild uICenterOnChild = base.GetComponent<UICenterOnChild>();
		if (uICenterOnChild != null)
		{
			uICenterOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Combine(uICenterOnChild.onFinished, new SpringPanel.OnFinished(this.OnSpringFinished));
		}
	}

	/// <summary>
	/// Removes each hook made in initialize before base teardown, the reverse of the startup order.
	/// Delegate.Remove matches by target and method, so the fresh delegate instances built here
	/// remove the ones added earlier.
	/// </summary>
	protected override void terminate()
	{
		UIToggle uIToggle = base.GetComponent<UIToggle>();
		if (uIToggle != null)
		{
			EventDelegate.Remove(uIToggle.onChange, new EventDelegate.Callback(this.OnStateChanged));
		}
		UISlider uISlider = base.GetComponent<UISlider>();
		if (uISlider != null)
		{
			EventDelegate.Remove(uISlider.onChange, new EventDelegate.Callback(this.OnValueChanged));
		}
		UIScrollView uIScrollView = base.GetComponent<UIScrollView>();
		if (uIScrollView != null)
		{
			uIScrollView.onDragFinished = (UIScrollView.OnDragNotification)Delegate.Remove(uIScrollView.onDragFinished, new UIScrollView.OnDragNotification(this.OnDragFinished));
		}
		UICenterOnChild uICenterOnChild = base.GetComponent<UICenterOnChild>();
		if (uICenterOnChild != null)
		{
			uICenterOnChild.onFinished = (SpringPanel.OnFinished)Delegate.Remove(uICenterOnChild.onFinished, new SpringPanel.OnFinished(this.OnSpringFinished));
		}
		base.terminate();
	}

	/// <summary>
	/// Turns this GameObject's collider on or off, if it has one, so the control stops or resumes
	/// receiving NGUI input; subclasses can override this to switch more.
	/// </summary>
	internal virtual void onEnable(bool enable)
	{
		if (base.collider != null)
		{
			base.collider.enabled = enable;
		}
	}

	/// <summary>
	/// Unity calls these by name when the component is enabled or disabled; here they do nothing
	/// and have no link to the Enable property or onEnable.
	/// </summary>
	internal virtual void OnEnable()
	{
	}

	internal virtual void OnDisable()
	{
	}

	/// <summary>
	/// Returns true when there is no parent widget; otherwise the parent's canHandleUIEvent
	/// decides, so one widget can silence all of its controls at once.
	/// </summary>
	protected bool canHandleEvent()
	{
		return (!(this.parentWidget != null)) ? true : this.parentWidget.canHandleUIEvent();
	}

	protected virtual void OnHover(bool isOver)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.hoverCallbacks.Count; i++)
			{
				// The attribute report runs once per callback, before that callback; a method
				// without the attribute still triggers a report, with null.
				this.checkCallbackAttribute("hover", this.hoverCallbacks[i].Method);
				this.hoverCallbacks[i](this, isOver);
			}
		}
	}

	protected virtual void OnPress(bool isDown)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.pressCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("press", this.pressCallbacks[i].Method);
				this.pressCallbacks[i](this, isDown);
			}
		}
	}

	protected virtual void OnSelect(bool selected)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.selectCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("select", this.selectCallbacks[i].Method);
				this.selectCallbacks[i](this, selected);
			}
		}
	}

	protected virtual void OnClick()
	{
		if (this.canHandleEvent())
		{
			// Before any click callback runs, reports a UI_CLICK completion to the player guide
			// keyed by this GameObject's name, so renaming the object changes the identifier the
			// guide receives.
			MoeOfLegends.Util.gameMan.guide.completePlayerGuide(MOLGuide.CompletionType.UI_CLICK, 0, 0, base.name, "N/A", false);
			for (int i = 0; i < this.clickCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("click", this.clickCallbacks[i].Method);
				this.clickCallbacks[i](this);
			}
		}
	}

	protected virtual void OnDoubleClick()
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.doubleClickCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("double_click", this.doubleClickCallbacks[i].Method);
				this.doubleClickCallbacks[i](this);
			}
		}
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.dragCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("drag", this.dragCallbacks[i].Method);
				this.dragCallbacks[i](this, delta);
			}
		}
	}

	protected virtual void OnDrop(GameObject gameObject)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.dropCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("drop", this.dropCallbacks[i].Method);
				this.dropCallbacks[i](this, gameObject);
			}
		}
	}

	protected virtual void OnInput(string text)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.inputCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("input", this.inputCallbacks[i].Method);
				this.inputCallbacks[i](this, text);
			}
		}
	}

	/// <summary>
	/// Unlike the other dispatchers, this one skips the parent-widget check, so tooltip callbacks
	/// fire even while the parent blocks events.
	/// </summary>
	protected virtual void OnTooltip(bool show)
	{
		for (int i = 0; i < this.tooltipCallbacks.Count; i++)
		{
			this.checkCallbackAttribute("tooltip", this.tooltipCallbacks[i].Method);
			this.tooltipCallbacks[i](this, show);
		}
	}

	protected virtual void OnScroll(float delta)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.scrollCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("scroll", this.scrollCallbacks[i].Method);
				this.scrollCallbacks[i](this, delta);
			}
		}
	}

	protected virtual void OnKey(KeyCode key)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.keyCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("key", this.keyCallbacks[i].Method);
				this.keyCallbacks[i](this, key);
			}
		}
	}

	/// <summary>
	/// The UIInput argument is not read; the text comes from UIInput.current, the input NGUI is
	/// notifying about at that moment.
	/// </summary>
	protected virtual void OnInputChanged(UIInput input)
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.inputChangeCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("input_changed", this.inputChangeCallbacks[i].Method);
				this.inputChangeCallbacks[i](this, UIInput.current.value);
			}
		}
	}

	/// <summary>
	/// Hooked to UIToggle.onChange in initialize; the new checked state is read from
	/// UIToggle.current, which NGUI sets during that notification.
	/// </summary>
	protected virtual void OnStateChanged()
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.stateChangeCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("state_changed", this.stateChangeCallbacks[i].Method);
				this.stateChangeCallbacks[i](this, UIToggle.current.value);
			}
		}
	}

	/// <summary>
	/// Hooked to UISlider.onChange; the value comes from UIProgressBar.current, the slider's NGUI
	/// base type, which keeps the value between 0 and 1.
	/// </summary>
	protected virtual void OnValueChanged()
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.valueChangeCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("state_changed", this.valueChangeCallbacks[i].Method);
				this.valueChangeCallbacks[i](this, UIProgressBar.current.value);
			}
		}
	}

	/// <summary>
	/// Reached through UIScrollView.onDragFinished when a scroll view drag ends.
	/// </summary>
	protected virtual void OnDragFinished()
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.dragFinishedCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("drag_finished", this.dragFinishedCallbacks[i].Method);
				this.dragFinishedCallbacks[i](this);
			}
		}
	}

	/// <summary>
	/// Reached through UICenterOnChild.onFinished once its spring has settled on a child.
	/// </summary>
	protected virtual void OnSpringFinished()
	{
		if (this.canHandleEvent())
		{
			for (int i = 0; i < this.springFinishedCallbacks.Count; i++)
			{
				this.checkCallbackAttribute("spring_finished", this.springFinishedCallbacks[i].Method);
				this.springFinishedCallbacks[i](this);
			}
		}
	}

	/// <summary>
	/// Finds the NGUIExtraCallbackAttribute declared directly on the callback's method (inherit is
	/// false) and passes it, or null when it is absent, with the event tag to
	/// NGUIExtraMan.onCallbackWithAttribute. This reflection lookup runs on every invocation of
	/// every callback.
	/// </summary>
	protected void checkCallbackAttribute(string evt, MethodInfo methodInfo)
	{
		NGUIExtraCallbackAttribute callbackAttribute = Attribute.GetCustomAttribute(methodInfo, typeof(NGUIExtraCallbackAttribute), false) as NGUIExtraCallbackAttribute;
		NGUIExtraMan.onCallbackWithAttribute(this, evt, callbackAttribute);
	}
}
