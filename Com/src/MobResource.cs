/*
 * Keeps mob resource rows, each an id plus file and object name strings, in a ScriptableObject
 * list (MobResourceAsset) and in an id-keyed runtime dictionary (MobResourceConf). MobResourceConf
 * fills its map either from a JSON array or by converting each asset row through toConf, while
 * setInfoList copies runtime rows into the asset. Neither loader clears the map, so loads merge
 * and a later row with the same id replaces an earlier one.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx; 

public class MobResourceAsset : ScriptableObject
{
	[System.Serializable]
	public class Info
	{
		public int id = 0;
		public string filename;
		public string objectName;
		public string animFilename;
		public string fxFilename;
		
		public Info(MobResourceConf.Info info)
		{
			this.id = info.id;
			this.filename = info.filename;
			this.objectName = info.objectName;
			this.animFilename = info.animFilename;
			this.fxFilename = info.fxFilename;
		}
		
		/// <summary>
		/// Every field is an int or a string, so converting between asset and runtime rows changes
		/// no value in either direction.
		/// </summary>
		public void toConf(out MobResourceConf.Info info)
		{
			info = new MobResourceConf.Info();
			info.id = this.id;
			info.filename = this.filename;
			info.objectName = this.objectName;
			info.animFilename = this.animFilename;
			info.fxFilename = this.fxFilename;
		}
	}

	public List<Info> infoList = new List<Info>();
	
	public void setInfoList(MobResourceConf.Info[] infoList)
	{
		foreach (MobResourceConf.Info e in infoList)
		{			
			Info i = new Info(e);
			this.infoList.Add(i);
		}	
	}
}


public class MobResourceConf
{
	// Runtime
	[System.Serializable]
	public class Info
	{
		public int id = 0;
		public string filename;
		public string objectName;
		public string animFilename;
		public string fxFilename;
	}	
	
	// Dictionary
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

	public Dictionary<int, Info> getUniqueIdMap()
	{
		return uniqueIdMap;
	}

	/// <summary>
	/// Throws KeyNotFoundException for an id no load has added.
	/// </summary>
	public Info getInfoById(int key)
	{
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] jsonInfo = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach (Info e in jsonInfo)
		{
			// A repeated id overwrites the earlier row, yet count still includes both, so the
			// logged number can exceed the map size.
			uniqueIdMap[e.id] = e;
			++count;
		}
		Debug.Log("load " + count + " items from mob resource succeeded.");
	}
	
	public void loadFromAsset(Object assetObj)
	{
		MobResourceAsset assetInfo = assetObj as MobResourceAsset;
		if (assetInfo != null)
		{
			int count = 0;
			foreach (MobResourceAsset.Info e in assetInfo.infoList)
			{
				Info i;
				e.toConf(out i);
				
				uniqueIdMap[i.id] = i;
				++count;
			}
			Debug.Log("load " + count + " items from mob resource succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}
}
