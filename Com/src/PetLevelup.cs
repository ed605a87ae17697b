/*
 * Maps pet levels to an exp value, kept in a ScriptableObject list as double and in a level-keyed
 * runtime dictionary as long. PetLevelupConf fills uniqueLevelMap from a JSON array or from the
 * asset through toConf, overwriting any earlier row for the same level and never clearing the map.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx; 

public class PetLevelupAsset : ScriptableObject
{
	[System.Serializable]
	public class Info
	{
	
		public int level = 0;
	
		public double exp = 0.0F;
	
		
		public Info(PetLevelupConf.Info info)
		{
			this.level = info.level;
			this.exp = info.exp;
		}
		
		public void toConf(out PetLevelupConf.Info info)
		{
			info = new PetLevelupConf.Info();
			info.level = this.level;
			// The cast drops any fraction: an exp of 99.99 in the asset becomes 99 at runtime.
			info.exp = (long) this.exp;
		}
	}

	public List<Info> infoList = new List<Info>();
	
	public void setInfoList(PetLevelupConf.Info[] infoList)
	{
		foreach (PetLevelupConf.Info e in infoList)
		{			
			Info i = new Info(e);
			this.infoList.Add(i);
		}	
	}
}


public class PetLevelupConf
{
	// Runtime
	[System.Serializable]
	public class Info
	{
	
		public int level = 0;
	
		public long exp = 0L;
	}	
	
	// Dictionary
	protected Dictionary<int, Info> uniqueLevelMap = new Dictionary<int, Info>();

	public Dictionary<int, Info> getUniqueLevelMap()
	{
		return uniqueLevelMap;
	}

	/// <summary>
	/// The key is the level number itself; a level with no row throws KeyNotFoundException, so
	/// callers asking past the last loaded level should check getUniqueLevelMap first.
	/// </summary>
	public Info getInfoByLevel(int key)
	{
		return uniqueLevelMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] jsonInfo = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach (Info e in jsonInfo)
		{
			// A duplicate level replaces the earlier row while count still includes both.
			uniqueLevelMap[e.level] = e;
			++count;
		}
		Debug.Log("load " + count + " items from pet levelup succeeded.");
	}
	
	public void loadFromAsset(Object assetObj)
	{
		PetLevelupAsset assetInfo = assetObj as PetLevelupAsset;
		if (assetInfo != null)
		{
			int count = 0;
			foreach (PetLevelupAsset.Info e in assetInfo.infoList)
			{
				Info i;
				e.toConf(out i);
				
				uniqueLevelMap[i.level] = i;
				++count;
			}
			Debug.Log("load " + count + " items from pet levelup succeeded.");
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
