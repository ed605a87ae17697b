// Part of the NGUI replacement: stands in for NGUI's UIScrollView, UIDragScrollView,
// SpringPanel and UICenterOnChild. Scrolling moves the panel's transform and shifts its clip
// offset the opposite way, so the content slides under a fixed clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public float scrollWheelFactor = 0.25f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	/// <summary>Set by UICenterOnChild when one drives this view.</summary>
	public UICenterOnChild centerOnChild = null;

	protected Vector3 mMomentum = Vector3.zero;
	protected bool mPressed = false;
	protected bool mDragStarted = false;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	/// <summary>Bounds of the content widgets, in the panel's space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	/// <summary>Stops a running SpringPanel on this view.</summary>
	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>Moves the content by the offset (panel space).</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars();
	}

	/// <summary>Scrolls so that the clip region sits at the given fraction (0..1) of the content,
	/// x from the left and y from the top.</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		DisableSpring();
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx, bottom = b.min.y + hy, top = b.max.y - hy;
		if (p.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= p.clipSoftness.x; right += p.clipSoftness.x;
			bottom -= p.clipSoftness.y; top += p.clipSoftness.y;
		}
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);
		Vector3 rel = new Vector3(canMoveHorizontally ? clip.x - ox : 0f, canMoveVertically ? clip.y - oy : 0f, 0f);
		if (rel.x != 0f || rel.y != 0f) MoveRelative(rel);
	}

	/// <summary>Puts the content back at its start (the content pivot's corner in view).</summary>
	public void ResetPosition()
	{
		mMomentum = Vector3.zero;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	/// <summary>Brings the content back inside the clip region (at once or with a spring).</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (!canMoveHorizontally) constraint.x = 0f;
		if (!canMoveVertically) constraint.y = 0f;
		if (constraint.sqrMagnitude > 0.1f)
		{
			if (!instant && dragEffect == DragEffect.MomentumAndSpring)
			{
				SpringPanel.Begin(p.gameObject, transform.localPosition + constraint, 13f).strength = 8f;
			}
			else
			{
				MoveRelative(constraint);
				mMomentum = Vector3.zero;
			}
			return true;
		}
		return false;
	}

	/// <summary>Puts the scroll bars (if any) at the current position.</summary>
	public void UpdateScrollbars()
	{
		UIPanel p = panel;
		if (p == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		if (horizontalScrollBar != null)
		{
			float contentSize = b.size.x - clip.z;
			if (contentSize > 0f) horizontalScrollBar.value = Mathf.Clamp01(((clip.x - clip.z * 0.5f) - b.min.x) / contentSize);
		}
		if (verticalScrollBar != null)
		{
			float contentSize = b.size.y - clip.w;
			if (contentSize > 0f) verticalScrollBar.value = Mathf.Clamp01((b.max.y - (clip.y + clip.w * 0.5f)) / contentSize);
		}
	}

	/// <summary>A touch on the content went down or up; the release ends a drag (restriction and
	/// onDragFinished).</summary>
	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (pressed)
		{
			mPressed = true;
			mDragStarted = false;
			mMomentum = Vector3.zero;
			DisableSpring();
			return;
		}
		bool dragged = mDragStarted;
		mPressed = false;
		mDragStarted = false;
		if (!dragged) return;
		if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None) RestrictWithinBounds(dragEffect == DragEffect.None);
		if (onDragFinished != null) onDragFinished();
		if (onStoppedMoving != null && GetComponent<SpringPanel>() == null) onStoppedMoving();
	}

	/// <summary>The pressed touch moved by UICamera.currentTouch.delta (screen pixels).</summary>
	public void Drag()
	{
		if (!enabled || !mPressed || UICamera.currentTouch == null) return;
		Vector2 d = UICamera.currentTouch.delta;
		if (d.x == 0f && d.y == 0f) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		UIRoot rt = NGUITools.FindInParents<UIRoot>(gameObject);
		float adj = rt != null ? rt.pixelSizeAdjustment : 1f;
		Vector3 rel = new Vector3(canMoveHorizontally ? d.x * adj : 0f, canMoveVertically ? d.y * adj : 0f, 0f);
		if (movement == Movement.Custom) rel = new Vector3(d.x * adj * customMovement.x, d.y * adj * customMovement.y, 0f);
		MoveRelative(rel);
	}

	/// <summary>Mouse wheel: moves by the wheel delta along the scrolling axis.</summary>
	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy || scrollWheelFactor == 0f) return;
		float d = delta * scrollWheelFactor * 100f;
		MoveRelative(canMoveVertically ? new Vector3(0f, -d, 0f) : new Vector3(canMoveHorizontally ? d : 0f, 0f, 0f));
		if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None) RestrictWithinBounds(true);
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView Find()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform);
		return scrollView;
	}

	protected virtual void OnPress(bool pressed)
	{
		UIScrollView sv = Find();
		if (enabled && sv != null) sv.Press(pressed);
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		UIScrollView sv = Find();
		if (enabled && sv != null) sv.Drag();
	}

	protected virtual void OnScroll(float delta)
	{
		UIScrollView sv = Find();
		if (enabled && sv != null) sv.Scroll(delta);
	}
}

