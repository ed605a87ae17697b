/*
 * Loads skill learning rows from a JSON string or from a SkillLearnAsset into one dictionary keyed
 * by the pair of id and level, and answers lookups by that pair. Both loaders add into the same
 * map without clearing it, so later rows with a matching id and level replace earlier ones and all
 * others remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class SkillLearnConf {

	/// <summary>
	/// JoinKey does not override Equals or GetHashCode, so this comparer is needed for two
	/// separately built keys with equal id and level to match.
	/// </summary>
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());

	/// <summary>
	/// 取得<<id, level>，info>映射.
	/// </summary>
	public Dictionary<JoinKey, Info> getJoinMap()
	{
		return this.joinMap;
	}

	/// <summary>
	/// 通过<id, level>取得info.
	/// </summary>
	public Info getInfoByJoin(JoinKey key) {
		// Throws KeyNotFoundException if the pair was never loaded.
		return joinMap[key];
	}

	public void loadFromJson(String jsonString)
	{
		Info[] addiObjectArray = this.loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in addiObjectArray) {
			JoinKey joinKey = new JoinKey(info.id, info.level);
			// Duplicates overwrite while count still counts them: two rows with id 4 and level 1
			// log 2 items and leave 1 entry.
			this.joinMap[joinKey] = info;
			count++;
		}
		Debug.Log("load " + count + " items from skill learn succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		SkillLearnAsset asset = assetObj as SkillLearnAsset;
		if (asset != null) {
            int count = 0;
			foreach(SkillLearnAsset.Info assetInfo in asset.infoList) {
				SkillLearnConf.Info info;
				assetInfo.toConf(out info);
                JoinKey joinKey = new JoinKey(info.id, info.level);
                this.joinMap[joinKey] = info;
                count++;
            }
			Debug.Log("load " + count + " items from skill learn succeeded.");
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
		public int level = 0;

		public JoinKey(int id, int level) {
			this.id = id;
			this.level = level;
		}

		public class EqualityComparer : IEqualityComparer<JoinKey> {
			public bool Equals(JoinKey l, JoinKey r){
				return l.id == r.id && l.level == r.level;
			}

			public int GetHashCode(JoinKey l){
				return HashHelper.GetHashCode<int, int>(l.id, l.level);
			}
		}
	}

	[System.Serializable]
	public class Info {
		/// <summary>
		/// These fields have no initializers, but C# field defaults still give 0 for the numbers
		/// and null for desc.
		/// </summary>
		public int id;
		public int level;
		public string desc;
		public int slot;
		public int clazz;
		public int requireLevel;
		public int maxLevel;
		public long price;
		public long priceSilverCoins;
		public int preSkillCode1;
		public int preSkillLevel1;
		public int preSkillCode2;
		public int preSkillLevel2;
		public int preSkillCode3;
		public int preSkillLevel3;
		public int preSkillCode4;
		public int preSkillLevel4;
	}
}
