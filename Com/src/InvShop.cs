/*
 * Holds shop entries, each with an id, a category, an item code, a count, two purchase conditions,
 * a price with its token type, a discount and a day window. InvShopAsset stores count and price as
 * double for Unity serialization, while InvShopConf uses long, so each conversion crosses that
 * type boundary. InvShopConf fills two indexes in the same pass: uniqueIdMap with one entry per
 * id, and multiCategoryMap with one list per category in input order.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Pathfinding.Serialization.JsonFx;

//InvShopAsset begins
public class InvShopAsset : ScriptableObject
{
	public List<Info> infoList = new List<Info>();

	public void setInfoList(InvShopConf.Info[] infoList)
	{
		foreach(InvShopConf.Info tmp in infoList)
		{
			Info info = new Info(tmp);
			this.infoList.Add(info);
		}
	}

	[Serializable]
	public class Info
	{
		public int id;
		public int category;
		public int invCode;
		/// <summary>
		/// Double here but long in the conf row; long values above 2^53 in magnitude do not convert
		/// back exactly.
		/// </summary>
		public double count;
		public int tag;
		public int cond1Type;
		public int cond1Param;
		public int cond2Type;
		public int cond2Param;
		public int priceTokenType;
		public double price;
		public int discount;
		public int beginDays;
		public int endDays;

		public Info(InvShopConf.Info info)
		{
			this.id = info.id;
			this.category = info.category;
			this.invCode = info.invCode;
			this.count = info.count;
			this.tag = info.tag;
			this.cond1Type = info.cond1Type;
			this.cond1Param = info.cond1Param;
			this.cond2Type = info.cond2Type;
			this.cond2Param = info.cond2Param;
			this.priceTokenType = info.priceTokenType;
			this.price = info.price;
			this.discount = info.discount;
			this.beginDays = info.beginDays;
			this.endDays = info.endDays;
		}

		public void toConf(out InvShopConf.Info info)
		{
			info = new InvShopConf.Info();
			info.id = this.id;
			info.category = this.category;
			info.invCode = this.invCode;
			// The cast truncates toward zero: 12.9 becomes 12 and -1.5 becomes -1.
			info.count = (long)this.count;
			info.tag = this.tag;
			info.cond1Type = this.cond1Type;
			info.cond1Param = this.cond1Param;
			info.cond2Type = this.cond2Type;
			info.cond2Param = this.cond2Param;
			info.priceTokenType = this.priceTokenType;
			info.price = (long)this.price;
			info.discount = this.discount;
			info.beginDays = this.beginDays;
			info.endDays = this.endDays;
		}

	}
}//InvShopAsset ends

//InvShopConf begins
public class InvShopConf
{
	[Serializable]
	public class Info
	{
		public int id;
		public int category;
		public int invCode;
		public long count;
		public int tag;
		public int cond1Type;
		public int cond1Param;
		public int cond2Type;
		public int cond2Param;
		public int priceTokenType;
		public long price;
		public int discount;
		public int beginDays;
		public int endDays;
	}

	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	/// <summary>
	/// Each list holds every row read with that category, including rows whose id was later
	/// overwritten in uniqueIdMap; the map is not cleared, so loading the same data twice lists
	/// each row twice.
	/// </summary>
	protected Dictionary<int, List<Info>> multiCategoryMap = new Dictionary<int, List<Info>>();
	public InvShopConf()
	{
	}

	public Dictionary<int, Info> getUniqueIdMap()
	{
		return uniqueIdMap;
	}

	public Info getInfoById(int key)
	{
		return uniqueIdMap[key];
	}

	public Dictionary<int, List<Info>> getMultiCategoryMap()
	{
		return multiCategoryMap;
	}

	public List<Info> getInfoByCategory(int key)
	{
		// Returns the stored list itself, so adding to it changes the index; an unknown category
		// throws KeyNotFoundException.
		return multiCategoryMap[key];
	}

	public void loadFromJson(string jsonString)
	{
		Info[] arr = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach(Info info in arr)
		{
			// For a duplicate id the row is replaced here, but both rows still end up in the
			// category list.
			uniqueIdMap[info.id] = info;

			List<Info> innerList = null;
			// TryGetValue leaves innerList null for a new category, which starts a fresh list; for
			// a known category it returns the existing list, so the write-back below stores the
			// same object again.
			multiCategoryMap.TryGetValue(info.category, out innerList);
			if(innerList == null)
			{
				innerList = new List<Info>();
			}
			innerList.Add(info);
			multiCategoryMap[info.category] = innerList;

			++count;
		}
		Debug.Log("load " + count + " items from inv shop succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj)
	{
		InvShopAsset dataAsset = assetObj as InvShopAsset;
		if(dataAsset != null)
		{
			int count = 0;
			foreach(InvShopAsset.Info tmp in dataAsset.infoList)
			{
				Info info;
				tmp.toConf(out info);
				uniqueIdMap[info.id] = info;

				List<Info> innerList = null;
				multiCategoryMap.TryGetValue(info.category, out innerList);
				if(innerList == null)
				{
					innerList = new List<Info>();
				}
				innerList.Add(info);
				multiCategoryMap[info.category] = innerList;

				++count;
			}
			Debug.Log("load " + count + " items from inv shop succeeded.");
		}
		else
		{
			// A null or wrongly typed asset leaves both indexes unchanged.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}
	public Info[] loadFromJsonToArray(string jsonString)
	{
		Pathfinding.Serialization.JsonFx.JsonReaderSettings settings = new Pathfinding.Serialization.JsonFx.JsonReaderSettings();
		Pathfinding.Serialization.JsonFx.JsonReader reader = new Pathfinding.Serialization.JsonFx.JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}


}//InvShopConf ends
