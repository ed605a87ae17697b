/*
 * Holds strengthen-attribute rows in a map keyed by the combination of quality, equipSlot,
 * attrIndex and equipLevelDiv10. Rows come either from a JSON array parsed by loadFromJsonToArray
 * or from an InvStrengthenAttributeAsset. Both loaders build a JoinKey per row and write into the
 * same map, which getInfoByJoin and getJoinMap then read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;



public class InvStrengthenAttributeConf {
	/// <summary>
	/// JoinKey does not override Equals or GetHashCode, so keys built from (1, 2, 0, 3) twice match
	/// only through EqualityComparer; the default comparer would compare references.
	/// </summary>
	public class JoinKey {
		public int quality;
		public int equipSlot;
		public int attrIndex;
		public int equipLevelDiv10;
		public JoinKey(int quality, int equipSlot, int attrIndex, int equipLevelDiv10) {
			this.quality = quality;
			this.equipSlot = equipSlot;
			this.attrIndex = attrIndex;
			this.equipLevelDiv10 = equipLevelDiv10;
		}
		public class EqualityComparer : IEqualityComparer<JoinKey> {
			public bool Equals(JoinKey l, JoinKey r) {
				return l.quality == r.quality && l.equipSlot == r.equipSlot && l.attrIndex == r.attrIndex && l.equipLevelDiv10 == r.equipLevelDiv10;
			}
			public int GetHashCode(JoinKey l) {
				return HashHelper.GetHashCode(l.quality, l.equipSlot, l.attrIndex, l.equipLevelDiv10);
			}
		}
	}

	[Serializable]
	public class Info {
		public int quality;
		public int equipSlot;
		public int attrIndex;
		public int equipLevelDiv10;
		public float kernel0;
		public float kernel1;
		public float kernel2;
		public float kernel3;
		public float kernel4;
		public float kernel5;
		public float kernel6;
		public float kernel7;
		public float kernel8;
		public float kernel9;
		public float kernel10;
		public float priceKernel;
	}

	/// <summary>
	/// The comparer passed here is what lets a freshly built JoinKey find an existing entry.
	/// </summary>
	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());
	public Dictionary<JoinKey, Info> getJoinMap() { return joinMap; }

	public Info getInfoByJoin(JoinKey key) {
		// Throws KeyNotFoundException when no row has that key combination.
		return joinMap[key];
	}

	public void loadFromJson(string jsonString) {;
		int count = 0;
		Info[] infos = loadFromJsonToArray(jsonString);
		foreach (Info info in infos) {
			JoinKey key = new JoinKey(info.quality, info.equipSlot, info.attrIndex, info.equipLevelDiv10);
			// Assignment overwrites, so with three rows of which two share a key the map ends with
			// two entries while the log reports 3. The map is not cleared first, so a second load
			// merges into the first.
			joinMap[key] = info;
			count++;
		}
		Debug.Log("load " + count + " items from inv strengthenAttribute succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj) {
		InvStrengthenAttributeAsset asset = assetObj as InvStrengthenAttributeAsset;
		if (asset != null) {
			int count = 0;
			foreach (InvStrengthenAttributeAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);

				JoinKey key = new JoinKey(info.quality, info.equipSlot, info.attrIndex, info.equipLevelDiv10);
				joinMap[key] = info;
				count++;
			}
			Debug.Log("load " + count + " items from inv strengthenAttribute succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		var settings = new JsonReaderSettings();
		var reader = new JsonReader(jsonString, settings);
		// If the result is not an Info[], the as cast yields null and the foreach in loadFromJson
		// throws.
		return reader.Deserialize (typeof(Info[])) as Info[];
	}

}
