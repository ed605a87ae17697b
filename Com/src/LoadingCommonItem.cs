/*
 * A loading item that slides animTr from the begin marker to the end marker as progress rises, and
 * keeps the shown progress from falling back until the object is disabled.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

using MoeOfLegends;

public sealed class LoadingCommonItem : LoadingItem {
	
	public Transform animBeginTr;
	public Transform animEndTr;
	public Transform animTr;
	
	private float lastProgress;

	
	public LoadingCommonItem() {
		
	}
	
	public override void update(int count, float progress) {
		// If progress 0.6 is followed by 0.4, both the slider and the marker stay at 0.6.
		base.update(count, Math.Max(progress, lastProgress));
		if (IsShow) {
			animTr.localPosition =Vector3.Lerp( animBeginTr.localPosition , animEndTr.localPosition, Math.Max(progress, lastProgress) );
		}
		if (progress > lastProgress) {
			lastProgress = progress;
		}
	}
	
	protected override void initialize() {
		base.initialize();
		if (animBeginTr == null) {
			animBeginTr = Util.getChildBone(CachedTr, "begin", 0);
		}
	
		if (animEndTr == null) {
			animEndTr = Util.getChildBone(CachedTr, "end", 0);
		}
		
		if (animTr == null) {
			animTr = Util.getChildBone(CachedTr, "spr_anim", 0);
		}
		
	}
	
	void OnDisable() {
		// Reset so that the next showing starts again from zero.
		lastProgress = 0;
	}
}
