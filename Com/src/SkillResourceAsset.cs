/*
 * Stores skill resource rows in a Unity ScriptableObject as a serializable list and converts each
 * row to and from SkillResourceConf.Info. setInfoList appends copies of config rows, and toConf
 * builds a fresh config row from one asset row. No field is cast in either direction.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SkillResourceAsset : ScriptableObject {

	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends without clearing the list, so repeated calls accumulate duplicate rows; a null array
	/// throws NullReferenceException.
	/// </summary>
	public void setInfoList(SkillResourceConf.Info[] infoList) {
		foreach(SkillResourceConf.Info beanInfo in infoList) {
			Info info = new Info(beanInfo);
			this.infoList.Add(info);
		}
	}

	[System.Serializable]
	public class Info {
		public int id;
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
		public int isHideScene;

		/// <summary>
		/// A field added to SkillResourceConf.Info must be copied here and in toConf, or it is
		/// dropped when rows pass through the asset.
		/// </summary>
		public Info(SkillResourceConf.Info info) {
			this.id = info.id;
			this.type = info.type;
			this.attackAnim = info.attackAnim;
			this.handFX = info.handFX;
			this.castFX = info.castFX;
			this.throwFX = info.throwFX;
			this.hitFX = info.hitFX;
			this.shockX = info.shockX;
			this.shockY = info.shockY;
			this.shockZ = info.shockZ;
			this.shockTime = info.shockTime;
			this.iconFilename = info.iconFilename;
			this.iconSpriteName = info.iconSpriteName;
			this.isHideScene = info.isHideScene;
		}

		public void toConf(out SkillResourceConf.Info info) {
			info = new SkillResourceConf.Info();
			info.id = this.id;
			info.type = this.type;
			info.attackAnim = this.attackAnim;
			info.handFX = this.handFX;
			info.castFX = this.castFX;
			info.throwFX = this.throwFX;
			info.hitFX = this.hitFX;
			info.shockX = this.shockX;
			info.shockY = this.shockY;
			info.shockZ = this.shockZ;
			info.shockTime = this.shockTime;
			info.iconFilename = this.iconFilename;
			info.iconSpriteName = this.iconSpriteName;
			info.isHideScene = this.isHideScene;
		}
	}

}
