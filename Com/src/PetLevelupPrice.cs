/*
 * Keeps pet levelup price rows, with costSilver, costTimeSecs and gainExp for each level and
 * quality pair, both in a ScriptableObject list with those numbers as double and in a runtime
 * joinMap with them as long. PetLevelupPriceConf loads rows from a JSON array or from the asset
 * through toConf, and the JoinKey comparer lets a freshly built key with the same level and
 * quality find a stored row. Loads never clear joinMap, and a repeated pair replaces the earlier
 * row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx; 

public class PetLevelupPriceAsset : ScriptableObject
{
	[System.Serializable]
	public class Info
	{
	
		public int level = 0;
	
		public int quality = 0;
	
		public double costSilver = 0.0F;
	
		public double costTimeSecs = 0.0F;
	
		public double gainExp = 0.0F;
	
		
		public Info(PetLevelupPriceConf.Info info)
		{
			this.level = info.level;
			this.quality = info.quality;
			this.costSilver = info.costSilver;
			this.costTimeSecs = info.costTimeSecs;
			this.gainExp = info.gainExp;
		}
		
		public void toConf(out PetLevelupPriceConf.Info info)
		{
			info = new PetLevelupPriceConf.Info();
			info.level = this.level;
			info.quality = this.quality;
			// Each of the three casts truncates on its own: costTimeSecs 90.6 becomes 90 and
			// gainExp 0.4 becomes 0.
			info.costSilver = (long) this.costSilver;
			info.costTimeSecs = (long) this.costTimeSecs;
			info.gainExp = (long) this.gainExp;
		}
	}

	public List<Info> infoList = new List<Info>();
	
	public void setInfoList(PetLevelupPriceConf.Info[] infoList)
	{
		foreach (PetLevelupPriceConf.Info e in infoList)
		{			
			Info i = new Info(e);
			this.infoList.Add(i);
		}	
	}
}


public class PetLevelupPriceConf
{
	// Runtime
	public class JoinKey
	{
		public JoinKey(int level, int quality)
		{
			this.level = level;
			this.quality = quality;
		}
		
		/// <summary>
		/// JoinKey keeps reference equality by default, so joinMap is built with this comparer to
		/// match keys by level and quality.
		/// </summary>
		public class EqualityComparer : IEqualityComparer<JoinKey>
		{
			public bool Equals(JoinKey l, JoinKey r)
			{
				return l.level == r.level
					&& l.quality == r.quality;
			}
			
			public int GetHashCode(JoinKey l)
			{
				return HashHelper.GetHashCode(l.level, l.quality);
			}
		}
		
		public int level = 0;
		public int quality = 0;
	}

	[System.Serializable]
	public class Info
	{
	
		public int level = 0;
	
		public int quality = 0;
	
		public long costSilver = 0L;
	
		public long costTimeSecs = 0L;
	
		public long gainExp = 0L;
	}	
	
	// Dictionary
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());

	public Dictionary<JoinKey, Info> getJoinMap()
	{
		return joinMap;
	}

	/// <summary>
	/// A missing pair throws KeyNotFoundException; the argument must be a JoinKey, not the two
	/// ints.
	/// </summary>
	public Info getInfoByJoin(JoinKey key)
	{
		return joinMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] jsonInfo = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach (Info e in jsonInfo)
		{
			// Building a new key object for each row works because the comparer ignores identity;
			// two rows for level 5, quality 2 collapse into one entry, the later one.
			JoinKey key = new JoinKey(e.level, e.quality);
			joinMap[key] = e;
			++count;
		}
		Debug.Log("load " + count + " items from pet levelupPrice succeeded.");
	}
	
	public void loadFromAsset(Object assetObj)
	{
		PetLevelupPriceAsset assetInfo = assetObj as PetLevelupPriceAsset;
		if (assetInfo != null)
		{
			int count = 0;
			foreach (PetLevelupPriceAsset.Info e in assetInfo.infoList)
			{
				Info i;
				e.toConf(out i);
				
				JoinKey key = new JoinKey(i.level, i.quality);
				joinMap[key] = i;
				++count;
			}
			Debug.Log("load " + count + " items from pet levelupPrice succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	
	public Info[] loadFromJsonToArray(string jsonString)
	{
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}
}
