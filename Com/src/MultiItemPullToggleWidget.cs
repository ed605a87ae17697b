/*
 * Links several pull toggles so that unfolding one folds all the others. A toggle may unfold only
 * while none of the other toggles is animating and every extra condition in canUnFoldCondArr
 * accepts it.
 */
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;
using System;

public class MultiItemPullToggleWidget : NGUIExtraWidget {

	public PullToggleBaseWidget[] pullToggleWidgetArr;
	/// <summary>
	/// Optional; when null, only the animation check applies.
	/// </summary>
	public Func<PullToggleBaseWidget, bool>[] canUnFoldCondArr;
	
	protected override void initialize ()
	{
		base.initialize ();
		
		for (int i = 0; i < pullToggleWidgetArr.Length; ++i)
		{
			var otherWidgetArr = pullToggleWidgetArr.SkipWhere(m => m == pullToggleWidgetArr[i]);
			
			pullToggleWidgetArr[i].canUnFold += c =>
				otherWidgetArr.All(m => !m.isAniPlaying)
					&& (canUnFoldCondArr == null || canUnFoldCondArr.All(m => m(c)));
			pullToggleWidgetArr[i].onUnFoldCallback += () =>
				otherWidgetArr.ForEach(m => m.unfold(false));
		}
	}
}
