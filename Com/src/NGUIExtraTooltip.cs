/*
 * Holds the tooltip items and the cursor, deactivates every item on initialization, and in
 * LateUpdate hides the visible items whenever a touch ends or any of the three mouse buttons is
 * released.
 */
using UnityEngine;
using MoeOfLegends;
using Fenbemex.ExMethod.Collection;

[AddComponentMenu("NGUIExtra/Tooltip")]
public partial class NGUIExtraTooltip : NGUIExtraWidget
{
	public NGUIExtraCursor cursor;
	public NGUIExtraTooltipItem[] tooltips;
	
	//------------------------------------------------
	
	public void clear()
	{
		for (int i = 0; i < tooltips.Length; i++)
		{
			// An item whose own Update has not run since it was shown still has isUpdated false,
			// so a tooltip opened in the same frame as the release stays visible.
			if (tooltips[i] != null && tooltips[i].CachedGo.activeInHierarchy && tooltips[i].isUpdated)
			{
				tooltips[i].hide();
			}
		}
	}
	
	//------------------------------------------------
	
	protected override void initialize ()
	{
		base.initialize();
		
		if (cursor == null) Debug.LogError("Cursor isn't set.");
		
		foreach (var i in tooltips)
		{
			if (i != null) i.CachedGo.SetActive(false);
		}
	}
	
	protected override void starting ()
	{
		base.starting();
	}

	private void LateUpdate ()
	{
		bool clear = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {
				clear = true;
                break;
            }
        }

        if (clear || Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2)) this.clear();
	}
}
