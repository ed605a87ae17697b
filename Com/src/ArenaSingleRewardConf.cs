/*
 * Loads single arena reward rows into a map keyed by ranking, with one row per ranking. Rows come
 * from JSON through JsonFx or from an ArenaSingleRewardAsset through toConf. A later row with a
 * ranking that is already loaded replaces the earlier one.
 */
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
public class ArenaSingleRewardConf: System.Object
{
	[System.Serializable]
	public class Info{
		public int ranking;
		public long honor;
		public int invId;
		public long count;
	}
	/// <summary>
	/// Keys are rankings exactly as they appear in the rows, so a lookup for a ranking that has no
	/// row of its own finds nothing.
	/// </summary>
	protected Dictionary<int, ArenaSingleRewardConf.Info> uniqueRankingMap = new Dictionary<int, ArenaSingleRewardConf.Info>();
	public ArenaSingleRewardConf()
	{
	}
	
	public Dictionary<int, ArenaSingleRewardConf.Info> getUniqueRankingMap()
	{
		return uniqueRankingMap;
	}

	/// <summary>
	/// Throws KeyNotFoundException when no row has that ranking.
	/// </summary>
	public ArenaSingleRewardConf.Info getInfoByRanking(int key)
	{
		return uniqueRankingMap[key];
	}
	
	public void loadFromJson(string jsonString)
	{
		ArenaSingleRewardConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int cnt = 0;
		foreach(ArenaSingleRewardConf.Info info in infoArray)
		{
			// cnt counts every row read, including ones that overwrite an earlier ranking, so the
			// log can exceed the map size.
			uniqueRankingMap[info.ranking] = info;
			cnt++;
		}
		Debug.Log("load " + cnt + " items from arena singleReward succeeded.");
	}
	
	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		global::ArenaSingleRewardAsset asset = assetObj as global::ArenaSingleRewardAsset;
		if(asset != null)
		{
			int cnt = 0;
			foreach(ArenaSingleRewardAsset.Info assetInfo in asset.infoList)
			{
				ArenaSingleRewardConf.Info info;
				assetInfo.toConf(out info);
				uniqueRankingMap[info.ranking] = info;
				cnt++;
			}
			Debug.Log("load " + cnt + " items from arena singleReward succeeded.");
		}
		else
		{
			// Reached for a null object or one that is not an ArenaSingleRewardAsset; the map is
			// untouched.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public ArenaSingleRewardConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		object instance = reader.Deserialize(typeof(ArenaSingleRewardConf.Info[]));
		return instance as ArenaSingleRewardConf.Info[];
	}
}
