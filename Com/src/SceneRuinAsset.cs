/*
 * Holds scene ruin rows as a serializable list inside a Unity ScriptableObject and converts each
 * row to and from SceneRuinConf.Info. SceneRuinConf.loadFromAsset reads the rows back through
 * toConf.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SceneRuinAsset : ScriptableObject {

	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends without clearing, so a second call stores every row twice; a null array makes
	/// foreach throw NullReferenceException.
	/// </summary>
	public void setInfoList(SceneRuinConf.Info[] infoList) {
		foreach(SceneRuinConf.Info beanInfo in infoList) {
			Info info = new Info(beanInfo);
			this.infoList.Add(info);
		}
	}

	[System.Serializable]
	public class Info {
		public int id;
		public int floor;
		public int partyId;
		public int lootId;
		public int lootCount;
		public double ruinCoins;

		public Info(SceneRuinConf.Info info) {
			this.id = info.id;
			this.floor = info.floor;
			this.partyId = info.partyId;
			this.lootId = info.lootId;
			this.lootCount = info.lootCount;
			this.ruinCoins = info.ruinCoins;
		}

		public void toConf(out SceneRuinConf.Info info) {
			info = new SceneRuinConf.Info();
			info.id = this.id;
			info.floor = this.floor;
			info.partyId = this.partyId;
			info.lootId = this.lootId;
			info.lootCount = this.lootCount;
			// ruinCoins is a double here but a long in the config row; the cast truncates toward
			// zero, so 12.9 comes back as 12.
			info.ruinCoins = (long)this.ruinCoins;
		}
	}

}
