/*
 * Stores refinement attribute rates, each row an id, a group and a rate, indexed by id alone. The
 * asset class keeps rows in a Unity-serialized list and converts each to and from the conf row by
 * copying the three fields. The conf class fills uniqueIdMap either from that asset or from a JSON
 * array, and a later row whose id is already present replaces the earlier one.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

//InvRefinementAttributeRateAsset begins
public class InvRefinementAttributeRateAsset : ScriptableObject
{
	public List<Info> infoList = new List<Info>();

	public void setInfoList(InvRefinementAttributeRateConf.Info[] infoList)
	{
		foreach(InvRefinementAttributeRateConf.Info tmp in infoList)
		{
			Info info = new Info(tmp);
			this.infoList.Add(info);
		}
	}

	[Serializable]
	public class Info
	{
		public int id;
		public int group;
		public int rate;

		public Info(InvRefinementAttributeRateConf.Info info)
		{
			this.id = info.id;
			this.group = info.group;
			this.rate = info.rate;
		}

		public void toConf(out InvRefinementAttributeRateConf.Info info)
		{
			info = new InvRefinementAttributeRateConf.Info();
			info.id = this.id;
			info.group = this.group;
			info.rate = this.rate;
		}

	}
}//InvRefinementAttributeRateAsset ends

//InvRefinementAttributeRateConf begins
public class InvRefinementAttributeRateConf
{
	[Serializable]
	public class Info
	{
		public int id;
		public int group;
		public int rate;
	}

	/// <summary>
	/// Keyed only by id; group is stored but not indexed, so finding the rows of one group means
	/// scanning the values.
	/// </summary>
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	public InvRefinementAttributeRateConf()
	{
	}

	public Dictionary<int, Info> getUniqueIdMap()
	{
		return uniqueIdMap;
	}

	public Info getInfoById(int key)
	{
		// Throws KeyNotFoundException for an id that was never loaded.
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] arr = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in arr)
		{
			uniqueIdMap[info.id] = info;
			++count;
		}
		// For input ids 1, 2, 2 this logs 3 while the map holds two entries.
		Debug.Log("load " + count + " items from inv refinementAttributeRate succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		InvRefinementAttributeRateAsset dataAsset = assetObj as InvRefinementAttributeRateAsset;
		if(dataAsset != null)
		{
			int count = 0;
			foreach(InvRefinementAttributeRateAsset.Info tmp in dataAsset.infoList)
			{
				Info info;
				tmp.toConf(out info);
				uniqueIdMap[info.id] = info;
				++count;
			}
			Debug.Log("load " + count + " items from inv refinementAttributeRate succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	public Info[] loadFromJsonToArray(string jsonString)
	{
		Pathfinding.Serialization.JsonFx.JsonReaderSettings settings = new Pathfinding.Serialization.JsonFx.JsonReaderSettings();
		Pathfinding.Serialization.JsonFx.JsonReader reader = new Pathfinding.Serialization.JsonFx.JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}


}//InvRefinementAttributeRateConf ends
