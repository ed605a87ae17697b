/*
 * Groups scene dialogue rows by partyId, keeping several rows per key in a list, loaded from a
 * JSON array through JsonFx or from a SceneDialogueAsset. Rows keep their source order within each
 * list, so entries with partyId 3, 3, 5 give {3: [first, second], 5: [third]}. Loads never clear
 * the map, so loading the same data twice doubles every list.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class SceneDialogueConf
{
	[System.Serializable]
	public class Info
	{
		public int partyId;
		public int condType;
		public int condParam;
		public int position;
		public int resId;
		public string animName;
		public string name;
		public string dialogue;
		public int specialEffectType;
		public float specialEffectParam1;
		public float specialEffectParam2;
		public float specialEffectParam3;
		public float specialEffectDuration;

		public Info()
		{
		}
	}
	
	protected Dictionary<int, List<Info>> multiPartyIdMap = new Dictionary<int, List<Info>>();

	public Dictionary<int, List<Info>> getMultiPartyIdMap(){ return multiPartyIdMap; }

	/// <summary>
	/// Returns the stored list itself, not a copy, and throws KeyNotFoundException for a partyId
	/// with no rows.
	/// </summary>
	public List<Info> getInfoByPartyId(int key)
	{
		return multiPartyIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		SceneDialogueConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(SceneDialogueConf.Info info in infoArray)
		{
			List<SceneDialogueConf.Info> lstInfo = null;
			multiPartyIdMap.TryGetValue(info.partyId, out lstInfo);
			if (lstInfo == null)
			{
				lstInfo = new List<SceneDialogueConf.Info> ();
			}
			lstInfo.Add (info);
			// Needed to register a new list; for an existing one it stores the same reference
			// again.
			multiPartyIdMap[info.partyId] = lstInfo;
			++count;
		}
		Debug.Log("load " + count + " items from scene dialogue succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		SceneDialogueAsset cfgAsset = assetObj as SceneDialogueAsset;
		if (cfgAsset != null)
		{
			int count = 0;
			SceneDialogueConf.Info info;
			List<SceneDialogueConf.Info> lstInfo = null;
			foreach(SceneDialogueAsset.Info iteminfo in cfgAsset.infoList)
			{
				iteminfo.toConf(out info);
				// Although lstInfo is declared outside the loop, TryGetValue overwrites it with
				// null for an absent key, so a previous party's list is never reused for a new
				// partyId.
				multiPartyIdMap.TryGetValue(info.partyId, out lstInfo);
				if (lstInfo == null)
				{
					lstInfo = new List<Info> ();
				}
				lstInfo.Add (info);
				multiPartyIdMap[info.partyId] = lstInfo;
				++count;
			}
			Debug.Log("load " + count + " items from scene dialogue succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public SceneDialogueConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(SceneDialogueConf.Info[])) as SceneDialogueConf.Info[];
	}
}
