/*
 * Maps base quest rows by id, built from a JSON array that JsonFx deserializes into Info objects
 * or from the rows of a QuestBaseAsset. The two loaders share uniqueIdMap and only add or
 * overwrite entries, so a second load merges with the first and a duplicate id keeps its last row.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class QuestBaseConf
{
	[System.Serializable]
	public class Info
	{
		public int id;
		public int beginLevel;
		public int endLevel;
		public int type;
		public int preQuestId;
		public int condType;
		public int condParam1;
		public int condParam2;
		public int condCount;
		public string condDesc;
		public string name;
		public string desc;
		public long rewardSilverCoins;
		public long rewardEXP;
		public long rewardHonor;
		public long rewardActivePoints;
		public int rewardInv1Id;
		public long rewardInv1Count;
		public int rewardInv2Id;
		public long rewardInv2Count;
		public int rewardWarriorInvId;
		public long rewardWarriorInvCount;
		public int rewardMageInvId;
		public long rewardMageInvCount;
		public int rewardRangerInvId;
		public long rewardRangerInvCount;

		public Info()
		{
		}
	}
	
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

	public Dictionary<int, Info> getUniqueIdMap(){ return uniqueIdMap; }

	public Info getInfoById(int key)
	{
		// Throws KeyNotFoundException when the id has no row.
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		// loadFromJsonToArray returns null if the reader's result is not an Info array, and the
		// loop below needs a non-null array.
		QuestBaseConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(QuestBaseConf.Info info in infoArray)
		{
			uniqueIdMap[info.id] = info;
			++count;
		}
		Debug.Log("load " + count + " items from quest base succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		QuestBaseAsset cfgAsset = assetObj as QuestBaseAsset;
		if (cfgAsset != null)
		{
			int count = 0;
			QuestBaseConf.Info info;
			foreach(QuestBaseAsset.Info iteminfo in cfgAsset.infoList)
			{
				iteminfo.toConf(out info);
				uniqueIdMap[info.id] = info;
				++count;
			}
			Debug.Log("load " + count + " items from quest base succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	/// <summary>
	/// Deserializes a JSON array whose objects map onto Info's public fields; a new reader with
	/// default settings is built on each call.
	/// </summary>
	public QuestBaseConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(QuestBaseConf.Info[])) as QuestBaseConf.Info[];
	}
}
