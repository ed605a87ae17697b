/*
 * Keeps one control of the tabs array selected and restyles the tabs through a swappable delegate
 * whenever the selection moves. A change can come from a tab click, the SelectedIndex setter, the
 * first starting() call, or a horizontal mouse swipe read in Update. Each path compares
 * selectedIndex with oldSelectedIndex, applies the styles, and raises onTabChangeE with the
 * previous tab, or null when no previous index was valid. It then records the new index as the old
 * one. initialize() registers the click handler on every non-null tab, so tabs must be assigned
 * before it runs.
 */
using System;
using UnityEngine;
using MoeOfLegends;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

[AddComponentMenu("NGUIExtra/Tab")]
public class NGUIExtraTab : NGUIExtraControl {
	/// <summary>
	/// 這個delegate用來控制切換分頁時，分頁按鈕會有什麼變化
	/// </summary>
	public ChangeTabStyle tabStyleChanger = tabBtnShowHideFrameStyleChanger;
	public NGUIExtraControl[] tabs;
	public bool toggleGesture;
	public AudioClip slideAudio;
	
	/// <summary>
	/// Writing this field directly, as _setSelectedIndex does, changes no style and raises no
	/// event; the change only takes effect when starting() compares it with oldSelectedIndex.
	/// </summary>
	public int selectedIndex;
	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			// The value is not range-checked, so it must index into tabs; assigning the index
			// already recorded in oldSelectedIndex does nothing more.
			selectedIndex = value;
			
