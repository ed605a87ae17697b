/*
 * Maps mob head-picture rows by id. The map is filled from JSON or from a MobHeadPicAsset and read
 * by getInfoById or through the dictionary that getUniqueIdMap returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;



public class MobHeadPicConf {
	[Serializable]
	public class Info {
		public int id;
		public string iconFilename;
		public string iconSpriteName;
	}

	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap; }

	public Info getInfoById(int key) {
		// Throws KeyNotFoundException for an id with no row.
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString) {
		int count = 0;
		Info[] infos = loadFromJsonToArray(jsonString);
		foreach (Info info in infos) {
			// A repeated id keeps the last row while count still includes each one; entries from
			// earlier loads stay.
			uniqueIdMap[info.id] = info;
			count++;
		}
		Debug.Log("load " + count + " items from mob headPic succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj) {
		MobHeadPicAsset asset = assetObj as MobHeadPicAsset;
		if (asset != null) {
			int count = 0;
			foreach (MobHeadPicAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);

				uniqueIdMap[info.id] = info;
				count++;
			}
			Debug.Log("load " + count + " items from mob headPic succeeded.");
		} else {
			// Reached for a null object or one that is not a MobHeadPicAsset; the map is left as
			// it was.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		var settings = new JsonReaderSettings();
		var reader = new JsonReader(jsonString, settings);
		return reader.Deserialize (typeof(Info[])) as Info[];
	}

}
