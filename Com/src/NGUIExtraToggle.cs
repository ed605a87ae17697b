/*
 * Lets callers show, hide and restyle a toggle's label, background sprite and check-mark sprite,
 * and each method does nothing when its widget reference is unassigned.
 */
using UnityEngine;

[AddComponentMenu("NGUIExtra/Toggle")]
public class NGUIExtraToggle : NGUIExtraControl
{
	public UILabel textLab;
	public UISprite backgroundSpr;
	public UISprite checkMaskSpr;
	public UIToggle uiToggle;
	
	//-------------------------------------------
	
	public void showText(bool show)
	{
		if (textLab != null) textLab.gameObject.SetActive(show);
	}
	
	public void setText(string text)
	{
		if (textLab != null) textLab.text = text;
	}
	
	public void showBackground(bool show)
	{
		if (backgroundSpr != null) backgroundSpr.gameObject.SetActive(show);
	}
	
	/// <summary>
	/// The atlas is assigned before the sprite name, so the name must exist in the atlas passed
	/// with it.
	/// </summary>
	public void setBackground(UIAtlas atlas, string spriteName)
	{
		if (backgroundSpr != null)
		{
			backgroundSpr.atlas = atlas;
			backgroundSpr.spriteName = spriteName;
		}
	}
	
	public void showCheckMask(bool show)
	{
		if (checkMaskSpr != null) checkMaskSpr.gameObject.SetActive(show);
	}
	
	public void setCheckMask(UIAtlas atlas, string spriteName)
	{
		if (checkMaskSpr != null)
		{
			checkMaskSpr.atlas = atlas;
			checkMaskSpr.spriteName = spriteName;
		}
	}
	
	//-------------------------------------------
	
	protected override void initialize ()
	{
		base.initialize();
	}
	
	//-------------------------------------------
}
