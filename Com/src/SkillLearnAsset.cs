/*
 * Stores skill learning rows in a Unity ScriptableObject as a serializable list and converts each
 * to and from SkillLearnConf.Info. setInfoList fills the list from config rows, and
 * SkillLearnConf.loadFromAsset reads it back through toConf.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SkillLearnAsset : ScriptableObject {

	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends without clearing; calling it twice with the same array stores each row twice, and a
	/// null array throws NullReferenceException.
	/// </summary>
	public void setInfoList(SkillLearnConf.Info[] infoList) {
		foreach(SkillLearnConf.Info beanInfo in infoList) {
			Info info = new Info(beanInfo);
			this.infoList.Add(info);
		}
	}

	[System.Serializable]
	public class Info {
		public int id;
		public int level;
		public string desc;
		public int slot;
		public int clazz;
		public int requireLevel;
		public int maxLevel;
		/// <summary>
		/// price and priceSilverCoins are doubles here but longs in SkillLearnConf.Info; the
		/// constructor widens them and toConf casts them back.
		/// </summary>
		public double price;
		public double priceSilverCoins;
		/// <summary>
		/// Four prerequisite pairs follow, each a skill code with a level, copied pair by pair in
		/// both directions.
		/// </summary>
		public int preSkillCode1;
		public int preSkillLevel1;
		public int preSkillCode2;
		public int preSkillLevel2;
		public int preSkillCode3;
		public int preSkillLevel3;
		public int preSkillCode4;
		public int preSkillLevel4;

		public Info(SkillLearnConf.Info info) {
			this.id = info.id;
			this.level = info.level;
			this.desc = info.desc;
			this.slot = info.slot;
			this.clazz = info.clazz;
			this.requireLevel = info.requireLevel;
			this.maxLevel = info.maxLevel;
			this.price = info.price;
			this.priceSilverCoins = info.priceSilverCoins;
			this.preSkillCode1 = info.preSkillCode1;
			this.preSkillLevel1 = info.preSkillLevel1;
			this.preSkillCode2 = info.preSkillCode2;
			this.preSkillLevel2 = info.preSkillLevel2;
			this.preSkillCode3 = info.preSkillCode3;
			this.preSkillLevel3 = info.preSkillLevel3;
			this.preSkillCode4 = info.preSkillCode4;
			this.preSkillLevel4 = info.preSkillLevel4;
		}

		public void toConf(out SkillLearnConf.Info info) {
			info = new SkillLearnConf.Info();
			info.id = this.id;
			info.level = this.level;
			info.desc = this.desc;
			info.slot = this.slot;
			info.clazz = this.clazz;
			info.requireLevel = this.requireLevel;
			info.maxLevel = this.maxLevel;
			// The (long) cast truncates toward zero, so a stored 250.75 returns as 250; every
			// other field copies with its type unchanged.
			info.price = (long)this.price;
			info.priceSilverCoins = (long)this.priceSilverCoins;
			info.preSkillCode1 = this.preSkillCode1;
			info.preSkillLevel1 = this.preSkillLevel1;
			info.preSkillCode2 = this.preSkillCode2;
			info.preSkillLevel2 = this.preSkillLevel2;
			info.preSkillCode3 = this.preSkillCode3;
			info.preSkillLevel3 = this.preSkillLevel3;
			info.preSkillCode4 = this.preSkillCode4;
			info.preSkillLevel4 = this.preSkillLevel4;
		}
	}

}
