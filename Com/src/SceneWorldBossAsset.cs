/*
 * Keeps world boss rows in a Unity ScriptableObject as a serializable list and converts each row
 * to and from SceneWorldBossConf.Info. setInfoList builds asset rows from config rows, and
 * SceneWorldBossConf.loadFromAsset turns them back with toConf. The silver coin amounts are longs
 * in the config row but doubles here, so they change type in both directions.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SceneWorldBossAsset : ScriptableObject {

	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends to infoList without clearing it, so calling this twice stores every row twice; a
	/// null array makes foreach throw NullReferenceException.
	/// </summary>
	public void setInfoList(SceneWorldBossConf.Info[] infoList) {
		foreach(SceneWorldBossConf.Info beanInfo in infoList) {
			Info info = new Info(beanInfo);
			this.infoList.Add(info);
		}
	}

	[System.Serializable]
	public class Info {
		public int id;
		public int heroId;
		public int beginMins;
		public int endMins;
		public string desc;
		public int fightSceneResId;
		public double killSilverCoins;
		public double onePercentSilverCoins;
		public double _1SilverCoins;
		public double _2SilverCoins;
		public double _3SilverCoins;
		public double _4SilverCoins;
		public double _5SilverCoins;
		public double _6SilverCoins;
		public double _7SilverCoins;
		public double _8SilverCoins;
		public double _9SilverCoins;
		public double _10SilverCoins;
		public double othersSilverCoins;

		/// <summary>
		/// Copies every field one to one; each long coin amount widens to double, and desc ends up
		/// referring to the same string instance.
		/// </summary>
		public Info(SceneWorldBossConf.Info info) {
			this.id = info.id;
			this.heroId = info.heroId;
			this.beginMins = info.beginMins;
			this.endMins = info.endMins;
			this.desc = info.desc;
			this.fightSceneResId = info.fightSceneResId;
			this.killSilverCoins = info.killSilverCoins;
			this.onePercentSilverCoins = info.onePercentSilverCoins;
			this._1SilverCoins = info._1SilverCoins;
			this._2SilverCoins = info._2SilverCoins;
			this._3SilverCoins = info._3SilverCoins;
			this._4SilverCoins = info._4SilverCoins;
			this._5SilverCoins = info._5SilverCoins;
			this._6SilverCoins = info._6SilverCoins;
			this._7SilverCoins = info._7SilverCoins;
			this._8SilverCoins = info._8SilverCoins;
			this._9SilverCoins = info._9SilverCoins;
			this._10SilverCoins = info._10SilverCoins;
			this.othersSilverCoins = info.othersSilverCoins;
		}

		/// <summary>
		/// Always builds a new config row rather than filling an existing one.
		/// </summary>
		public void toConf(out SceneWorldBossConf.Info info) {
			info = new SceneWorldBossConf.Info();
			info.id = this.id;
			info.heroId = this.heroId;
			info.beginMins = this.beginMins;
			info.endMins = this.endMins;
			info.desc = this.desc;
			info.fightSceneResId = this.fightSceneResId;
			// Each (long) cast drops the fraction toward zero, so a coin value of 99.5 comes back
			// as 99 and -0.5 as 0.
			info.killSilverCoins = (long)this.killSilverCoins;
			info.onePercentSilverCoins = (long)this.onePercentSilverCoins;
			info._1SilverCoins = (long)this._1SilverCoins;
			info._2SilverCoins = (long)this._2SilverCoins;
			info._3SilverCoins = (long)this._3SilverCoins;
			info._4SilverCoins = (long)this._4SilverCoins;
			info._5SilverCoins = (long)this._5SilverCoins;
			info._6SilverCoins = (long)this._6SilverCoins;
			info._7SilverCoins = (long)this._7SilverCoins;
			info._8SilverCoins = (long)this._8SilverCoins;
			info._9SilverCoins = (long)this._9SilverCoins;
			info._10SilverCoins = (long)this._10SilverCoins;
			info.othersSilverCoins = (long)this.othersSilverCoins;
		}
	}

}
