/*
 * Defines a refinement attribute table in two forms: InvRefinementAttributeAsset, a Unity
 * ScriptableObject holding a serializable list, and InvRefinementAttributeConf, a runtime lookup
 * keyed by group and levelRange. setInfoList copies conf rows into the asset, and loadFromAsset
 * copies them back through toConf; loadFromJson reads the same rows from a JSON array instead.
 * Both loaders insert into one joinMap, where a repeated pair overwrites the earlier row. Each row
 * carries ten integer attribute values, and both conversions copy all of them field by field.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

//InvRefinementAttributeAsset begins
public class InvRefinementAttributeAsset : ScriptableObject
{
	/// <summary>
	/// Serialized by Unity with the asset; setInfoList only appends, so calling it twice on one
	/// asset keeps both batches.
	/// </summary>
	public List<Info> infoList = new List<Info>();

	public void setInfoList(InvRefinementAttributeConf.Info[] infoList)
	{
		foreach(InvRefinementAttributeConf.Info tmp in infoList)
		{
			Info info = new Info(tmp);
			this.infoList.Add(info);
		}
	}

	[Serializable]
	public class Info
	{
		public int group;
		public int levelRange;
		public int attrValue1;
		public int attrValue2;
		public int attrValue3;
		public int attrValue4;
		public int attrValue5;
		public int attrValue6;
		public int attrValue7;
		public int attrValue8;
		public int attrValue9;
		public int attrValue10;

		/// <summary>
		/// Field-by-field copy from a conf row, so the asset entry does not share the conf object;
		/// a field added to one Info type must also be added here and in toConf.
		/// </summary>
		public Info(InvRefinementAttributeConf.Info info)
		{
			this.group = info.group;
			this.levelRange = info.levelRange;
			this.attrValue1 = info.attrValue1;
			this.attrValue2 = info.attrValue2;
			this.attrValue3 = info.attrValue3;
			this.attrValue4 = info.attrValue4;
			this.attrValue5 = info.attrValue5;
			this.attrValue6 = info.attrValue6;
			this.attrValue7 = info.attrValue7;
			this.attrValue8 = info.attrValue8;
			this.attrValue9 = info.attrValue9;
			this.attrValue10 = info.attrValue10;
		}

		/// <summary>
		/// Builds a new conf row instead of handing out the asset entry, so edits to the result
		/// leave the serialized list unchanged.
		/// </summary>
		public void toConf(out InvRefinementAttributeConf.Info info)
		{
			info = new InvRefinementAttributeConf.Info();
			info.group = this.group;
			info.levelRange = this.levelRange;
			info.attrValue1 = this.attrValue1;
			info.attrValue2 = this.attrValue2;
			info.attrValue3 = this.attrValue3;
			info.attrValue4 = this.attrValue4;
			info.attrValue5 = this.attrValue5;
			info.attrValue6 = this.attrValue6;
			info.attrValue7 = this.attrValue7;
			info.attrValue8 = this.attrValue8;
			info.attrValue9 = this.attrValue9;
			info.attrValue10 = this.attrValue10;
		}

	}
}//InvRefinementAttributeAsset ends

//InvRefinementAttributeConf begins
public class InvRefinementAttributeConf
{
	/// <summary>
	/// Matched by value through EqualityComparer, so a lookup needs only a new JoinKey with the
	/// same group and levelRange.
	/// </summary>
	public class JoinKey
	{
		public int group;
		public int levelRange;
		public JoinKey(int group, int levelRange)
		{
			this.group = group;
			this.levelRange = levelRange;
		}

		public class EqualityComparer : IEqualityComparer<JoinKey>
		{
			public bool Equals(JoinKey l, JoinKey r)
			{
				return l.group == r.group && l.levelRange == r.levelRange;
			}
			public int GetHashCode(JoinKey l)
			{
				return HashHelper.GetHashCode(l.group, l.levelRange);
			}
		}
	}

	[Serializable]
	public class Info
	{
		public int group;
		public int levelRange;
		public int attrValue1;
		public int attrValue2;
		public int attrValue3;
		public int attrValue4;
		public int attrValue5;
		public int attrValue6;
		public int attrValue7;
		public int attrValue8;
		public int attrValue9;
		public int attrValue10;
	}

	/// <summary>
	/// Never cleared; loading again merges new rows in and overwrites those with matching keys.
	/// </summary>
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());
	public InvRefinementAttributeConf()
	{
	}

	public Dictionary<JoinKey, Info> getJoinMap()
	{
		return joinMap;
	}

	public Info getInfoByJoin(JoinKey key)
	{
		// Throws KeyNotFoundException when no row has the requested pair.
		return joinMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		// If deserialization returns something other than an Info array, the as cast leaves arr
		// null and the loop below throws NullReferenceException.
		Info[] arr = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in arr)
		{
			JoinKey key = new JoinKey(info.group, info.levelRange);
			joinMap[key] = info;
			++count;
		}
		// count is the number of rows read, not of distinct keys; two rows sharing a pair count
		// twice but leave one entry.
		Debug.Log("load " + count + " items from inv refinementAttribute succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		InvRefinementAttributeAsset dataAsset = assetObj as InvRefinementAttributeAsset;
		if(dataAsset != null)
		{
			int count = 0;
			foreach(InvRefinementAttributeAsset.Info tmp in dataAsset.infoList)
			{
				Info info;
				tmp.toConf(out info);
				JoinKey key = new JoinKey(info.group, info.levelRange);
				joinMap[key] = info;
				++count;
			}
			Debug.Log("load " + count + " items from inv refinementAttribute succeeded.");
		}
		else
		{
			// A null object and an object of another type both land here, and the map is left as
			// it was.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	public Info[] loadFromJsonToArray(string jsonString)
	{
		Pathfinding.Serialization.JsonFx.JsonReaderSettings settings = new Pathfinding.Serialization.JsonFx.JsonReaderSettings();
		Pathfinding.Serialization.JsonFx.JsonReader reader = new Pathfinding.Serialization.JsonFx.JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}


}//InvRefinementAttributeConf ends
