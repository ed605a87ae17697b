/*
 * Indexes consumable effect records by id, fed from a JSON array or an InvConsumablesAsset. A
 * repeated id keeps only the record read last, and later loads merge into the existing map.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class InvConsumablesConf {
	[System.Serializable]
	public class Info {
		public int id;
		public int effectType;
		public int effectParam1;
		public int effectParam2;
		public int effectParam3;
		public int effectParam4;
	}

	
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	
	public InvConsumablesConf (){
	}
	
	public Dictionary<int, Info> getUniqueIdMap(){
		// Returns the live dictionary, not a copy.
		return uniqueIdMap;
	}
	
	public Info getInfoById(int key){
		// Throws KeyNotFoundException for an unknown id.
		return uniqueIdMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			uniqueIdMap[info.id] = info;

			++itemNum;
		}
		
		// The logged count includes overwritten records.
		Debug.Log ("load " + itemNum + " items from inv consumables succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		// Null or a different asset type fails the cast, so only the error is logged.
		InvConsumablesAsset asset = assetObj as InvConsumablesAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(InvConsumablesAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);
				uniqueIdMap[confInfo.id] = confInfo;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from inv consumables succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public Info[] loadFromJsonToArray(string jsonString){
		JsonReaderSettings settings = new JsonReaderSettings ();
		JsonReader reader = new JsonReader (jsonString, settings);
		// JsonReaderSettings are created fresh with defaults on every call.
		return (Info[])reader.Deserialize(typeof(Info[]));
	}
}
