/*
 * Groups reward records by id, so one id can hold several records, loading them from a JSON array
 * or from a ChallengeStarRewardAsset. Both loaders append to the same multiIdMap and never clear
 * it, so loading the same data twice doubles every list. Lookups go straight through the
 * dictionary indexer.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class ChallengeStarRewardConf {
	[System.Serializable]
	public class Info {
		public int id;
		public int requireStars;
		public int lootId;
	}

	
	/// <summary>
	/// Each list keeps its records in load order, and an id absent from the input has no entry at
	/// all.
	/// </summary>
	protected Dictionary<int, List<Info>> multiIdMap = new Dictionary<int, List<Info>>();
	
	public ChallengeStarRewardConf (){
	}
	
	public Dictionary<int, List<Info>> getMultiIdMap(){
		return multiIdMap;
	}
	
	public List<Info> getInfoById(int key){
		// Throws KeyNotFoundException for an unknown id; the list returned is the stored one, not
		// a copy.
		return multiIdMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			List<Info> list = null;
			multiIdMap.TryGetValue (info.id, out list);
			if(list == null) {
				list = new List<Info>();
			}
			list.Add (info);
			multiIdMap[info.id] = list;

			++itemNum;
		}
		
		Debug.Log ("load " + itemNum + " items from challenge starReward succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		// A null argument and an object of another type both fail this cast and take the error
		// branch, leaving the map unchanged.
		ChallengeStarRewardAsset asset = assetObj as ChallengeStarRewardAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(ChallengeStarRewardAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);

				List<Info> list = null;
				multiIdMap.TryGetValue (confInfo.id, out list);
				if(list == null) {
					list = new List<Info>();
				}
				list.Add (confInfo);
				multiIdMap[confInfo.id] = list;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from challenge starReward succeeded.");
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
