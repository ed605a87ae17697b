/*
 * Loads scene ruin rows from a JSON string or from a SceneRuinAsset into one dictionary keyed by
 * the pair of id and floor, and answers lookups by that pair. Both loaders write into the same map
 * without clearing it, so a later load replaces rows with a matching id and floor and keeps the
 * rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class SceneRuinConf {

	/// <summary>
	/// JoinKey does not override Equals or GetHashCode, so this comparer is what lets a freshly
	/// built key match a stored one by value.
	/// </summary>
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());

	/// <summary>
	/// 取得<<id, floor>，info>映射.
	/// </summary>
	public Dictionary<JoinKey, Info> getJoinMap()
	{
		return this.joinMap;
	}

	/// <summary>
	/// 通过<id, floor>取得info.
	/// </summary>
	public Info getInfoByJoin(JoinKey key) {
		// Throws KeyNotFoundException when no row has this id and floor.
		return joinMap[key];
	}

	public void loadFromJson(String jsonString)
	{
		Info[] addiObjectArray = this.loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in addiObjectArray) {
			JoinKey joinKey = new JoinKey(info.id, info.floor);
			// Indexer assignment overwrites a duplicate key instead of throwing, yet count still
			// includes both rows: two rows with id 3 and floor 2 log 2 items but leave 1 entry.
			this.joinMap[joinKey] = info;
			count++;
		}
		Debug.Log("load " + count + " items from scene ruin succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		SceneRuinAsset asset = assetObj as SceneRuinAsset;
		// A null object or one of another type fails the as cast, logs an error and leaves the map
		// unchanged.
		if (asset != null) {
            int count = 0;
			foreach(SceneRuinAsset.Info assetInfo in asset.infoList) {
				SceneRuinConf.Info info;
				assetInfo.toConf(out info);
                JoinKey joinKey = new JoinKey(info.id, info.floor);
                this.joinMap[joinKey] = info;
                count++;
            }
			Debug.Log("load " + count + " items from scene ruin succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(String jsonString)
	{
		JsonReaderSettings setting = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, setting);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}

	public class JoinKey {
		public int id = 0;
		public int floor = 0;

		public JoinKey(int id, int floor) {
			this.id = id;
			this.floor = floor;
		}

		public class EqualityComparer : IEqualityComparer<JoinKey> {
			public bool Equals(JoinKey l, JoinKey r){
				return l.id == r.id && l.floor == r.floor;
			}

			public int GetHashCode(JoinKey l){
				return HashHelper.GetHashCode<int, int>(l.id, l.floor);
			}
		}
	}

	[System.Serializable]
	public class Info {
		public int id = 0;
		public int floor = 0;
		public int partyId = 0;
		public int lootId = 0;
		public int lootCount = 0;
		public long ruinCoins = 0;
	}
}
