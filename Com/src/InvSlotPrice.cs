/*
 * Prices inventory slots, keyed by slot type and slot index together. InvSlotPriceAsset keeps rows
 * in a Unity-serialized list with the price as double, and toConf turns each one back into an
 * InvSlotPriceConf.Info with a long price. InvSlotPriceConf fills one joinMap from either that
 * asset or a JSON array, using JoinKey with a value comparer so that any key built from the same
 * two numbers finds the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

//InvSlotPriceAsset begins
public class InvSlotPriceAsset : ScriptableObject
{
	public List<Info> infoList = new List<Info>();

	public void setInfoList(InvSlotPriceConf.Info[] infoList)
	{
		foreach(InvSlotPriceConf.Info tmp in infoList)
		{
			Info info = new Info(tmp);
			this.infoList.Add(info);
		}
	}

	[Serializable]
	public class Info
	{
		public int slotType;
		public int slotIndex;
		/// <summary>
		/// Stored as double; toConf casts it back to long and drops any fraction, so 99.7 loads as
		/// 99.
		/// </summary>
		public double price;

		public Info(InvSlotPriceConf.Info info)
		{
			this.slotType = info.slotType;
			this.slotIndex = info.slotIndex;
			this.price = info.price;
		}

		public void toConf(out InvSlotPriceConf.Info info)
		{
			info = new InvSlotPriceConf.Info();
			info.slotType = this.slotType;
			info.slotIndex = this.slotIndex;
			info.price = (long)this.price;
		}

	}
}//InvSlotPriceAsset ends

//InvSlotPriceConf begins
public class InvSlotPriceConf
{
	/// <summary>
	/// The fields are public and writable; changing one on a key already in joinMap leaves the
	/// entry stored under its old hash, where lookups may not find it.
	/// </summary>
	public class JoinKey
	{
		public int slotType;
		public int slotIndex;
		public JoinKey(int slotType, int slotIndex)
		{
			this.slotType = slotType;
			this.slotIndex = slotIndex;
		}

		public class EqualityComparer : IEqualityComparer<JoinKey>
		{
			public bool Equals(JoinKey l, JoinKey r)
			{
				return l.slotType == r.slotType && l.slotIndex == r.slotIndex;
			}
			public int GetHashCode(JoinKey l)
			{
				return HashHelper.GetHashCode(l.slotType, l.slotIndex);
			}
		}
	}

	[Serializable]
	public class Info
	{
		public int slotType;
		public int slotIndex;
		public long price;
	}

	/// <summary>
	/// Never cleared; a later row with the same type and index replaces the earlier price.
	/// </summary>
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());
	public InvSlotPriceConf()
	{
	}

	public Dictionary<JoinKey, Info> getJoinMap()
	{
		return joinMap;
	}

	public Info getInfoByJoin(JoinKey key)
	{
		// Throws KeyNotFoundException when that slot has no price row.
		return joinMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] arr = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in arr)
		{
			JoinKey key = new JoinKey(info.slotType, info.slotIndex);
			joinMap[key] = info;
			++count;
		}
		// Counts rows read, which can exceed joinMap.Count when pairs repeat.
		Debug.Log("load " + count + " items from inv slotPrice succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		InvSlotPriceAsset dataAsset = assetObj as InvSlotPriceAsset;
		if(dataAsset != null)
		{
			int count = 0;
			foreach(InvSlotPriceAsset.Info tmp in dataAsset.infoList)
			{
				Info info;
				tmp.toConf(out info);
				JoinKey key = new JoinKey(info.slotType, info.slotIndex);
				joinMap[key] = info;
				++count;
			}
			Debug.Log("load " + count + " items from inv slotPrice succeeded.");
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


}//InvSlotPriceConf ends
