/*
 * Maps each gift bag id to one record, filled from a JSON array or an InvDurationGiftbagAsset. A
 * duplicate id leaves only the last record, and repeated loads add to the map without clearing it.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class InvDurationGiftbagConf {
	[System.Serializable]
	public class Info {
		public int id;
		public int mins;
		public int lootId;
	}

	
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	
	public InvDurationGiftbagConf (){
	}
	
	public Dictionary<int, Info> getUniqueIdMap(){
		return uniqueIdMap;
	}
	
	public Info getInfoById(int key){
		// Throws KeyNotFoundException for an id that was never loaded.
		return uniqueIdMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			// With ids 7, 7, 8 the map ends with two entries, the second id-7 record replacing the
			// first, while the log still reports 3.
			uniqueIdMap[info.id] = info;

			++itemNum;
		}
		
		Debug.Log ("load " + itemNum + " items from inv durationGiftbag succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		InvDurationGiftbagAsset asset = assetObj as InvDurationGiftbagAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(InvDurationGiftbagAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);
				uniqueIdMap[confInfo.id] = confInfo;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from inv durationGiftbag succeeded.");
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
