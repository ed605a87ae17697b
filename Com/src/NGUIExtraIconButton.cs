/*
 * Button with a content sprite, overlay sprites and text labels, each shown or hidden by toggling
 * its GameObject. initialize hides every overlay sprite, so overlays stay off until showOverlayer
 * turns them on.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUIExtra/IconButton")]
public partial class NGUIExtraIconButton : NGUIExtraButton
{
	[Serializable]
	public class OverLayer
	{
		public UISprite spr;

		public UISpriteAnimation anim;
	}

	public UISprite contentSpr;

	public NGUIExtraIconButton.OverLayer[] overLayers;

	public UILabel[] txtLayers;

	public void showContent(bool show = true)
	{
		if (this.contentSpr != null)
		{
			this.contentSpr.gameObject.SetActive(show);
		}
	}

	public void showOverlayer(int index, bool show = true)
	{
		// Indices at or past the end, null entries and entries without a sprite are ignored.
		if (index < this.overLayers.Length && this.overLayers[index] != null && this.overLayers[index].spr != null)
		{
			this.overLayers[index].spr.gameObject.SetActive(show);
		}
	}

	public void showTextlayer(int index, bool show)
	{
		if (index < this.txtLayers.Length && this.txtLayers[index] != null)
		{
			this.txtLayers[index].gameObject.SetActive(show);
		}
	}

	protected override void initialize()
	{
		base.initialize();
		int i = 0;
		int num = this.overLayers.Length;
		while (i < num)
		{
			if (this.overLayers[i].spr != null)
			{
				this.overLayers[i].spr.gameObject.SetActive(false);
			}
			i++;
		}
	}

	protected override void starting()
	{
		base.starting();
	}
}
