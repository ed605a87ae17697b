/*
 * Looks up wanted quest rewards by role level, one row per level, loaded from a JSON array via
 * JsonFx or from a QuestWantedRewardAsset. Loads do not clear uniqueRoleLevelMap, so a later row
 * with the same roleLevel overwrites the earlier one.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class QuestWantedRewardConf
{
	[System.Serializable]
	public class Info
	{
		public int roleLevel;
		public long rewardEXP;
		public long rewardSilverCoins;

		public Info()
		{
		}
	}
	
	protected Dictionary<int, Info> uniqueRoleLevelMap = new Dictionary<int, Info>();

	public Dictionary<int, Info> getUniqueRoleLevelMap(){ return uniqueRoleLevelMap; }

	public Info getInfoByRoleLevel(int key)
	{
		// Indexer lookup: a level with no row throws KeyNotFoundException rather than falling back
		// to a nearby level.
		return uniqueRoleLevelMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		QuestWantedRewardConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(QuestWantedRewardConf.Info info in infoArray)
		{
			uniqueRoleLevelMap[info.roleLevel] = info;
			++count;
		}
		// The logged count covers every parsed entry, so with levels 1, 1, 2 it reports 3 even
		// though the map keeps 2 rows.
		Debug.Log("load " + count + " items from quest wantedReward succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		QuestWantedRewardAsset cfgAsset = assetObj as QuestWantedRewardAsset;
		if (cfgAsset != null)
		{
			int count = 0;
			QuestWantedRewardConf.Info info;
			foreach(QuestWantedRewardAsset.Info iteminfo in cfgAsset.infoList)
			{
				iteminfo.toConf(out info);
				uniqueRoleLevelMap[info.roleLevel] = info;
				++count;
			}
			Debug.Log("load " + count + " items from quest wantedReward succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public QuestWantedRewardConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(QuestWantedRewardConf.Info[])) as QuestWantedRewardConf.Info[];
	}
}
