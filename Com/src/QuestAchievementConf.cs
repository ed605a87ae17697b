/*
 * Indexes quest achievement rows by id, loading them from a JSON array through JsonFx or from a
 * QuestAchievementAsset. Both paths write into the same map by indexer assignment, so nothing is
 * removed between loads and a repeated id keeps the last row seen.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class QuestAchievementConf
{
	[System.Serializable]
	public class Info
	{
		public int id;
		public string name;
		public string desc;
		public int condType;
		public int condParam1;
		public int condParam2;
		public int condParam3;
		public int count;
		public int lootId;

		public Info()
		{
		}
	}
	
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

	public Dictionary<int, Info> getUniqueIdMap(){ return uniqueIdMap; }

	public Info getInfoById(int key)
	{
		// Throws KeyNotFoundException when the id is absent.
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		QuestAchievementConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(QuestAchievementConf.Info info in infoArray)
		{
			uniqueIdMap[info.id] = info;
			++count;
		}
		Debug.Log("load " + count + " items from quest achievement succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		// The as-cast yields null both for a null argument and for an object of another type, so
		// either case takes the error branch and leaves the map untouched.
		QuestAchievementAsset cfgAsset = assetObj as QuestAchievementAsset;
		if (cfgAsset != null)
		{
			int count = 0;
			QuestAchievementConf.Info info;
			foreach(QuestAchievementAsset.Info iteminfo in cfgAsset.infoList)
			{
				iteminfo.toConf(out info);
				uniqueIdMap[info.id] = info;
				++count;
			}
			Debug.Log("load " + count + " items from quest achievement succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public QuestAchievementConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(QuestAchievementConf.Info[])) as QuestAchievementConf.Info[];
	}
}
