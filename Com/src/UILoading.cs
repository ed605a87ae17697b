using System;
using System.Collections;
using UnityEngine;
using MoeOfLegends;

/// <summary>
/// The loading state of LoadingPanel: showWidget shows it, opens the widget on the next frame
/// (so the loading state is on screen while the prefab loads) and hands the widget to onResult.
/// The new widget hides it again when it starts (NGUIExtraWidget.starting); a failed open hides it
/// here.
/// </summary>
public class UILoading : NGUIExtraSubWidget
{
	private int pendingCount;

	public void showWidget(string resPath, string objName, Action<NGUIExtraWidget> onResult, string groupName = null, int depthOffset = 0)
	{
		CachedGo.SetActive(true);
		pendingCount++;
		StartCoroutine(openWidget(resPath, objName, onResult, groupName, depthOffset));
	}

	private IEnumerator openWidget(string resPath, string objName, Action<NGUIExtraWidget> onResult, string groupName, int depthOffset)
	{
		yield return null;

		pendingCount--;
		NGUIExtraWidget widget = Util.nguiExtraMan.showWidget(resPath, objName, groupName, depthOffset);
		if (widget == null && pendingCount == 0)
		{
			CachedGo.SetActive(false);
		}
		if (onResult != null)
		{
			onResult(widget);
		}
	}
}
