/*
 * Stores pet exp-revert cost rows keyed by the pair of level and quality. PetExpRevertAsset holds
 * them in a Unity-serialized list with costSilver as double; PetExpRevertConf keeps runtime rows
 * in joinMap, whose custom comparer lets two distinct JoinKey objects with equal fields find the
 * same entry. Rows enter joinMap from a JSON array or from the asset through toConf, and a later
 * row with the same pair overwrites an earlier one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx; 

public class PetExpRevertAsset : ScriptableObject
{
	[System.Serializable]
	public class Info
	{
	
		public int level = 0;
	
		public int quality = 0;
	
		public double costSilver = 0.0F;
	
		
		public Info(PetExpRevertConf.Info info)
		{
			this.level = info.level;
			this.quality = info.quality;
			this.costSilver = info.costSilver;
		}
		
		public void toConf(out PetExpRevertConf.Info info)
		{
			info = new PetExpRevertConf.Info();
			info.level = this.level;
			info.quality = this.quality;
			// The cast truncates toward zero, so a stored costSilver of 250.75 becomes 250.
			info.costSilver = (long) this.costSilver;
		}
	}

	public List<Info> infoList = new List<Info>();
	
	public void setInfoList(PetExpRevertConf.Info[] infoList)
	{
		foreach (PetExpRevertConf.Info e in infoList)
		{			
			Info i = new Info(e);
			this.infoList.Add(i);
		}	
	}
}


public class PetExpRevertConf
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
		/// JoinKey does not override Equals or GetHashCode itself, so keys match by value only
		/// through this comparer; a Dictionary or HashSet of JoinKey built without it would compare
		/// references.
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
				// Keys with equal level and quality pass the same two ints, so they get the same
				// hash, as Equals requires.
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
	}	
	
	// Dictionary
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());

	public Dictionary<JoinKey, Info> getJoinMap()
	{
		return joinMap;
	}

	/// <summary>
	/// Callers build a new JoinKey(level, quality) for the lookup; a pair with no row throws
	/// KeyNotFoundException.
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
			JoinKey key = new JoinKey(e.level, e.quality);
			joinMap[key] = e;
			++count;
		}
		Debug.Log("load " + count + " items from pet expRevert succeeded.");
	}
	
	public void loadFromAsset(Object assetObj)
	{
		PetExpRevertAsset assetInfo = assetObj as PetExpRevertAsset;
		if (assetInfo != null)
		{
			int count = 0;
			foreach (PetExpRevertAsset.Info e in assetInfo.infoList)
			{
				Info i;
				e.toConf(out i);
				
				JoinKey key = new JoinKey(i.level, i.quality);
				joinMap[key] = i;
				++count;
			}
			Debug.Log("load " + count + " items from pet expRevert succeeded.");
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
