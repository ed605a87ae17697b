/*
 * Indexes strengthen-slot rows by equipSlot, attrIndex and equipLevelDiv10. loadFromJson and
 * loadFromAsset both turn each row into a JoinKey and write it to joinMap, from which
 * getInfoByJoin reads single rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;



public class InvStrengthenSlotConf {
	public class JoinKey {
		public int equipSlot;
		public int attrIndex;
		public int equipLevelDiv10;
		public JoinKey(int equipSlot, int attrIndex, int equipLevelDiv10) {
			this.equipSlot = equipSlot;
			this.attrIndex = attrIndex;
			this.equipLevelDiv10 = equipLevelDiv10;
		}
		/// <summary>
		/// Two keys match only when all three fields are equal, e.g. (2, 1, 5) against (2, 1, 5);
		/// without this comparer in the map, a new key would never find a stored row.
		/// </summary>
		public class EqualityComparer : IEqualityComparer<JoinKey> {
			public bool Equals(JoinKey l, JoinKey r) {
				return l.equipSlot == r.equipSlot && l.attrIndex == r.attrIndex && l.equipLevelDiv10 == r.equipLevelDiv10;
			}
			public int GetHashCode(JoinKey l) {
				return HashHelper.GetHashCode(l.equipSlot, l.attrIndex, l.equipLevelDiv10);
			}
		}
	}

	[Serializable]
	public class Info {
		public int equipSlot;
		public int attrIndex;
		public int equipLevelDiv10;
		public float kernel;
		public float priceKernel;
	}

	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());
	public Dictionary<JoinKey, Info> getJoinMap() { return joinMap; }

	public Info getInfoByJoin(JoinKey key) {
		// Throws KeyNotFoundException when the slot, attribute and level combination is absent.
		return joinMap[key];
	}

	public void loadFromJson(string jsonString) {;
		int count = 0;
		Info[] infos = loadFromJsonToArray(jsonString);
		foreach (Info info in infos) {
			JoinKey key = new JoinKey(info.equipSlot, info.attrIndex, info.equipLevelDiv10);
			// Duplicate keys keep the last row while count includes every row. The map is never
			// cleared, so repeated loads accumulate.
			joinMap[key] = info;
			count++;
		}
		Debug.Log("load " + count + " items from inv strengthenSlot succeeded.");
	}

	public void loadFromAsset(UnityEngine.Object assetObj) {
		InvStrengthenSlotAsset asset = assetObj as InvStrengthenSlotAsset;
		if (asset != null) {
			int count = 0;
			foreach (InvStrengthenSlotAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);

				JoinKey key = new JoinKey(info.equipSlot, info.attrIndex, info.equipLevelDiv10);
				joinMap[key] = info;
				count++;
			}
			Debug.Log("load " + count + " items from inv strengthenSlot succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		var settings = new JsonReaderSettings();
		var reader = new JsonReader(jsonString, settings);
		// A result other than Info[] becomes null through the as cast, and loadFromJson's foreach
		// then throws NullReferenceException.
		return reader.Deserialize (typeof(Info[])) as Info[];
	}

}
