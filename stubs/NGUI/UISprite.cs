// Part of the NGUI replacement: stands in for NGUI's UIBasicSprite and UISprite (a named sprite
// of an atlas, with its fill settings).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert = false;

	public virtual Type type
	{
		get { return mType; }
		set { if (mType != value) { mType = value; mChanged = true; } }
	}

	public FillDirection fillDirection
	{
		get { return mFillDirection; }
		set { if (mFillDirection != value) { mFillDirection = value; mChanged = true; } }
	}

	/// <summary>Filled part, 0..1 (used by Filled sprites).</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mFillAmount != val) { mFillAmount = val; mChanged = true; }
		}
	}

	public bool invert
	{
		get { return mInvert; }
		set { if (mInvert != value) { mInvert = value; mChanged = true; } }
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value) { mAtlas = value; mChanged = true; }
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value) { mSpriteName = value; mChanged = true; }
		}
	}

	public bool isValid { get { return GetAtlasSprite() != null; } }

	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
	}

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
		set { }
	}

	public override Texture mainTexture
	{
		get { return mAtlas != null ? mAtlas.texture : null; }
		set { }
	}

	/// <summary>Also takes the sprite's own size when the atlas knows it (blank atlases do not).</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = GetAtlasSprite();
		if (sd != null && (type == Type.Simple || type == Type.Filled) && sd.width > 0 && sd.height > 0)
		{
			// The padded sprite size is used as it is here; NGUI multiplies it by the atlas pixel
			// size and rounds odd results up to even.
			width = sd.width + sd.paddingLeft + sd.paddingRight;
			height = sd.height + sd.paddingTop + sd.paddingBottom;
		}
	}
}
