/*
 * Holds strengthen price rows keyed by equipLevelDiv10 and star. They are loaded either from a
 * JSON array or from an InvStrengthenPriceAsset into one shared map that getInfoByJoin and
 * getJoinMap read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;



public class InvStrengthenPriceConf {
	/// <summary>
	/// Keys match by value only through EqualityComparer, which the map is built with, so
	/// JoinKey(4, 2) finds a row stored under another JoinKey(4, 2).
	/// </summary>
	public class JoinKey {
		public int equipLevelDiv10;
		public int star;
		public JoinKey(int equipLevelDiv10, int star) {
			this.equipLevelDiv10 = equipLevelDiv10;
			this.star = star;
		}
		public class EqualityComparer : IEqualityComparer<JoinKey> {
			public bool Equals(JoinKey l, JoinKey r) {
				return l.equipLevelDiv10 == r.equipLevelDiv10 && l.star == r.star;
			}
			public int GetHashCode(JoinKey l) {
				return HashHelper.GetHashCode(l.equipLevelDiv10, l.star);
			}
		}
	}

	[Serializable]
	public class Info {
		public int equipLevelDiv10;
		public int star;
		public long price1;
		public long price2;
		public long price3;
		public long price4;
		public long price5;
		public long price6;
	}

	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());
	public Dictionary<JoinKey, Info> getJoinMap() { return joinMap; }

	public Info getInfoByJoin(JoinKey key) {
		// Throws KeyNotFoundException for a level and star pair with no row.
		return joinMap[key];
	}

	public void loadFromJson(string jsonString) {;
		int count = 0;
		Info[] infos = loadFromJsonToArray(jsonString);
		foreach (Info info in infos) {
			JoinKey key = new JoinKey(info.equipLevelDiv10, info.star);
			// Later rows with the same level and star replace earlier ones, but count still
			// includes each row, so the log may exceed the map size. Entries from earlier loads
			// are kept.
			joinMap[key] = info;
			count++;
		}
		Debug.Log("load " + count + " items from inv strengthenPrice succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj) {
		InvStrengthenPriceAsset asset = assetObj as InvStrengthenPriceAsset;
		if (asset != null) {
			int count = 0;
			foreach (InvStrengthenPriceAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);

				JoinKey key = new JoinKey(info.equipLevelDiv10, info.star);
				joinMap[key] = info;
				count++;
			}
			Debug.Log("load " + count + " items from inv strengthenPrice succeeded.");
		} else {
			// A null object or one of another type lands here and leaves the map unchanged.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		var settings = new JsonReaderSettings();
		var reader = new JsonReader(jsonString, settings);
		return reader.Deserialize (typeof(Info[])) as Info[];
	}

}
