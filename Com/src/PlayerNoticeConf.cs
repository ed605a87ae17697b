/*
 * Holds notice rows in a dictionary keyed by id, filled either by parsing a JSON array with JsonFx
 * or by copying the rows of a PlayerNoticeAsset. Both loaders add to the same map without clearing
 * it, so loading twice merges the results and a later row with an existing id replaces the earlier
 * one.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class PlayerNoticeConf
{
	[System.Serializable]
	public class Info
	{
		public int id;
		public string categoryName;
		public string categoryTitle;
		public string desc;

		public Info()
		{
		}
	}
	
	/// <summary>
	/// Keyed by Info.id, one row per id.
	/// </summary>
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

	public Dictionary<int, Info> getUniqueIdMap(){ return uniqueIdMap; }

	/// <summary>
	/// Throws KeyNotFoundException when no row has this id.
	/// </summary>
	public Info getInfoById(int key)
	{
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		PlayerNoticeConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(PlayerNoticeConf.Info info in infoArray)
		{
			uniqueIdMap[info.id] = info;
			++count;
		}
		// count includes every array entry, duplicates too, so ids 1, 2, 2 log 3 while the map
		// holds 2 rows.
		Debug.Log("load " + count + " items from player notice succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		PlayerNoticeAsset cfgAsset = assetObj as PlayerNoticeAsset;
		if (cfgAsset != null)
		{
			int count = 0;
			PlayerNoticeConf.Info info;
			foreach(PlayerNoticeAsset.Info iteminfo in cfgAsset.infoList)
			{
				iteminfo.toConf(out info);
				uniqueIdMap[info.id] = info;
				++count;
			}
			Debug.Log("load " + count + " items from player notice succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public PlayerNoticeConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(PlayerNoticeConf.Info[])) as PlayerNoticeConf.Info[];
	}
}
