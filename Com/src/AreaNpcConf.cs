/*
 * Loads area NPC rows into a map keyed by slot, where each slot holds one row. Rows come from JSON
 * through JsonFx or from an AreaNpcAsset through toConf.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
public class AreaNpcConf: System.Object
{
	[System.Serializable]
	public class Info{
		public int slot;
		public int resId;
		public string scriptName;
	}
	/// <summary>
	/// When two rows share a slot, the later one overwrites the earlier.
	/// </summary>
	protected Dictionary<int, AreaNpcConf.Info> uniqueSlotMap = new Dictionary<int, AreaNpcConf.Info>();
	public AreaNpcConf()
	{
	}
	
	public Dictionary<int, AreaNpcConf.Info> getUniqueSlotMap()
	{
		return uniqueSlotMap;
	}

	public AreaNpcConf.Info getInfoBySlot(int key)
	{
		// A missing slot throws KeyNotFoundException.
		return uniqueSlotMap[key];
	}
	
	public void loadFromJson(string jsonString)
	{
		AreaNpcConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int cnt = 0;
		foreach(AreaNpcConf.Info info in infoArray)
		{
			// cnt counts rows rather than keys, so slots 1, 2, 1 log 3 items while the map holds
			// only 2 entries.
			uniqueSlotMap[info.slot] = info;
			cnt++;
		}
		Debug.Log("load " + cnt + " items from area npc succeeded.");
	}
	
	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		global::AreaNpcAsset asset = assetObj as global::AreaNpcAsset;
		if(asset != null)
		{
			int cnt = 0;
			foreach(AreaNpcAsset.Info assetInfo in asset.infoList)
			{
				AreaNpcConf.Info info;
				assetInfo.toConf(out info);
				uniqueSlotMap[info.slot] = info;
				cnt++;
			}
			Debug.Log("load " + cnt + " items from area npc succeeded.");
		}
		else
		{
			// The map is left as it was when the object is not an AreaNpcAsset.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public AreaNpcConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		object instance = reader.Deserialize(typeof(AreaNpcConf.Info[]));
		return instance as AreaNpcConf.Info[];
	}
}
