/*
 * Indexes mob level-up rows by level so getInfoByLevel can return the row for one level. The map
 * is filled from a JSON array or from a MobLevelupAsset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;



public class MobLevelupConf {
	[Serializable]
	public class Info {
		public int level;
		public long requireEXP;
		public long maxPhysicalPower;
		public float ruinMobFactor;
		public string normalTip;
		public string dynamicTip;
	}

	protected Dictionary<int, Info> uniqueLevelMap = new Dictionary<int, Info>();
	public Dictionary<int, Info> getUniqueLevelMap() { return uniqueLevelMap; }

	public Info getInfoByLevel(int key) {
		// Throws KeyNotFoundException for a level with no row.
		return uniqueLevelMap[key];
	}

	public void loadFromJson(string jsonString) {
		int count = 0;
		Info[] infos = loadFromJsonToArray(jsonString);
		foreach (Info info in infos) {
			// Two rows for the same level leave only the later one, while count includes both; the
			// map is not cleared between loads.
			uniqueLevelMap[info.level] = info;
			count++;
		}
		Debug.Log("load " + count + " items from mob levelup succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj) {
		MobLevelupAsset asset = assetObj as MobLevelupAsset;
		if (asset != null) {
			int count = 0;
			foreach (MobLevelupAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);

				uniqueLevelMap[info.level] = info;
				count++;
			}
			Debug.Log("load " + count + " items from mob levelup succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		var settings = new JsonReaderSettings();
		var reader = new JsonReader(jsonString, settings);
		// Any result that is not an Info[] becomes null through the as cast, and the foreach in
		// loadFromJson then throws.
		return reader.Deserialize (typeof(Info[])) as Info[];
	}

}
