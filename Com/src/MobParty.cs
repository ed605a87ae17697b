/*
 * Holds mob party configuration rows in two forms. MobPartyAsset is a Unity ScriptableObject whose
 * serializable list keeps each row with gainEXP and gainSilverCoins as double. MobPartyConf keeps
 * runtime rows with those values as long, in a dictionary keyed by id for lookup. Rows reach
 * MobPartyConf either straight from a JSON array through loadFromJson, or from an asset through
 * loadFromAsset, which converts each asset row with toConf; setInfoList copies runtime rows the
 * other way, into the asset. Both loaders write into the same uniqueIdMap without clearing it, so
 * repeated loads merge, and getInfoById only works for ids some load has added.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx; 

/// <summary>
/// Unity serializes the public infoList field, so rows added here persist with the asset; nothing
/// in this class removes or reorders them.
/// </summary>
public class MobPartyAsset : ScriptableObject
{
	/// <summary>
	/// Mirrors MobPartyConf.Info field for field, except that the two reward values are double here
	/// and long at runtime; the constructor and toConf each list every field by hand, so a field
	/// added to either Info class needs a line in both methods.
	/// </summary>
	[System.Serializable]
	public class Info
	{
		public int id = 0;
		public string name;
		public string desc;
		public int level = 0;
		public int resId = 0;
		public string iconFilename;
		public string iconSpriteName;
		public double gainEXP = 0.0F;
		public double gainSilverCoins = 0.0F;
		public int lootId = 0;
		public int rareLootId = 0;
		/// <summary>
		/// numOfWaves is copied as is; nothing in these classes checks it against which wave slots
		/// are non-zero.
		/// </summary>
		public int numOfWaves = 0;
		/// <summary>
		/// Three waves of nine slots each, 27 fields in all, stored as separate ints rather than an
		/// array; a slot never assigned stays 0.
		/// </summary>
		public int wave1Slot0HeroId = 0;
		public int wave1Slot1HeroId = 0;
		public int wave1Slot2HeroId = 0;
		public int wave1Slot3HeroId = 0;
		public int wave1Slot4HeroId = 0;
		public int wave1Slot5HeroId = 0;
		public int wave1Slot6HeroId = 0;
		public int wave1Slot7HeroId = 0;
		public int wave1Slot8HeroId = 0;
		public int wave2Slot0HeroId = 0;
		public int wave2Slot1HeroId = 0;
		public int wave2Slot2HeroId = 0;
		public int wave2Slot3HeroId = 0;
		public int wave2Slot4HeroId = 0;
		public int wave2Slot5HeroId = 0;
		public int wave2Slot6HeroId = 0;
		public int wave2Slot7HeroId = 0;
		public int wave2Slot8HeroId = 0;
		public int wave3Slot0HeroId = 0;
		public int wave3Slot1HeroId = 0;
		public int wave3Slot2HeroId = 0;
		public int wave3Slot3HeroId = 0;
		public int wave3Slot4HeroId = 0;
		public int wave3Slot5HeroId = 0;
		public int wave3Slot6HeroId = 0;
		public int wave3Slot7HeroId = 0;
		public int wave3Slot8HeroId = 0;
		
		/// <summary>
		/// Copies every field from a runtime row; the long rewards widen to double implicitly, and
		/// the string fields share the same string references.
		/// </summary>
		public Info(MobPartyConf.Info info)
		{
			this.id = info.id;
			this.name = info.name;
			this.desc = info.desc;
			this.level = info.level;
			this.resId = info.resId;
			this.iconFilename = info.iconFilename;
			this.iconSpriteName = info.iconSpriteName;
			this.gainEXP = info.gainEXP;
			this.gainSilverCoins = info.gainSilverCoins;
			this.lootId = info.lootId;
			this.rareLootId = info.rareLootId;
			this.numOfWaves = info.numOfWaves;
			this.wave1Slot0HeroId = info.wave1Slot0HeroId;
			this.wave1Slot1HeroId = info.wave1Slot1HeroId;
			this.wave1Slot2HeroId = info.wave1Slot2HeroId;
			this.wave1Slot3HeroId = info.wave1Slot3HeroId;
			this.wave1Slot4HeroId = info.wave1Slot4HeroId;
			this.wave1Slot5HeroId = info.wave1Slot5HeroId;
			this.wave1Slot6HeroId = info.wave1Slot6HeroId;
			this.wave1Slot7HeroId = info.wave1Slot7HeroId;
			this.wave1Slot8HeroId = info.wave1Slot8HeroId;
			this.wave2Slot0HeroId = info.wave2Slot0HeroId;
			this.wave2Slot1HeroId = info.wave2Slot1HeroId;
			this.wave2Slot2HeroId = info.wave2Slot2HeroId;
			this.wave2Slot3HeroId = info.wave2Slot3HeroId;
			this.wave2Slot4HeroId = info.wave2Slot4HeroId;
			this.wave2Slot5HeroId = info.wave2Slot5HeroId;
			this.wave2Slot6HeroId = info.wave2Slot6HeroId;
			this.wave2Slot7HeroId = info.wave2Slot7HeroId;
			this.wave2Slot8HeroId = info.wave2Slot8HeroId;
			this.wave3Slot0HeroId = info.wave3Slot0HeroId;
			this.wave3Slot1HeroId = info.wave3Slot1HeroId;
			this.wave3Slot2HeroId = info.wave3Slot2HeroId;
			this.wave3Slot3HeroId = info.wave3Slot3HeroId;
			this.wave3Slot4HeroId = info.wave3Slot4HeroId;
			this.wave3Slot5HeroId = info.wave3Slot5HeroId;
			this.wave3Slot6HeroId = info.wave3Slot6HeroId;
			this.wave3Slot7HeroId = info.wave3Slot7HeroId;
			this.wave3Slot8HeroId = info.wave3Slot8HeroId;
		}
		
		/// <summary>
		/// Always builds a fresh MobPartyConf.Info, so the returned row shares no object with the
		/// asset entry besides immutable strings. The (long) casts drop any fraction toward zero: a
		/// gainEXP of 12.9 becomes 12, and -3.7 becomes -3.
		/// </summary>
		public void toConf(out MobPartyConf.Info info)
		{
			info = new MobPartyConf.Info();
			info.id = this.id;
			info.name = this.name;
			info.desc = this.desc;
			info.level = this.level;
			info.resId = this.resId;
			info.iconFilename = this.iconFilename;
			info.iconSpriteName = this.iconSpriteName;
			info.gainEXP = (long) this.gainEXP;
			info.gainSilverCoins = (long) this.gainSilverCoins;
			info.lootId = this.lootId;
			info.rareLootId = this.rareLootId;
			info.numOfWaves = this.numOfWaves;
			info.wave1Slot0HeroId = this.wave1Slot0HeroId;
			info.wave1Slot1HeroId = this.wave1Slot1HeroId;
			info.wave1Slot2HeroId = this.wave1Slot2HeroId;
			info.wave1Slot3HeroId = this.wave1Slot3HeroId;
			info.wave1Slot4HeroId = this.wave1Slot4HeroId;
			info.wave1Slot5HeroId = this.wave1Slot5HeroId;
			info.wave1Slot6HeroId = this.wave1Slot6HeroId;
			info.wave1Slot7HeroId = this.wave1Slot7HeroId;
			info.wave1Slot8HeroId = this.wave1Slot8HeroId;
			info.wave2Slot0HeroId = this.wave2Slot0HeroId;
			info.wave2Slot1HeroId = this.wave2Slot1HeroId;
			info.wave2Slot2HeroId = this.wave2Slot2HeroId;
			info.wave2Slot3HeroId = this.wave2Slot3HeroId;
			info.wave2Slot4HeroId = this.wave2Slot4HeroId;
			info.wave2Slot5HeroId = this.wave2Slot5HeroId;
			info.wave2Slot6HeroId = this.wave2Slot6HeroId;
			info.wave2Slot7HeroId = this.wave2Slot7HeroId;
			info.wave2Slot8HeroId = this.wave2Slot8HeroId;
			info.wave3Slot0HeroId = this.wave3Slot0HeroId;
			info.wave3Slot1HeroId = this.wave3Slot1HeroId;
			info.wave3Slot2HeroId = this.wave3Slot2HeroId;
			info.wave3Slot3HeroId = this.wave3Slot3HeroId;
			info.wave3Slot4HeroId = this.wave3Slot4HeroId;
			info.wave3Slot5HeroId = this.wave3Slot5HeroId;
			info.wave3Slot6HeroId = this.wave3Slot6HeroId;
			info.wave3Slot7HeroId = this.wave3Slot7HeroId;
			info.wave3Slot8HeroId = this.wave3Slot8HeroId;
		}
	}

	/// <summary>
	/// Starts empty; setInfoList appends to it and loadFromAsset reads it in list order.
	/// </summary>
	public List<Info> infoList = new List<Info>();
	
	/// <summary>
	/// Appends one asset row per element in array order without clearing first, so calling it twice
	/// with the same array leaves every row listed twice; a null array throws when the foreach
	/// starts.
	/// </summary>
	public void setInfoList(MobPartyConf.Info[] infoList)
	{
		foreach (MobPartyConf.Info e in infoList)
		{			
			Info i = new Info(e);
			this.infoList.Add(i);
		}	
	}
}


/// <summary>
/// Runtime lookup table for mob party rows; it starts with an empty map and is filled only by the
/// two load methods.
/// </summary>
public class MobPartyConf
{
	// Runtime
	[System.Serializable]
	public class Info
	{
		public int id = 0;
		public string name;
		public string desc;
		public int level = 0;
		public int resId = 0;
		public string iconFilename;
		public string iconSpriteName;
		public long gainEXP = 0L;
		public long gainSilverCoins = 0L;
		public int lootId = 0;
		public int rareLootId = 0;
		public int numOfWaves = 0;
		public int wave1Slot0HeroId = 0;
		public int wave1Slot1HeroId = 0;
		public int wave1Slot2HeroId = 0;
		public int wave1Slot3HeroId = 0;
		public int wave1Slot4HeroId = 0;
		public int wave1Slot5HeroId = 0;
		public int wave1Slot6HeroId = 0;
		public int wave1Slot7HeroId = 0;
		public int wave1Slot8HeroId = 0;
		public int wave2Slot0HeroId = 0;
		public int wave2Slot1HeroId = 0;
		public int wave2Slot2HeroId = 0;
		public int wave2Slot3HeroId = 0;
		public int wave2Slot4HeroId = 0;
		public int wave2Slot5HeroId = 0;
		public int wave2Slot6HeroId = 0;
		public int wave2Slot7HeroId = 0;
		public int wave2Slot8HeroId = 0;
		public int wave3Slot0HeroId = 0;
		public int wave3Slot1HeroId = 0;
		public int wave3Slot2HeroId = 0;
		public int wave3Slot3HeroId = 0;
		public int wave3Slot4HeroId = 0;
		public int wave3Slot5HeroId = 0;
		public int wave3Slot6HeroId = 0;
		public int wave3Slot7HeroId = 0;
		public int wave3Slot8HeroId = 0;
	}	
	
	// Dictionary
	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();

	/// <summary>
	/// Returns the live dictionary rather than a copy, so changes a caller makes are seen by
	/// getInfoById and by later loads.
	/// </summary>
	public Dictionary<int, Info> getUniqueIdMap()
	{
		return uniqueIdMap;
	}

	/// <summary>
	/// Uses the dictionary indexer, so an id that no load has added throws KeyNotFoundException
	/// instead of returning null; getUniqueIdMap().TryGetValue avoids the throw when a miss is
	/// expected.
	/// </summary>
	public Info getInfoById(int key)
	{
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] jsonInfo = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach (Info e in jsonInfo)
		{
			// Assigning through the indexer replaces a repeated id instead of throwing: with rows
			// for ids 5, 7, 5 the map ends with two entries and the second id-5 row wins.
			uniqueIdMap[e.id] = e;
			// count tallies rows read, not distinct ids, so in the example above the log reports 3
			// while the map holds 2.
			++count;
		}
		Debug.Log("load " + count + " items from mob party succeeded.");
	}
	
	/// <summary>
	/// Accepts any UnityEngine.Object and casts with as, so a null argument and an object of
	/// another asset type both take the error branch and leave the map unchanged.
	/// </summary>
	public void loadFromAsset(Object assetObj)
	{
		MobPartyAsset assetInfo = assetObj as MobPartyAsset;
		if (assetInfo != null)
		{
			int count = 0;
			foreach (MobPartyAsset.Info e in assetInfo.infoList)
			{
				Info i;
				// Each asset row becomes a new runtime row with rewards truncated to long, so the
				// map never holds references into the asset's list.
				e.toConf(out i);
				
				uniqueIdMap[i.id] = i;
				++count;
			}
			Debug.Log("load " + count + " items from mob party succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	/// <summary>
	/// Deserializes the whole string with default JsonReaderSettings as an array of Info; if the
	/// result is not an Info[] the as cast gives null, and loadFromJson would then throw at its
	/// foreach.
	/// </summary>
	public Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}
}
