/*
 * Holds inventory material trace rows keyed by the pair of invId and roleLevel, filled either from
 * a JSON array or from an InvMaterialTraceAsset. Both loaders turn each source row into an Info,
 * build a JoinKey from its two fields and store the row in joinMap, so a later row with the same
 * pair replaces an earlier one. Callers read through getInfoByJoin or through the live map that
 * getJoinMap returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

//InvMaterialTraceConf begins
public class InvMaterialTraceConf
{
	/// <summary>
	/// Two-field key; a lookup only needs a new JoinKey with equal fields, because the comparer
	/// below matches keys by value and not by reference.
	/// </summary>
	public class JoinKey
	{
		public int invId;
		public int roleLevel;
		public JoinKey(int invId, int roleLevel)
		{
			this.invId = invId;
			this.roleLevel = roleLevel;
		}

		public class EqualityComparer : IEqualityComparer<JoinKey>
		{
			public bool Equals(JoinKey l, JoinKey r)
			{
				return l.invId == r.invId && l.roleLevel == r.roleLevel;
			}
			public int GetHashCode(JoinKey l)
			{
				return HashHelper.GetHashCode(l.invId, l.roleLevel);
			}
		}
	}

	[Serializable]
	public class Info
	{
		public int invId;
		public int roleLevel;
		public int traceType;
		public int traceParam;
	}

	/// <summary>
	/// Built with the value comparer, so keys never match by reference; the map is never cleared,
	/// so repeated loads merge into it.
	/// </summary>
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());
	public InvMaterialTraceConf()
	{
	}

	public Dictionary<JoinKey, Info> getJoinMap()
	{
		return joinMap;
	}

	/// <summary>
	/// Throws KeyNotFoundException when no row has that pair.
	/// </summary>
	public Info getInfoByJoin(JoinKey key)
	{
		return joinMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] arr = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in arr)
		{
			JoinKey key = new JoinKey(info.invId, info.roleLevel);
			joinMap[key] = info;
			++count;
		}
		Debug.Log("load " + count + " items from inv materialTrace succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		InvMaterialTraceAsset dataAsset = assetObj as InvMaterialTraceAsset;
		if(dataAsset != null)
		{
			int count = 0;
			foreach(InvMaterialTraceAsset.Info tmp in dataAsset.infoList)
			{
				Info info;
				tmp.toConf(out info);
				JoinKey key = new JoinKey(info.invId, info.roleLevel);
				joinMap[key] = info;
				++count;
			}
			Debug.Log("load " + count + " items from inv materialTrace succeeded.");
		}
		else
		{
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	public Info[] loadFromJsonToArray(string jsonString)
	{
		Pathfinding.Serialization.JsonFx.JsonReaderSettings settings = new Pathfinding.Serialization.JsonFx.JsonReaderSettings();
		Pathfinding.Serialization.JsonFx.JsonReader reader = new Pathfinding.Serialization.JsonFx.JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}


}//InvMaterialTraceConf ends
