/*
 * Maps each cdType to one clear-price record, filled from a JSON array or from a
 * CooldownPriceAsset; when a cdType repeats, the later record wins and the earlier one is dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class CooldownPriceConf {
	[System.Serializable]
	public class Info {
		public int cdType;
		public float clearPrice;
	}

	
	protected Dictionary<int, Info> uniqueCdTypeMap = new Dictionary<int, Info>();
	
	public CooldownPriceConf (){
	}
	
	public Dictionary<int, Info> getUniqueCdTypeMap(){
		return uniqueCdTypeMap;
	}
	
	public Info getInfoByCdType(int key){
		// Throws KeyNotFoundException when no record has this cdType.
		return uniqueCdTypeMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			uniqueCdTypeMap[info.cdType] = info;

			++itemNum;
		}
		
		Debug.Log ("load " + itemNum + " items from cooldown price succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		// A null argument and an object of another type both fail this cast and end in the error
		// log with the map untouched.
		CooldownPriceAsset asset = assetObj as CooldownPriceAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(CooldownPriceAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);
				uniqueCdTypeMap[confInfo.cdType] = confInfo;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from cooldown price succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	/// <summary>
	/// Only parses; it leaves the map untouched.
	/// </summary>
	public Info[] loadFromJsonToArray(string jsonString){
		JsonReaderSettings settings = new JsonReaderSettings ();
		JsonReader reader = new JsonReader (jsonString, settings);
		return (Info[])reader.Deserialize(typeof(Info[]));
	}
}
