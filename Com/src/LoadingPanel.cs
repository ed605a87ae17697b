/*
 * Drives the loading indicator for each configured group. Every frame, Update asks the resource
 * manager for each group's pending task count and current progress. It shows the group's item when
 * tasks appear and hides it when they drain, firing the group's begin and end events, and passes
 * the item an overall progress. In initialize the panel registers itself as the game manager's
 * loading panel.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class LoadingPanel : NGUIExtraWidget {
	
	public LoadingGroup[] loadingGroups;
	public UILoading uiLoading;
	public UIClosing uiClosing;
	public GameObject sceneChangingGo;
	public UIRepeatDoing uiRepeatDoing;
	public UIQueueDoing uiQueueDoing;
	public UINetworking uiNetworking;

	
	public delegate void LoadingGroupEventCB();
	[Serializable]
	public sealed class LoadingGroup {
		public string groupName;
		public LoadingItem loadingItem;
		[HideInInspector]
		public int maxCount;
		
		public event LoadingGroupEventCB loadingBeginE;
		public event LoadingGroupEventCB loadingEndE;
		
		public void fireLoadingBeginEvent() {
			if (loadingBeginE != null) {
				loadingBeginE();
			}
		}
		
		public void fireLoadingEndEvent() {
			if (loadingEndE != null) {
				loadingEndE();
				// End handlers run once and are then cleared, while begin handlers stay attached.
				loadingEndE = null;
			}
		}
	}
	
	public LoadingGroup getLoadingGroup(string name) {
		for (int i = 0; i < loadingGroups.Length; i++) {
			if (loadingGroups[i].groupName == name) {
				return loadingGroups[i];
			}
		}
		return null;
	}
	
	protected override void initialize() {
		base.initialize();
		Util.gameMan.loadingPanel = this;
	}
	
	protected override void starting() {
		base.starting();
		for (int i = 0; i < loadingGroups.Length; i++) {
			loadingGroups[i].loadingItem.CachedGo.SetActive(false);
			loadingGroups[i].loadingItem.setup(loadingGroups[i].groupName);
		}
	}
	
	void Update() {
		for (int i = 0; i < loadingGroups.Length; i++) {
			float progress;
			int count;
			Util.resMan.getGroupTaskProgressAndCount(out progress, out count, loadingGroups[i].groupName);
			if (loadingGroups[i].loadingItem.CachedGo.activeSelf) {
				if (count == 0) {
					loadingGroups[i].fireLoadingEndEvent();
					loadingGroups[i].loadingItem.CachedGo.SetActive(false);
					// Reset so that the next batch measures its own size.
					loadingGroups[i].maxCount = 0;
				}
			} else if (count > 0) {
				loadingGroups[i].fireLoadingBeginEvent();
				loadingGroups[i].loadingItem.CachedGo.SetActive(true);
			}
			
			loadingGroups[i].maxCount = Math.Max(count, loadingGroups[i].maxCount);
			// maxCount is the largest pending count seen in this batch, so each finished task
			// counts as whole: maxCount 4, count 3 and progress 0.5 give (0.5 + 1) / 4 = 0.375.
			loadingGroups[i].loadingItem.update(count, (progress + loadingGroups[i].maxCount - count) / loadingGroups[i].maxCount);
		}
	}
}
