/*
 * Loads area mine rows and groups them by id, so one id can own several rows. Rows come either
 * from JSON text read with JsonFx or from an AreaMineAsset converted through toConf. Both loaders
 * append to the lists already in multiIdMap, so loading the same source twice doubles each list.
 */
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
public class AreaMineConf: System.Object
{
	[System.Serializable]
	public class Info{
		public int id;
		public int mineLevel;
		public int partyId;
		public long output;
	}
	/// <summary>
	/// Each key holds every loaded row with that id, in load order.
	/// </summary>
	protected Dictionary<int, List<AreaMineConf.Info>> multiIdMap = new Dictionary<int, List<AreaMineConf.Info>>();
	public AreaMineConf()
	{
	}
	
	/// <summary>
	/// Returns the live dictionary, so any edit a caller makes changes this conf.
	/// </summary>
	public Dictionary<int, List<AreaMineConf.Info>> getMultiIdMap()
	{
		return multiIdMap;
	}

	/// <summary>
	/// An id with no rows throws KeyNotFoundException instead of returning null.
	/// </summary>
	public List<AreaMineConf.Info> getInfoById(int key)
	{
		return multiIdMap[key];
	}
	
	public void loadFromJson(string jsonString)
	{
		// If the JSON does not deserialize to an array, this is null and the foreach below throws.
		AreaMineConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int cnt = 0;
		foreach(AreaMineConf.Info info in infoArray)
		{

			List<AreaMineConf.Info> lInfo = null;
			multiIdMap.TryGetValue(info.id, out lInfo);
			if(lInfo == null)
			{
				lInfo = new List<AreaMineConf.Info>();
			}
			lInfo.Add(info);
			// The write-back only matters for a newly created list; existing lists were already
			// changed in place. For example, ids 3, 3, 5 give {3:[a,b], 5:[c]} and cnt 3.
			multiIdMap[info.id] = lInfo;
			cnt++;
		}
		Debug.Log("load " + cnt + " items from area mine succeeded.");
	}
	
	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		global::AreaMineAsset asset = assetObj as global::AreaMineAsset;
		if(asset != null)
		{
			int cnt = 0;
			foreach(AreaMineAsset.Info assetInfo in asset.infoList)
			{
				AreaMineConf.Info info;
				assetInfo.toConf(out info);
				List<AreaMineConf.Info> lInfo = null;
				multiIdMap.TryGetValue(info.id, out lInfo);
				if(lInfo == null)
				{
					lInfo = new List<AreaMineConf.Info>();
				}
				lInfo.Add(info);
				multiIdMap[info.id] = lInfo;
				cnt++;
			}
			Debug.Log("load " + cnt + " items from area mine succeeded.");
		}
		else
		{
			// The object was null or not an AreaMineAsset; the map is left unchanged.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public AreaMineConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		object instance = reader.Deserialize(typeof(AreaMineConf.Info[]));
		return instance as AreaMineConf.Info[];
	}
}
