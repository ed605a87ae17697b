/*
 * Maps a checkedCount to the single reward record for it, loaded from a JSON array or an
 * InvCheckInRewardAsset; the last record with a given count replaces any earlier ones.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class InvCheckInRewardConf {
	[System.Serializable]
	public class Info {
		public int checkedCount;
		public int invLootId;
	}

	
	protected Dictionary<int, Info> uniqueCheckedCountMap = new Dictionary<int, Info>();
	
	public InvCheckInRewardConf (){
	}
	
	public Dictionary<int, Info> getUniqueCheckedCountMap(){
		return uniqueCheckedCountMap;
	}
	
	public Info getInfoByCheckedCount(int key){
		// Lookup is exact: a count with no record of its own, such as 4 when only 3 and 5 exist,
		// throws KeyNotFoundException rather than falling back to a nearby entry.
		return uniqueCheckedCountMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			uniqueCheckedCountMap[info.checkedCount] = info;

			++itemNum;
		}
		
		Debug.Log ("load " + itemNum + " items from inv checkInReward succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		// Null or wrong-type input only logs an error.
		InvCheckInRewardAsset asset = assetObj as InvCheckInRewardAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(InvCheckInRewardAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);
				uniqueCheckedCountMap[confInfo.checkedCount] = confInfo;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from inv checkInReward succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	/// <summary>
	/// Parses without storing anything.
	/// </summary>
	public Info[] loadFromJsonToArray(string jsonString){
		JsonReaderSettings settings = new JsonReaderSettings ();
		JsonReader reader = new JsonReader (jsonString, settings);
		return (Info[])reader.Deserialize(typeof(Info[]));
	}
}
