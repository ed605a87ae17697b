using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// Cost and yield of each alchemy (buying silver, honour, physical power or a daily count with gold
/// coins), keyed by role level, the number of times already used today and the token type bought.
/// </summary>
public class TokenAlchemyConf {
	/// <summary>
	/// Needs EqualityComparer in any dictionary, because the class itself compares by reference.
	/// </summary>
	public class JoinKey {
		public int roleLevel;
		public int times;
		public int tokenType;
		public JoinKey(int roleLevel, int times, int tokenType) {
			this.roleLevel = roleLevel;
			this.times = times;
			this.tokenType = tokenType;
		}
		public class EqualityComparer : IEqualityComparer<JoinKey> {
			public bool Equals(JoinKey l, JoinKey r) {
				// Keep this test and GetHashCode on the same three fields.
				return l.roleLevel == r.roleLevel && l.times == r.times && l.tokenType == r.tokenType;
			}
			public int GetHashCode(JoinKey l) {
				return HashHelper.GetHashCode(l.roleLevel, l.times, l.tokenType);
			}
		}
	}

	[Serializable]
	public class Info {
		public int roleLevel;
		public int times;
		/// <summary>
		/// A MOLTokens.TokenType value: the token this alchemy gives.
		/// </summary>
		public int tokenType;
		/// <summary>
		/// Gold coins paid; 0 means the use is free.
		/// </summary>
		public int price;
		/// <summary>
		/// Amount of tokenType obtained.
		/// </summary>
		public long output;
	}

	protected Dictionary<JoinKey, Info> joinMap = new Dictionary<JoinKey, Info>(new JoinKey.EqualityComparer());
	/// <summary>
	/// Live map; caller edits are shared.
	/// </summary>
	public Dictionary<JoinKey, Info> getJoinMap() { return joinMap; }

	public Info getInfoByJoin(JoinKey key) {
		// Throws KeyNotFoundException on a missing key; callers that may miss test getJoinMap first.
		return joinMap[key];
	}

	public void loadFromJson(string jsonString) {
		int count = 0;
		Info[] infos = loadFromJsonToArray(jsonString);
		foreach (Info info in infos) {
			JoinKey key = new JoinKey(info.roleLevel, info.times, info.tokenType);
			// A duplicate key overwrites the earlier row but is still counted.
			joinMap[key] = info;
			count++;
		}
		Debug.Log("load " + count + " items from token alchemy succeeded.");
	}

	/// <summary>
	/// Merges into the current map without clearing it first.
	/// </summary>
	public void loadFromAsset(UnityEngine.Object assetObj) {
		TokenAlchemyAsset asset = assetObj as TokenAlchemyAsset;
		if (asset != null) {
			int count = 0;
			foreach (TokenAlchemyAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);

				JoinKey key = new JoinKey(info.roleLevel, info.times, info.tokenType);
				joinMap[key] = info;
				count++;
			}
			Debug.Log("load " + count + " items from token alchemy succeeded.");
		} else {
			// Also reached when the object is not a TokenAlchemyAsset.
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		var settings = new JsonReaderSettings();
		var reader = new JsonReader(jsonString, settings);
		return reader.Deserialize (typeof(Info[])) as Info[];
	}

}
