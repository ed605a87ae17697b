/*
 * Indexes fight buff records by id, filled from a JSON array or a FightBuffAsset; a repeated id
 * keeps only the last record read. Each load adds to whatever is already there.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class FightBuffConf {
	[System.Serializable]
	public class Info {
		public int id;
		public string name;
		public string desc;
		public int immunizeClazz;
		public int type;
		public int param1;
		public int param2;
		public int param3;
		public int param4;
		public int isBuff;
		public int canDispel;
		public int needUI;
		public int maxStack;
		public int group;
		public int effectSceneMask;
		public string iconFilename;
		public string iconSpriteName;
		public string fxFilename;
		public string fxObjectName;
	}

	
	/// <summary>
	/// Holds the single record per id that getInfoById reads; getUniqueIdMap hands out this same
	/// dictionary, so callers who change it change the lookups.
	/// </summary>
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	
	public FightBuffConf (){
	}
	
	public Dictionary<int, Info> getUniqueIdMap(){
		return uniqueIdMap;
	}
	
	public Info getInfoById(int key){
		// Throws KeyNotFoundException for an id that was not loaded.
		return uniqueIdMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			uniqueIdMap[info.id] = info;

			++itemNum;
		}
		
		// The count includes records whose id was overwritten, so three records with ids 1, 1, 2
		// log 3 while the map holds 2.
		Debug.Log ("load " + itemNum + " items from fight buff succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		FightBuffAsset asset = assetObj as FightBuffAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(FightBuffAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);
				uniqueIdMap[confInfo.id] = confInfo;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from fight buff succeeded.");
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
