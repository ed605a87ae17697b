/*
 * Loads skill action rows from a JSON string or from a SkillActionAsset into a dictionary keyed by
 * the pair of id and level, and looks rows up by that pair. loadFromJsonToArray only deserializes;
 * loadFromJson goes through it, loadFromAsset goes through toConf, and both then write into the
 * same map. Neither loader clears the map first, so loading twice merges the sets, with later rows
 * replacing earlier ones of the same id and level.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class SkillActionConf {

	/// <summary>
	/// JoinKey is a class without its own Equals or GetHashCode, so this comparer is what lets a
	/// newly constructed key find a stored row by value.
	/// </summary>
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());

	/// <summary>
	/// 取得<<id, level>，info>映射.
	/// </summary>
	public Dictionary<JoinKey, Info> getJoinMap()
	{
		// Returns the live map, not a copy; changes made by the caller show up in later
		// getInfoByJoin calls.
		return this.joinMap;
	}

	/// <summary>
	/// 通过<id, level>取得info.
	/// </summary>
	public Info getInfoByJoin(JoinKey key) {
		// Throws KeyNotFoundException when no row has this id and level; callers unsure of a key
		// can check getJoinMap().ContainsKey first.
		return joinMap[key];
	}

	public void loadFromJson(String jsonString)
	{
		Info[] addiObjectArray = this.loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in addiObjectArray) {
			JoinKey joinKey = new JoinKey(info.id, info.level);
			// Indexer assignment overwrites instead of throwing on a duplicate key, so count may
			// exceed the map size: rows (7,1), (7,2), (7,1) log 3 items and leave 2 entries.
			this.joinMap[joinKey] = info;
			count++;
		}
		Debug.Log("load " + count + " items from skill action succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		SkillActionAsset asset = assetObj as SkillActionAsset;
		if (asset != null) {
            int count = 0;
			foreach(SkillActionAsset.Info assetInfo in asset.infoList) {
				SkillActionConf.Info info;
				assetInfo.toConf(out info);
                JoinKey joinKey = new JoinKey(info.id, info.level);
                this.joinMap[joinKey] = info;
                count++;
            }
			Debug.Log("load " + count + " items from skill action succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(String jsonString)
	{
		JsonReaderSettings setting = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, setting);
		// as yields null if the deserialized value is not an Info[], and the foreach in
		// loadFromJson then throws NullReferenceException.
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
				// Uses exactly the two fields Equals compares, keeping hashing and equality in
				// step.
				return HashHelper.GetHashCode<int, int>(l.id, l.level);
			}
		}
	}

	[System.Serializable]
	public class Info {
		public int id = 0;
		public int level = 0;
		public int resId = 0;
		public string name;
		public string desc;
		public string iconFileName;
		public string iconSpriteName;
		public float castTime = 0f;
		public float cdTime = 0f;
		public int cdGroup = 0;
		public int changeMP = 0;
		public int mode = 0;
		public int animTimeMillis = 0;
		public int stopWorldTimeMillis = 0;
		public int trigger1Cond = 0;
		public int trigger1CondParam1 = 0;
		public int trigger1CondParam2 = 0;
		public int effect1Target = 0;
		public int effect1Type = 0;
		public int effect1Param1 = 0;
		public int effect1Param2 = 0;
		public int effect1Param3 = 0;
		public int effect1Param4 = 0;
		public int effect1Param5 = 0;
		public int trigger2Cond = 0;
		public int trigger2CondParam1 = 0;
		public int trigger2CondParam2 = 0;
		public int effect2Target = 0;
		public int effect2Type = 0;
		public int effect2Param1 = 0;
		public int effect2Param2 = 0;
		public int effect2Param3 = 0;
		public int effect2Param4 = 0;
		public int effect2Param5 = 0;
		public int trigger3Cond = 0;
		public int trigger3CondParam1 = 0;
		public int trigger3CondParam2 = 0;
		public int effect3Target = 0;
		public int effect3Type = 0;
		public int effect3Param1 = 0;
		public int effect3Param2 = 0;
		public int effect3Param3 = 0;
		public int effect3Param4 = 0;
		public int effect3Param5 = 0;
		public int trigger4Cond = 0;
		public int trigger4CondParam1 = 0;
		public int trigger4CondParam2 = 0;
		public int effect4Target = 0;
		public int effect4Type = 0;
		public int effect4Param1 = 0;
		public int effect4Param2 = 0;
		public int effect4Param3 = 0;
		public int effect4Param4 = 0;
		public int effect4Param5 = 0;
		public int trigger5Cond = 0;
		public int trigger5CondParam1 = 0;
		public int trigger5CondParam2 = 0;
		public int effect5Target = 0;
		public int effect5Type = 0;
		public int effect5Param1 = 0;
		public int effect5Param2 = 0;
		public int effect5Param3 = 0;
		public int effect5Param4 = 0;
		public int effect5Param5 = 0;
	}
}
