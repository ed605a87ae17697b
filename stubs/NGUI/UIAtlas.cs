// Part of the NGUI replacement: stands in for NGUI's UIAtlas, UISpriteData and UIFont. Atlases
// and fonts are art: a blank atlas answers any sprite name.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0, y = 0, width = 0, height = 0;
	public int borderLeft = 0, borderRight = 0, borderTop = 0, borderBottom = 0;
	public int paddingLeft = 0, paddingRight = 0, paddingTop = 0, paddingBottom = 0;

	public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Material spriteMaterial;
	public Texture texture;

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value; }
	}

	/// <summary>The named sprite; a blank atlas makes up an empty entry for any name.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		if (mSprites == null) mSprites = new List<UISpriteData>();
		for (int i = 0; i < mSprites.Count; ++i)
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		UISpriteData sd = new UISpriteData();
		sd.name = name;
		mSprites.Add(sd);
		return sd;
	}

}

public class UIFont : MonoBehaviour
{
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas;
	public Material material;
	public Font dynamicFont;
	public int defaultSize = 16;

	/// <summary>Name of the atlas sprite that holds the glyphs.</summary>
	public string spriteName
	{
		get { return mSpriteName ?? ""; }
		set { mSpriteName = value ?? ""; }
	}
}
