/*
 * Keeps mob hero rows in a dictionary keyed by id and read through getInfoById or getUniqueIdMap.
 * The dictionary is filled either by parsing a JSON array of Info objects or by converting the
 * entries of a MobHeroAsset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;



public class MobHeroConf {
	[Serializable]
	public class Info {
		public int id;
		public string name;
		public int clazz;
		public int type;
		public string iconFilename;
		public string iconSpriteName;
		public int level;
		public int initMP;
		public int resId;
		public int normalSkillId;
		public int specialSkillId;
		public int passiveSkillId;
		public int leaderSkillId;
		public int physicalDamage;
		public int physicalDefense;
		public int magicalDamage;
		public int magicalDefense;
		public int critRating;
		public int parryRating;
		/// <summary>
		/// HP is a long here while MobHeroAsset.Info keeps it as double, so asset loading passes it
		/// through a cast.
		/// </summary>
		public long HP;
		public int initBuffId1;
		public float initBuffSecs1;
		public int initBuffId2;
		public float initBuffSecs2;
		public int canStun;
		public int triggerSkill1Cond;
		public int triggerSkill1Param1;
		public int triggerSkill1Param2;
		public int triggerSkill1Id;
		public int triggerSkill2Cond;
		public int triggerSkill2Param1;
		public int triggerSkill2Param2;
		public int triggerSkill2Id;
		public int triggerSkill3Cond;
		public int triggerSkill3Param1;
		public int triggerSkill3Param2;
		public int triggerSkill3Id;
	}

	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap; }

	public Info getInfoById(int key) {
		// Throws KeyNotFoundException when no hero has this id.
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString) {
		int count = 0;
		Info[] infos = loadFromJsonToArray(jsonString);
		foreach (Info info in infos) {
			// Rows with a repeated id overwrite earlier ones but still raise count, so two rows
			// for id 7 log 2 and leave one entry. Entries from earlier loads are kept.
			uniqueIdMap[info.id] = info;
			count++;
		}
		Debug.Log("load " + count + " items from mob hero succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj) {
		// The as cast gives null both for a null argument and for an object of another type, and
		// either case logs an error.
		MobHeroAsset asset = assetObj as MobHeroAsset;
		if (asset != null) {
			int count = 0;
			foreach (MobHeroAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);

				uniqueIdMap[info.id] = info;
				count++;
			}
			Debug.Log("load " + count + " items from mob hero succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		var settings = new JsonReaderSettings();
		var reader = new JsonReader(jsonString, settings);
		return reader.Deserialize (typeof(Info[])) as Info[];
	}

}
