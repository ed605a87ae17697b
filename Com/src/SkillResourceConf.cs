using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// Per-skill visuals keyed by id (SkillActionConf.Info.resId): the attack animation, the FX names
/// for hand, cast, throw and hit, the camera shake and the icon.
/// </summary>
public class SkillResourceConf {

	[Serializable]
	public class Info {
		public int id;
		/// <summary>
		/// A FightUnitSkillMan.AttackType value.
		/// </summary>
		public int type;
		public string attackAnim;
		public string handFX;
		public string castFX;
		public string throwFX;
		public string hitFX;
		public float shockX;
		public float shockY;
		public float shockZ;
		public float shockTime;
		public string iconFilename;
		public string iconSpriteName;
		/// <summary>
		/// Non-zero hides the scene while the skill shows.
		/// </summary>
		public int isHideScene;
	}

	protected Dictionary<int, Info> uniqueIdMap = new Dictionary<int, Info>();
	public Dictionary<int, Info> getUniqueIdMap() { return uniqueIdMap; }

	/// <summary>
	/// Throws KeyNotFoundException for an unknown id.
	/// </summary>
	public Info getInfoById(int key) {
		return uniqueIdMap[key];
	}

	public void loadFromJson(string jsonString) {
		Info[] infoArray = loadFromJsonToArray(jsonString);
		int count = 0;
		foreach (Info info in infoArray) {
			// Duplicate ids overwrite, and the last row read wins.
			uniqueIdMap[info.id] = info;
			count++;
		}
		Debug.Log("load " + count + " items from skill resource succeeded.");
	}

	/// <summary>
	/// A mismatched or null asset only logs an error, and the rows already loaded are kept.
	/// </summary>
	public void loadFromAsset(UnityEngine.Object assetObj) {
		SkillResourceAsset asset = assetObj as SkillResourceAsset;
		if (asset != null) {
			int count = 0;
			foreach (SkillResourceAsset.Info assetInfo in asset.infoList) {
				Info info;
				assetInfo.toConf(out info);
				uniqueIdMap[info.id] = info;
				count++;
			}
			Debug.Log("load " + count + " items from skill resource succeeded.");
		} else {
			Debug.LogError("load configure from asset failed. the asset is null");
		}
	}

	public Info[] loadFromJsonToArray(string jsonString) {
		JsonReaderSettings settings = new JsonReaderSettings();
		JsonReader reader = new JsonReader(jsonString, settings);
		return reader.Deserialize(typeof(Info[])) as Info[];
	}
}
