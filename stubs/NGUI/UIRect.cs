// Part of the NGUI replacement: stands in for NGUI's UIRect (the base of widgets and panels:
// cached GameObject/Transform, alpha and the anchor points).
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
