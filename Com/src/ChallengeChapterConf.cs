/*
 * Loads challenge chapter rows into a map keyed by id, with one row per id. Rows come from JSON
 * through JsonFx or from a ChallengeChapterAsset through toConf. A repeated id keeps only the last
 * row read, and loading adds to the map without clearing it.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
public class ChallengeChapterConf: System.Object
{
	[System.Serializable]
	public class Info{
		public int id;
		public string chapter;
		public int isBosses;
		public int beginLevel;
		public int endLevel;
	}
	protected Dictionary<int, ChallengeChapterConf.Info> uniqueIdMap = new Dictionary<int, ChallengeChapterConf.Info>();
	public ChallengeChapterConf()
	{
	}
	
	/// <summary>
	/// Returns the live dictionary rather than a copy.
	/// </summary>
	public Dictionary<int, ChallengeChapterConf.Info> getUniqueIdMap()
	{
		return uniqueIdMap;
	}

	/// <summary>
	/// Throws KeyNotFoundException for an unknown id.
	/// </summary>
	public ChallengeChapterConf.Info getInfoById(int key)
	{
		return uniqueIdMap[key];
	}
	
	public void loadFromJson(string jsonString)
	{
		// A null result here, from JSON that is not an array of rows, makes the loop throw.
		ChallengeChapterConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int cnt = 0;
		foreach(ChallengeChapterConf.Info info in infoArray)
		{
			// For example, ids 4, 4, 9 leave two entries, and the log reports 3 items.
			uniqueIdMap[info.id] = info;
			cnt++;
		}
		Debug.Log("load " + cnt + " items from challenge chapter succeeded.");
	}
	
	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		global::ChallengeChapterAsset asset = assetObj as global::ChallengeChapterAsset;
		if(asset != null)
		{
			int cnt = 0;
			foreach(ChallengeChapterAsset.Info assetInfo in asset.infoList)
			{
				ChallengeChapterConf.Info info;
				assetInfo.toConf(out info);
				uniqueIdMap[info.id] = info;
				cnt++;
			}
			Debug.Log("load " + cnt + " items from challenge chapter succeeded.");
		}
		else
		{
			// Reached for a null object or one that is not a ChallengeChapterAsset.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public ChallengeChapterConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		object instance = reader.Deserialize(typeof(ChallengeChapterConf.Info[]));
		return instance as ChallengeChapterConf.Info[];
	}
}
