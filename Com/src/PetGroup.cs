/*
 * Holds pet group rows, each with petId through petId4, a name, a description and a buffId, as a
 * ScriptableObject list and as a runtime table. PetGroupConf groups rows by petId into lists, so
 * several rows can share one petId and none is overwritten; petId1 to petId4 are carried along but
 * not used as keys. Rows reach multiPetIdMap from a JSON array or from the asset through toConf,
 * and setInfoList copies runtime rows into the asset.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx; 

public class PetGroupAsset : ScriptableObject
{
	[System.Serializable]
	public class Info
	{
	
		public int petId = 0;
	
		public int petId1 = 0;
	
		public int petId2 = 0;
	
		public int petId3 = 0;
	
		public int petId4 = 0;
	
		public string name;
	
		public string desc;
	
		public int buffId = 0;
	
		
		public Info(PetGroupConf.Info info)
		{
			this.petId = info.petId;
			this.petId1 = info.petId1;
			this.petId2 = info.petId2;
			this.petId3 = info.petId3;
			this.petId4 = info.petId4;
			this.name = info.name;
			this.desc = info.desc;
			this.buffId = info.buffId;
		}
		
		public void toConf(out PetGroupConf.Info info)
		{
			info = new PetGroupConf.Info();
			info.petId = this.petId;
			info.petId1 = this.petId1;
			info.petId2 = this.petId2;
			info.petId3 = this.petId3;
			info.petId4 = this.petId4;
			info.name = this.name;
			info.desc = this.desc;
			info.buffId = this.buffId;
		}
	}

	public List<Info> infoList = new List<Info>();
	
	public void setInfoList(PetGroupConf.Info[] infoList)
	{
		foreach (PetGroupConf.Info e in infoList)
		{			
			Info i = new Info(e);
			this.infoList.Add(i);
		}	
	}
}


public class PetGroupConf
{
	// Runtime
	[System.Serializable]
	public class Info
	{
	
		public int petId = 0;
	
		public int petId1 = 0;
	
		public int petId2 = 0;
	
		public int petId3 = 0;
	
		public int petId4 = 0;
	
		public string name;
	
		public string desc;
	
		public int buffId = 0;
	}	
	
	// Dictionary
	protected Dictionary<int, List<Info>> multiPetIdMap = new Dictionary<int, List<Info>>();

	/// <summary>
	/// Returns the live map; its lists are the same objects later loads append to.
	/// </summary>
	public Dictionary<int, List<Info>> getMultiPetIdMap()
	{
		return multiPetIdMap;
	}

	/// <summary>
	/// Returns the stored list itself, so adding to or removing from it changes the table; a petId
	/// with no rows throws KeyNotFoundException.
	/// </summary>
	public List<Info> getInfoByPetId(int key)
	{
		return multiPetIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] jsonInfo = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach (Info e in jsonInfo)
		{
			List<Info> list = null;
			// TryGetValue leaves list null on a miss, which is when a new list is made; rows with
			// petId 3, 3, 8 give key 3 a two-row list and key 8 a one-row list, in load order.
			multiPetIdMap.TryGetValue(e.petId, out list);
			if (list == null)
			{
				list = new List<Info>();
			}
			list.Add(e);
			// Storing the list is needed for a new list; for an existing one it writes back the
			// same reference.
			multiPetIdMap[e.petId] = list;
			++count;
		}
		Debug.Log("load " + count + " items from pet group succeeded.");
	}
	
	public void loadFromAsset(Object assetObj)
	{
		PetGroupAsset assetInfo = assetObj as PetGroupAsset;
		if (assetInfo != null)
		{
			int count = 0;
			foreach (PetGroupAsset.Info e in assetInfo.infoList)
			{
				Info i;
				e.toConf(out i);
				
				List<Info> list = null;
				multiPetIdMap.TryGetValue(i.petId, out list);
				if (list == null)
				{
					list = new List<Info>();
				}
				list.Add(i);
				multiPetIdMap[i.petId] = list;
				++count;
			}
			Debug.Log("load " + count + " items from pet group succeeded.");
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
