/*
 * Indexes scene resource rows by id, filled from a JSON array parsed by JsonFx or from a
 * SceneResourceAsset. The loaders only add or overwrite map entries, so a repeated id keeps the
 * last row and repeated loads merge.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class SceneResourceConf
{
	[System.Serializable]
	public class Info
	{
		public int id;
		public string sceneFilename;
		public string doodadsFilename;
		public string envFilename;
		public string dummyFilename;
		public string bgmFilename;

		public Info()
		{
		}
	}
	
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

	/// <summary>
	/// Returns the live dictionary; callers can use TryGetValue on it to test an id without the
	/// KeyNotFoundException that getInfoById throws for a missing key.
	/// </summary>
	public Dictionary<int, Info> getUniqueIdMap(){ return uniqueIdMap; }

	public Info getInfoById(int key)
	{
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		SceneResourceConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(SceneResourceConf.Info info in infoArray)
		{
			uniqueIdMap[info.id] = info;
			++count;
		}
		Debug.Log("load " + count + " items from scene resource succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		SceneResourceAsset cfgAsset = assetObj as SceneResourceAsset;
		if (cfgAsset != null)
		{
			int count = 0;
			SceneResourceConf.Info info;
			foreach(SceneResourceAsset.Info iteminfo in cfgAsset.infoList)
			{
				iteminfo.toConf(out info);
				uniqueIdMap[info.id] = info;
				++count;
			}
			Debug.Log("load " + count + " items from scene resource succeeded.");
		}
		else
		{
			// Reached when assetObj is null or not a SceneResourceAsset; the map is left as it
			// was.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public SceneResourceConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(SceneResourceConf.Info[])) as SceneResourceConf.Info[];
	}
}
