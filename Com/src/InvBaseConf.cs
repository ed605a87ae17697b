/*
 * Loads item base records from a JSON array or an InvBaseAsset and keeps two indexes over the same
 * Info objects. In the id index, a later duplicate id replaces the earlier record. In the name
 * index, every record with that name is kept in load order. Neither map is cleared, so repeated
 * loads pile up entries in the name lists.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class InvBaseConf {
	[System.Serializable]
	public class Info {
		public int id;
		public string name;
		public string desc;
		public int requireLevel;
		public int requireClazzMask;
		public int type;
		public int quality;
		public long maxOfStack;
		public int canSell;
		public long sellBasePrice;
		public string iconFileName;
		public string iconSpriteName;
	}

	
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	
	/// <summary>
	/// Keyed by string with the default comparer, so name matching is ordinal and case-sensitive.
	/// </summary>
	protected Dictionary<string, List<Info>> multiNameMap = new Dictionary<string, List<Info>>();
	
	public InvBaseConf (){
	}
	
	public Dictionary<int, Info> getUniqueIdMap(){
		return uniqueIdMap;
	}
	
	public Info getInfoById(int key){
		return uniqueIdMap[key];
	}
	
	public Dictionary<string, List<Info>> getMultiNameMap(){
		return multiNameMap;
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for an unknown name.
	/// </summary>
	public List<Info> getInfoByName(string key){
		return multiNameMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			uniqueIdMap[info.id] = info;
			List<Info> list = null;
			// A record whose name is null makes TryGetValue throw ArgumentNullException. That ends
			// the load with earlier records kept and this record already in uniqueIdMap.
			multiNameMap.TryGetValue (info.name, out list);
			if(list == null) {
				list = new List<Info>();
			}
			list.Add (info);
			multiNameMap[info.name] = list;

			++itemNum;
		}
		
		Debug.Log ("load " + itemNum + " items from inv base succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		InvBaseAsset asset = assetObj as InvBaseAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(InvBaseAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);
				uniqueIdMap[confInfo.id] = confInfo;
				List<Info> list = null;
				multiNameMap.TryGetValue (confInfo.name, out list);
				if(list == null) {
					list = new List<Info>();
				}
				list.Add (confInfo);
				multiNameMap[confInfo.name] = list;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from inv base succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public Info[] loadFromJsonToArray(string jsonString){
		JsonReaderSettings settings = new JsonReaderSettings ();
		JsonReader reader = new JsonReader (jsonString, settings);
		return (Info[])reader.Deserialize(typeof(Info[]));
	}
}
