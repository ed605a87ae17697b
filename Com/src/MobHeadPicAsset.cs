/*
 * Stores mob head-picture rows (id plus icon file and sprite names) in a ScriptableObject list.
 * setInfoList copies them from MobHeadPicConf.Info, and toConf copies them back for
 * MobHeadPicConf.loadFromAsset.
 */
using UnityEngine;
using System.Collections.Generic;



public class MobHeadPicAsset : ScriptableObject {
	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Adds to whatever the list already holds.
	/// </summary>
	public void setInfoList(MobHeadPicConf.Info[] infoList) {
		foreach (MobHeadPicConf.Info info in infoList) {
			Info newInfo = new Info(info);
			this.infoList.Add(newInfo);
		}
	}

	[System.Serializable]
	public class Info {
		public int id;
		public string iconFilename;
		public string iconSpriteName;

		public Info(MobHeadPicConf.Info info) {
			id = info.id;
			iconFilename = info.iconFilename;
			iconSpriteName = info.iconSpriteName;
		}

		public void toConf(out MobHeadPicConf.Info info) {
			info = new MobHeadPicConf.Info();
			info.id = id;
			info.iconFilename = iconFilename;
			info.iconSpriteName = iconSpriteName;
		}
	}
}
