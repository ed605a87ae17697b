/*
 * Loads area tip rows and groups them by id, so one id can own several tips kept in load order.
 * Rows come from JSON through JsonFx or from an AreaTipsAsset through toConf. Both loaders add to
 * whatever is already in multiIdMap and never clear it.
 */
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
public class AreaTipsConf: System.Object
{
	[System.Serializable]
	public class Info{
		public int id;
		public string tip;
	}
	protected Dictionary<int, List<AreaTipsConf.Info>> multiIdMap = new Dictionary<int, List<AreaTipsConf.Info>>();
	public AreaTipsConf()
	{
	}
	
	public Dictionary<int, List<AreaTipsConf.Info>> getMultiIdMap()
	{
		return multiIdMap;
	}

	/// <summary>
	/// Throws KeyNotFoundException for an id with no tips.
	/// </summary>
	public List<AreaTipsConf.Info> getInfoById(int key)
	{
		return multiIdMap[key];
	}
	
	public void loadFromJson(string jsonString)
	{
		// A JSON value that does not deserialize to an Info array leaves this null, and the loop
		// throws.
		AreaTipsConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int cnt = 0;
		foreach(AreaTipsConf.Info info in infoArray)
		{

			List<AreaTipsConf.Info> lInfo = null;
			multiIdMap.TryGetValue(info.id, out lInfo);
			if(lInfo == null)
			{
				lInfo = new List<AreaTipsConf.Info>();
			}
			lInfo.Add(info);
			// Only a new list needs storing here; for example, ids 1, 1, 2 give {1:[a,b], 2:[c]}
			// and cnt 3.
			multiIdMap[info.id] = lInfo;
			cnt++;
		}
		Debug.Log("load " + cnt + " items from area tips succeeded.");
	}
	
	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		global::AreaTipsAsset asset = assetObj as global::AreaTipsAsset;
		if(asset != null)
		{
			int cnt = 0;
			foreach(AreaTipsAsset.Info assetInfo in asset.infoList)
			{
				AreaTipsConf.Info info;
				// Asset rows go through the same grouping as JSON rows, so mixing both sources
				// merges them under the same ids.
				assetInfo.toConf(out info);
				List<AreaTipsConf.Info> lInfo = null;
				multiIdMap.TryGetValue(info.id, out lInfo);
				if(lInfo == null)
				{
					lInfo = new List<AreaTipsConf.Info>();
				}
				lInfo.Add(info);
				multiIdMap[info.id] = lInfo;
				cnt++;
			}
			Debug.Log("load " + cnt + " items from area tips succeeded.");
		}
		else
		{
			// Reached for a null object or one that is not an AreaTipsAsset; nothing is loaded.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public AreaTipsConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		object instance = reader.Deserialize(typeof(AreaTipsConf.Info[]));
		return instance as AreaTipsConf.Info[];
	}
}
