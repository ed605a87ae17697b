/*
 * Stores mob level-up rows in a ScriptableObject list. requireEXP and maxPhysicalPower are doubles
 * here and longs in MobLevelupConf.Info; the other four fields copy unchanged.
 */
using UnityEngine;
using System.Collections.Generic;



public class MobLevelupAsset : ScriptableObject {
	public List<Info> infoList = new List<Info>();

	public void setInfoList(MobLevelupConf.Info[] infoList) {
		foreach (MobLevelupConf.Info info in infoList) {
			Info newInfo = new Info(info);
			this.infoList.Add(newInfo);
		}
	}

	[System.Serializable]
	public class Info {
		public int level;
		public double requireEXP;
		public double maxPhysicalPower;
		public float ruinMobFactor;
		public string normalTip;
		public string dynamicTip;

		public Info(MobLevelupConf.Info info) {
			level = info.level;
			requireEXP = info.requireEXP;
			maxPhysicalPower = info.maxPhysicalPower;
			ruinMobFactor = info.ruinMobFactor;
			normalTip = info.normalTip;
			dynamicTip = info.dynamicTip;
		}

		public void toConf(out MobLevelupConf.Info info) {
			info = new MobLevelupConf.Info();
			info.level = level;
			// The cast drops any fraction toward zero, e.g. 250.9 becomes 250, and a value that
			// entered from a long within 2^53 returns as it was.
			info.requireEXP = (long)requireEXP;
			info.maxPhysicalPower = (long)maxPhysicalPower;
			info.ruinMobFactor = ruinMobFactor;
			info.normalTip = normalTip;
			info.dynamicTip = dynamicTip;
		}
	}
}
