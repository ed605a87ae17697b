// Part of the NGUI replacement: stands in for NGUI's UILabel (text, font settings, overflow and
// the processed/printed text). Fonts are art; sizes come from NGUIText's fixed-width measure.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] Font mTrueTypeFont;
	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;

	string mProcessedText;
	Vector2 mPrintedSize = Vector2.zero;
	bool mShouldBeProcessed = true;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText == value) return;
			mText = value;
			MarkAsChangedText();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { value = Mathf.Clamp(value, 0, 256); if (mFontSize != value) { mFontSize = value; MarkAsChangedText(); } }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont != null ? mTrueTypeFont : (mFont != null ? mFont.dynamicFont : null); }
		set { if (mTrueTypeFont != value) { mTrueTypeFont = value; mFont = null; MarkAsChangedText(); } }
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { if (mFont != value) { mFont = value; mTrueTypeFont = null; MarkAsChangedText(); } }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { if (mEncoding != value) { mEncoding = value; MarkAsChangedText(); } }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { if (mMaxLineCount != value) { mMaxLineCount = Mathf.Max(value, 0); MarkAsChangedText(); } }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; MarkAsChangedText(); } }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { if (mEffectStyle != value) { mEffectStyle = value; mChanged = true; } }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { if (mEffectColor != value) { mEffectColor = value; mChanged = true; } }
	}

	public bool applyGradient
	{
		get { return mApplyGradient; }
		set { if (mApplyGradient != value) { mApplyGradient = value; mChanged = true; } }
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { if (mGradientTop != value) { mGradientTop = value; mChanged = true; } }
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { if (mGradientBottom != value) { mGradientBottom = value; mChanged = true; } }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { if (mSpacingX != value) { mSpacingX = value; MarkAsChangedText(); } }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { if (mSpacingY != value) { mSpacingY = value; MarkAsChangedText(); } }
	}

	public override Material material
	{
		get { return mMat != null ? mMat : (mFont != null ? mFont.material : null); }
		// A true-type font's material is never returned here; NGUI falls back to it when neither a
		// material nor a bitmap font is set.
		set { if (mMat != value) { mMat = value; mChanged = true; } }
	}

	/// <summary>The text as it is laid out: wrapped to the width and cut to the lines that fit.</summary>
	public string processedText
	{
		get
		{
			if (mShouldBeProcessed) ProcessText();
			return mProcessedText;
		}
	}

	/// <summary>Size of the laid-out text.</summary>
	public Vector2 printedSize
	{
		get
		{
			if (mShouldBeProcessed) ProcessText();
			return mPrintedSize;
		}
	}

	void MarkAsChangedText()
	{
		mChanged = true;
		mShouldBeProcessed = true;
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
	}

	protected override void OnDimensionsChanged()
	{
		base.OnDimensionsChanged();
		mShouldBeProcessed = true;
	}

	/// <summary>Lays the text out; ResizeFreely and ResizeHeight labels take the printed size.</summary>
	public void ProcessText()
	{
		// The font is never shrunk here, so a ShrinkContent label keeps its font size and its text
		// may run past the label's height; NGUI lowers the font size until the text fits.
		mShouldBeProcessed = false;
		UpdateNGUIText();
		string result;
		NGUIText.WrapText(mText, out result);
		mProcessedText = result;
		mPrintedSize = NGUIText.CalculatePrintedSize(mProcessedText);
		if (mOverflow == Overflow.ResizeFreely)
		{
			mWidth = Mathf.Max(minWidth, Mathf.RoundToInt(mPrintedSize.x));
			mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
		}
	}

	/// <summary>Copies this label's settings into NGUIText for WrapText/CalculatePrintedSize.</summary>
	public void UpdateNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.fontScale = 1f;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		NGUIText.encoding = mEncoding;
		// ShrinkContent shrinks the font until everything fits, so no line is dropped (and a
		// one-line shrinking label is never wrapped).
		bool shrink = mOverflow == Overflow.ShrinkContent;
		NGUIText.maxLines = shrink ? 0 : mMaxLineCount;
		bool freeWidth = mOverflow == Overflow.ResizeFreely || (shrink && mMaxLineCount == 1);
		bool freeHeight = freeWidth || shrink || mOverflow == Overflow.ResizeHeight;
		NGUIText.rectWidth = freeWidth ? 1000000 : mWidth;
		NGUIText.rectHeight = freeHeight ? 1000000 : mHeight;
		NGUIText.Update();
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
	}
}
