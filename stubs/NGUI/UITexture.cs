// Part of the NGUI replacement: stands in for NGUI's UITexture (a widget showing one texture).
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture
	{
		get { return mTexture; }
		set { if (mTexture != value) { mTexture = value; mChanged = true; } }
	}

	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; mChanged = true; }
	}
}
