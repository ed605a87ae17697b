// Part of the NGUI replacement: stands in for NGUI's UIRect (the base of widgets and panels:
// cached GameObject/Transform, alpha and the anchor points, and the area that the anchors lay out).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	protected bool mChanged = true;

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	public abstract float alpha { get; set; }

	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	/// <summary>Whether the anchors lay the rect out: each of the four has a target.</summary>
	public bool isFullyAnchored { get { return leftAnchor.target != null && rightAnchor.target != null && bottomAnchor.target != null && topAnchor.target != null; } }

	/// <summary>The area a fully anchored rect covers, in the space of its UIRoot: each side is its
	/// anchor target's side at relative (0 left or bottom, 1 right or top) plus absolute.</summary>
	public Rect anchoredRect
	{
		get { return Rect.MinMaxRect(side(leftAnchor, true), side(bottomAnchor, false), side(rightAnchor, true), side(topAnchor, false)); }
	}

	float side(AnchorPoint anchor, bool horizontal)
	{
		Rect area = areaOf(anchor.target.GetComponent<UIRect>(), anchor.target);
		return horizontal ? area.xMin + area.width * anchor.relative + anchor.absolute : area.yMin + area.height * anchor.relative + anchor.absolute;
	}

	/// <summary>A panel (none clips here) covers the whole UI, as its camera sees it; an anchored rect
	/// its anchored area; anything else is a point at its place.</summary>
	static Rect areaOf(UIRect rect, Transform t)
	{
		UIRoot ui = NGUITools.FindInParents<UIRoot>(t.gameObject);
		if (rect is UIPanel && ui != null)
		{
			float h = ui.activeHeight, w = h * Screen.width / Screen.height;
			return new Rect(-w / 2f, -h / 2f, w, h);
		}
		if (rect != null && rect.isFullyAnchored) return rect.anchoredRect;
		Vector3 p = ui != null ? ui.transform.InverseTransformPoint(t.position) : t.position;
		return new Rect(p.x, p.y, 0f, 0f);
	}

	/// <summary>Marks the rect (and optionally everything below) as needing a refresh.</summary>
	public virtual void Invalidate(bool includeChildren)
	{
		mChanged = true;
		if (includeChildren)
		{
			UIRect[] rects = GetComponentsInChildren<UIRect>();
			for (int i = 0; i < rects.Length; ++i) if (rects[i] != this) rects[i].mChanged = true;
		}
	}

	protected virtual void Awake() { }
	protected virtual void OnEnable() { mChanged = true; }
	protected virtual void OnDisable() { }
}
