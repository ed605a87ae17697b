/*
 * Describes item sets: each row has an id, a name and four trigger slots, and each slot holds a
 * count, a description and a buff id. InvSetAsset keeps the rows in a serialized list for Unity,
 * and its Info converts to and from InvSetConf.Info by copying all fourteen fields. InvSetConf
 * indexes rows by id, loading them from that asset or from a JSON array, and a later duplicate id
 * overwrites the earlier row.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

//InvSetAsset begins
public class InvSetAsset : ScriptableObject
{
	/// <summary>
	/// Appended to by setInfoList and never cleared by this class.
	/// </summary>
	public List<Info> infoList = new List<Info>();

	public void setInfoList(InvSetConf.Info[] infoList)
	{
		foreach(InvSetConf.Info tmp in infoList)
		{
			Info info = new Info(tmp);
			this.infoList.Add(info);
		}
	}

	[Serializable]
	public class Info
	{
		public int id;
		public string name;
		public int trigger1Count;
		public string trigger1Desc;
		public int trigger1BuffId;
		public int trigger2Count;
		public string trigger2Desc;
		public int trigger2BuffId;
		public int trigger3Count;
		public string trigger3Desc;
		public int trigger3BuffId;
		public int trigger4Count;
		public string trigger4Desc;
		public int trigger4BuffId;

		/// <summary>
		/// Strings are copied as references; because strings are immutable, the asset row and the
		/// conf row still cannot change each other through them.
		/// </summary>
		public Info(InvSetConf.Info info)
		{
			this.id = info.id;
			this.name = info.name;
			this.trigger1Count = info.trigger1Count;
			this.trigger1Desc = info.trigger1Desc;
			this.trigger1BuffId = info.trigger1BuffId;
			this.trigger2Count = info.trigger2Count;
			this.trigger2Desc = info.trigger2Desc;
			this.trigger2BuffId = info.trigger2BuffId;
			this.trigger3Count = info.trigger3Count;
			this.trigger3Desc = info.trigger3Desc;
			this.trigger3BuffId = info.trigger3BuffId;
			this.trigger4Count = info.trigger4Count;
			this.trigger4Desc = info.trigger4Desc;
			this.trigger4BuffId = info.trigger4BuffId;
		}

		/// <summary>
		/// Slot fields are copied one to one, so trigger2Count stays paired with trigger2Desc and
		/// trigger2BuffId; a slot field added to one Info type must be added in both copy methods.
		/// </summary>
		public void toConf(out InvSetConf.Info info)
		{
			info = new InvSetConf.Info();
			info.id = this.id;
			info.name = this.name;
			info.trigger1Count = this.trigger1Count;
			info.trigger1Desc = this.trigger1Desc;
			info.trigger1BuffId = this.trigger1BuffId;
			info.trigger2Count = this.trigger2Count;
			info.trigger2Desc = this.trigger2Desc;
			info.trigger2BuffId = this.trigger2BuffId;
			info.trigger3Count = this.trigger3Count;
			info.trigger3Desc = this.trigger3Desc;
			info.trigger3BuffId = this.trigger3BuffId;
			info.trigger4Count = this.trigger4Count;
			info.trigger4Desc = this.trigger4Desc;
			info.trigger4BuffId = this.trigger4BuffId;
		}

	}
}//InvSetAsset ends

//InvSetConf begins
public class InvSetConf
{
	[Serializable]
	public class Info
	{
		public int id;
		public string name;
		public int trigger1Count;
		public string trigger1Desc;
		public int trigger1BuffId;
		public int trigger2Count;
		public string trigger2Desc;
		public int trigger2BuffId;
		public int trigger3Count;
		public string trigger3Desc;
		public int trigger3BuffId;
		public int trigger4Count;
		public string trigger4Desc;
		public int trigger4BuffId;
	}

	/// <summary>
	/// One Info per id; the four trigger slots are not indexed and are read from the returned Info.
	/// </summary>
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	public InvSetConf()
	{
	}

	public Dictionary<int, Info> getUniqueIdMap()
	{
		return uniqueIdMap;
	}

	public Info getInfoById(int key)
	{
		// Throws KeyNotFoundException for an unknown id.
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] arr = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in arr)
		{
			// An id seen twice keeps the later row, while count still rises for both.
			uniqueIdMap[info.id] = info;
			++count;
		}
		Debug.Log("load " + count + " items from inv set succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		InvSetAsset dataAsset = assetObj as InvSetAsset;
		if(dataAsset != null)
		{
			int count = 0;
			foreach(InvSetAsset.Info tmp in dataAsset.infoList)
			{
				Info info;
				tmp.toConf(out info);
				uniqueIdMap[info.id] = info;
				++count;
			}
			Debug.Log("load " + count + " items from inv set succeeded.");
		}
		else
		{
			// Also reached when the object is an asset of another type, since the as cast yields
			// null.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	public Info[] loadFromJsonToArray(string jsonString)
	{
		Pathfinding.Serialization.JsonFx.JsonReaderSettings settings = new Pathfinding.Serialization.JsonFx.JsonReaderSettings();
		Pathfinding.Serialization.JsonFx.JsonReader reader = new Pathfinding.Serialization.JsonFx.JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}


}//InvSetConf ends