			if (oldSelectedIndex != selectedIndex)
			{
				if (slideAudio != null) { NGUITools.PlaySound(slideAudio); }
				
				for (int i = 0; i < tabs.Length; i++)
				{
					if (i != selectedIndex) tabStyleChanger.Invoke(tabs[i], false);
				}
				
				// oldSelectedIndex starts at -1, so the first applied change reports a null old
				// tab.
				if (0 <= oldSelectedIndex && oldSelectedIndex < tabs.Length)
				{
					tabStyleChanger.Invoke(tabs[selectedIndex], true);
					
					if (onTabChangeE != null) onTabChangeE(tabs[oldSelectedIndex], tabs[selectedIndex]);
				}
				else
				{
					tabStyleChanger.Invoke(tabs[selectedIndex], true);
					
					if (onTabChangeE != null) onTabChangeE(null, tabs[selectedIndex]);
				}
				
				oldSelectedIndex = selectedIndex;
			}
		}
	}

	internal void _setSelectedIndex(int selectedIndex)
	{
		this.selectedIndex = selectedIndex;
	}

	/// <summary>
	/// Returns the first slot holding this control, or -1 when it is not in tabs.
	/// </summary>
	public int getTabIndex(NGUIExtraControl tab)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			if (tabs[i] == tab) return i;
		}

		return -1;
	}

	/// <summary>
	/// Default style: only NGUIExtraButton tabs with a frame sprite change, showing the frame at
	/// alpha 1 when selected and 0 otherwise.
	/// </summary>
	public static void tabBtnShowHideFrameStyleChanger(NGUIExtraControl tab, bool isSelected)
	{
		NGUIExtraButton btn = tab as NGUIExtraButton;
		if (btn != null && btn.frameSpr != null) btn.frameSpr.alpha = isSelected ? 1 : 0;
	}

	protected override void initialize ()
	{
		base.initialize ();
		
		if (tabs != null && tabs.Length > 0)
		{
			for (int i = 0; i < tabs.Length; i++)
			{
				if (tabs[i] != null)
				{
                    tabs[i].clickCallbacks.Add(onBtnTabClicked);
					// Sets the initial look without touching oldSelectedIndex, so starting() still
					// raises the first change event.
					tabStyleChanger.Invoke(tabs[i], i == selectedIndex);
				}
			}
		}
		else
		{
			Debug.LogError("You must set the tab buttons.");
		}
	}

	protected override void starting ()
	{
		base.starting ();
		
		if (tabs != null && tabs.Length > 0 && oldSelectedIndex != selectedIndex)
 		{
		 	for (int i = 0; i < tabs.Length; i++)
		 	{
				if (i != selectedIndex) tabStyleChanger.Invoke(tabs[i], false);
		 	}
				
		 	if (0 <= oldSelectedIndex && oldSelectedIndex < tabs.Length)
		 	{
				tabStyleChanger.Invoke(tabs[selectedIndex], true);
				
				if (onTabChangeE != null) onTabChangeE(tabs[oldSelectedIndex], tabs[selectedIndex]);
		 	}
		 	else
	 		{
				tabStyleChanger.Invoke(tabs[selectedIndex], true);
				
				if (onTabChangeE != null) onTabChangeE(null, tabs[selectedIndex]);
			}
			
			oldSelectedIndex = selectedIndex;
		}
	}

	public delegate void ChangeTabStyle(NGUIExtraControl tab, bool isSelected);
	
	public delegate void OnTabChange(NGUIExtraControl oldTab, NGUIExtraControl newTab);
	public event OnTabChange onTabChangeE;

	private int oldSelectedIndex = -1;
    private void Update()
    {
        if (!toggleGesture) return;
        // Swipes are ignored while the guide is shown, while the "Icon" resource group is not
        // fully loaded, or while a notice prompt exists under the notice root.
        if (Util.gameMan.guide.IsPlayerGuideShown) return;

        if (Util.resMan.getGroupProgress("Icon") < 1) return;

        if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() != null) return;
        // Viewport x runs from 0 to 1 across the camera, so the swipe threshold below is a
        // fraction of the width, not pixels.
        Vector3 viewportPos = Util.nguiExtraMan.uiCamera.camera.ScreenToViewportPoint(Input.mousePosition);
        // A cursor holding user data in this frame or the last blocks swipes, so releasing such a
        // drag is not read as a tab change.
        bool canCheckGesture = Util.nguiExtraMan.uiTooltip.cursor.UserData == null && previousFrameCursorUserData == null;
        bool isMouseDown = Input.GetMouseButton(0);
        // hoverGestureOriginValue is -1 when no press is recorded and -2 right after a swipe was
        // handled; -2 blocks a new origin, and the reset at the end of Update returns it to -1 on
        // any frame the left button is not held.
        bool isDetectMouse = hoverGestureOriginValue != -2;
        
        bool chkTopBoundary = viewportPos.y < 0.8f && viewportPos.y > 0.2f;

        // A press counts in the middle band (viewport y between 0.2 and 0.8) or anywhere in the
        // right half below y 0.8.
        bool chkIsIn_CommingMarket_Area = viewportPos.x >= 0.5f && viewportPos.x < 1f && viewportPos.y < 0.8f;
        float curValue = viewportPos.x;
        if (canCheckGesture && isDetectMouse)
        {
            if (chkTopBoundary || chkIsIn_CommingMarket_Area)
            {
                if (Input.GetMouseButtonDown(0)) hoverGestureOriginValue = curValue;
            }                   
        }

        if (Input.GetMouseButtonUp(0) && isDetectMouse && canCheckGesture && hoverGestureOriginValue != -1)
        {
            // Positive means the pointer moved left. Example: a press at x 0.8 and a release at
            // 0.4 give 0.4, over a third, so the next tab is taken; a release at 0.6 gives 0.2 and
            // nothing happens.
            float changeValue = hoverGestureOriginValue - curValue;
            if (changeValue > 0.33333f && changeValue > 0)
            {
                // Only tabs whose GameObject is active take part. The neighbour is mapped back to
                // its index in the full array and goes through the setter, which plays the sound
                // and raises the event.
                var list = tabs.Where(m => m.CachedGo.activeSelf);
                var tab = list.FirstOrDefault(m => m == tabs[SelectedIndex]);


                    var nextItem = list.Next(tab);
                if (nextItem != null)
                {
                    int index = tabs.IndexOf(nextItem);
                    SelectedIndex = index;
                }
                hoverGestureOriginValue = -2;
            }
            else if (changeValue < -0.33333f && changeValue < 0)
            {
                var list = tabs.Where(m => m.CachedGo.activeSelf);
                var tab = list.FirstOrDefault(m => m == tabs[SelectedIndex]);

                    var previousItem = list.Previous(tab);
                if (previousItem != null)
                {
                    int index = tabs.IndexOf(previousItem);
                    SelectedIndex = index;
                }
                hoverGestureOriginValue = -2;
            }
        }

        previousFrameCursorUserData = Util.nguiExtraMan.uiTooltip.cursor.UserData;
        if (!isMouseDown) hoverGestureOriginValue = -1;
    }
	
	private float hoverGestureOriginValue = -1;
    private object previousFrameCursorUserData;
	
	/// <summary>
	/// Finds the sender by Equals; a sender not in tabs leaves selectedIndex as it was. Unlike the
	/// setter, it restyles only the old and new tabs and plays no sound.
	/// </summary>
	public void onBtnTabClicked(NGUIExtraControl sender)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			if (sender.Equals(tabs[i])) selectedIndex = i;
		}

		if (oldSelectedIndex != selectedIndex)
		{
			if (0 <= oldSelectedIndex && oldSelectedIndex < tabs.Length)
			{
				tabStyleChanger.Invoke(tabs[oldSelectedIndex], false);
					
				tabStyleChanger.Invoke(tabs[selectedIndex], true);
				
				if (onTabChangeE != null) onTabChangeE(tabs[oldSelectedIndex], tabs[selectedIndex]);
			}
			else
			{
				tabStyleChanger.Invoke(tabs[selectedIndex], true);
				
				if (onTabChangeE != null) onTabChangeE(null, tabs[selectedIndex]);
			}
			
			oldSelectedIndex = selectedIndex;
		}
	}
	
	//----------------------------------------------------------------


}
