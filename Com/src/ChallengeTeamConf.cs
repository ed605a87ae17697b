/*
 * Loads challenge team records from a JSON array or a ChallengeTeamAsset and indexes each record
 * twice. In the partyId map a repeated partyId replaces the earlier record. In the chapterId map,
 * records that share a chapter collect in load order. Both maps hold the same Info objects, so an
 * edit made through one is seen through the other, and nothing is cleared between loads.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class ChallengeTeamConf {
	[System.Serializable]
	public class Info {
		public int chapterId;
		public int partyId;
		public long price;
		public int fightSceneResId;
		public int requirePartyId;
		public int requireLevel;
		public string desc;
	}

	
	protected Dictionary<int, Info> uniquePartyIdMap = new Dictionary<int, Info>();
	
	protected Dictionary<int, List<Info>> multiChapterIdMap = new Dictionary<int, List<Info>>();
	
	public ChallengeTeamConf (){
	}
	
	public Dictionary<int, Info> getUniquePartyIdMap(){
		return uniquePartyIdMap;
	}
	
	public Info getInfoByPartyId(int key){
		return uniquePartyIdMap[key];
	}
	
	public Dictionary<int, List<Info>> getMultiChapterIdMap(){
		return multiChapterIdMap;
	}
	
	public List<Info> getInfoByChapterId(int key){
		return multiChapterIdMap[key];
	}
	
	public void loadFromJson(string jsonString){
		Info[] infoArray = loadFromJsonToArray (jsonString);
		int itemNum = 0;
		foreach(Info info in infoArray) {
			// This overwrites on a duplicate partyId, yet the record is still added to its chapter
			// list. With two records for partyId 5, the chapter lists hold both, but
			// getInfoByPartyId(5) returns only the second.
			uniquePartyIdMap[info.partyId] = info;
			List<Info> list = null;
			multiChapterIdMap.TryGetValue (info.chapterId, out list);
			if(list == null) {
				list = new List<Info>();
			}
			list.Add (info);
			multiChapterIdMap[info.chapterId] = list;

			++itemNum;
		}
		
		// itemNum counts input records, not distinct keys, so it can exceed the size of either
		// map.
		Debug.Log ("load " + itemNum + " items from challenge team succeeded.");
	}

	public void loadFromAsset(Object assetObj){
		ChallengeTeamAsset asset = assetObj as ChallengeTeamAsset;
		if (asset != null) {
			int itemNum = 0;
			foreach(ChallengeTeamAsset.Info info in asset.infoList) {
				Info confInfo;
				info.toConf(out confInfo);
				uniquePartyIdMap[confInfo.partyId] = confInfo;
				List<Info> list = null;
				multiChapterIdMap.TryGetValue (confInfo.chapterId, out list);
				if(list == null) {
					list = new List<Info>();
				}
				list.Add (confInfo);
				multiChapterIdMap[confInfo.chapterId] = list;

				++itemNum;
			}
			Debug.Log ("load " + itemNum + " items from challenge team succeeded.");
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
