/*
 * Maps a refinement star value to its rate. Rows live in a Unity ScriptableObject list and are
 * turned into conf rows by toConf when loadFromAsset runs, while loadFromJson reads the same
 * two-field rows from a JSON array. In both paths the star itself is the dictionary key, so each
 * star has at most one rate and the last row read for it wins.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

//InvRefinementStarRateAsset begins
public class InvRefinementStarRateAsset : ScriptableObject
{
	public List<Info> infoList = new List<Info>();

	public void setInfoList(InvRefinementStarRateConf.Info[] infoList)
	{
		foreach(InvRefinementStarRateConf.Info tmp in infoList)
		{
			Info info = new Info(tmp);
			this.infoList.Add(info);
		}
	}

	[Serializable]
	public class Info
	{
		public int star;
		public int rate;

		public Info(InvRefinementStarRateConf.Info info)
		{
			this.star = info.star;
			this.rate = info.rate;
		}

		public void toConf(out InvRefinementStarRateConf.Info info)
		{
			info = new InvRefinementStarRateConf.Info();
			info.star = this.star;
			info.rate = this.rate;
		}

	}
}//InvRefinementStarRateAsset ends

//InvRefinementStarRateConf begins
public class InvRefinementStarRateConf
{
	[Serializable]
	public class Info
	{
		public int star;
		public int rate;
	}

	/// <summary>
	/// Never cleared between loads; a star missing from a later source keeps the rate from an
	/// earlier one.
	/// </summary>
	protected Dictionary<int, Info> uniqueStarMap = new Dictionary<int, Info>();
	public InvRefinementStarRateConf()
	{
	}

	public Dictionary<int, Info> getUniqueStarMap()
	{
		return uniqueStarMap;
	}

	public Info getInfoByStar(int key)
	{
		// Throws KeyNotFoundException when the star has no row.
		return uniqueStarMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] arr = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in arr)
		{
			uniqueStarMap[info.star] = info;
			++count;
		}
		Debug.Log("load " + count + " items from inv refinementStarRate succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		InvRefinementStarRateAsset dataAsset = assetObj as InvRefinementStarRateAsset;
		if(dataAsset != null)
		{
			int count = 0;
			foreach(InvRefinementStarRateAsset.Info tmp in dataAsset.infoList)
			{
				Info info;
				tmp.toConf(out info);
				uniqueStarMap[info.star] = info;
				++count;
			}
			Debug.Log("load " + count + " items from inv refinementStarRate succeeded.");
		}
		else
		{
			// Reached for a null object or for any object that is not an
			// InvRefinementStarRateAsset; nothing is loaded.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	public Info[] loadFromJsonToArray(string jsonString)
	{
		Pathfinding.Serialization.JsonFx.JsonReaderSettings settings = new Pathfinding.Serialization.JsonFx.JsonReaderSettings();
		Pathfinding.Serialization.JsonFx.JsonReader reader = new Pathfinding.Serialization.JsonFx.JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}


}//InvRefinementStarRateConf ends