/// <summary>Springs a panel's transform to a target position, shifting its clip offset the
/// opposite way (a scroll view's spring).</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>The spring whose onFinished is running.</summary>
	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	protected virtual void Update()
	{
		float delta = RealTime.deltaTime;
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);
		bool trigger = false;
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			trigger = true;
		}
		t.localPosition = after;
		Vector3 offset = after - before;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			p.clipOffset = co;
		}
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) sv.UpdateScrollbars();
		if (trigger)
		{
			if (onFinished != null)
			{
				SpringPanel prev = current;
				current = this;
				try { onFinished(); }
				finally { current = prev; }
			}
			if (sv != null && sv.onStoppedMoving != null) sv.onStoppedMoving();
		}
	}

	/// <summary>Starts (or retargets) the spring on the panel object.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Springs the scroll view so that a child of this object sits at the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public float nextPageThreshold = 0f;
	public SpringPanel.OnFinished onFinished;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected virtual void OnEnable() { Recenter(); }

	protected virtual void OnDragFinished() { if (enabled) Recenter(); }

	/// <summary>Centres on the active child nearest to the middle of the clip region.</summary>
	public void Recenter()
	{
		UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
		if (p == null) return;
		UIScrollView sv = p.GetComponent<UIScrollView>();
		if (sv != null)
		{
			sv.centerOnChild = this;
			if (sv.onDragFinished == null || System.Array.IndexOf(sv.onDragFinished.GetInvocationList(), (UIScrollView.OnDragNotification)OnDragFinished) < 0)
				sv.onDragFinished += OnDragFinished;
		}
		Vector4 clip = p.finalClipRegion;
		Vector3 center = new Vector3(clip.x, clip.y, 0f);
		Transform panelTrans = p.transform;
		Transform trans = transform;
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 cp = panelTrans.InverseTransformPoint(t.position);
			float sqr = (new Vector3(cp.x, cp.y, 0f) - center).sqrMagnitude;
			if (sqr < min) { min = sqr; closest = t; }
		}
		if (closest != null) CenterOn(closest);
	}

	/// <summary>Springs the panel so that the target is at the middle of the clip region.</summary>
	public void CenterOn(Transform target)
	{
		if (target == null) return;
		UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
		if (p == null) return;
		UIScrollView sv = p.GetComponent<UIScrollView>();
		Transform panelTrans = p.cachedTransform;
		Vector4 clip = p.finalClipRegion;
		Vector3 cp = panelTrans.InverseTransformPoint(target.position);
		Vector3 offset = new Vector3(cp.x - clip.x, cp.y - clip.y, 0f);
		if (sv != null)
		{
			if (!sv.canMoveHorizontally) offset.x = 0f;
			if (!sv.canMoveVertically) offset.y = 0f;
		}
		mCenteredObject = target.gameObject;
		SpringPanel.Begin(p.cachedGameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
	}
}
