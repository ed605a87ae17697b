/*
 * Loads world boss rows from a JSON string or from a SceneWorldBossAsset into a dictionary keyed
 * by id alone, and answers lookups by id. Both loaders add into the same map without clearing it,
 * so repeated loads replace rows with matching ids and keep the others.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class SceneWorldBossConf {

	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

	/// <summary>
	/// 取得key与info映射.
	/// </summary>
	public Dictionary<int, Info> getUniqueIdMap() {
		return this.uniqueIdMap;
	}

	/// <summary>
	/// 通过key取得info.
	/// </summary>
	public Info getInfoById(int key) {
		// Throws KeyNotFoundException for an id that was never loaded.
		return uniqueIdMap[key];
	}

	public void loadFromJson(String jsonString)
	{
		Info[] addiObjectArray = this.loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in addiObjectArray) {
			// Rows sharing an id overwrite one another with the last one winning, while count
			// still counts each: rows with ids 1, 1 and 2 log 3 items and leave 2 entries.
			this.uniqueIdMap[info.id] = info;
			count++;
		}
		Debug.Log("load " + count + " items from scene worldBoss succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		SceneWorldBossAsset asset = assetObj as SceneWorldBossAsset;
		// A null object or one of another type fails the as cast, logs an error and leaves the map
		// as it was.
		if (asset != null) {
			int count = 0;
			foreach(SceneWorldBossAsset.Info assetInfo in asset.infoList) {
				SceneWorldBossConf.Info info;
				assetInfo.toConf(out info);
				this.uniqueIdMap[info.id] = info;
				count++;
			}
			Debug.Log("load " + count + " items from scene worldBoss succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(String jsonString)
	{
		JsonReaderSettings setting = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, setting);
		// as yields null when the result is not an Info[], and the foreach in loadFromJson then
		// throws NullReferenceException.
		return reader.Deserialize(typeof(Info[])) as Info[];
	}

	[System.Serializable]
	public class Info {
		public int id = 0;
		public int heroId = 0;
		public int beginMins = 0;
		public int endMins = 0;
		public string desc;
		public int fightSceneResId = 0;
		public long killSilverCoins = 0;
		public long onePercentSilverCoins = 0;
		public long _1SilverCoins = 0;
		public long _2SilverCoins = 0;
		public long _3SilverCoins = 0;
		public long _4SilverCoins = 0;
		public long _5SilverCoins = 0;
		public long _6SilverCoins = 0;
		public long _7SilverCoins = 0;
		public long _8SilverCoins = 0;
		public long _9SilverCoins = 0;
		public long _10SilverCoins = 0;
		public long othersSilverCoins = 0;
	}
}
