// Part of the NGUI replacement: stands in for NGUI's UIPanel and UIDrawCall (panel depth,
// alpha and clipping region; nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None = 0, AlphaClip = 2, SoftClip = 3, ConstrainButDontClip = 4 }
}

public class UIPanel : UIRect
{
	/// <summary>Enabled panels, in ascending depth order.</summary>
	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { float v = Mathf.Clamp01(value); if (mAlpha != v) { mAlpha = v; mChanged = true; } }
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				list.Sort(CompareFunc);
			}
		}
	}

	public static int CompareFunc(UIPanel a, UIPanel b)
	{
		if (a == b) return 0;
		if (a.mDepth != b.mDepth) return a.mDepth < b.mDepth ? -1 : 1;
		return a.GetInstanceID() < b.GetInstanceID() ? -1 : (a.GetInstanceID() > b.GetInstanceID() ? 1 : 0);
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { if (mClipping != value) { mClipping = value; mChanged = true; } }
	}

	/// <summary>Clip rectangle (center x, center y, width, height) before the clip offset.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { if (mClipRange != value) { mClipRange = value; mChanged = true; } }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { if (mClipOffset != value) { mClipOffset = value; mChanged = true; } }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	/// <summary>The visible region in panel space; an unclipped panel sees the whole screen.</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping == UIDrawCall.Clipping.None)
			{
				Vector2 size = GetViewSize();
				return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
			}
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	/// <summary>Screen size in UI units (the root's pixel adjustment applied).</summary>
	public Vector2 GetViewSize()
	{
		UIRoot rt = root;
		float adj = rt != null ? rt.pixelSizeAdjustment : 1f;
		return new Vector2(Screen.width * adj, Screen.height * adj);
	}

	/// <summary>Sets the clip region from its left, bottom, width and height.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
	}

	/// <summary>Offset that moves content with the given bounds (panel space) into the clip region.</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 c = finalClipRegion;
		float hx = c.z * 0.5f, hy = c.w * 0.5f;
		if (mClipping == UIDrawCall.Clipping.SoftClip) { hx -= mClipSoftness.x; hy -= mClipSoftness.y; }
		return new Vector3(Constrain(min.x, max.x, c.x - hx, c.x + hx, true), Constrain(min.y, max.y, c.y - hy, c.y + hy, false), 0f);
	}

	static float Constrain(float bmin, float bmax, float cmin, float cmax, bool alignLow)
	{
		if (bmax - bmin <= cmax - cmin) return alignLow ? cmin - bmin : cmax - bmax;
		if (bmin > cmin) return cmin - bmin;
		if (bmax < cmax) return cmax - bmax;
		return 0f;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (!list.Contains(this)) { list.Add(this); list.Sort(CompareFunc); }
	}

	protected override void OnDisable()
	{
		list.Remove(this);
		base.OnDisable();
	}
}
