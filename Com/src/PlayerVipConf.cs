/*
 * Holds VIP level rows in a dictionary keyed by the vip field, filled either from a JSON array
 * parsed with JsonFx or from a PlayerVipAsset. Neither loader clears the map, so repeated loads
 * merge and a later row with a vip value already present replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class PlayerVipConf
{
	[System.Serializable]
	public class Info
	{
		public int vip;
		public long recharge;
		public string title;
		public string desc;
		public long buyPhysicalPhower;
		public long buyRobCount;
		public long buySingleArenaCount;
		public float singleArenaCooldown;
		public float petLevelupCooldown;
		public long dailyChallengeMopUpCount;
		public long buyChallengeMopUpCount;
		public long dailyAlchemySilverCoins;
		public long dailyResetRuinCount;
		public long mineCount;
		public float mineBaseOutputScale;
		public long dailyFreeWantedRefreshCount;
		public long friendCount;

		public Info()
		{
		}
	}
	
	protected Dictionary<int, Info> uniqueVipMap = new Dictionary<int, Info>();

	/// <summary>
	/// Returns the live map, so changes made by the caller affect every later lookup.
	/// </summary>
	public Dictionary<int, Info> getUniqueVipMap(){ return uniqueVipMap; }

	/// <summary>
	/// Throws KeyNotFoundException for a vip level with no row.
	/// </summary>
	public Info getInfoByVip(int key)
	{
		return uniqueVipMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		PlayerVipConf.Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(PlayerVipConf.Info info in infoArray)
		{
			uniqueVipMap[info.vip] = info;
			++count;
		}
		Debug.Log("load " + count + " items from player vip succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		PlayerVipAsset cfgAsset = assetObj as PlayerVipAsset;
		if (cfgAsset != null)
		{
			int count = 0;
			PlayerVipConf.Info info;
			foreach(PlayerVipAsset.Info iteminfo in cfgAsset.infoList)
			{
				// toConf builds a new Info on each call, so the map holds row objects separate
				// from the asset's list and editing one does not change the other.
				iteminfo.toConf(out info);
				uniqueVipMap[info.vip] = info;
				++count;
			}
			Debug.Log("load " + count + " items from player vip succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public PlayerVipConf.Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(PlayerVipConf.Info[])) as PlayerVipConf.Info[];
	}
}
