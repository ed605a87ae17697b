/*
 * Base view for one loading group. LoadingPanel calls setup with the group name and update with
 * progress, the slider follows progress only while the item is active and assigned, and each
 * enable picks a tip.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class LoadingItem : NGUIExtraSubWidget {
	
	public UILabel tipsLab;
	
	public UISlider progressSld;
	
	protected string groupName;
	
	public string GroupName {
		get {
			return groupName;
		}
	}
	
	public virtual bool IsShow {
		get {
			return CachedGo.activeSelf;
		}
		set {
			CachedGo.SetActive(value);
		}
	}
	
	public virtual void setup(string loadingGroup) {
		this.groupName = loadingGroup;
	}
	
	public virtual void update(int count, float progress) {
		if (IsShow && progressSld != null) {
			progressSld.value = progress;
		}
	}
	
	protected override void initialize() {
		base.initialize();
	}
	
	void OnEnable() {
		if (tipsLab != null) {
			int id = (int)Util.sceneMan.CurrentSceneTypes[0];
			int level = Util.gameMan.hero.level/10;
			
			// The tip key is the scene type id times 10000 plus the hero level divided by ten, so
			// scene 3 at level 47 gives 30004; a key with no entry clears the label.
			if (Util.confMan.areaTipsConf.getMultiIdMap().ContainsKey(id * 10000 + level)) {
				List<AreaTipsConf.Info> tipslist = Util.confMan.areaTipsConf.getInfoById(id * 10000 + level);
				tipsLab.text = tipslist[UnityEngine.Random.Range(0, tipslist.Count)].tip;
			} else {	
				tipsLab.text = string.Empty;
			}
			
		}
	}
}
